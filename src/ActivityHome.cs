/*
 * Serves as the home screen. Its five image buttons either open the LaSi tabs, call Helper.Sync,
 * or launch ActivityScan with a request code (1 certificates, 3 registration, 4 inspection) and a
 * showButton flag. OnActivityResult routes each Ok result by that code. It looks the scanned qr
 * string up with CytavoHelper.FindArticle2014 against the datasource preference, then shows a
 * not-found dialog, opens a certificate PDF, or passes the qr on to ActivityProduktregistrierung
 * or ActivityProduktpruefung. OnResume rewires the registration button from the stored token each
 * time the activity returns.
 */
using System;  
using System.IO;  
using System.Text;  
using System.Data;  
using System.Collections;  

using Android.OS;  
using Android.App;  
using Android.Runtime;  
using Android.Util;  
using Android.Content;  
using Android.Content.PM;  
using Android.Content.Res;  
using Android.Graphics;  
using Android.Graphics.Drawables;  
using Android.Media;  
using Android.Net;  
using Android.Runtime;  
using Android.Text.Format;  
using Android.Views;  
using Android.Views.InputMethods;  
using Android.Widget;  

using ZXing;
using Result = Android.App.Result;

using cytavoLibrary;




namespace telvaTra
{
	[Activity (Label = "ActivityHome", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]			
	public class ActivityHome : Activity
	{
		private ImageButton buttonLaSi;
		private ImageButton buttonZertifikate;
		private ImageButton buttonProduktpruefung;
		private ImageButton buttonProduktregistrierung;
		private ImageButton buttonSync;
		/// <summary>
		/// The "main" preferences file supplies token, datasource and picturespath. It is opened in
		/// OnCreate before any handler can read it.
		/// </summary>
		private ISharedPreferences p;
		private ISharedPreferencesEditor pedit;
		/// <summary>
		/// Created in OnCreate with this activity. OnResume calls its HandleSyncAvailable on every
		/// resume.
		/// </summary>
		private Helper helper;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			helper = new Helper (this);
			p = GetSharedPreferences("main", FileCreationMode.Private);
			pedit = p.Edit ();
			
			SetContentView (Resource.Layout.Home);
			
			buttonLaSi = FindViewById<ImageButton> (Resource.Id.buttonLaSi);
			buttonZertifikate = FindViewById<ImageButton> (Resource.Id.buttonCertificates);
			buttonProduktpruefung = FindViewById<ImageButton> (Resource.Id.buttonProductInspection);	
			buttonProduktregistrierung = FindViewById<ImageButton> (Resource.Id.buttonProductRegistration);	
			buttonSync = FindViewById<ImageButton> (Resource.Id.buttonSync);
										
			buttonLaSi.Click += new EventHandler (HandleLaSi);					
			buttonZertifikate.Click += new EventHandler(HandleZertifikate);	
			// This detaches both possible handlers and then attaches HandleProduktregistrierung,
			// the same pattern OnResume uses. OnResume runs after OnCreate and replaces this
			// choice according to the token.
			buttonProduktregistrierung.Click -= new EventHandler(HandleProduktregistrierung);
			buttonProduktregistrierung.Click -= new EventHandler(HandleBenutzerregistrierung);
			buttonProduktregistrierung.Click +=  new EventHandler(HandleProduktregistrierung);
			buttonSync.Click += new EventHandler(HandleSync);
			buttonProduktpruefung.Click += new EventHandler(HandleProduktpruefung);					
		}
		
		void HandleLaSi (object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(ActivityLaSi));
			StartActivity(intent);
		}
		
