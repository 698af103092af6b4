/*
 * Shows a bundled HTML disclaimer page in a full-screen web view and reports the user's choice to
 * the launching activity through a result intent. Both buttons finish with Result.Ok, so the
 * caller has to read the boolean "disclaimer" extra to tell acceptance from refusal.
 */
using Android.App;
using Android.App.Admin;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;
using Android.Hardware;

using static telvaTra.Helper;
using cytavoLibrary;

namespace telvaTra
{
	[Activity (Label = "ActivityHaftungsausschluss", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]			
	public class ActivityHaftungsausschluss : Activity
	{
		Intent resultIntent;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
            // Create your application here
            SetContentView(Resource.Layout.Haftungsausschluss);

            WebView webView = FindViewById<WebView>(Resource.Id.webViewHaftungsausschluss);
            webView.SetWebViewClient(new MyWebViewClient(this));
            webView.Settings.JavaScriptEnabled = true;

            webView.LoadUrl("file:///android_asset/haftungsausschluss.html");

            Button buttonOk = FindViewById<Button>(Resource.Id.buttonOkHaftungsausschluss);
			buttonOk.Click += (sender, e) => {
				resultIntent = new Intent();
				resultIntent.PutExtra("disclaimer", true);
				SetResult(Result.Ok, resultIntent);
				Finish();
				};

            Button buttonCancel = FindViewById<Button>(Resource.Id.buttonAbbrHaftungsausschluss);
			// Leaving through the back button never calls SetResult, so the caller then gets a
			// canceled result with no extra at all.
			buttonCancel.Click += (sender, e) => {
				resultIntent = new Intent();
				resultIntent.PutExtra("disclaimer", false);
				SetResult(Result.Ok, resultIntent);
				Finish();		
				};
        }

	}
}
