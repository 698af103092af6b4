/*
 * Displays a bundled HTML page: its file name arrives in the "html" extra and is loaded from the
 * app's assets through Helper.MyWebViewClient.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;

namespace telvaTra
{
	[Activity (Label = "ActivityKontakt", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]
	public class ActivityKontakt : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Kontakt);

			WebView webView = FindViewById<WebView> (Resource.Id.webViewKontakt);
			webView.SetWebViewClient (new Helper.MyWebViewClient (this));
			// An intent without extras leaves Intent.Extras null, and this line throws.
			webView.LoadUrl ("file:///android_asset/" + Intent.Extras.GetString ("html"));
		}
	}
}
