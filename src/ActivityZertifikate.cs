 
/*
 * Shows the Zertifikate layout and does nothing else. Unlike the home and LaSi activities, it
 * declares no fullscreen theme in its Activity attribute.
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
	[Activity (Label = "ActivityZertifikate")]			
	public class ActivityZertifikate : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Zertifikate);
		}
	}

}
