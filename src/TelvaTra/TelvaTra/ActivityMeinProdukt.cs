/*
 * Shows one stored product, chosen by the article and serial number passed in the starting intent,
 * and lets the user start an inspection of it or retire it. OnCreate reads the shared "main"
 * preferences, looks the product up through CytavoHelper, and builds the screen only when exactly
 * one match comes back. The screen fills its text fields, a subsampled picture and a status icon
 * from that product. Retiring first asks the remote proxy; on result 0 or 3 the product is then
 * removed from the local list, and result 0 can also open a mail chooser with a filled HTML
 * template.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZXing;
using Result = Android.App.Result;
using cytavoLibrary;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;


namespace telvaTra
{
	[Activity (Label = "ActivityMeinProdukt",Theme = "@android:style/Theme.NoTitleBar.Fullscreen")]			
	public class ActivityMeinProdukt : Activity
	{
		/// <summary>
		/// Every method reads its settings from these preferences: login token, account id, local
		/// product list, data source, picture folder and mail recipient.
		/// </summary>
		ISharedPreferences p;
		string artikelnummer, seriennummer;
		/// <summary>
		/// Set only when the lookup yields exactly one product. The button handlers that use it are
		/// attached in InitLayout, which runs only after it is set.
		/// </summary>
		MyProduct produkt;
	
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestedOrientation = ScreenOrientation.Portrait;
			p = this.GetSharedPreferences("main", FileCreationMode.Private);		

			// The caller must supply the "artikelnummer" and "seriennummer" extras.
			Bundle b = Intent.Extras;
			artikelnummer = b.GetString("artikelnummer");
			seriennummer = b.GetString("seriennummer");
			List<MyProduct> ht=CytavoHelper.GetMyProducts(p.GetString("meineprodukte",string.Empty),p.GetString("datasource",string.Empty),p.GetString("accountid",string.Empty),artikelnummer,seriennummer);
			// With zero or several matches InitLayout is skipped, so the activity shows no content
			// view and no buttons.
			if (ht.Count==1) {
				produkt=ht[0];
				InitLayout();
			}
		}

		void InitLayout()
		{
			SetContentView (Resource.Layout.MeinProdukt);


			TextView textKurzbezeichnung = FindViewById<TextView>(Resource.Id.textKurzbezeichnung);
			textKurzbezeichnung.Text=produkt.Kurzbezeichnung;

			ImageView imageProdukt = FindViewById<ImageView> (Resource.Id.imageProdukt);
			BitmapFactory.Options options=new BitmapFactory.Options();
			options.InSampleSize=3;
			// The path is the stored picture folder joined directly to the image name plus ".jpg",
			// so the folder setting must end with a separator.
			var tempbild=BitmapFactory.DecodeFile(p.GetString("picturespath",string.Empty)+produkt.Produktbild+".jpg",options);
			imageProdukt.SetImageBitmap(tempbild);

			TextView textArtikel = FindViewById<TextView>(Resource.Id.textArtikel);
			textArtikel.Text=produkt.Artikelnummer;

			TextView textSeriennummer = FindViewById<TextView>(Resource.Id.textSeriennummer);
			textSeriennummer.Text=produkt.Seriennummer;

			TextView textPruefdatum = FindViewById<TextView>(Resource.Id.textPruefdatum);
			textPruefdatum.Text = produkt.Pruefdatum;

			TextView textFreitext = FindViewById<TextView>(Resource.Id.textFreitext);
			textFreitext.Text = produkt.Freitext;

			ImageView imageGueltig = FindViewById<ImageView>(Resource.Id.imageGueltig);
			int gueltig=MyProduct.Gueltig(produkt.Pruefdatum);
			// Validity codes 0, 1 and 2 select the grey, red and green icon; any other code keeps
			// the icon from the layout.
			switch (gueltig) {
			case 0:
				imageGueltig.SetImageResource (Resource.Drawable.iconGrau);
				break;
			case 1:
				imageGueltig.SetImageResource (Resource.Drawable.iconRot);
				break;
			case 2:
				imageGueltig.SetImageResource (Resource.Drawable.iconGruen);
				break;
			default:
				break;
			}
			
			Button button = FindViewById<Button> (Resource.Id.buttonProduktPruefen);
			button.Click += HandleProduktPruefen;

			Button buttonAusmustern = FindViewById<Button> (Resource.Id.buttonProduktAusmustern);
			buttonAusmustern.Click += HandleProduktAusmustern;

		}
						

		void HandleProduktAusmustern(object sender, EventArgs e)
		{
			// "Ja, mit Nachricht" retires and offers a mail, "Ja" only retires, and "Nein" does
			// nothing.
			new AlertDialog.Builder(this)
				.SetTitle("Produkt ausmustern")
				.SetMessage("Sind Sie sicher, dass Sie dieses Produkt ausmustern möchten?")
				.SetPositiveButton("Ja, mit Nachricht",(s,ea)=>{ProduktAusmustern(true);})
				.SetNeutralButton("Ja",(s,ea)=>{ProduktAusmustern(false);})
				.SetNegativeButton("Nein",(s,ea)=>{})
				.Show();
		}

		void ProduktAusmustern(bool message)
		{
			CytavoProxy proxy = new CytavoProxy();
			UnregisterProductValue upv;
			// Any exception from the remote call becomes code -1, which lands in the default
			// branch and shows the connection message.
			try {
				upv=proxy.unregisterProduct(p.GetString("token",string.Empty),p.GetString("accountid",string.Empty),produkt.Artikelnummer,produkt.Seriennummer);
			} catch (Exception) {
				upv=new UnregisterProductValue{unregister=-1};
			}
			// Codes 0 and 3 both remove the product locally and close the screen. Code 2 and all
			// other codes show a dialog and leave the screen open.
			switch (upv.unregister) {
			case 0:
				if (CytavoHelper.UnregisterProductLocal(p.GetString("meineprodukte",string.Empty),p.GetString("accountid",string.Empty),produkt.Artikelnummer,produkt.Seriennummer)) {
					if (message) {
						Intent mailintent=new Intent(Intent.ActionSend);
						mailintent.SetType("text/html");
						mailintent.PutExtra(Intent.ExtraEmail,new string[]{p.GetString("outboundemail",string.Empty)});
						mailintent.PutExtra(Intent.ExtraSubject,"Cytavo Produkt ausgemustert");
						// The mail body is an HTML asset whose ###…### placeholders are replaced
						// with the product's name, numbers and inspection date.
						var streamreader=new StreamReader(this.Assets.Open("mailAusgemustert.html"));
						var html=streamreader.ReadToEnd();
						streamreader.Close();
						html=html.Replace("###PRODUKT###",produkt.Kurzbezeichnung);
						html=html.Replace("###ARTIKELNUMMER###",produkt.Artikelnummer);
						html=html.Replace("###SERIENNUMMER###",produkt.Seriennummer);
						html=html.Replace("###ZERTIFIKATSPRUEFUNG###",produkt.Pruefdatum);
						mailintent.PutExtra(Intent.ExtraText,Android.Text.Html.FromHtml(html));
						StartActivity(Intent.CreateChooser(mailintent,"Cytavo Produkt ausgemustert"));
					}
					Toast.MakeText(this,"Info: Das Produkt wurde ausgemustert.",ToastLength.Long).Show();
					// The chooser was already started, so closing this screen does not cancel it.
					Finish();
				} else {
					new AlertDialog.Builder(this)
						.SetTitle("Fehler")
						.SetMessage("Produkt wurde online ausgemustert, konnte jedoch lokal nicht ausgemustert werden.")
						.SetPositiveButton("Ok",(s,ea)=>{Finish();})
						.Show();
				}
				break;
			case 2:
				new AlertDialog.Builder(this)
					.SetTitle("Fehler")
					.SetMessage("Sie sind nicht berechtigt.")
					.SetPositiveButton("Ok",(s,ea)=>{})
					.Show();
				break;				
			case 3:
				// The toast appears before the local removal is tried, so it shows even when that
				// removal then fails.
				Toast.MakeText(this,"Info: Das Produkt wurde online bereits ausgemustert.",ToastLength.Long).Show();
				if (!CytavoHelper.UnregisterProductLocal(p.GetString("meineprodukte",string.Empty),p.GetString("accountid",string.Empty),produkt.Artikelnummer,produkt.Seriennummer)) {
					new AlertDialog.Builder(this)
						.SetTitle("Fehler")
						.SetMessage("Produkt konnte lokal nicht ausgemustert werden.")
						.SetPositiveButton("Ok",(s,ea)=>{Finish();})
						.Show();	
				} else {
					Finish();
				}
				break;				
			default:
				new AlertDialog.Builder(this)
					.SetTitle("Fehler")
					.SetMessage("Bitte überprüfen Sie Ihre Internetverbindung.")
					.SetPositiveButton("Ok",(s,ea)=>{})
					.Show();
				break;
			}
		}

		void HandleProduktPruefen(object sender, EventArgs e)
		{
			// Hands the product to the inspection screen as already scanned, then closes this one
			// so Back does not return here.
			Intent intent = new Intent(this,typeof(ActivityProduktpruefung));
			Bundle b = new Bundle();
			b.PutString("artikel",produkt.Artikelnummer);
			b.PutString("serial",produkt.Seriennummer);
			b.PutBoolean("scanned",true);
			intent.PutExtras(b);
			StartActivity (intent);
			Finish();
		}
	
		/// <summary>
		/// Empty and without a base call, so results from started activities are ignored.
		/// </summary>
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
		}

		
	}
}
