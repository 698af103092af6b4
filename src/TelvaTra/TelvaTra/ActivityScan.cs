/*
 * Returns an article to the calling activity, read from a QR code in the camera preview or typed
 * by hand. OnResume opens the camera with this activity as preview callback, and the first frame
 * that decodes goes to ReturnArticle. Typed text goes the same way after the manual button has
 * stopped the camera and swapped the layout. StopCamera releases the shared camera field on pause
 * and before returning.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using Result = Android.App.Result;

namespace telvaTra
{
	[Activity (Label = "ActivityScan", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]
	public class ActivityScan : Activity, Camera.IPreviewCallback
	{
		Camera camera;
		QRCodeReader reader = new QRCodeReader ();

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestedOrientation = ScreenOrientation.Portrait;
			SetContentView (Resource.Layout.Scan);

			ImageButton buttonArtikelnummer = FindViewById<ImageButton> (Resource.Id.buttonArtikelnummer);
			// A missing "showButton" extra reads as false and hides the button, but the intent
			// must carry extras at all.
			buttonArtikelnummer.Visibility = Intent.Extras.GetBoolean ("showButton") ? ViewStates.Visible : ViewStates.Gone;
			buttonArtikelnummer.Click += HandleArtikelnummer;
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// Once manual entry has replaced the layout, the surface view is gone, so resuming
			// does not reopen the camera.
			if (FindViewById (Resource.Id.surfaceViewScan) != null && camera == null) {
				camera = Camera.Open ();
				camera.SetPreviewDisplay (FindViewById<SurfaceView> (Resource.Id.surfaceViewScan).Holder);
				camera.SetPreviewCallback (this);
				camera.StartPreview ();
			}
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			StopCamera ();
		}

		void StopCamera ()
		{
			if (camera != null) {
				// Detaching the callback first stops frames from arriving during teardown.
				camera.SetPreviewCallback (null);
				camera.StopPreview ();
				camera.Release ();
				camera = null;
			}
		}

		public void OnPreviewFrame (byte[] data, Camera camera)
		{
			Camera.Size size = camera.GetParameters ().PreviewSize;
			var source = new PlanarYUVLuminanceSource (data, size.Width, size.Height, 0, 0, size.Width, size.Height, false);
			ZXing.Result result = reader.decode (new BinaryBitmap (new HybridBinarizer (source)));
			// decode gives null when this frame holds no readable QR code, and a later frame tries
			// again.
			if (result != null) {
				ReturnArticle (result.Text, true);
			}
		}

		void HandleArtikelnummer (object sender, EventArgs e)
		{
			StopCamera ();
			SetContentView (Resource.Layout.Artikelnummer);
			EditText editTextArtikel = FindViewById<EditText> (Resource.Id.editTextArtikel);
			editTextArtikel.EditorAction += (s, ea) => {
				if (ea.ActionId == ImeAction.Done && editTextArtikel.Text.Trim () != string.Empty) {
					ReturnArticle (editTextArtikel.Text.Trim (), false);
				}
			};
		}

		void ReturnArticle (string qr, bool scanned)
		{
			StopCamera ();
			Intent intent = new Intent ();
			intent.PutExtra ("qr", qr);
			intent.PutExtra ("scanned", scanned);
			SetResult (Result.Ok, intent);
			Finish ();
		}
	}
}
