/*
 * Tests the load-securing calculators through the console commands. Niederzurren turns mass,
 * pretension, friction and angle into lashing counts, and Formschluss turns its inputs into bar
 * counts per direction. Scanned products fill or lock input fields. Each value is typed and
 * confirmed with done, or set with seek. Results are read from the result views, or, for values
 * out of range, from the dialog message.
 */
using Android.App;
using telvaTra;
using Xunit;

public class CalculatorTests : AppTest
{
	public CalculatorTests(Server server) : base(server) { }

	[Fact]
	public void NiederzurrenCountsTheLashings()
	{
		LaunchSynced();
		Do("tap buttonLaSi", "type editTextLadeeinheit 1000", "done editTextLadeeinheit", "type editTextVorspannkraft 400", "done editTextVorspannkraft",
			"seek seekGesamtmasse 1", "seek seekGleitreibbeiwert 30", "seek seekNeigungswinkel 60");
		// (0.9 - 0.3) * 1000 * 9.81 / (400 * 2 * 0.3 * sin 60° * 10) = 2.83; * 1.25 → 4; seitlich 1.42 * 1.1 → 2; rückwärtig 0.94 * 1.1 → 2
		Assert.Equal("4 2 2", Text(Resource.Id.textFahrtrichtung) + " " + Text(Resource.Id.textSeitlich) + " " + Text(Resource.Id.textRueckwaertig));

		// An out-of-range entry opens a dialog naming the allowed range, and dialog positive
		// closes it before the next entry.
		Do("type editTextLadeeinheit 60000", "done editTextLadeeinheit");
		Assert.Equal("Der eingegebene Wert muss zwischen 1 und 50000 kg liegen.", Message);
		Do("dialog positive", "type editTextVorspannkraft 50", "done editTextVorspannkraft");
		Assert.Equal("Der eingegebene Wert muss zwischen 100 und 500 daN liegen.", Message);
	}

	[Fact]
	public void FrictionListAndTiltSensorSetTheirValues()
	{
		LaunchSynced();
		Do("tap buttonLaSi", "tap imageButtonGleitReibbeiwert", "item listViewVariants 1");
		Assert.Equal(20, View<Android.Widget.SeekBar>(Resource.Id.seekGleitreibbeiwert).Progress);
		// Formatted with the current culture, so the check holds whatever the decimal separator.
		Assert.Equal(0.2.ToString("N2"), Text(Resource.Id.textGleitreibbeiwertValue));

		Do("tap imageButtonNeigungswinkel", "tilt 145", "tap buttonNeigungswinkel");
		Assert.Equal(35, View<Android.Widget.SeekBar>(Resource.Id.seekNeigungswinkel).Progress);
	}

	/// <summary>
	/// A known belt gives its pretension with no message and locks the field. An LN belt is refused
	/// for lashing and gives 0. A product that cannot be calculated, or is unknown, leaves the
	/// field empty and editable.
	/// </summary>
	[Theory]
	[InlineData("ZG5035?A-1", null, "350", false)]
	[InlineData("LN2030?A-1", "Dieser Gurt ist nicht zum Niederzurren geeignet", "0", false)]
	[InlineData("KS100?A-1", "Dieses Produkt kann nicht berechnet werden.", "", true)]
	[InlineData("XX1?A-1", "Produkt wurde nicht gefunden", "", true)]
	public void ScannedProductSetsTheVorspannkraft(string qr, string message, string vorspannkraft, bool editable)
	{
		LaunchSynced();
		Do("tap buttonLaSi", "tap imageButtonScan", "scan " + qr);
		Assert.Equal(message, Message);
		Assert.Equal(vorspannkraft, Text(Resource.Id.editTextVorspannkraft));
		Assert.Equal(editable, View<Android.Widget.EditText>(Resource.Id.editTextVorspannkraft).Enabled);
	}

	[Fact]
	public void InfoOpensThePage()
	{
		LaunchSynced();
		Do("tap buttonLaSi", "tap imageButtonInfo");
		Assert.Equal("file:///android_asset/niederzurren.html", View<Android.Webkit.WebView>(Resource.Id.webViewKontakt).Url);
		// Back leaves the info page; tab 1 is the Formschluss calculator, whose info button opens
		// its own page.
		Do("back", "tab 1", "tap imageButton4");
		Assert.Equal("file:///android_asset/formschluss.html", View<Android.Webkit.WebView>(Resource.Id.webViewKontakt).Url);
	}

	[Fact]
	public void FormschlussCountsTheBarsOfAScannedFaktor4()
	{
		LaunchSynced();
		Do("tap buttonLaSi", "tab 1", "type editTextMassePackstueck 1000", "done editTextMassePackstueck", "seek seekBarGleitreibbeiwert 20",
			"type editTextMaxBelastung 100", "done editTextMaxBelastung");
		Assert.Equal("Der eingegebene Wert muss zwischen 140 und 2800 daN liegen.", Message);
		Do("dialog positive", "type editTextLaengeSperrelement 10", "done editTextLaengeSperrelement");
		Assert.Equal("Der eingegebene Wert muss zwischen 30 und 3200 mm liegen.", Message);

		Do("dialog positive", "tap imageButtonScan", "scan SB2000?7");
		// (0.9 - 0.2) * 1000 / 2000 → 1 in each direction
		Assert.Equal("1 1 1", Text(Resource.Id.textDgl1) + " " + Text(Resource.Id.textDgl2) + " " + Text(Resource.Id.textDgl3));
		Assert.False(View<Android.Widget.EditText>(Resource.Id.editTextMaxBelastung).Enabled);
		// Parsed so the check does not depend on how the filled-in number is written.
		Assert.Equal(2500, float.Parse(Text(Resource.Id.editTextLaengeSperrelement)));

		Do("type editTextMassePackstueck 10000", "done editTextMassePackstueck");
		// By the formula above, the first direction gives (0.9 - 0.2) * 10000 / 2000 = 3.5,
		// rounded up to 4.
		Assert.Equal("4 3 2", Text(Resource.Id.textDgl1) + " " + Text(Resource.Id.textDgl2) + " " + Text(Resource.Id.textDgl3));

		Do("tap imageButtonScan", "scan ZG5035?7");
		// A lashing belt scanned on the Formschluss tab is refused.
		Assert.Equal("Dieses Produkt kann nicht berechnet werden.", Message);
	}
}
