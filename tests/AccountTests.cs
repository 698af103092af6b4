/*
 * Drives the account screens through AppTest's console commands. Each test runs LaunchSynced and
 * creates any account it needs through NewUser. It then taps, types and switches tabs, and checks
 * the toasts gathered by Events, the current activity, the tab labels and the text of single
 * views. The cases cover the logged-out registration button, login with a wrong and a right
 * password, logout, the disclaimer, the registration answers and editing a user's data.
 */
using Android.App;
using Android.Widget;
using telvaTra;
using Xunit;

public class AccountTests : AppTest
{
	public AccountTests(Server server) : base(server) { }

	[Fact]
	public void LoggedOutRegistrationButtonSwitchesToMeineDaten()
	{
		LaunchSynced();
		Do("tap buttonProductRegistration");
		Assert.Equal("ActivityLogin", Screen);
		// The top activity is the tab host, and index 1 is Meine Daten in the logged-out row
		// Home|Meine Daten|Kontakt.
		Assert.Equal(1, ((TabActivity)Shadow.Top).TabHost.CurrentTab);
	}

	[Fact]
	public void LoginAndLogout()
	{
		LaunchSynced();
		string mail = NewUser();
		Login(mail, "falsch");
		Assert.Equal("toast: Login fehlgeschlagen.", Events());
		// Enter in the password field submits again with the same wrong password, so the same
		// toast comes once more.
		Do("enter editTextPassLogin");
		Assert.Equal("toast: Login fehlgeschlagen.", Events());

		Do("type editTextPassLogin geheim", "enter editTextPassLogin", "tab 2");
		Assert.Equal("Sie sind angemeldet", Text(Resource.Id.labelStatus));
		Assert.Equal(mail, Text(Resource.Id.editTextUser));
		Assert.Equal("@drawable/buttonAbmelden", View<ImageButton>(Resource.Id.buttonLogin).Image);

		// Logging out takes the row back to three tabs, so tab 1 is the account tab again.
		Do("tap buttonLogin", "tab 1");
		Assert.Equal("Home|Meine Daten|Kontakt", Tabs);
		Assert.Equal("Bitte geben Sie Ihre Login-Daten ein", Text(Resource.Id.labelStatus));
	}

	[Fact]
	public void NewUserMustAcceptTheDisclaimer()
	{
		LaunchSynced();
		Do("tab 1", "tap buttonRegistration", "tap buttonRegister");
		Assert.Equal("file:///android_asset/haftungsausschluss.html", View<Android.Webkit.WebView>(Resource.Id.webViewHaftungsausschluss).Url);
		Do("tap buttonAbbrHaftungsausschluss");
		Assert.Equal("toast: Registrierung fehlgeschlagen. Sie müssen den Haftungsausschluss akzeptieren.", Events());
		Assert.Equal("ActivityLogin", Screen);
	}

	[Theory]
	[InlineData("neu", "geheim", "geheim", "Anna", "Registrierung erfolgreich.", "ActivityLogin")]
	[InlineData("vorhanden", "geheim", "geheim", "Anna", "Registrierung fehlgeschlagen. Benutzer bereits vorhanden.", "ActivityRegister")]
	[InlineData("neu", "geheim", "geheim", "", "Registrierung fehlgeschlagen. Unvollständige Daten.", "ActivityRegister")]
	[InlineData("neu", "geheim", "anders", "Anna", "Registrierung fehlgeschlagen. Die Passwörter stimmen nicht überein.", "ActivityRegister")]
	public void CreateUserAnswersWithItsCode(string who, string pass, string pass2, string firstname, string toast, string screen)
	{
		LaunchSynced();
		// For the duplicate case the address is registered first through NewUser; otherwise a
		// fresh address is used.
		string mail = who == "vorhanden" ? NewUser() : System.Guid.NewGuid().ToString("N") + "@berg.de";
		Do("tab 1", "tap buttonRegistration", "type editTextEmail " + mail, "type editTextPass " + pass, "type editTextPass2 " + pass2,
			"type editTextFirstname " + firstname, "type editTextLastname Berg", "tap buttonRegister", "tap buttonOkHaftungsausschluss");
		Assert.Equal("toast: " + toast, Events());
		Assert.Equal(screen, Screen);
		// Only a successful registration returns to the login screen, and logging in there adds
		// the Meine Produkte tab.
		if (screen == "ActivityLogin")
		{
			Login(mail, pass);
			Assert.Contains("Meine Produkte", Tabs);
		}
	}

	[Fact]
	public void EditedUserDataIsShownAfterTheNextLogin()
	{
		LaunchSynced();
		string mail = NewUser();
		Login(mail);
		Do("tab 2", "tap buttonRegistration");
		Assert.Equal("Anna", Text(Resource.Id.editTextFirstname));
		// Only the first new-password field is filled, so the two differ.
		Do("type editTextNewPassword neu", "tap buttonEditUser");
		Assert.Equal("toast: Änderung fehlgeschlagen. Die Passwörter stimmen nicht überein.", Events());
		Do("type editTextNewPassword2 neu", "type editTextCompany Berg GmbH", "check checkNotification", "tap buttonEditUser");
		Assert.Equal("toast: Benutzerdaten erfolgreich geändert.", Events());

		// Logging out and back in with the new password shows the change was stored.
		Do("tab 2", "tap buttonLogin");
		Login(mail, "neu");
		Do("tab 2", "tap buttonRegistration");
		Assert.Equal("Berg GmbH", Text(Resource.Id.editTextCompany));
		Assert.True(View<CheckBox>(Resource.Id.checkNotification).Checked);
	}
}
