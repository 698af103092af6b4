/*
 * Computes three rounded-up counts, for the forward, side and rear directions, from a load mass, a
 * pretension force, a friction coefficient, an angle and a mass class. Two text fields and three
 * seek bars feed BerechnungNiederzurren, and every accepted change recalculates. Friction and
 * angle can also be picked in helper screens (request codes 1 and 2). A scanned QR code (request
 * 3) looks up a product and, for nets and straps, takes over its pretension and locks that field.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using cytavoLibrary;


namespace telvaTra
{
	[Activity (Label = "ActivityNiederzurren")]			
	public class ActivityNiederzurren : Activity
	{
		ISharedPreferences p;
		ISharedPreferencesEditor pedit;

		EditText editTextLadeeinheit;
		EditText editTextVorspannkraft;

		SeekBar sbGesamtmasse, sbGleitreibbeiwert, sbNeigungswinkel;
		ImageButton imageButtonGleitReibbeiwert;
		ImageButton imageButtonNeigungswinkel;
		ImageButton imageButtonScan;
		ImageButton imageButtonInfo;

		TextView textGleitreibbeiwertValue;
		TextView textNeigungswinkelValue;

		TextView textFahrtrichtung, textSeitlich, textRueckwaertig;

		Intent activityScan;
		Intent activitySelect;
		Intent activityNeigungswinkel;
		Bundle b;


		/// <summary>
		/// Rows are picked by the mass seek bar's progress and columns are forward, side and rear,
		/// so that seek bar's range must stay within 0–2.
		/// </summary>
		float[,] fahrzeugmasse={{0.9f,0.7f,0.5f},{0.9f,0.6f,0.5f},{0.8f,0.5f,0.5f}};

		protected override void OnResume ()
		{
			base.OnResume ();
			System.GC.Collect();
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Niederzurren);
			p = this.GetSharedPreferences("main", FileCreationMode.Private);
			pedit = p.Edit ();

			textFahrtrichtung = FindViewById<TextView> (Resource.Id.textFahrtrichtung);
			textSeitlich = FindViewById<TextView> (Resource.Id.textSeitlich);
			textRueckwaertig = FindViewById<TextView> (Resource.Id.textRueckwaertig);

			imageButtonInfo=FindViewById<ImageButton>(Resource.Id.imageButtonInfo);
			// Opens the contact screen with the asset name of the help page to show.
			imageButtonInfo.Click+=(object sender, EventArgs e) => {
				Intent intent = new Intent(this,typeof(ActivityKontakt));
				Bundle bundle2=new Bundle();
				bundle2.PutString("html","niederzurren.html");
				intent.PutExtras(bundle2);
				this.StartActivity(intent);
			};
			
			imageButtonScan=FindViewById<ImageButton>(Resource.Id.imageButtonScan);
			imageButtonScan.Click += (object sender, EventArgs e) => {
				activityScan=new Intent(this,typeof(ActivityScan));
				b=new Bundle();
				b.PutBoolean("showButton",true);
				activityScan.PutExtras(b);
				// The scan result comes back in OnActivityResult under request code 3.
				StartActivityForResult(activityScan,3);
			};
			
			imageButtonGleitReibbeiwert = FindViewById<ImageButton> (Resource.Id.imageButtonGleitReibbeiwert);
			imageButtonGleitReibbeiwert.Click += (object sender, EventArgs e) => {
				Intent intent1 = new Intent(this,typeof(ActivityReibbeiwert));
				b=new Bundle();
				b.PutString("title","Gleit-Reibbeiwert");
				intent1.PutExtras(b);
				StartActivityForResult(intent1,1);
			};
			imageButtonNeigungswinkel = FindViewById<ImageButton> (Resource.Id.imageButtonNeigungswinkel);
			imageButtonNeigungswinkel.Click += HandleNeigungswinkel;
			

			sbGesamtmasse=FindViewById<SeekBar>(Resource.Id.seekGesamtmasse);
			int stepSizeGesamtmasse=1;
			// With step 1 the snapping changes nothing; note the integer division inside
			// Math.Round.
			sbGesamtmasse.ProgressChanged+=(object sender, SeekBar.ProgressChangedEventArgs e) => {
				((SeekBar)sender).Progress = (int)(Math.Round((double)(e.Progress/stepSizeGesamtmasse)) * stepSizeGesamtmasse);
				BerechnungNiederzurren();
			};
		
			sbGleitreibbeiwert=FindViewById<SeekBar>(Resource.Id.seekGleitreibbeiwert);
			textGleitreibbeiwertValue=FindViewById<TextView>(Resource.Id.textGleitreibbeiwertValue);
			int stepSizeGleitreibbeiwert=5;
			sbGleitreibbeiwert.ProgressChanged+=(object sender, SeekBar.ProgressChangedEventArgs e) => {
				// Snaps to multiples of 5, e.g. progress 37 → 7.4 → 7 → 35, shown as 0.35 in the
				// current culture. A snapped value maps to itself, so the change event this
				// assignment may trigger settles at once.
				int tempvalue=(int)(Math.Round((double)e.Progress/stepSizeGleitreibbeiwert) * stepSizeGleitreibbeiwert);
				((SeekBar)sender).Progress = tempvalue;
				textGleitreibbeiwertValue.Text=(tempvalue/100d).ToString("N2");
				BerechnungNiederzurren();
			};

			sbNeigungswinkel=FindViewById<SeekBar>(Resource.Id.seekNeigungswinkel);
			textNeigungswinkelValue=FindViewById<TextView>(Resource.Id.textNeigungswinkelValue);
			int stepSizeNeigungswinkel=1;
			sbNeigungswinkel.ProgressChanged += (object sender, SeekBar.ProgressChangedEventArgs e) => {
				int tempvalue=(int)(Math.Round((double)(e.Progress/stepSizeNeigungswinkel)) * stepSizeNeigungswinkel);
				((SeekBar)sender).Progress = tempvalue;
				textNeigungswinkelValue.Text=tempvalue.ToString("N0")+"°";
				BerechnungNiederzurren();
			};


			editTextLadeeinheit=FindViewById<EditText>(Resource.Id.editTextLadeeinheit);
			editTextLadeeinheit.EditorAction+=(object sender, TextView.EditorActionEventArgs e) => {
				// Done and Next both validate. Text that is not an integer skips the range check,
				// and the calculation then parses it as a float and stops early if that fails too.
				if (e.ActionId == ImeAction.Done||e.ActionId == ImeAction.Next) {
					int test;
					if (int.TryParse(editTextLadeeinheit.Text,out test)) {
						if (test<1||test>50000) {
							new AlertDialog.Builder (this)
							.SetTitle ("Fehler")
							.SetMessage ("Der eingegebene Wert muss zwischen 1 und 50000 kg liegen.")
							.SetPositiveButton ("ok",(s,ea)=>{}).Show ();
							editTextLadeeinheit.RequestFocus();
							editTextLadeeinheit.SelectAll();
							// Returning here keeps the keyboard open and the previous results
							// unchanged.
							return;
						}
					}
					InputMethodManager imm =(InputMethodManager) this.GetSystemService(Context.InputMethodService); 
					imm.HideSoftInputFromWindow(editTextLadeeinheit.WindowToken , 
					                            0);   
					BerechnungNiederzurren();
				}
			};

			editTextVorspannkraft=FindViewById<EditText>(Resource.Id.editTextVorspannkraft);
			editTextVorspannkraft.EditorAction+=(object sender, TextView.EditorActionEventArgs e) => {
				if (e.ActionId == ImeAction.Done||e.ActionId == ImeAction.Next) {
					int test;
					if (int.TryParse(editTextVorspannkraft.Text,out test)) {
						if (test<100||test>500) {
							new AlertDialog.Builder (this)
								.SetTitle ("Fehler")
								.SetMessage ("Der eingegebene Wert muss zwischen 100 und 500 daN liegen.")
								.SetPositiveButton ("ok",(s,ea)=>{}).Show ();
							editTextVorspannkraft.RequestFocus();
							editTextVorspannkraft.SelectAll();
							return;
						}
					}
					InputMethodManager imm =(InputMethodManager) this.GetSystemService(Context.InputMethodService); 
					imm.HideSoftInputFromWindow(editTextVorspannkraft.WindowToken , 
					                            0);   
					BerechnungNiederzurren();
				}
			};

		}

		private void HandleNeigungswinkel (object sender, EventArgs e)
		{
			activityNeigungswinkel=new Intent(this,typeof(ActivityNeigungswinkel));
			StartActivityForResult(activityNeigungswinkel,2);
		}

		/// <summary>
		/// Per direction: (table value − friction) × mass × 9.81 ÷ (2 × pretension × friction ×
		/// sin(angle) × 10), then a safety factor and rounding up. Example: class 0, friction 0.30,
		/// 1000 kg, 250 daN, 90° gives 0.6×9810÷1500 = 3.924, ×1.25 = 4.905 → 5 forward. The same
		/// inputs give 2.616×1.10 → 3 sideways and 1.308×1.10 → 2 rearward.
		/// </summary>
		private void BerechnungNiederzurren() {
			float ladeeinheit;
			if (!float.TryParse(editTextLadeeinheit.Text,out ladeeinheit)) {
				return;
			}
			float vorspannkraft;
			if (!float.TryParse(editTextVorspannkraft.Text,out vorspannkraft)) {
				return;
			}

			float sinus = (float)Math.Sin(sbNeigungswinkel.Progress * Math.PI / 180);
			// A zero angle or zero friction would make the divisor zero, so dashes are shown
			// instead.
			if (sinus==0||sbGleitreibbeiwert.Progress==0) {
				textFahrtrichtung.Text = "-";
				textSeitlich.Text = "-";
				textRueckwaertig.Text = "-";
				return;
			}

			float berechnungFahrtrichtung = (fahrzeugmasse[sbGesamtmasse.Progress,0] - (float)sbGleitreibbeiwert.Progress/100) * ladeeinheit * 9.81f
				/ (vorspannkraft*2 * ((float)sbGleitreibbeiwert.Progress/100) * sinus * 10);
			float berechnungSeitlich = (fahrzeugmasse[sbGesamtmasse.Progress,1] - (float)sbGleitreibbeiwert.Progress/100) * ladeeinheit * 9.81f
				/ (vorspannkraft*2 * ((float)sbGleitreibbeiwert.Progress/100) * sinus * 10);
			float berechnungRueckwaertig = (fahrzeugmasse[sbGesamtmasse.Progress,2] - (float)sbGleitreibbeiwert.Progress/100) * ladeeinheit * 9.81f
				/ (vorspannkraft*2 * ((float)sbGleitreibbeiwert.Progress/100) * sinus * 10);

			// Forward uses factor 1.25 and the other two directions use 1.10.
			berechnungFahrtrichtung*=1.25f;
			berechnungSeitlich*=1.10f;
			berechnungRueckwaertig*=1.10f;

			// The result is zero or negative once friction reaches the table value (e.g. friction
			// 0.60 against rear 0.5), and it is then shown as 1.
			if (berechnungFahrtrichtung<=0) {
				berechnungFahrtrichtung=1;
			}

			if (berechnungSeitlich<=0) {
				berechnungSeitlich=1;
			}

			if (berechnungRueckwaertig<=0) {
				berechnungRueckwaertig=1;
			}

			textFahrtrichtung.Text=Math.Ceiling(berechnungFahrtrichtung).ToString("N0");
			textSeitlich.Text=Math.Ceiling(berechnungSeitlich).ToString("N0");
			textRueckwaertig.Text=Math.Ceiling(berechnungRueckwaertig).ToString("N0");
		}
	
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			System.GC.Collect();
			// Cancelled or failed results are ignored.
			if (resultCode==Result.Ok) {
				switch (requestCode) {
				case 1:
					// The text is written first. Setting Progress afterwards re-runs the change
					// handler when the value differs, and that handler snaps to a multiple of 5
					// and rewrites the text.
					textGleitreibbeiwertValue.Text=data.GetFloatExtra("value",(float)sbGleitreibbeiwert.Progress/100).ToString("N2");
					sbGleitreibbeiwert.Progress=(int)Math.Ceiling(data.GetFloatExtra("value",0)*100);
					break;
				case 2:
					// Shown without a degree sign until the seek-bar handler, if the progress
					// changes, rewrites it with one.
					textNeigungswinkelValue.Text=data.GetIntExtra("value", sbNeigungswinkel.Progress).ToString("N0");
					sbNeigungswinkel.Progress=data.GetIntExtra("value", sbNeigungswinkel.Progress);
					break;
				case 3:
					if (data.HasExtra("qr")) {
						string qr=data.GetStringExtra("qr");
						AlertDialog.Builder builder = new AlertDialog.Builder (this);		
						var ht = CytavoHelper.FindArticle2014(p.GetString("datasource",string.Empty),qr);
						// A null or empty lookup result means the code matched no article.
						if (ht == null || ht.Count == 0) {
							builder.SetMessage("Produkt wurde nicht gefunden");
							builder.SetTitle("Niederzurren");
							builder.SetPositiveButton("Ok", delegate { });
							builder.Show();
						} else {
							HandleProductScanned (ht);
						}
					}
					break;
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Only the product groups "Netz" and "Gurt" are calculated. An unparsable pretension
		/// clears the results and the product title, and a pretension of zero blocks the
		/// calculation with its own message.
		/// </summary>
		private void HandleProductScanned (Hashtable ht)
		{
			bool stop = false;
			string message = "Dieses Produkt kann nicht berechnet werden.";
			string file = string.Empty;
			if (ht["Produktgruppe"].ToString () != null) {
				switch (ht["Produktgruppe"].ToString ()) {
				case "Netz":
				case "Gurt":
					TextView textProduktName = FindViewById<TextView> (Resource.Id.textNiederzurrenProduktname);
					textProduktName.Text = "Produkt " + ht["Artikelnummer"].ToString ();
					string vorspannkraftSTF = "";
					float vorspannkraftFloat=0;
					vorspannkraftSTF = ht["Vorspannkraft STF daN"].ToString ();
					if (!float.TryParse(vorspannkraftSTF,out vorspannkraftFloat)) {
						stop = true;
						textFahrtrichtung.Text = "-";
						textSeitlich.Text = "-";
						textRueckwaertig.Text = "-";
						textProduktName.Text = "Produkt";
					} else {
						if (vorspannkraftFloat==0) {
							stop=true;
							message="Dieser Gurt ist nicht zum Niederzurren geeignet";
						}
						editTextVorspannkraft.Text=vorspannkraftFloat.ToString("N0");
						// Nothing in this class enables the pretension field again, so after one
						// successful scan it stays locked for the rest of the activity.
						editTextVorspannkraft.Enabled=false;
					}

					ImageView imageView = FindViewById<ImageView> (Resource.Id.imageNiederzurrenProdukt);
					BitmapFactory.Options options=new BitmapFactory.Options();
					options.InSampleSize=3;
					file = p.GetString("picturespath",string.Empty) + ht["Produktbild"].ToString () + ".jpg";
					// The picture is replaced only when the file exists, so otherwise the previous
					// picture stays.
					if (System.IO.File.Exists(file)) {
						var bitmap = BitmapFactory.DecodeFile (file, options);
						imageView.SetImageBitmap (bitmap);
					}

					if (stop) {
						var builder = new AlertDialog.Builder (this);
						builder.SetMessage (message);
						builder.SetTitle ("Niederzurren");
						builder.SetPositiveButton ("Ok", delegate { });
						builder.Show ();
					} else {
						// Recalculates with the product's pretension and the other inputs as they
						// currently stand.
						BerechnungNiederzurren();
					}

					break;
				default:
					var builder2 = new AlertDialog.Builder (this);
					builder2.SetMessage ("Dieses Produkt kann nicht berechnet werden.");
					builder2.SetTitle ("Niederzurren");
					builder2.SetPositiveButton ("Ok", delegate { });
					builder2.Show ();
					break;
				}
			}
		}
	}
}
