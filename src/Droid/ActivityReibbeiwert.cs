/*
 * Lets the user pick a sliding-friction coefficient from a list built from the data source stored
 * in the "main" shared preferences, then returns it and closes. OnCreate turns each row from
 * CytavoHelper.GetFriction into a name/coefficient pair. The nested adapter shows only the names,
 * and the item-click handler reads the chosen pair back from the adapter by position and returns
 * its coefficient as a float "value" extra with Result.Ok.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using cytavoLibrary;

namespace telvaTra
{
	[Activity (Label = "ActivityReibbeiwert", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]
	public class ActivityReibbeiwert : Activity
	{
		ListView lv;
		ISharedPreferences p;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
            // Create your application here
            SetContentView(Resource.Layout.SelectVariant);
            this.RequestedOrientation = ScreenOrientation.Portrait;
			p = GetSharedPreferences("main", FileCreationMode.Private);
			Bundle b = this.Intent.Extras;
			
            TextView title = FindViewById<TextView>(Resource.Id.textViewVariantName);
			// The launching intent must carry extras with a "title" string, because the bundle is
			// used without a null check.
			title.Text = b.GetString("title");

            List<DictionaryEntry> reibbeiwerte = new List<DictionaryEntry>();
			List<Hashtable> values = CytavoHelper.GetFriction(p.GetString("datasource", string.Empty));
			foreach (Hashtable ht in values)
			{
				// Each row needs both a "Name" and a "Gleitreibbeiwert" key. The coefficient is
				// kept as text until the user selects it.
				reibbeiwerte.Add(new DictionaryEntry(ht["Name"].ToString(), ht["Gleitreibbeiwert"].ToString()));
			}
			
            lv = FindViewById<ListView>(Resource.Id.listViewVariants);
			// Removing the handler before adding it keeps exactly one subscription on this list.
			lv.ItemClick -= new EventHandler<AdapterView.ItemClickEventArgs>(HandleAuswahlReibbeiwert);
			lv.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(HandleAuswahlReibbeiwert);

            lv.Adapter = new GleitReibbeiwertAdapter(this, Resource.Layout.ArrayAdapterVariant, reibbeiwerte);
		}
		
		void HandleAuswahlReibbeiwert(object sender, AdapterView.ItemClickEventArgs e)
		{
			DictionaryEntry _pd = ((GleitReibbeiwertAdapter)lv.Adapter).GetAuswahl(e.Position);
			Intent intent = new Intent();
			// The stored text is parsed only here, so a coefficient that does not parse as a
			// number throws on selection instead of when the list loads.
			intent.PutExtra("value", float.Parse(_pd.Value.ToString()));
			SetResult(Result.Ok, intent);
			Finish();
		}

        /// <summary>
        /// Keeps its own reference to the same list passed to the base adapter, so GetAuswahl and
        /// GetView index exactly the entries the list view counts.
        /// </summary>
        public class GleitReibbeiwertAdapter : ArrayAdapter<DictionaryEntry>
        {
            List<DictionaryEntry> items;
            ISharedPreferences p;

            public GleitReibbeiwertAdapter(Context context, int textViewResourceId, List<DictionaryEntry> items)
                : base(context, textViewResourceId, items)
            {
                p = context.GetSharedPreferences("main", FileCreationMode.Private);
                this.items = items;
            }

            public DictionaryEntry GetAuswahl(int position)
            {
                return items.ElementAt(position);
            }

            /// <summary>
            /// Reuses a recycled row when the list supplies one and inflates the layout only for
            /// new rows. Each row shows only the entry's key, the name.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View row = convertView;
                if (row == null)
                {
                    LayoutInflater inflater = LayoutInflater.From(this.Context);
                    row = inflater.Inflate(Resource.Layout.ArrayAdapterVariant, null);
                }
                DictionaryEntry _de = items[position];

                TextView name = (TextView)row.FindViewById(Resource.Id.textViewVariantName);
                name.Text = _de.Key.ToString();

                return row;
            }
        }
	}
}
