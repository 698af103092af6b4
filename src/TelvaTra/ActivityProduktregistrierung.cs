/*
 * Walks the user through registering one scanned product on three screens that replace each other
 * in the same activity. The first shows the article details, the second takes the check date and
 * free text, and an optional date-picker screen sits in between. OnCreate looks up the scanned
 * string passed as "artikel" and wires the next button only when the article is found. The chosen
 * check date, the free text, the serial number and the article table must survive the layout
 * swaps, so they live in fields, and each return to step two redraws from them. The register
 * button sends the data to the server and, depending on the returned code, also stores it in the
 * local product file.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Views;
using System.IO;
using cytavoLibrary;

namespace telvaTra
{
	[Activity (Label = "ActivityProduktregistrierung", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]					
	public class ActivityProduktregistrierung : Activity
	{
		#region private
		private string artikel;
		private string seriennummer;
		private ISharedPreferences p;
		private ISharedPreferencesEditor pedit;
		#endregion
		#region UI
		DatePicker dp;
		TextView textPruedatum;
		#endregion
		#region Parameter
		System.Collections.Hashtable ht;
		private string freitext = string.Empty;
		/// <summary>
		/// DateTime.MinValue marks that no valid date has been chosen yet. A MinValue date is sent
		/// as "invalid" on registration and leaves the date text empty in step two.
		/// </summary>
		private DateTime? pruefdatum = DateTime.MinValue;
		#endregion
		protected override void OnCreate (Bundle bundle)
		{
			
			base.OnCreate (bundle);
			RequestedOrientation=Android.Content.PM.ScreenOrientation.Portrait;
			p = GetSharedPreferences ("main", FileCreationMode.Private);
			pedit = p.Edit ();
			SetContentView (Resource.Layout.ActivityProduktregistrierung);			
			Android.OS.Bundle b = Intent.Extras;			
			artikel = b.GetString ("artikel");
			DateTime tmpPruef;
			// An absent or unparsable pruefdatum extra leaves the field at MinValue.
			if (DateTime.TryParse (b.GetString ("pruefdatum"), out tmpPruef)) {
				pruefdatum = tmpPruef;
			}
			ht = CytavoHelper.FindArticle2014 (p.GetString ("datasource", string.Empty), artikel);

			if (ht != null && ht.Count > 0) {
				// The serial number is the text after the first '?' of the scanned string with
				// spaces, '/', '-' and ';' removed, so ABC?12 3/4-5 gives 12345. Without a '?',
				// the serial number stays null.
				var parameter = artikel.Split ('?');
				if (parameter.Length > 1) {
					seriennummer = parameter [1].Replace (" ", string.Empty).Replace ("/", string.Empty).Replace ("-", string.Empty).Replace (";", string.Empty);
				}
				ImageView iv = this.FindViewById<ImageView>(Resource.Id.produktregIvKategorie);
				iv.SetImageResource (Resource.Drawable.IconWhite);
				((TextView)FindViewById (Resource.Id.produktregKategorie)).Text = ht ["Produktbezeichnung kurz"].ToString ();
				((TextView)FindViewById (Resource.Id.produktregArtikelnummer)).Text = ht ["Artikelnummer_original"].ToString ();
				string filecheck = p.GetString ("picturespath", string.Empty) + ht ["Produktbild"].ToString () + ".jpg";
				if (File.Exists (filecheck)) {
					ImageView ivprodukt = (ImageView)FindViewById (Resource.Id.produktregIvProdukt);
					var options = new BitmapFactory.Options ();
					options.InSampleSize = 3;
					Bitmap bitmap = BitmapFactory.DecodeFile (filecheck, options);
					ivprodukt.SetImageBitmap (bitmap);
				}
				// When the lookup fails, this button is never wired, so the user cannot reach step
				// two.
				ImageButton btn = FindViewById<ImageButton> (Resource.Id.produktregBtnNext);
				btn.Click += this.HandleProduktReg;
			}
		}

		void InitLayoutStep2 ()
		{
			// Replacing the content view discards step one's views and any earlier step-two views,
			// so handlers and texts are set up again from the fields each time.
			SetContentView (Resource.Layout.ActivityProduktregistrierungStep2);
			ImageButton btnkalender = FindViewById<ImageButton> (Resource.Id.produktregBtnKalender);
			btnkalender.Click += this.HandleDatumAuswaehlen;
			textPruedatum = FindViewById<TextView> (Resource.Id.produktregTextPruedatum);
			if (pruefdatum != null && pruefdatum != DateTime.MinValue) {
				textPruedatum.Text = pruefdatum.Value.ToShortDateString ();
			}
			
			EditText edittextFreitext = FindViewById<EditText> (Resource.Id.produktregEditTextFeitext);
			// Restores text typed before a trip to the date picker. TextChanged keeps the field in
			// step with the edit box from then on.
			edittextFreitext.Text = freitext;			
			edittextFreitext.TextChanged += delegate{
				freitext = edittextFreitext.Text;
			};
			ImageButton btnProdukt = FindViewById<ImageButton> (Resource.Id.produktregBtnRegistrieren);
			btnProdukt.Click += this.HandleProduktRegistrieren;
		}

		void HandleProduktRegistrieren (object sender, EventArgs e)
		{
			try {
				// Registration proceeds only when the local product file named in preferences
				// exists. Otherwise the click does nothing.
				if (File.Exists (p.GetString ("meineprodukte", string.Empty))) {
					// The date is sent as a four-digit year, month and day joined by dashes, with
					// leading zeros on month and day. MinValue is sent as "invalid" instead.
					string pd = pruefdatum != null ? pruefdatum.Value.ToString ("yyyy-MM-dd") : string.Empty;
					if (pruefdatum != null && pruefdatum == DateTime.MinValue) {
						pd = "invalid";
					}
					CytavoProxy ap = new CytavoProxy ();
					RegisterProductValue rp = ap.registerProduct (p.GetString ("token", string.Empty), p.GetString ("accountid", string.Empty), ht ["Artikelnummer_original"].ToString (), seriennummer, pd, freitext);
					// Codes 0 and 4 also write the product to the local file and close the screen.
					// Codes 3 and 6 close it without a local write. Codes 2 and 5 keep it open so
					// the user can retry, and code 1 throws into the catch below.
					switch (rp.register) {
						case 0:
							CytavoHelper.RegisterProductLocal (p.GetString ("meineprodukte", string.Empty), p.GetString ("accountid", string.Empty), ht ["Produktbezeichnung kurz"].ToString (), ht ["Artikelnummer_original"].ToString (), seriennummer, pd, freitext);
							Toast.MakeText (this, "Produkt erfolgreich registriert.", ToastLength.Long).Show ();						
							this.Finish ();
							break;
						case 1:
							throw new Exception ();
						case 2:
							Toast.MakeText (this, "Fehler! Sie sind nicht berechtigt.", ToastLength.Long).Show ();
							break;
						case 3:
							Toast.MakeText (this, "Produkt bereits von einem anderen Benutzer registriert.", ToastLength.Long).Show ();
							this.Finish ();
							break;
						case 4:
							CytavoHelper.RegisterProductLocal (p.GetString ("meineprodukte", string.Empty), p.GetString ("accountid", string.Empty), ht ["Produktbezeichnung kurz"].ToString (), ht ["Artikelnummer_original"].ToString (), seriennummer, pd, freitext);
							Toast.MakeText (this, "Produkt bereits von Ihnen registriert.", ToastLength.Long).Show ();
							this.Finish ();
							break;
						case 5:
							Toast.MakeText (this, "Fehler: Das Prüfdatum muss eingegeben werden.", ToastLength.Long).Show ();
							break;
						case 6:
							Toast.MakeText (this, "Produkt wurde von Ihnen bereits registriert und ausgemustert und kann daher nicht erneut registriert werden.", ToastLength.Long).Show ();
							this.Finish ();
							break;
					}						
				}
			} catch (Exception ex) {
				// Any exception from the server call or the local write, including the one thrown
				// for code 1, ends here with the same connection message.
				Toast.MakeText (this, "Fehler: Bitte überprüfen Sie Ihre Internetverbindung.", ToastLength.Long).Show ();

			}
		}
        void HandleProduktReg (object sender, EventArgs e)
		{
			InitLayoutStep2 ();
		}
		void HandleDatumAuswaehlen (object sender, EventArgs e)
		{
			// The date picker replaces step two, and HandleDatumAuswahl rebuilds step two's views
			// afterwards.
			SetContentView (Resource.Layout.ActivityDatumAuswaehlen);
						
			dp = FindViewById<DatePicker> (Resource.Id.DatumAuswaehlenDatePicker);
			// DatePicker months are zero-based, so the picker opens on January 1 of the year five
			// years before the current one.
			dp.UpdateDate (DateTime.Now.Year - 5, 0, 1);
			ImageButton imagebuttonToday = FindViewById<ImageButton> (Resource.Id.DatumAuswaehlenIbHeute);
			imagebuttonToday.Click += (sender2, e2) => {
				// Month-1 converts the 1-based DateTime month to the picker's 0-based month. The
				// today button then runs the same handler as the OK button.
				dp.UpdateDate (DateTime.Now.Year, DateTime.Now.Month-1, DateTime.Now.Day);
				this.HandleDatumAuswahl (sender2, e2);
			}
			;
			ImageButton imagebutton = FindViewById<ImageButton> (Resource.Id.DatumAuswaehlenIbOk);
			imagebutton.Click += this.HandleDatumAuswahl;
		}

		void HandleDatumAuswahl (object sender, EventArgs e)
		{
			// Adds 1 back to the picker's 0-based month. The date is built at midnight and
			// compared with the current time, so today passes, while tomorrow resets the date to
			// MinValue and shows the warning.
			pruefdatum = new DateTime (dp.Year, dp.Month+1, dp.DayOfMonth);
			if (pruefdatum == null || pruefdatum.Value > DateTime.Now) {
				pruefdatum = DateTime.MinValue;
				Toast.MakeText (this, "Ungültiges Datum: Gewähltes Datum liegt in der Zukunft", ToastLength.Long).Show ();
			}
			InitLayoutStep2 ();
		}
	}
}
