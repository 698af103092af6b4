/*
 * Tests product registration and the Meine Produkte list through the console commands, each test
 * logged in as a new user. Register scans a code, moves on, runs whatever date commands it is
 * given, types a free text and registers; passing none tries to register without a date. The tests
 * check the toasts for a future, missing or accepted date and for products already registered by
 * the same user or another. They also check the list rows, an inspection, retiring with and
 * without a reachable server, and the refusal to register a retired product again.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using telvaTra;
using Xunit;

public class MyProductTests : AppTest
{
	public MyProductTests(Server server) : base(server) { }

	static void Register(string qr, params string[] date)
	{
		Do("tap buttonProductRegistration", "scan " + qr, "tap produktregBtnNext");
		Do(date);
		Do("type produktregEditTextFeitext Lager 3", "tap produktregBtnRegistrieren");
	}

	[Fact]
	public void RegistrationRefusesAFutureDateAndNeedsOne()
	{
		LaunchSynced();
		Login(NewUser());
		// A code without a serial only shows the product's category, and back returns before the
		// real registration.
		Do("tab 0", "tap buttonProductRegistration", "scan ZG5035");
		Assert.Equal("Zurrgurt 50 mm", Text(Resource.Id.produktregKategorie));
		Do("back");
		Register("ZG5035?SN-7", "tap produktregBtnKalender", "date DatumAuswaehlenDatePicker 2999-01-01", "tap DatumAuswaehlenIbOk");
		// Both toasts come in one Events call: the future date is refused, leaving no date for the
		// registration.
		Assert.Equal("toast: Ungültiges Datum: Gewähltes Datum liegt in der Zukunft\ntoast: Fehler: Das Prüfdatum muss eingegeben werden.", Events());
		Do("tap produktregBtnKalender", "tap DatumAuswaehlenIbHeute", "tap produktregBtnRegistrieren");
		Assert.Equal("toast: Produkt erfolgreich registriert.", Events());

		Register("ZG5035?SN-7", "tap produktregBtnKalender", "tap DatumAuswaehlenIbHeute");
		Assert.Equal("toast: Produkt bereits von Ihnen registriert.", Events());
		Register("ZG5035?SN-7");
		Assert.Equal("toast: Fehler: Das Prüfdatum muss eingegeben werden.", Events());
		Do("back", "tab 1");
		// The repeated registrations left one row, dated today.
		Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), View<ListView>(Resource.Id.meineprodukteLv).Rows().Single().FindViewById<TextView>(Resource.Id.meineprdoukteTvPruefDatum).Text);

		// Logs out, then a second user tries the same serial.
		Do("tab 2", "tap buttonLogin");
		Login(NewUser());
		Do("tab 0");
		Register("ZG5035?SN-7", "tap produktregBtnKalender", "tap DatumAuswaehlenIbHeute");
		Assert.Equal("toast: Produkt bereits von einem anderen Benutzer registriert.", Events());
	}

	[Fact]
	public void MyProductsListsDetailsInspectsAndRetires()
	{
		LaunchSynced();
		Login(NewUser());
		Do("tab 1", "tap meineprodukteBtnQR", "scan ZG5035?SN-8", "tap produktregBtnNext", "tap produktregBtnKalender",
			"date DatumAuswaehlenDatePicker 2020-03-01", "tap DatumAuswaehlenIbOk",
			"type produktregEditTextFeitext Lager 3", "tap produktregBtnRegistrieren");
		var row = View<ListView>(Resource.Id.meineprodukteLv).Rows().Single();
		Assert.Equal("2020-03-01", row.FindViewById<TextView>(Resource.Id.meineprdoukteTvPruefDatum).Text);
		Assert.Equal("Lager 3", row.FindViewById<TextView>(Resource.Id.meineprdoukteTvFreitextItem).Text);
		// A date long past is shown yellow; after today's inspection the same row is green.
		Assert.Equal("@drawable/IconYellow", row.FindViewById<ImageView>(Resource.Id.meineprodukteIvKalender).Image);

		Do("item meineprodukteLv 0", "tap buttonProduktPruefen");
		Assert.Equal("ActivityProduktpruefung", Screen);
		Do("tap imageButtonProductInspection", "tap imageButtonYes", "tap imageButtonYes", "tap imageButtonNo");
		Assert.Null(Shadow.Dialog);
		Do("touch imageButtonMailReport");
		// The started intent carries the mail in its ExtraIntent extra, as a chooser does.
		var report = (Intent)Shadow.Left.Single().Extras.Get(Intent.ExtraIntent);
		// The serial scanned as SN-8 appears without its hyphen.
		Assert.Contains("Seriennummer: SN8\nFreitext: Lager 3\n", report.GetStringExtra(Intent.ExtraText));
		var inspected = View<ListView>(Resource.Id.meineprodukteLv).Rows().Single();
		Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), inspected.FindViewById<TextView>(Resource.Id.meineprdoukteTvPruefDatum).Text);
		Assert.Equal("@drawable/IconGreen", inspected.FindViewById<ImageView>(Resource.Id.meineprodukteIvKalender).Image);

		string url = Environment.GetEnvironmentVariable("CYTAVO_URL");
		// Nothing answers on port 1 of loopback, so retiring fails with the connection message;
		// the address is restored before the retry.
		Environment.SetEnvironmentVariable("CYTAVO_URL", "http://127.0.0.1:1/");
		Do("item meineprodukteLv 0", "tap buttonProduktAusmustern", "dialog positive");
		Assert.Equal("Bitte überprüfen Sie Ihre Internetverbindung.", Message);
		Environment.SetEnvironmentVariable("CYTAVO_URL", url);
		Do("dialog positive", "tap buttonProduktAusmustern", "dialog positive");
		var mail = (Intent)Shadow.Left.Last().Extras.Get(Intent.ExtraIntent);
		Assert.Equal("text/html", mail.Type);
		Assert.Contains("Seriennummer: SN8", mail.GetStringExtra(Intent.ExtraText));
		Assert.Contains("Letzte Zertifikatsprüfung: " + DateTime.Today.ToString("yyyy-MM-dd"), mail.GetStringExtra(Intent.ExtraText));
		Assert.Empty(View<ListView>(Resource.Id.meineprodukteLv).Rows());

		Do("tap meineprodukteBtnQR", "scan ZG5035?SN-8", "tap produktregBtnNext", "tap produktregBtnKalender", "tap DatumAuswaehlenIbHeute", "tap produktregBtnRegistrieren");
		// EndsWith is used because Events still holds everything since the test began.
		Assert.EndsWith("toast: Produkt wurde von Ihnen bereits registriert und ausgemustert und kann daher nicht erneut registriert werden.", Events());
	}
}
