// Stand-in for Android.Hardware: the orientation sensor and the camera, fed by the device
// (Shadow-side calls Tilt and Camera.Feed) instead of real hardware.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Hardware
{
	public enum SensorType { Orientation = 3 }
	public enum SensorDelay { Fastest = 0, Game = 1, Ui = 2, Normal = 3 }
	public enum SensorStatus { Unreliable = 0, AccuracyLow = 1, AccuracyMedium = 2, AccuracyHigh = 3 }

	public class Sensor : Java.Lang.Object
	{
		public SensorType Type { get; internal set; }
	}

	public class SensorEvent : Java.Lang.Object
	{
		public Sensor Sensor { get; internal set; }
		public IList<float> Values { get; internal set; }
	}

	public interface ISensorEventListener
	{
		void OnSensorChanged(SensorEvent e);
		void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
	}

	public class SensorManager : Java.Lang.Object
	{
		internal static readonly List<(ISensorEventListener listener, Sensor sensor)> Listeners = new List<(ISensorEventListener, Sensor)>();

		/// <summary>
		/// Any type gives a new sensor here, while Android gives null for a sensor type the device
		/// lacks.
		/// </summary>
		public Sensor GetDefaultSensor(SensorType type) => new Sensor { Type = type };

		/// <summary>
		/// The rate is ignored and the result is always true here, while Android returns false when
		/// the listener can't be registered.
		/// </summary>
		public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rateUs)
		{
			Listeners.Add((listener, sensor));
			return true;
		}

		public void UnregisterListener(ISensorEventListener listener, Sensor sensor) =>
			Listeners.RemoveAll(l => l.listener == listener && l.sensor.Type == sensor.Type);

		// The device held at this pitch (degrees): the orientation sensor reports azimuth, pitch, roll.
		public static void Tilt(float pitch)
		{
			foreach (var (listener, sensor) in Listeners.Where(l => l.sensor.Type == SensorType.Orientation).ToList())
				listener.OnSensorChanged(new SensorEvent { Sensor = sensor, Values = new float[] { 0, pitch, 0 } });
		}
	}

	public class Camera : Java.Lang.Object
	{
		public interface IPreviewCallback
		{
			void OnPreviewFrame(byte[] data, Camera camera);
		}

		public class Size : Java.Lang.Object
		{
			public int Width;
			public int Height;
		}

		public class Parameters : Java.Lang.Object
		{
			public Size PreviewSize { get; internal set; } = new Size { Width = 640, Height = 480 };
		}

		static Camera open;
		readonly Parameters parameters = new Parameters();
		IPreviewCallback callback;
		Android.Views.ISurfaceHolder display;
		bool previewing;

		internal static void Reset() => open = null;

		public static Camera Open()
		{
			if (open != null) throw new InvalidOperationException("Fail to connect to camera service");
			return open = new Camera();
		}

		public Parameters GetParameters() => parameters;
		public void SetPreviewCallback(IPreviewCallback cb) => callback = cb;
		public void SetPreviewDisplay(Android.Views.ISurfaceHolder holder) => display = holder;
		public void StartPreview() => previewing = true;
		public void StopPreview() => previewing = false;
		public void Release() { previewing = false; callback = null; if (open == this) open = null; }

		// As on Android, the preview runs only once a surface is supplied with SetPreviewDisplay.
		public static bool IsPreviewing => open?.previewing == true && open.display != null;

		// A preview frame (NV21, width x height) from the device's camera; false when no preview runs.
		public static bool Feed(byte[] nv21, int width, int height)
		{
			var camera = open;
			if (!IsPreviewing || camera.callback == null) return false;
			camera.parameters.PreviewSize = new Size { Width = width, Height = height };
			camera.callback.OnPreviewFrame(nv21, camera);
			return true;
		}
	}
}
