/*
 * Registration form that only sends its data after a disclaimer step. Tapping register opens
 * ActivityHaftungsausschluss for a result with request code 1. Only an Ok result whose
 * "disclaimer" extra is true leads to FinishRegister, which passes every field to createUser and
 * turns the returned code into a message. An Ok result without acceptance closes the form.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using cytavoLibrary;
using Android.Content.PM;

namespace telvaTra
{
	[Activity (Label = "ActivityRegister", Theme = "@android:style/Theme.NoTitleBar.Fullscreen")]			
	public class ActivityRegister : Activity
	{
		ImageButton buttonRegister;
		Button buttonCancelRegister;
		EditText textRegisterMail;
		EditText textRegisterPass;
		EditText textRegisterPass2;
		EditText textRegisterFirstname;
		EditText textRegisterLastname;
		EditText textRegisterCompany;
		EditText textRegisterMailout;
		CheckBox checkNotification;
		
		public ActivityRegister ()
		{
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Registration);

            RequestedOrientation = ScreenOrientation.Portrait;
			
			buttonRegister = FindViewById<ImageButton>(Resource.Id.buttonRegister);
			buttonCancelRegister = FindViewById<Button>(Resource.Id.buttonCancelRegister);
			textRegisterMail = FindViewById<EditText>(Resource.Id.editTextEmail);
			textRegisterPass = FindViewById<EditText>(Resource.Id.editTextPass);
			textRegisterPass2 = FindViewById<EditText>(Resource.Id.editTextPass2);
			textRegisterFirstname = FindViewById<EditText>(Resource.Id.editTextFirstname);
			textRegisterLastname = FindViewById<EditText>(Resource.Id.editTextLastname);
			textRegisterCompany = FindViewById<EditText>(Resource.Id.editTextCompany);
			textRegisterMailout = FindViewById<EditText>(Resource.Id.editTextReminder);
			checkNotification = FindViewById<CheckBox>(Resource.Id.checkNotification);
			
			buttonRegister.Click += HandleRegister;
			// Cancel closes the form without any server call.
			buttonCancelRegister.Click += delegate {
				Finish ();
			};
		}

		void HandleRegister (object sender, EventArgs e)
		{
			Intent intent = new Intent (this, typeof(ActivityHaftungsausschluss));
			// Request code 1 is the value OnActivityResult checks for.
			StartActivityForResult (intent, 1);
		}

		void FinishRegister ()
		{
			try {
				CytavoProxy proxy = new CytavoProxy ();
				RegisterValue register = proxy.createUser (textRegisterMail.Text, textRegisterPass.Text, textRegisterPass2.Text, 
					textRegisterFirstname.Text, textRegisterLastname.Text, textRegisterCompany.Text, textRegisterMailout.Text, checkNotification.Checked);
				// Code 0 closes the form after success. Codes 1, 3 and 4 keep the form open with a
				// reason, and any other code shows nothing.
				switch (register.register) {
				case 0:
					Toast.MakeText (this, "Registrierung erfolgreich.", ToastLength.Long).Show ();
					Finish ();
					break;
				case 1:
					Toast.MakeText (this, "Registrierung fehlgeschlagen. Benutzer bereits vorhanden.", ToastLength.Long).Show ();
					break;
				case 3:
					Toast.MakeText (this, "Registrierung fehlgeschlagen. Unvollständige Daten.", ToastLength.Long).Show ();
					break;
				case 4:
					Toast.MakeText (this, "Registrierung fehlgeschlagen. Die Passwörter stimmen nicht überein.", ToastLength.Long).Show ();
					break;
				}

			} catch (Exception e) {
				// The exception text is appended to the connection message.
				Toast.MakeText (this, "Bitte überprüfen Sie Ihre Internetverbindung."+e.Message, ToastLength.Long).Show ();
			}			
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			// Any result other than Ok, such as backing out of the disclaimer screen, is ignored,
			// and the filled-in form stays open.
			if (resultCode == Result.Ok) {
				if (requestCode == 1) {
					// A missing extra reads as false, so it is handled like a declined disclaimer.
					bool disclaimer = data.GetBooleanExtra ("disclaimer", false);
					if (disclaimer) {
						FinishRegister ();
					} else {
						Toast.MakeText (this, "Registrierung fehlgeschlagen. Sie müssen den Haftungsausschluss akzeptieren.", ToastLength.Long).Show ();
						Finish ();
					}
				}
			}
		}
	
	}
}
