/*
 * Lets the signed-in user change their profile fields and password. OnCreate fills the form from
 * the "main" preferences, showing the account name read-only. The button's click handler sends
 * every field, with the stored token and account id, to CytavoProxy.updateUser. Only result code 0
 * writes the edited fields back to the preferences and closes the screen. Codes 2, 3 and 4 show a
 * German message and keep the form open, and any exception is reported as a connection problem.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using cytavoLibrary;

namespace telvaTra
{
	[Activity (Label = "ActivityEditUser", Theme = "@android:style/Theme.NoTitleBar.Fullscreen")]
	public class ActivityEditUser : Activity
	{
		/// <summary>
		/// Both come from the same "main" preferences; pedit is made once and reused, so its puts
		/// take effect only when Commit runs after a successful update.
		/// </summary>
		ISharedPreferences p;
		ISharedPreferencesEditor pedit;
		EditText textFirstname;
		EditText textLastname;
		EditText textCompany;
		EditText textNotification;
		/// <summary>
		/// Neither password field is filled from or saved to preferences, so both start empty on
		/// every visit and are only read when sending.
		/// </summary>
		EditText textNewPassword;
		EditText textNewPassword2;
		CheckBox checkNotification;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestedOrientation = ScreenOrientation.Portrait;
			p = GetSharedPreferences ("main", FileCreationMode.Private);
			pedit = p.Edit ();
			SetContentView (Resource.Layout.EditUser);

			FindViewById<TextView> (Resource.Id.labelEditUser).Text = "Benutzerdaten ändern";
			EditText textUser = FindViewById<EditText> (Resource.Id.editTextUser);
			textUser.Text = p.GetString ("accountname", string.Empty);
			// The account name is locked and never sent; the server is addressed by the stored
			// account id and token instead.
			textUser.Enabled = false;
			textFirstname = FindViewById<EditText> (Resource.Id.editTextFirstname);
			textFirstname.Text = p.GetString ("firstname", string.Empty);
			textLastname = FindViewById<EditText> (Resource.Id.editTextLastname);
			textLastname.Text = p.GetString ("lastname", string.Empty);
			textCompany = FindViewById<EditText> (Resource.Id.editTextCompany);
			textCompany.Text = p.GetString ("company", string.Empty);
			textNotification = FindViewById<EditText> (Resource.Id.editTextNotification);
			textNotification.Text = p.GetString ("outboundemail", string.Empty);
			checkNotification = FindViewById<CheckBox> (Resource.Id.checkNotification);
			checkNotification.Checked = p.GetBoolean ("notification", false);
			textNewPassword = FindViewById<EditText> (Resource.Id.editTextNewPassword);
			textNewPassword2 = FindViewById<EditText> (Resource.Id.editTextNewPassword2);

			FindViewById<Button> (Resource.Id.buttonEditUser).Click += HandleEditUser;
		}

		void HandleEditUser (object sender, EventArgs e)
		{
			try {
				CytavoProxy proxy = new CytavoProxy ();
				// The call runs inside the click handler and waits for the answer. Missing
				// preferences go out as empty strings.
				RegisterValue edit = proxy.updateUser (p.GetString ("token", string.Empty), p.GetString ("accountid", string.Empty), textNewPassword.Text, textNewPassword2.Text,
					textFirstname.Text, textLastname.Text, textCompany.Text, textNotification.Text, checkNotification.Checked);
				// A code other than 0, 2, 3 or 4 (e.g. 1) matches no case, so nothing is shown and
				// the form stays open.
				switch (edit.register) {
				case 0:
					// Local copies change only after the server accepted the update; the new
					// password is not kept locally.
					pedit.PutString ("firstname", textFirstname.Text);
					pedit.PutString ("lastname", textLastname.Text);
					pedit.PutString ("company", textCompany.Text);
					pedit.PutString ("outboundemail", textNotification.Text);
					pedit.PutBoolean ("notification", checkNotification.Checked);
					pedit.Commit ();
					Toast.MakeText (this, "Benutzerdaten erfolgreich geändert.", ToastLength.Long).Show ();
					Finish ();
					break;
				case 2:
					Toast.MakeText (this, "Fehler! Sie sind nicht berechtigt.", ToastLength.Long).Show ();
					break;
				case 3:
					Toast.MakeText (this, "Änderung fehlgeschlagen. Unvollständige Daten.", ToastLength.Long).Show ();
					break;
				case 4:
					Toast.MakeText (this, "Änderung fehlgeschlagen. Die Passwörter stimmen nicht überein.", ToastLength.Long).Show ();
					break;
				}
			} catch (Exception) {
				// Every exception, including a server fault, ends here with the same connection
				// message.
				Toast.MakeText (this, "Bitte überprüfen Sie Ihre Internetverbindung.", ToastLength.Long).Show ();
			}
		}
	}
}
