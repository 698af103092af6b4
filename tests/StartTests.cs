/*
 * Drives app start and master-data sync: the tab set with and without login, the contact page and
 * its outbound links, the first-start sync that closes the app, and the version-triggered sync. It
 * also covers partial download failures and an unreachable server. The tests change files,
 * preferences or the server URL before acting, then check dialogs, toasts from Events and personal
 * files.
 */
using System.IO;
using Android.App;
using telvaTra;
using Xunit;

public class StartTests : AppTest
{
	public StartTests(Server server) : base(server) { }

	[Fact]
	public void AppOpensOnItsTabsAndShowsMeineProdukteWhenLoggedIn()
	{
		LaunchSynced();
		Assert.Equal("Home|Meine Daten|Kontakt", Tabs);
		Assert.Equal("ActivityHome", Screen);
		Assert.Null(Shadow.Dialog);

		// Logging in adds the Meine Produkte tab as the second tab.
		Login(NewUser());
		Assert.Equal("Home|Meine Produkte|Meine Daten|Kontakt", Tabs);
	}

	[Fact]
	public void KontaktTabShowsItsPageAndLinksLeaveTheApp()
	{
		LaunchSynced();
		Do("tab 2");
		Assert.Equal("file:///android_asset/kontakt.html", View<Android.Webkit.WebView>(Resource.Id.webViewKontakt).Url);
		Do("link webViewKontakt http://www.cytavo.de");
		// The tapped link leaves the app as a VIEW intent carrying the same URL.
		Assert.Equal("android.intent.action.VIEW http://www.cytavo.de", Shadow.Left[0].Action + " " + Shadow.Left[0].Data);
	}

	[Fact]
	public void FirstStartSyncsTheMasterDataAndEndsTheApp()
	{
		Launch();
		Assert.StartsWith("Eine Aktualisierung ist erforderlich", Message);
		Do("dialog positive");
		Assert.StartsWith("Synchronisierung erfolgreich", Message);
		Do("dialog positive");
		// After the second dialog no activity remains on top, so the app has ended. The downloaded
		// databases and images stay on disk.
		Assert.Null(Shadow.Top);
		Assert.True(File.Exists(Personal("Stammdaten.sqlite")));
		Assert.True(File.Exists(Personal("meineprodukte.sqlite")));
		Assert.True(File.Exists(Personal("resources/zg5035.jpg")));

		// Once synced, a relaunch shows no update dialog.
		Do("launch");
		Assert.Null(Shadow.Dialog);
	}

	[Fact]
	public void ChangedVersionOffersSyncThatFetchesOnlyWhatChanged()
	{
		LaunchSynced();
		// Storing "old" as the recorded version of Stammdaten.sqlite makes the next launch offer
		// an update.
		Shadow.Top.GetSharedPreferences("main", Android.Content.FileCreationMode.Private).Edit().PutString("Stammdaten.sqlite", "old").Commit();
		File.Delete(Personal("resources/sb2000.jpg"));
		File.WriteAllText(Personal("resources/zg5035.jpg"), "kept");
		Do("back", "launch");
		Assert.StartsWith("Es ist eine Aktualisierung verfügbar", Message);
		Do("dialog positive");
		Assert.StartsWith("Synchronisierung erfolgreich", Message);
		Assert.True(File.Exists(Personal("resources/sb2000.jpg")));
		// The sync restores the deleted sb2000.jpg but leaves the existing zg5035.jpg untouched,
		// so only missing files are fetched.
		Assert.Equal("kept", File.ReadAllText(Personal("resources/zg5035.jpg")));
	}

	[Fact]
	public void FailingDownloadIsReportedAndTheOthersAreFetched()
	{
		LaunchSynced();
		File.Delete(Personal("resources/zg5035.jpg"));
		// A directory at the image path makes that single download fail, and the error lists the
		// path.
		Directory.CreateDirectory(Personal("resources/zg5035.jpg"));
		File.Delete(Personal("resources/sb2000.jpg"));
		Do("tap buttonSync");
		string toast = Events();
		Assert.StartsWith("toast: Synchronisierung wurde mit folgenden Fehlern abgeschlossen:\r\nresources/zg5035.jpg: ", toast);
		// The sb2000 download still succeeds and is not listed among the errors.
		Assert.DoesNotContain("sb2000", toast);
		Assert.True(File.Exists(Personal("resources/sb2000.jpg")));
	}

	[Fact]
	public void SyncWithoutServerShowsItsErrors()
	{
		LaunchSynced();
		// The sync URL is read from CYTAVO_URL and points at port 9 locally. Errors are reported
		// as a toast, not a dialog.
		System.Environment.SetEnvironmentVariable("CYTAVO_URL", "http://127.0.0.1:9/");
		Do("tap buttonSync");
		Assert.StartsWith("toast: Synchronisierung wurde mit folgenden Fehlern abgeschlossen:", Events());
		Assert.Null(Shadow.Dialog);
	}
}
