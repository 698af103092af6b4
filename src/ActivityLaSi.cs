/*
 * Hosts two tabs, Niederzurren and Formschluss, each backed by its own activity started through an
 * intent. The screen is locked to portrait and the first tab is selected.
 */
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

using ZXing;


namespace telvaTra
{
	[Activity (Label = "ActivityLaSi", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]			
	public class ActivityLaSi : TabActivity
	{
		private ISharedPreferences p;
		private ISharedPreferencesEditor pedit;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			p = GetSharedPreferences("main", FileCreationMode.Private);
			pedit = p.Edit ();
			
			this.SetContentView (Resource.Layout.LaSi);
			RequestedOrientation = ScreenOrientation.Portrait;         
		       		
			// first tab layout
			Intent niederzurrenIntent = new Intent (this, typeof(ActivityNiederzurren));
			niederzurrenIntent.AddFlags (ActivityFlags.NewTask);
			       	
			// second tab layout
			Intent formschlussIntent = new Intent (this, typeof(ActivityFormschluss));
			formschlussIntent.AddFlags (ActivityFlags.NewTask);

			// set tabs
			TabHost.TabSpec spec1 = TabHost.NewTabSpec ("Niederzurren");
			spec1.SetIndicator ("Niederzurren", this.Resources.GetDrawable(Resource.Drawable.tab_icon_bg));
			spec1.SetContent (niederzurrenIntent);		   		
			TabHost.AddTab (spec1);
			
			TabHost.TabSpec spec2 = TabHost.NewTabSpec ("Formschluss");
			spec2.SetIndicator ("Formschluss", this.Resources.GetDrawable(Resource.Drawable.tab_icon_bg));
			spec2.SetContent (formschlussIntent);		   		
			TabHost.AddTab (spec2);
			
			// Index 0 is the first tab added, Niederzurren.
			TabHost.CurrentTab = 0;		
		}

	}
}
