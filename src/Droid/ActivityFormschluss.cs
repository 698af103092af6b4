/*
 * Computes three counts from a load's mass, a sliding friction coefficient set on a seek bar, a
 * row of a fixed coefficient table and an element's load capacity, and shows them in the textDgl
 * fields. Every confirmed edit field, seek bar change or accepted sub-activity result ends in
 * BerechnungFormschluss. That method reads the current view values again each time and keeps no
 * results of its own. The friction value can also come back from ActivityReibbeiwert (request 1),
 * and a scanned code (request 2) is looked up in the data source named in the "main" preferences.
 * A "Faktor 4" product found there fills and locks the capacity and length fields.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Hardware;

using cytavoLibrary;

namespace telvaTra
{
    [Activity (Label = "ActivityFormschluss")]			
	public class ActivityFormschluss : Activity
	{
		/// <summary>
		/// Rows are picked by the Gesamtmasse seek bar progress and columns feed textDgl1 to
		/// textDgl3, so that progress has to stay within 0 to 2 for the lookup to be in range.
		/// </summary>
		float[,] fahrzeugmasse = new float[3,3] { { 0.9f, 0.7f, 0.5f }, { 0.9f, 0.6f, 0.5f }, { 0.8f, 0.5f, 0.5f } };
		/// <summary>
		/// The "main" preferences supply the "datasource" path for the article lookup and the
		/// "picturespath" prefix for product images.
		/// </summary>
		ISharedPreferences p;
		ISharedPreferencesEditor pedit;
		
		EditText editTextLadeeinheit;
		EditText editTextLaengeSperrelement;
		SeekBar sbGesamtmasse;
		SeekBar sbGleitreibbeiwert;
		EditText editTextBelastbarkeit;
		ImageButton imageButtonGleitReibbeiwert;
		ImageButton imageButtonScan;
		ImageButton imageButtonInfo;
		TextView textGleitreibbeiwertValue;
		TextView textBelastbarkeitValue;
		/// <summary>
		/// Added to the entered capacity in each of the three divisors of BerechnungFormschluss;
		/// nothing shown here changes it from 0.
		/// </summary>
		int offsetBelastbarkeit = 0;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
            // Create your application here
            SetContentView(Resource.Layout.MainFormschluss);


            p = GetSharedPreferences("main", FileCreationMode.Private);
            pedit = p.Edit();


            imageButtonInfo = FindViewById<ImageButton>(Resource.Id.imageButton4);
            // Opens ActivityKontakt and passes the page name under the "html" key.
            imageButtonInfo.Click += (sender, e) =>
            {
                Intent i = new Intent(this, typeof(ActivityKontakt));
                Bundle b = new Bundle();
                b.PutString("html", "formschluss.html");
                i.PutExtras(b);
                StartActivity(i);
            };

            imageButtonScan = FindViewById<ImageButton>(Resource.Id.imageButtonScan);
			// Request code 2 routes the scanned code to the QR branch of OnActivityResult.
			imageButtonScan.Click += (sender, e) => {
				Intent i = new Intent(this, typeof(ActivityScan));
				Bundle b = new Bundle();
				b.PutBoolean("showButton", true);
				i.PutExtras(b);
				StartActivityForResult(i, 2);
			};
			
			imageButtonGleitReibbeiwert = FindViewById<ImageButton>(Resource.Id.imageButtonGleitReibbeiwert);
			// Request code 1 makes OnActivityResult read a float "value" as the new friction
			// coefficient.
			imageButtonGleitReibbeiwert.Click += (sender, e) => {
				Intent intent = new Intent(this, typeof(ActivityReibbeiwert));
				Bundle b = new Bundle();
				b.PutString("title", "Gleit-Reibbeiwert");
				intent.PutExtras(b);
				StartActivityForResult(intent, 1);
			};

            sbGesamtmasse = FindViewById<SeekBar>(Resource.Id.seekBarGesamtmasse);
            int stepSizeGesamtmasse = 1;
			sbGesamtmasse.ProgressChanged += (sender, e) => {
				// With a step of 1 the snap leaves the progress as it is, and the value then
				// serves directly as the row index into fahrzeugmasse.
				int newProgress = ((int)Math.Round((double)(e.Progress / stepSizeGesamtmasse))) * stepSizeGesamtmasse;
				((SeekBar)sender).Progress = newProgress;
				BerechnungFormschluss();
			};

            sbGleitreibbeiwert = FindViewById<SeekBar>(Resource.Id.seekBarGleitreibbeiwert);
			textGleitreibbeiwertValue = FindViewById<TextView>(Resource.Id.textGleitreibbeiwertValue);
			int stepSizeGleitreibbeiwert = 5;
            sbGleitreibbeiwert.ProgressChanged += (sender, e) =>
			{
				// Snaps to the nearest multiple of 5. For example, progress 37 gives 37/5 = 7.4,
				// which rounds to 7, times 5 is 35, and it is shown as 0.35 (progress divided by
				// 100).
				int newProgress = ((int)Math.Round((double)e.Progress / stepSizeGleitreibbeiwert)) * stepSizeGleitreibbeiwert;
				((SeekBar)sender).Progress = newProgress;
				textGleitreibbeiwertValue.Text = ((double)newProgress/100).ToString("N2");
				BerechnungFormschluss();
			};
			
			editTextBelastbarkeit = FindViewById<EditText>(Resource.Id.editTextMaxBelastung);
			editTextBelastbarkeit.EditorAction += (sender, e) => 
			{
                // Only Done or Next confirms the entry; any other editor action neither validates
                // nor recalculates.
                if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Next)
                {
					int val;
                    bool result = int.TryParse(editTextBelastbarkeit.Text, out val);
					// Text that is not an integer skips the range check and goes on to
					// BerechnungFormschluss, whose own float parse decides whether anything is
					// computed; integers outside 140 to 2800 are rejected.
					if (!result || ((val >= 140) && (val <= 2800)))
                    {
						InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                        imm.HideSoftInputFromWindow(editTextBelastbarkeit.WindowToken, 0);
						
						BerechnungFormschluss();
					}
                    else
                    {
						// The dialog does not block, so the focus and selection below are applied
						// while it is showing and leave the rejected value selected for retyping.
						new AlertDialog.Builder(this)
						.SetTitle("Fehler")
						.SetMessage("Der eingegebene Wert muss zwischen 140 und 2800 daN liegen.")
						.SetPositiveButton("ok", ((object sender2, DialogClickEventArgs e2) => {
								return;
								}))
						.Show();
                        editTextBelastbarkeit.RequestFocus();
                        editTextBelastbarkeit.SelectAll();
					}
                }
			};
			
			editTextLadeeinheit = FindViewById<EditText>(Resource.Id.editTextMassePackstueck);
			editTextLadeeinheit.EditorAction += (sender, e) => 
			{
				if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Next)
				{
					int val;
                    bool result = int.TryParse(editTextLadeeinheit.Text, out val);
					// Same handling as the capacity field, with the accepted mass range 1 to 50000
					// kg.
					if (!result || ((val >= 1) && (val <= 50000)))
					{
						InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
						imm.HideSoftInputFromWindow(editTextLadeeinheit.WindowToken, 0);
						
						BerechnungFormschluss();
					}
					else
					{
						new AlertDialog.Builder(this)
						.SetTitle("Fehler")
						.SetMessage("Der eingegebene Wert muss zwischen 1 und 50000 kg liegen.")
						.SetPositiveButton("ok", ((object sender2, DialogClickEventArgs e2) => {
						return;
						}))
						.Show();
						editTextLadeeinheit.RequestFocus();
						editTextLadeeinheit.SelectAll();
					}
				}
			};

			editTextLaengeSperrelement = FindViewById<EditText>(Resource.Id.editTextLaengeSperrelement);
			editTextLaengeSperrelement.EditorAction += (sender, e) => 
			{
                if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Next)
                {
					int val;
                    bool result = int.TryParse(editTextLaengeSperrelement.Text, out val);
					// Accepted range is 30 to 3200 mm; BerechnungFormschluss does not read this
					// field, so a valid entry only hides the keyboard and refreshes the results
					// from the other inputs.
					if (!result || ((val >= 30) && (val <= 3200)))
                    {
						InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                        imm.HideSoftInputFromWindow(editTextLaengeSperrelement.WindowToken, 0);
						
						BerechnungFormschluss();
					}
                    else
                    {
						new AlertDialog.Builder(this)
						.SetTitle("Fehler")
						.SetMessage("Der eingegebene Wert muss zwischen 30 und 3200 mm liegen.")
						.SetPositiveButton("ok", ((object sender2, DialogClickEventArgs e2) => {
								return;
								}))
						.Show();
                        editTextLaengeSperrelement.RequestFocus();
                        editTextLaengeSperrelement.SelectAll();
					}
                }
			};
		}
		
		/// <summary>
		/// For each table column it takes mass times the coefficient minus mass times the friction
		/// value, divides that by the capacity and rounds up. If the mass or capacity text does not
		/// parse as a float, it returns early and the displays keep their previous values.
		/// </summary>
		void BerechnungFormschluss()
		{
			float massePackstueck;
			float maxBelastung;
			
			if (editTextLadeeinheit == null || !float.TryParse(editTextLadeeinheit.Text, out massePackstueck))
				return;
						
			if (editTextBelastbarkeit == null || !float.TryParse(editTextBelastbarkeit.Text, out maxBelastung))
				return;
			
			// For example, 1000 kg, row 0 and friction progress 30 give 0.9·1000 − 0.3·1000 = 600,
			// and likewise 400 and 200. With a capacity of 140 daN the counts are ceil(4.29) = 5,
			// ceil(2.86) = 3 and ceil(1.43) = 2.
			float dgl1 = (fahrzeugmasse[sbGesamtmasse.Progress, 0] * massePackstueck) - (sbGleitreibbeiwert.Progress / 100f) * massePackstueck;
			float dgl2 = (fahrzeugmasse[sbGesamtmasse.Progress, 1] * massePackstueck) - (sbGleitreibbeiwert.Progress / 100f) * massePackstueck;
			float dgl3 = (fahrzeugmasse[sbGesamtmasse.Progress, 2] * massePackstueck) - (sbGleitreibbeiwert.Progress / 100f) * massePackstueck;
			
			// A zero or negative share, which happens when friction is at least the coefficient
			// (e.g. 0.6 against 0.5), is replaced by 1. With a capacity above 1 the displayed
			// count is then 1 rather than 0 or negative.
			if(dgl1 <= 0)
				dgl1 = 1f;
			if(dgl2 <= 0)
				dgl2 = 1f;
			if(dgl3 <= 0)
				dgl3 = 1f;

            TextView textDgl1 = FindViewById<TextView>(Resource.Id.textDgl1);
            // Math.Ceiling raises any fraction to the next whole count, and "N0" prints it without
            // decimals.
            textDgl1.Text = Math.Ceiling((dgl1 / (maxBelastung + offsetBelastbarkeit))).ToString("N0");

			TextView textDgl2 = FindViewById<TextView>(Resource.Id.textDgl2);
			textDgl2.Text = Math.Ceiling((dgl2 / (maxBelastung + offsetBelastbarkeit))).ToString("N0");
			
			TextView textDgl3 = FindViewById<TextView>(Resource.Id.textDgl3);
			textDgl3.Text = Math.Ceiling((dgl3 / (maxBelastung + offsetBelastbarkeit))).ToString("N0");
		}
		
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{			
			// Cancelled sub-activities leave all inputs and results unchanged.
			if (resultCode == Result.Ok)
			{
				switch (requestCode)
				{
					case 1:
						// If "value" is missing, the text falls back to the current seek bar value
						// divided by 100.
						textGleitreibbeiwertValue.Text = data.GetFloatExtra("value", ((float)sbGleitreibbeiwert.Progress)/100).ToString("N2");
						// Progress becomes the value times 100, rounded up, so 0.5 gives 50. When
						// the progress changes, the ProgressChanged handler snaps it to a multiple
						// of 5, rewrites the text and recalculates.
						sbGleitreibbeiwert.Progress = (int)Math.Ceiling(data.GetFloatExtra("value", 0) * 100);
                        break;
                    case 2:
                        if (data.HasExtra("qr"))
                        {
                            // The path comes from the "datasource" preference and is an empty
                            // string when nothing is stored.
                            string datasourcePath = p.GetString("datasource", string.Empty);
                            string qr = data.GetStringExtra("qr");


                            AlertDialog.Builder dlgAlert = new AlertDialog.Builder(this);


                            Hashtable _item = CytavoHelper.FindArticle2014(datasourcePath, qr);
                            // A null or empty table means the scanned code is not known in the
                            // data source.
                            if (_item == null || (_item.Count == 0))
                            {
                                dlgAlert.SetMessage("Produkt wurde nicht gefunden");
                                dlgAlert.SetTitle("Formschluss");
                                dlgAlert.SetPositiveButton("Ok", delegate(object sender2, DialogClickEventArgs e2)
                                {
                                    return;
                                });
                                dlgAlert.Show();
                            }
                            else
                            {
                                HandleProductScanned(_item);
                            }

                        }
                        break;
				}
			}
		}

        /// <summary>
        /// Only the product group "Faktor 4" can be calculated; any other group gets the same
        /// "cannot be calculated" dialog.
        /// </summary>
        void HandleProductScanned(Hashtable ht)
        {
            Boolean showMessage = false;
            string picPath = string.Empty;


            if (ht["Produktgruppe"].ToString() != null)
            {
                switch (ht["Produktgruppe"].ToString())
                {
                    case "Faktor 4":
                        {
                            TextView _bez = FindViewById<TextView>(Resource.Id.textViewArtikelbezeichnung);
                            _bez.Text = "Produkt " + ht["Artikelnummer"].ToString();
                            float _fval;
                            // If the capacity does not parse, the field stays editable with its
                            // old text and showMessage suppresses the calculation. If it parses,
                            // it is written as whole daN and the field is locked.
                            if (!float.TryParse(ht["Belastbarkeit daN"].ToString(), out _fval))
                            {
                                showMessage = true;
                            }
                            else
                            {
                                this.editTextBelastbarkeit.Text = _fval.ToString("N0");
                                // Nothing in this code re-enables these fields, so after a scan
                                // they keep the product's values.
                                this.editTextBelastbarkeit.Enabled = false;
                            }

                            // A missing or unparsable adjustment range does not block the
                            // calculation; the length field simply stays as it was.
                            if (float.TryParse(ht["Verstellbereich bis"].ToString(), out _fval))
                            {
                                this.editTextLaengeSperrelement.Text = _fval.ToString("N0");
                                this.editTextLaengeSperrelement.Enabled = false;
                            }

                            // The path joins the picturespath prefix, the "Produktbild" value and
                            // ".jpg" with no separator added, so the stored prefix has to include
                            // any trailing separator.
                            picPath = p.GetString("picturespath", string.Empty) + ht["Produktbild"].ToString() + ".jpg";
                            if (File.Exists(picPath))
                            {
                                ImageView imageView = FindViewById<ImageView>(Resource.Id.imageViewProduct);
                                BitmapFactory.Options options = new BitmapFactory.Options();
                                // A sample size above 1 makes the decoder return a subsampled,
                                // smaller bitmap, which limits memory for the preview.
                                options.InSampleSize = 3;
                                Bitmap _bm = BitmapFactory.DecodeFile(picPath, options);
                                imageView.SetImageBitmap(_bm);

                            }




                            // Only a failed capacity parse sets showMessage.
                            if (showMessage)
                            {
                                AlertDialog.Builder dlgAlert = new AlertDialog.Builder(this);
                                dlgAlert.SetMessage("Dieses Produkt kann nicht berechnet werden.");
                                dlgAlert.SetTitle("Formschluss");
                                dlgAlert.SetPositiveButton("Ok", delegate(object sender2, DialogClickEventArgs e2)
                                {
                                    return;
                                });
                                dlgAlert.Show();
                            }
                            else
                            {
                                //Berechnung anstossen
                                BerechnungFormschluss();
                            }
                        }
                        break;

                    default:
                        {
                            AlertDialog.Builder dlgAlert = new AlertDialog.Builder(this);
                            dlgAlert.SetMessage("Dieses Produkt kann nicht berechnet werden.");
                            dlgAlert.SetTitle("Formschluss");
                            dlgAlert.SetPositiveButton("Ok", delegate(object sender2, DialogClickEventArgs e2)
                            {
                                return;
                            });
                            dlgAlert.Show();
                        }
                        break;
                }
            }
            else
            {
                AlertDialog.Builder dlgAlert = new AlertDialog.Builder(this);
                dlgAlert.SetMessage("Dieses Produkt kann nicht berechnet werden.");
                dlgAlert.SetTitle("Formschluss");
                dlgAlert.SetPositiveButton("Ok", delegate(object sender2, DialogClickEventArgs e2)
                {
                    return;
                });
                dlgAlert.Show();
            }
        }
	}
}
