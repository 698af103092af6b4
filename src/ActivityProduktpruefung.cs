/*
 * Looks up one article from the configured data source, shows its name, number and picture, and,
 * when the article has an inspection process with questions, offers a yes/no questionnaire. The
 * questions list, the current index, the serial, the pass flag and the pass date are fields shared
 * by the three layouts this activity swaps in turn: overview, question, result. OnCreate must load
 * the article and questions before the inspection button can start the walk. Each answer advances
 * the index, and the last one opens the result screen. The result screen computes the verdict, may
 * prompt for registration, and sends the report through a share chooser.
 */
using System;  
using System.IO;  
using System.Text;  
using System.Collections;  
using System.Collections.Generic;  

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
using Android.Text;  
using Android.Text.Format;  
using Android.Views;  
using Android.Views.InputMethods;  
using Android.Widget;  

using cytavoLibrary;

	
using ZXing;

namespace telvaTra
{
	[Activity (Label = "ActivityProduktpruefung", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]			
	public class ActivityProduktpruefung : Activity
	{
		string artikel;
		List<Question> questions;
		/// <summary>
		/// Holds the "main" preferences, which supply the data source, the picture folder, the
		/// login token, the product list, the account id and the report address.
		/// </summary>
		ISharedPreferences p;
		ISharedPreferencesEditor pedit;
		/// <summary>
		/// Article record read by column name; the report and every layout read their labels from
		/// it.
		/// </summary>
		Hashtable ht;
		/// <summary>
		/// Index of the question on screen; it equals questions.Count once every question has been
		/// answered.
		/// </summary>
		int aktuelleFrage;
		/// <summary>
		/// Guards the report so it is built and sent only once, since the Touch handler can run for
		/// several motion events of a single gesture.
		/// </summary>
		bool fired;
		/// <summary>
		/// Empty means no serial is known, which skips the storage prompts and the serial line in
		/// the report.
		/// </summary>
		string serial = string.Empty;
        /// <summary>
        /// Starts true and is cleared by InitLayoutErgebnis when any answer is missing or wrong.
        /// </summary>
        bool valid = true;
		/// <summary>
		/// Set to today's date, formatted yyyy-MM-dd, only on a pass; after a failed inspection it
		/// stays empty for the local check and for registration.
		/// </summary>
		string date = string.Empty;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestedOrientation = ScreenOrientation.Portrait;
			p = GetSharedPreferences("main", FileCreationMode.Private);
			pedit = p.Edit ();
			SetContentView(Resource.Layout.Produktpruefung);
			
			Bundle b = this.Intent.Extras;
			artikel = b.GetString("artikel");
            string s = b.GetString("serial");
            bool scanned = b.GetBoolean("scanned");
            // A serial passed in the extras wins; a null or empty value keeps the default empty
            // serial.
            if (s != null && s != string.Empty)
            {
                serial = s;
            }
			// If no record comes back, nothing below runs, so the layout keeps its defaults and
			// the inspection button gets no handler.
			ht = CytavoHelper.FindArticle2014(p.GetString("datasource", string.Empty), artikel);
            if (ht != null && ht.Count > 0)
            {
                // A scanned code may carry the serial after a '?'. For example, "123?AB-12/3"
                // yields "AB123". Only the text between the first and a second '?' is used.
                if (scanned && serial == string.Empty)
                {
                    var parts = artikel.Split('?');
                    if (parts.Length > 1)
                        serial = parts[1].Replace(" ", string.Empty).Replace("/", string.Empty).Replace("-", string.Empty).Replace(";", string.Empty);
                }
				

				TextView t = FindViewById<TextView> (Resource.Id.textViewProductName);
				t.Text = ht["Produktbezeichnung kurz"].ToString();
				TextView t1 = FindViewById<TextView> (Resource.Id.textViewProductNumber);
				t1.Text = ht["Artikelnummer_original"].ToString();			
						
				// picture
				string pic = p.GetString("picturespath", string.Empty) + ht["Produktbild"].ToString() + ".jpg";
				if(System.IO.File.Exists(pic))
				{
					ImageView img = FindViewById<ImageView> (Resource.Id.imageViewProduct);
					BitmapFactory.Options bmpFactoryOptions = new BitmapFactory.Options();
			        // A sample size above 1 makes the decoder return a reduced bitmap, which
			        // lowers the memory used by a large product photo.
			        bmpFactoryOptions.InSampleSize = 3;
			        Bitmap bmp = BitmapFactory.DecodeFile(pic, bmpFactoryOptions);
			        img.SetImageBitmap(bmp);
				}									

                // Button Produktprüfung
                ImageButton buttonProduktpruefung = FindViewById<ImageButton>(Resource.Id.imageButtonProductInspection);
                buttonProduktpruefung.Click += new EventHandler(HandleProduktpruefung);
                // A DBNull process id means the article has no inspection, so questions stays null
                // and the hidden button cannot start the walk.
                if (ht["PrüfprozessID"] == DBNull.Value)
                {
                    buttonProduktpruefung.Visibility = ViewStates.Invisible;
                }
                else
                {
                    // This list is later shared by the question screens, the result adapter and
                    // the report.
                    questions = CytavoHelper.GetQuestions(p.GetString("datasource", string.Empty), Convert.ToInt32(ht["PrüfprozessID"]));					
                    if (questions.Count > 0)
                    {
                        buttonProduktpruefung.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        buttonProduktpruefung.Visibility = ViewStates.Invisible;
                    }
                }
            }
		}
				
		void HandleProduktpruefung (object sender, EventArgs e)
		{
				// The question layout is set once here; InitLayoutFrage refills the same views for
				// each later question.
				SetContentView(Resource.Layout.ProduktpruefungFrage1);
				aktuelleFrage = 0;
				InitLayoutFrage();						
		}
		
		/// <summary>
		/// Shows the question at aktuelleFrage or, past the end, the result. With three questions,
		/// the third answer raises the index to 3, and the else branch opens the result layout.
		/// </summary>
		private void InitLayoutFrage(){
	        System.GC.Collect();
			if(aktuelleFrage < questions.Count){
				// frage setzen					
				TextView questionHeader = FindViewById<TextView> (Resource.Id.textViewQuestionHeader);
				// Index 0 of three questions displays as "Frage 1 von 3".
				questionHeader.Text = "Frage " + (aktuelleFrage + 1).ToString() + " von " + questions.Count.ToString();
				TextView productName = FindViewById<TextView> (Resource.Id.textViewProductName);
				productName.Text = ht["Produktbezeichnung kurz"].ToString();
				TextView productNumber = FindViewById<TextView> (Resource.Id.textViewProductNumber);
				productNumber.Text = ht["Artikelnummer_original"].ToString();
				
				// frage icon
				string pic = p.GetString("picturespath", string.Empty) + questions[aktuelleFrage].QuestionPicture;
				if(System.IO.File.Exists(pic))
				{
					ImageView img = FindViewById<ImageView> (Resource.Id.imageViewQQ);
					BitmapFactory.Options bmpFactoryOptions = new BitmapFactory.Options();
			        Bitmap bmp = BitmapFactory.DecodeFile(pic, bmpFactoryOptions);
			        img.SetImageBitmap(bmp);
				}			
			
				TextView questionText = FindViewById<TextView> (Resource.Id.textViewQuestion);
				questionText.Text = questions[aktuelleFrage].QuestionTextShort;
				questionText.SetHeight(100);
				
				ImageButton buttonJa = FindViewById<ImageButton> (Resource.Id.imageButtonYes);
				// The views are reused for every question, so each handler is detached before it
				// is attached. Otherwise one tap would run stacked handlers and answer several
				// questions at once.
				buttonJa.Click  -= new EventHandler(HandleJa);
				buttonJa.Click  += new EventHandler(HandleJa);
				ImageButton buttonNein = FindViewById<ImageButton> (Resource.Id.imageButtonNo);
				buttonNein.Click  -= new EventHandler(HandleNein);
				buttonNein.Click  += new EventHandler(HandleNein); 
			}
			else{
				// ergebnis setzen
				SetContentView(Resource.Layout.ProduktpruefungErgebnis);
				InitLayoutErgebnis();				
			}
		}
        
        private void InitLayoutErgebnis()
		{
			ListView lvResults = FindViewById<ListView>(Resource.Id.listViewResults);
			lvResults.DividerHeight = 0;         
            // The adapter shares the same question objects, so it shows the answers recorded by
            // HandleJa and HandleNein.
            lvResults.Adapter = new MyResultAdapter(this, Resource.Layout.QuestionItem, questions);
			          
            TextView textProduktname = FindViewById<TextView> (Resource.Id.textViewProductName);
            textProduktname.Text = ht["Produktbezeichnung kurz"].ToString();
			
			TextView textProduktNummer = FindViewById<TextView> (Resource.Id.textViewProductNumber);
            textProduktNummer.Text = ht["Artikelnummer_original"].ToString();
			
			ImageButton buttonBericht = FindViewById<ImageButton> (Resource.Id.imageButtonMailReport);
			buttonBericht.Touch += delegate {PruefberichtSenden();};
			
			// The first question that is unanswered or that differs from its right answer fails
			// the whole inspection.
			foreach(Question q in questions)
			{
				if(q.Answer != q.RightAnswer || q.Answer == null)
				{
					valid = false;
					break;
				}
			}
			
			ImageView imgResult = FindViewById<ImageView> (Resource.Id.imageViewResult);			
			TextView textResult = FindViewById<TextView> (Resource.Id.textViewResult);			
			TextView textResultmessage = FindViewById<TextView> (Resource.Id.textViewResultMessage);			
			if(valid)
			{
				imgResult.SetImageResource(Resource.Drawable.gruen);
				textResult.Text = "Die jährliche Prüfung ist noch gültig";
				// The next due date is one year from today, in the device's short date format.
				textResultmessage.Text = "Nächste Prüfung ist am " + DateTime.Now.AddYears(1).ToShortDateString() + " notwendig.";
                date = DateTime.Now.ToString("yyyy-MM-dd");
			}
			else
			{
				imgResult.SetImageResource(Resource.Drawable.rot);
				textResult.Text = "Die jährliche Prüfung ist nicht gültig";
				textResultmessage.Text = "Das von Ihnen überprüfte Produkt weist Mängel auf. Bitte nehmen Sie es außer Betrieb.";
			}
			
			// Storage prompts only appear when a serial is known.
			if(serial.Trim() != string.Empty)
			{
                // With a token, a product that fails the local check triggers a registration
                // offer, but only after a passing result. Without a token, the user is asked to
                // create an account instead.
                if (p.GetString("token", string.Empty) != string.Empty)
                {
                    if (!CytavoHelper.CheckProductLocal(p.GetString("meineprodukte", string.Empty), ht["Artikelnummer_original"].ToString(), serial, date))
                    {
                        if (valid)
                        {
                            new AlertDialog.Builder(this).SetTitle("Hinweis")
                                .SetMessage("Die Produktprüfung konnte lokal nicht gespeichert werden, da dieses Produkt von Ihnen nicht registriert ist. Produkt jetzt registrieren?")
                                .SetPositiveButton("Registrieren", delegate { this.RunOnUiThread(() => { this.ProduktRegistrieren();}); })
                                .SetNegativeButton("Nein", delegate { return; })
                                .Show();
                        }
                    }
                }
                else
                {
                    new AlertDialog.Builder(this).SetTitle("Hinweis")
                                .SetMessage("Um das Ergebnis unter \"meine Produkte\" speichern zu können, registrieren Sie sich bitte. Jetzt registrieren?")
                                .SetPositiveButton("Ja", delegate { this.RunOnUiThread(() => { Intent intent = new Intent(this, typeof(ActivityRegister));
                                                                                                StartActivity(intent); }); })
                                .SetNegativeButton("Jetzt nicht", delegate { return; })
                                .Show();
                }
			}
		}		
		
		private void ProduktRegistrieren()
		{
			// Passes the raw article string, which may still contain the scanned suffix, and the
			// pass date, which is empty after a failure.
			Intent intent = new Intent(this, typeof(ActivityProduktregistrierung));
			Bundle b = new Bundle();
			b.PutString("artikel", artikel);
			b.PutString("pruefdatum", date);
			intent.PutExtras(b);
			StartActivity(intent);
		}
		
		/// <summary>
		/// Renders one row per question, showing its short text and a true or false icon.
		/// </summary>
		public class MyResultAdapter : ArrayAdapter<Question> {
			
			List<Question> items;
			private ISharedPreferences p;
			
			public MyResultAdapter (Context context, int textViewResourceId, List<Question> items)
			:
				base (context, textViewResourceId, items)
			{
				p = context.GetSharedPreferences("main", FileCreationMode.Private);	
				
				this.items = items;
			}
			
			/// <summary>
			/// Reuses the recycled row when Android supplies one; otherwise it inflates a new row
			/// without a parent.
			/// </summary>
			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				View view = convertView;
				if (view == null) { // no view to re-use, create new
       				LayoutInflater vi = LayoutInflater.From(Context);
       				view = vi.Inflate(Resource.Layout.QuestionItem, null);
				}			
				Question item = items[position];
				if(item != null)
				{					
					TextView textView = (TextView)view.FindViewById(Resource.Id.textViewResultItem);
					textView.Text = item.QuestionTextShort;
					ImageView img = (ImageView)view.FindViewById(Resource.Id.imageViewResultItem);
					// The true icon requires an answer that matches the right answer; unanswered
					// questions show false, the same rule used for the verdict.
					if(item.Answer != null && item.Answer == item.RightAnswer)
					{					      	
						img.SetImageResource(Resource.Drawable.icon_true);
					}
					else
					{
						img.SetImageResource(Resource.Drawable.icon_false);
					}
				}
				return view;
			}
		}
		
		
		
