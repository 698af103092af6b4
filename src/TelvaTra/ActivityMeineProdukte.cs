/*
 * Shows the user's registered products in a list and starts the QR flow for registering new ones.
 * Each time the activity resumes, it reloads the product list from the paths stored in the "main"
 * preferences and binds it through the nested adapter. The adapter fills one row per product with
 * text, a colored check-date icon and a scaled image. Tapping a row opens the detail activity with
 * the product's article and serial number. The scan button launches the scanner with request code
 * 3, and if the scanned article is known, the result is handed to the registration activity.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using cytavoLibrary;

namespace telvaTra
{
	[Activity (Label = "ActivityMeineProdukte")]			
	public class ActivityMeineProdukte : Activity
	{
		/// <summary>
		/// Opened in OnCreate and read again in OnResume and OnActivityResult for the product file,
		/// data source, account id and picture folder.
		/// </summary>
		private ISharedPreferences p;
		private List<MyProduct> list;
		private ListView lv;
		/// <summary>
		/// Binds MyProduct items to MyProduktItem rows and keeps its own reference to the list, so
		/// the click handler can map a position back to the product.
		/// </summary>
		public class MyProductAdapter : ArrayAdapter<MyProduct> {
			private List<MyProduct> items;
			private ISharedPreferences p;
			public MyProductAdapter(Context context, int textViewResourceId, List<MyProduct> items): base(context, textViewResourceId, items) {				
				p = context.GetSharedPreferences ("main", FileCreationMode.Private);
				this.items = items;
			}

			public MyProduct GetProduct(int position){
				return items.ElementAt (position);
			}

			/// <summary>
			/// Reuses convertView when the list passes one and inflates a new row only otherwise. A
			/// null product leaves the row's views as they were.
			/// </summary>
			public override View GetView(int position, View convertView, ViewGroup parent) {
				View view = convertView;
				if (view == null) {
					LayoutInflater inflater = LayoutInflater.From (this.Context);
					view = inflater.Inflate (Resource.Layout.MyProduktItem, null);
				}
				MyProduct produkt = items [position];
				if (produkt != null) {
					TextView tv = ((TextView)view.FindViewById (Resource.Id.meineprodukteKategorieItem));
					tv.Text = produkt.Kurzbezeichnung;

					TextView tvArtikelNummer = ((TextView)view.FindViewById (Resource.Id.meineprdoukteArtikelnummerItem));
					tvArtikelNummer.Text = produkt.Artikelnummer;

					TextView tvPruefDatum = ((TextView)view.FindViewById (Resource.Id.meineprdoukteTvPruefDatum));
					tvPruefDatum.Text = produkt.Pruefdatum;

					ImageView ivPruedatum = ((ImageView)view.FindViewById (Resource.Id.meineprodukteIvKalender));
					// Maps the check-date result to a row icon: 0 gives red, 1 yellow and 2 green.
					// Any other value sets no icon here.
					int _gueltig = MyProduct.Gueltig (produkt.Pruefdatum);
					switch (_gueltig) {
						case 0:						
							ivPruedatum.SetImageResource (Resource.Drawable.IconRed);
							break;
						case 1:
							ivPruedatum.SetImageResource (Resource.Drawable.IconYellow);
							break;
						case 2:
							ivPruedatum.SetImageResource (Resource.Drawable.IconGreen);
							break;
					}

					ImageView iv = ((ImageView)view.FindViewById (Resource.Id.meineprodukteIvItem));					
					BitmapFactory.Options options = new BitmapFactory.Options();
					// Subsampling makes the decoder return a bitmap smaller than the stored file,
					// which keeps each row's image memory low.
					options.InSampleSize = 3;						
					// The path is the stored picture folder, then the product's image name, then
					// .jpg, with nothing inserted between them. The folder string must therefore
					// end with its separator: a folder ending in / and the name A1 give that
					// folder plus A1.jpg.
					Bitmap bitmap = BitmapFactory.DecodeFile (p.GetString ("picturespath", string.Empty) + produkt.Produktbild + ".jpg", options);
					iv.SetImageBitmap (bitmap);	

					TextView tvFreitext = ((TextView)view.FindViewById (Resource.Id.meineprdoukteTvFreitextItem));
					tvFreitext.Text = produkt.Freitext;
				}

				return view;
			}
		}
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			p = GetSharedPreferences ("main", FileCreationMode.Private);
			InitLayout();		
		}

		void InitLayout(){
			SetContentView (Resource.Layout.ActivityMeineProdukte);
			ImageButton btn = FindViewById<ImageButton>(Resource.Id.meineprodukteBtnQR);
			btn.Click += (sender, e) => {
				Intent scan = new Intent(this,typeof(ActivityScan));
				Bundle iscan =  new Bundle();
				iscan.PutBoolean("showButton",false);
				scan.PutExtras(iscan);
				this.StartActivityForResult (scan, 3);
			};
		}

		protected override void OnResume (){
			base.OnResume ();
			// Reloading here rather than in OnCreate means a product added on the registration
			// screen shows up when the user returns to this list.
			list = CytavoHelper.GetMyProducts (p.GetString ("meineprodukte", string.Empty),p.GetString("datasource", string.Empty),p.GetString("accountid",string.Empty), string.Empty, string.Empty);			
			lv = FindViewById<ListView> (Resource.Id.meineprodukteLv);
			// OnResume runs on every return to the screen, so the handler is removed before it is
			// added again to keep exactly one subscription.
			lv.ItemClick -= this.HandleMeineProdukteItemClick;
			lv.ItemClick += this.HandleMeineProdukteItemClick;
			lv.DividerHeight = 0;
			lv.Adapter = new MyProductAdapter (this, Resource.Layout.MyProduktItem, list);
		}
		void HandleMeineProdukteItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{			
			// The position from the event indexes the same list the adapter was built with in
			// OnResume.
			var products = (MyProductAdapter)lv.Adapter;
			var selproduct = products.GetProduct (e.Position);
			Intent i = new Intent(this,typeof(ActivityMeinProdukt));
			Bundle b = new Bundle();
			b.PutString("artikelnummer",selproduct.Artikelnummer);
			b.PutString("seriennummer", selproduct.Seriennummer);
			i.PutExtras(b);
			this.StartActivity(i);
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Android.Content.Intent data)
		{
			string artikel = string.Empty;
			if (resultCode == global::Android.App.Result.Ok) {
				// Code 3 is the request code the scan button uses, so only scanner results are
				// handled here.
				if (requestCode == 3) {
					if (data.HasExtra ("qr")) {
						artikel = data.GetStringExtra ("qr");
						AlertDialog.Builder builder = new AlertDialog.Builder (this);
						// A null or empty table means the scanned text matched no article. The
						// registration screen repeats this lookup itself with the same string.
						System.Collections.Hashtable ht = CytavoHelper.FindArticle2014 (p.GetString ("datasource", string.Empty), artikel);
						if (ht == null || ht.Count == 0) {
							builder.SetMessage ("Produkt wurde nicht gefunden");
							builder.SetTitle ("Produktregistrierung");
							builder.SetPositiveButton ("Ok", (b, e) => {
							});
							builder.Show ();
						} else {
							Intent i = new Intent (this, typeof(ActivityProduktregistrierung));
							Bundle b = new Bundle ();
							b.PutString ("artikel", artikel);						
							i.PutExtras (b);
							this.StartActivity (i);
						}                   
					}
				}
			}
		}
	}
}