		void HandleProduktpruefung (object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(ActivityScan));
			Bundle b = new Bundle();
			b.PutBoolean("showButton", true);
			intent.PutExtras(b);
			// OnActivityResult uses request code 4 to route the scan to the inspection branch. As
			// with certificates, showButton true is passed to the scanner.
			StartActivityForResult(intent, 4);
		}

		void HandleProduktregistrierung (object sender, EventArgs e)
		{	
			Intent intent = new Intent(this, typeof(ActivityScan));
			Bundle b = new Bundle();
			b.PutBoolean("showButton", false);
			intent.PutExtras(b);
			// Registration uses request code 3, and it is the only one of the three scan launches
			// that passes showButton false.
			StartActivityForResult(intent, 3);			
		}

		void HandleBenutzerregistrierung(object sender, EventArgs e)
		{
			// Assumes this activity is hosted inside a TabActivity: a null Parent, or a Parent of
			// another type, makes this line throw. Index 1 is the second tab of that host.
			TabHost tabHost = ((TabActivity)Parent).TabHost;
			tabHost.CurrentTab = 1;
		}		
		
		void HandleSync (object sender, EventArgs e)
		{
			Helper.Sync(this);
		}
		
		void HandleZertifikate (object sender, EventArgs e)
		{		
			Intent intent = new Intent(this, typeof(ActivityScan));
			Bundle b = new Bundle();
			b.PutBoolean("showButton", true);
			intent.PutExtras(b);
			StartActivityForResult(intent, 1);
		}
		
		protected override void OnResume ()
		{
 			base.OnResume ();
			// An empty or absent token selects user registration, and any stored token selects
			// product registration. A token saved while this screen was away takes effect on the
			// next resume.
			if (p.GetString ("token", string.Empty) != string.Empty) {
				buttonProduktregistrierung.SetImageResource(Resource.Drawable.button_produktregistrierung);
				buttonProduktregistrierung.Click -= new EventHandler(this.HandleProduktregistrierung);
				buttonProduktregistrierung.Click -= new EventHandler(this.HandleBenutzerregistrierung);
				buttonProduktregistrierung.Click +=  new EventHandler(this.HandleProduktregistrierung);
			} else {
				buttonProduktregistrierung.SetImageResource(Resource.Drawable.button_benutzerregistrierung);
				buttonProduktregistrierung.Click -= new EventHandler(HandleProduktregistrierung);
				buttonProduktregistrierung.Click  -= new EventHandler(HandleBenutzerregistrierung);
				buttonProduktregistrierung.Click  += new EventHandler(HandleBenutzerregistrierung);
			}
			helper.HandleSyncAvailable ();		
		}

		
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			string qr = string.Empty;
			// Only Result.Ok is handled. Cancelled or other results, and unknown request codes,
			// leave the screen unchanged.
			if (resultCode == Result.Ok) {
				switch (requestCode) {
				// Zertifikat QR
				case 1:
					if(data.HasExtra ("qr")) {
						qr = data.GetStringExtra("qr");
						AlertDialog.Builder alert = new AlertDialog.Builder(this);		
						Hashtable artikel = CytavoHelper.FindArticle2014(p.GetString("datasource", string.Empty), qr);
						if (artikel == null || artikel.Count == 0) {
							alert.SetMessage("Produkt wurde nicht gefunden");
							alert.SetTitle("Zertifikate und Infos");
							alert.SetPositiveButton("Ok", delegate { return; });
							alert.Show ();
						} else {
							// The path is plain concatenation, so picturespath must end with a
							// separator. For example, "/data/pics/" plus ZertifikatPDF "X1" gives
							// "/data/pics/X1.pdf".
							string certPath = p.GetString("picturespath", string.Empty) + artikel["ZertifikatPDF"] + ".pdf";
							if (System.IO.File.Exists(certPath)) {
								Console.WriteLine(certPath);
								String tempFile = Android.OS.Environment.ExternalStorageDirectory.ToString() + Java.IO.File.Separator + "tmpZertifikat.pdf";
								// The copy always goes to the same file name with overwrite on, so
								// each viewed certificate replaces the previous temporary copy.
								// The viewer intent is then pointed at that copy, not at certPath.
								System.IO.File.Copy(certPath, tempFile, true);
								
								Java.IO.File file = new  Java.IO.File(tempFile);
								Android.Net.Uri path = Android.Net.Uri.FromFile(file);
					            Intent objIntent = new Intent(Android.Content.Intent.ActionView);
					            objIntent.SetDataAndType(path,"application/pdf");
					            StartActivity(objIntent);
							}
							else {
								alert.SetMessage("Sorry, für dieses Produkt sind momentan noch kein Zertifikat und keine weiteren Informationen gespeichert.");
								alert.SetTitle("Zertifikate und Infos");
								alert.SetPositiveButton("Ok", delegate { return; });
								alert.Show ();
							}
						}
					}
					break;
				// Sync
				case 2 :
					if(data.HasExtra ("errors")) {
						// qr is reused here for the error text. Any non-whitespace errors take
						// precedence over the download notice, so the restart dialog appears only
						// for an error-free sync that reported downloads.
						qr = data.GetStringExtra("errors");
						if(qr.Trim().Length > 0){
							Toast.MakeText(this, "Synchronisierung wurde mit folgenden Fehlern abgeschlossen:\r\n" + qr, ToastLength.Long).Show();
						}
						else if(data.GetBooleanExtra("hasdownloads", false)){
							new AlertDialog.Builder(this).SetTitle("Hinweis")
								.SetMessage("Synchronisierung erfolgreich.\nDie Anwendung wird jetzt beendet, bitte starten Sie die Anwendung erneut.")
								.SetPositiveButton("OK", delegate { this.Finish (); return; })
								.Show();							
						}
					}
					break;
				// Registration QR
				case 3 :				
					if(data.HasExtra ("qr")) {
						qr = data.GetStringExtra("qr");
						AlertDialog.Builder alert = new AlertDialog.Builder(this);		
						Hashtable artikel = CytavoHelper.FindArticle2014(p.GetString("datasource", string.Empty), qr);
						if (artikel == null || artikel.Count == 0) {
							alert.SetMessage("Produkt wurde nicht gefunden");
							alert.SetTitle("Produktregistrierung");
							alert.SetPositiveButton("Ok", delegate { return; });
							alert.Show ();
						}
						else {
							Intent intent = new Intent(this, typeof(ActivityProduktregistrierung));
							Bundle b = new Bundle();
							// Only the raw qr string is forwarded. The Hashtable found here serves
							// just as an existence check.
							b.PutString("artikel", qr);
							intent.PutExtras(b);
							StartActivity(intent);
						}
					}
					break;
				// Products QR
				case 4 :
					if(data.HasExtra ("qr")) {
						qr = data.GetStringExtra("qr");
                        // scanned defaults to false when the scanner omits it, and it is forwarded
                        // unchanged alongside the qr.
                        bool scanned = data.GetBooleanExtra("scanned", false);
						AlertDialog.Builder alert = new AlertDialog.Builder(this);		
						Hashtable artikel = CytavoHelper.FindArticle2014(p.GetString("datasource", string.Empty), qr);
						if(artikel == null || artikel.Count == 0){
							alert.SetMessage("Produkt wurde nicht gefunden");
							alert.SetTitle("Produktprüfung");
							alert.SetPositiveButton("Ok", delegate { return; });
							alert.Show ();
						}
						else{
							Intent intent = new Intent(this, typeof(ActivityProduktpruefung));
							Bundle b = new Bundle();
							b.PutString("artikel", qr);
                            b.PutBoolean("scanned", scanned);
							intent.PutExtras(b);
							StartActivity(intent);				
						}
					}				
					break;
				}
			}
		}
		
		
		
	}
}