		void HandleNein (object sender, EventArgs e)
		{
			// "No" is stored as 0 and "yes" as 1; these values are compared with RightAnswer when
			// the result is built.
			questions[aktuelleFrage].Answer = 0;
			aktuelleFrage++;
			InitLayoutFrage();
		}

		void HandleJa (object sender, EventArgs e)
		{
			questions[aktuelleFrage].Answer = 1;
			aktuelleFrage++;
			InitLayoutFrage();
		}

		/// <summary>
		/// Builds a plain-text report and offers it through the system share chooser, addressed to
		/// the configured outbound email.
		/// </summary>
		private void PruefberichtSenden()
		{
			if(!fired){
				fired = true;
				Intent intent = new Intent(Intent.ActionSend);
				intent.SetType("text/csv");
				intent.PutExtra(Intent.ExtraEmail, new String[]{p.GetString("outboundemail", string.Empty)});
				intent.PutExtra(Intent.ExtraSubject, "Cytavo Prüfbericht " + ht["Produktbezeichnung kurz"].ToString());				
				string message = "Geprüftes Produkt: " + ht["Produktbezeichnung kurz"].ToString() + "\n";
				message += "Artikelnummer: " + ht["Artikelnummer_original"].ToString() + "\n";
				if(serial != string.Empty){
					message += "Seriennummer: " + serial + "\n";
				}
                if (p.GetString("token", string.Empty) != string.Empty)
                {
                    // Free text is looked up only for a logged-in user and is added only when it
                    // is not empty.
                    string freitext = CytavoHelper.GetFreitext(p.GetString("meineprodukte", string.Empty), p.GetString("accountid", string.Empty), ht["Artikelnummer_original"].ToString(), serial);
                    if (freitext != string.Empty)
                    {
                        message += "Freitext: " + freitext + "\n";
                    }
                }
				message += "\n";
				foreach (Question q in questions)
				{
					// Each question line is marked with x or √, using the same rule as the verdict
					// and the result icons.
					if(q.Answer != q.RightAnswer || q.Answer == null)
					{
						message += "x\t";
					}
					else
					{
						message += "√\t";
					}	
					message += q.QuestionTextShort + "\n";					
				}
				message += "\n\n";
				if(valid)
				{
					message += "Die Produktprüfung ist somit gültig bis " + DateTime.Now.AddYears(1).ToShortDateString() + ".\n\n\n";
				}
				else
				{
					message += "Das geprüfte Produkt darf damit nicht mehr verwendet werden und muss abgelegt werden.\n\n\n";
				}
				
				intent.PutExtra(Intent.ExtraText, message);
				this.StartActivity(Intent.CreateChooser(intent, "Cytavo Prüfbericht senden"));
				// The activity closes as soon as the chooser is started, whether or not the report
				// is actually sent.
				Finish();
			}
		}
		
	}
}
