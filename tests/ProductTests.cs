/*
 * Drives the app through scripted taps, scans and typed input to check the product screens:
 * certificate lookup, article-number entry, the question-based inspection with its result, mailed
 * report and local storage, and hiding the inspection for articles without questions. Each test
 * first calls LaunchSynced and then reads back Screen, Message, Text or the intents recorded in
 * Shadow.Left.
 */
using System.IO;
using Android.App;
using Android.Content;
using telvaTra;
using Xunit;

public class ProductTests : AppTest
{
	public ProductTests(Server server) : base(server) { }

	[Fact]
	public void CertificateOpensInAPdfViewer()
	{
		LaunchSynced();
		Do("tap buttonCertificates", "scan ZG5035?A1");
		var intent = Assert.Single(Shadow.Left);
		Assert.Equal(Intent.ActionView + " application/pdf", intent.Action + " " + intent.Type);
		string pdf = intent.Data.ToString().Substring("file://".Length);
		// The opened file must match the stored certificate byte for byte, not just exist.
		Assert.Equal(File.ReadAllBytes(Personal("resources/zg5035_zertifikat.pdf")), File.ReadAllBytes(pdf));

		Do("tap buttonCertificates", "scan XY9?A1");
		Assert.Equal("Produkt wurde nicht gefunden", Message);
		// The not-found dialog has to be dismissed with "dialog positive" before the next lookup.
		// SB2000 is then found but yields a message starting with "Sorry".
		Do("dialog positive", "tap buttonCertificates", "scan SB2000?A1");
		Assert.StartsWith("Sorry", Message);
	}

	[Fact]
	public void TypedArticleNumberIsLookedUpWhereTheCallerAllowsIt()
	{
		LaunchSynced();
		// A typed article number is refused from the certificate path but accepted from the
		// inspection path.
		Do("tap buttonCertificates", "tap buttonArtikelnummer", "type editTextArtikel SB-2000", "done editTextArtikel");
		Assert.StartsWith("Sorry", Message);
		Do("dialog positive", "tap buttonProductInspection", "tap buttonArtikelnummer", "type editTextArtikel ZG5035", "done editTextArtikel");
		Assert.Equal("ActivityProduktpruefung", Screen);
		Do("back");
		Login(NewUser());
		Do("tab 0", "tap buttonProductRegistration");
		Assert.Equal("ActivityScan", Screen);
		// This tap goes straight through Device.Execute instead of Do, and the test only requires
		// that it returns a result other than null.
		Assert.NotNull(Device.Execute("tap buttonArtikelnummer"));
		Do("back");
		Assert.Equal("ActivityHome", Screen);
		// None of these steps may send an intent out of the app.
		Assert.Empty(Shadow.Left);
	}

	[Fact]
	public void InspectionShowsTheResultAndMailsTheReport()
	{
		LaunchSynced();
		Do("tap buttonProductInspection", "scan ZG5035?SN-1", "tap imageButtonProductInspection");
		Assert.Equal("Frage 1 von 3", Text(Resource.Id.textViewQuestionHeader));
		Assert.Equal("Ist das Etikett vorhanden und lesbar?", Text(Resource.Id.textViewQuestion));
		// With three questions, the answers yes, yes, no give a valid result. Compare the all-yes
		// run below, which fails on the third question.
		Do("tap imageButtonYes", "tap imageButtonYes", "tap imageButtonNo");
		Assert.Equal("Die jährliche Prüfung ist noch gültig", Text(Resource.Id.textViewResult));
		Assert.StartsWith("Um das Ergebnis", Message);
		Do("dialog negative", "touch imageButtonMailReport");
		// The mail intent sits inside the ExtraIntent extra of the single outgoing intent.
		var mail = (Intent)Assert.Single(Shadow.Left).Extras.Get(Intent.ExtraIntent);
		Assert.Equal("Cytavo Prüfbericht Zurrgurt 50 mm", mail.GetStringExtra(Intent.ExtraSubject));
		// The serial "SN-1" from the scan appears as "SN1" in the report text.
		Assert.Contains("Seriennummer: SN1\n\n√\tIst das Etikett vorhanden und lesbar?\n", mail.GetStringExtra(Intent.ExtraText));
		Assert.Contains("Die Produktprüfung ist somit gültig bis", mail.GetStringExtra(Intent.ExtraText));

		// A scan code without a "?" part still resolves the product.
		Do("tap buttonProductInspection", "scan ZG5035");
		Assert.Equal("Zurrgurt 50 mm", Text(Resource.Id.textViewProductName));
	}

	[Fact]
	public void OneWrongAnswerMakesTheInspectionInvalid()
	{
		LaunchSynced();
		Do("tap buttonProductInspection", "scan ZG5035?SN-1", "tap imageButtonProductInspection", "tap imageButtonYes", "tap imageButtonYes", "tap imageButtonYes");
		Assert.Equal("Die jährliche Prüfung ist nicht gültig", Text(Resource.Id.textViewResult));
		// Row 2 holds the third answer, which was the wrong one. Row 0 stays correct.
		var rows = View<Android.Widget.ListView>(Resource.Id.listViewResults).Rows();
		Assert.Equal("@drawable/icon_false", rows[2].FindViewById<Android.Widget.ImageView>(Resource.Id.imageViewResultItem).Image);
		Assert.Equal("@drawable/icon_true", rows[0].FindViewById<Android.Widget.ImageView>(Resource.Id.imageViewResultItem).Image);
	}

	/// <summary>
	/// The theory runs once for each code. Both codes must hide the inspection button.
	/// </summary>
	[Theory]
	[InlineData("LN2030?1")]
	[InlineData("SB2000?1")]
	public void ArticleWithoutQuestionsOffersNoInspection(string qr)
	{
		LaunchSynced();
		Do("tap buttonProductInspection", "scan " + qr);
		Assert.False(View<Android.Widget.ImageButton>(Resource.Id.imageButtonProductInspection).IsShown);
	}

	[Fact]
	public void LoggedInInspectionStoresTheDateOrOffersTheRegistration()
	{
		LaunchSynced();
		Login(NewUser());
		// For a newly logged-in user the inspection cannot be stored locally, so the app offers
		// the registration screen.
		Do("tab 0", "tap buttonProductInspection", "scan ZG5035?SN-2", "tap imageButtonProductInspection", "tap imageButtonYes", "tap imageButtonYes", "tap imageButtonNo");
		Assert.StartsWith("Die Produktprüfung konnte lokal nicht gespeichert werden", Message);
		Do("dialog positive");
		Assert.Equal("ActivityProduktregistrierung", Screen);
		Do("tap produktregBtnNext");
		// On that registration screen the inspection date is prefilled with today's date in short
		// format.
		Assert.Equal(System.DateTime.Today.ToShortDateString(), Text(Resource.Id.produktregTextPruedatum));
	}
}
