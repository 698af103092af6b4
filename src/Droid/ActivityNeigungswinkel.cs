/*
 * Shows the device's tilt as a whole-degree angle and turns a disc image to match it, using the
 * orientation sensor that OnCreate registers and OnDestroy releases. Each sensor event updates the
 * shared field winkel. The button returns that angle to the caller as an integer "value" extra
 * with Result.Ok and then finishes.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Webkit;
using Android.Graphics;
using Android.Hardware;
using Android.Views.Animations;

using cytavoLibrary;

namespace telvaTra
{
	[Activity (Label = "ActivityNeigungswinkel", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]			
	class ActivityNeigungswinkel : Activity, ISensorEventListener
	{
		TextView textWinkel;
		SensorManager sensor_manager;
		ImageView imageScheibe;
		float winkel;
		Button buttonNeigungswinkel;

		RotateAnimation ra;

        Sensor orientSensor;		
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
            sensor_manager.UnregisterListener(this, orientSensor);
			if (ra != null)
			{
				ra.Cancel();
				ra.Dispose();
				ra = null;
			}
				
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
            // Create your application here
            SetContentView(Resource.Layout.Anstellwinkel);

            // Locking portrait keeps the device axes behind the sensor values aligned with the
            // layout.
            this.RequestedOrientation = ScreenOrientation.Portrait;
			
			sensor_manager = (SensorManager)GetSystemService(SensorService);
            orientSensor = sensor_manager.GetDefaultSensor(SensorType.Orientation);
            
            sensor_manager.RegisterListener(this, orientSensor, SensorDelay.Normal);

            textWinkel = FindViewById<TextView>(Resource.Id.textNeigungswinkelValue);
            imageScheibe = FindViewById<ImageView>(Resource.Id.imageViewScheibe);
            buttonNeigungswinkel = FindViewById<Button>(Resource.Id.buttonNeigungswinkel);
			
			buttonNeigungswinkel.Click += (sender, e) => {
				Intent intent = new Intent();
				// Convert.ToInt32 rounds to the nearest whole number with ties to even, so 42.5
				// gives 42 and 43.5 gives 44.
				intent.PutExtra("value", Convert.ToInt32(winkel));
				SetResult(Result.Ok, intent);
				Finish();
			};
		}
		
		public void OnSensorChanged(SensorEvent e)
		{
            if (e.Sensor.Type == SensorType.Orientation)
            {
                bool minus = false;

                // The sign of the third value only decides which way the disc is turned.
                if (e.Values[2] < 0)
                {
                    minus = true;
                }

                winkel = (float)Math.Abs(e.Values[1]);

                // Folds the pitch into 0 to 90: 120 becomes 60, and −150 becomes 150 and then 30.
                if (winkel > 90)
                {
                    winkel = (float)Math.Abs(winkel - 180);
                }

                // Start and end angles are equal and the animation repeats forever, so it just
                // holds the disc rotated about its centre: by +winkel when the third value is
                // negative, otherwise by −winkel. Each event replaces ra, so OnDestroy cancels
                // only the latest animation.
                ra = new RotateAnimation(minus ? winkel : -1 * winkel, minus ? winkel : -1 * winkel, Android.Views.Animations.Dimension.RelativeToSelf, 0.5f, Android.Views.Animations.Dimension.RelativeToSelf, 0.5f);
            
                ra.RepeatCount = Animation.Infinite;
                imageScheibe.StartAnimation(ra);

                textWinkel.Text = winkel.ToString("N0") + "°";
            }
		}
		
		public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
		{
		}
		
		private double RadiansToDegrees(double radians)
		{
	        // For example, π gives 180.
	        return radians * 180 / Math.PI;
	    }
	   
	    private double DegreesToRadians(double degree)
	    {
	        return degree / 180 * Math.PI;
	    }
	}
}
