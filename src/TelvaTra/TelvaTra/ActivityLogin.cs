/*
 * Login and logout screen, which keeps its state in the loggedin flag. The flag starts from
 * whether a token is stored in the shared "main" preferences. HandleLogin serves both directions:
 * when logged out it sends the credentials, app version code and platform to the proxy, and when
 * logged in it sends the stored token to logout. After either succeeds, the preferences are
 * committed and this activity finishes and starts Activity1 again, so the tabs are rebuilt for the
 * new token state. The second button opens registration or user editing, depending on the same
 * flag.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using cytavoLibrary;
using System.Collections;
using Android.Util;
using Android.Text;
using System.Text;

namespace telvaTra
{
	[Activity (Label = "ActivityLogin")]			
	public class ActivityLogin : Activity
	{
		ImageButton buttonLogin;
		ImageButton buttonRegistration;
		EditText textUser;
		EditText textPass;
		TextView labelStatus;
		LinearLayout layoutLogin;
		bool loggedin;
		
		ISharedPreferences p;
		ISharedPreferencesEditor pedit;
		
		public ActivityLogin ()
		{
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			p = GetSharedPreferences ("main", FileCreationMode.Private);
			pedit = p.Edit ();
			
			SetContentView (Resource.Layout.Login);
			
			buttonLogin = FindViewById<ImageButton> (Resource.Id.buttonLogin);
			buttonRegistration = FindViewById<ImageButton> (Resource.Id.buttonRegistration);
			textUser = FindViewById<EditText> (Resource.Id.editTextUser);
			textPass = FindViewById<EditText> (Resource.Id.editTextPassLogin);
			labelStatus = FindViewById<TextView> (Resource.Id.labelStatus);
			layoutLogin = FindViewById<LinearLayout> (Resource.Id.layoutLogin);

			// Enter in the password field logs in like the button. Other keys are left unhandled
			// so normal typing still reaches the field.
			textPass.KeyPress += delegate(object sender, View.KeyEventArgs e) {
				if (e.KeyCode == Keycode.Enter) {
					HandleLogin (sender, e);
					e.Handled = true;
				} else {
					e.Handled = false;
				}
			};

            Window.SetSoftInputMode(SoftInput.StateVisible);

            buttonLogin.Click += HandleLogin;
			buttonRegistration.Click += HandleRegistration;
			
			// The button images, field locks and status text must match the stored token.
			// Otherwise the button would call login while a session exists, or logout without one.
			if (p.GetString ("token", String.Empty) != String.Empty) {
				loggedin = true;
				buttonLogin.SetImageResource (Resource.Drawable.buttonAbmelden);
				buttonRegistration.SetImageResource (Resource.Drawable.buttonBenutzerdatenAendern);
				textUser.Enabled = false;
				textPass.Enabled = false;
				labelStatus.Text = "Sie sind angemeldet";
				// The name is shown from the stored "accountname" preference because the password
				// is never kept.
				textUser.Text = p.GetString ("accountname", String.Empty);
			} else {
				loggedin = false;
				buttonLogin.SetImageResource (Resource.Drawable.buttonAnmelden);
				buttonRegistration.SetImageResource (Resource.Drawable.buttonRegistrieren);
				textUser.Enabled = true;
				textPass.Enabled = true;
				labelStatus.Text = "Bitte geben Sie Ihre Login-Daten ein";
			}



		}
		
		void HandleRegistration (object sender, EventArgs e)
		{
			if (!loggedin) {
				Intent intent = new Intent (this, typeof(ActivityRegister));
				StartActivity (intent);
			} else {
				Intent intent = new Intent (this, typeof(ActivityEditUser));
				StartActivity (intent);
		}
		}
	

		void HandleLogin (object sender, EventArgs e)
		{
            // Hides the keyboard before the blocking proxy call so the status change and any toast
            // stay visible.
            Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(InputMethodService);
            imm.HideSoftInputFromWindow(textPass.WindowToken, 0);


			CytavoProxy proxy = new CytavoProxy ();
			if (!loggedin) {
				
				try {
					string versionCode;
					// The version code is sent along with the credentials. A failure in this
					// lookup falls into the same catch as a network error.
					versionCode = PackageManager.GetPackageInfo(PackageName, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly).VersionCode.ToString();		
					string platform="android";
					
					LoginValue login = proxy.login (textUser.Text, textPass.Text, versionCode, platform);
					// Any login code other than 0 counts as failure, and the form stays unlocked.
					if (login.login == 0) {
						loggedin = true;
						buttonLogin.SetImageResource (Resource.Drawable.buttonAbmelden);
						buttonRegistration.SetImageResource (Resource.Drawable.buttonBenutzerdatenAendern);
						textUser.Enabled = false;
						textPass.Enabled = false;
						labelStatus.Text = "Eingeloggt";
						pedit.PutString ("token", login.token);
						// Each userdata entry is saved under its own key, with the value type
						// chosen by runtime type name. Only String and Boolean values are stored,
						// and other types are skipped. A Boolean is converted through its text, so
						// true becomes "True" and is parsed back to true.
						foreach (DictionaryEntry d in login.userdata) {
							string s = d.Value.GetType ().Name;
							switch (s) {
							case "String":
								pedit.PutString (d.Key.ToString (), d.Value.ToString ());
								break;
							case "Boolean":
								pedit.PutBoolean (d.Key.ToString (), Convert.ToBoolean (d.Value.ToString ()));
								break;
							}
						}
						// The commit must come before Activity1 restarts, because Activity1 reads
						// the token to decide on the products tab.
						pedit.Commit ();
						Intent intent = new Intent (this, typeof(Activity1));
						Finish ();
						StartActivity (intent);
					} else {
						Toast.MakeText (this, "Login fehlgeschlagen.", ToastLength.Long).Show ();
					}
				} catch (Exception ) {
					Toast.MakeText (this, "Bitte überprüfen Sie Ihre Internetverbindung.", ToastLength.Long).Show ();
				}
			} else {
				
				try {
					LogoutValue logout = proxy.logout (p.GetString ("token", string.Empty));

					// Codes 0 and 1 both clear the local session. Code 2 keeps it, and any other
					// code does nothing.
					switch (logout.logout) {
					case 0:
					case 1:
						loggedin = false;
						buttonLogin.SetImageResource (Resource.Drawable.buttonAnmelden);
						buttonRegistration.SetImageResource (Resource.Drawable.buttonRegistrieren);
						textUser.Enabled = true;
						textPass.Enabled = true;
						labelStatus.Text = "Login";
						// Without the token, the restarted Activity1 drops the products tab and
						// this screen starts in the logged-out state.
						pedit.Remove ("token");
						pedit.Commit ();
						
						Intent intent = new Intent (this, typeof(Activity1));
						Finish ();
						StartActivity (intent);
						break;
					case 2:
						Toast.MakeText (this, "Logout fehlgeschlagen.", ToastLength.Long).Show ();
						break;
					}
				} catch (Exception ) {
					Toast.MakeText (this, "Bitte überprüfen Sie Ihre Internetverbindung.", ToastLength.Long).Show ();
				}
	
			}
		}
	}
}
