// Stand-in for Android.App: activities with their lifecycle, tab activities, alert dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1 }

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
	}

	public class Activity : Context
	{
		internal View content;
		internal bool finished, resumed;
		internal Activity caller;
		internal int requestCode = -1;
		Result resultCode = Result.Canceled;
		Intent resultData;

		public Intent Intent { get; set; }
		public Activity Parent { get; internal set; }
		/// <summary>
		/// Only stored here; setting it rotates nothing, unlike Android, which applies the
		/// requested orientation.
		/// </summary>
		public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
		public Window Window { get; } = new Window();
		public View ContentView => content;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnBackPressed() => Finish();

		public void SetContentView(int layoutResID) => content = LayoutInflater.From(this).Inflate(layoutResID, null);
		public View FindViewById(int id) => content?.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		public void RunOnUiThread(Action action) => Shadow.RunOnUiThread(action);

		public void StartActivity(Intent intent) => StartActivityForResult(intent, -1);
		public void StartActivityForResult(Intent intent, int requestCode) => Shadow.Start(intent, this, requestCode);

		public void SetResult(Result resultCode) => SetResult(resultCode, null);
		public void SetResult(Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }

		/// <summary>
		/// Pause, destroy and the caller's OnActivityResult all run before this returns, whereas
		/// Android performs them later from its main loop.
		/// </summary>
		public virtual void Finish()
		{
			if (Parent != null) { Parent.Finish(); return; }
			if (finished) return;
			bool wasTop = Shadow.Top == this;
			PerformPause();
			finished = true;
			Shadow.Stack.Remove(this);
			Shadow.Dialogs.RemoveAll(d => d.Owner.finished || d.Owner.Parent?.finished == true);
			PerformDestroy();
			if (caller != null && requestCode >= 0 && !caller.finished)
				caller.OnActivityResult(requestCode, resultCode, resultData);
			if (wasTop && Shadow.Top != null && !Shadow.Top.resumed)
				Shadow.Top.PerformResume();
		}

		internal void PerformCreate() => OnCreate(null);

		internal virtual void PerformResume()
		{
			resumed = true;
			OnResume();
		}

		internal virtual void PerformPause()
		{
			if (!resumed) return;
			resumed = false;
			OnPause();
		}

		internal virtual void PerformDestroy() => OnDestroy();
	}

	public class TabActivity : Activity
	{
		public TabHost TabHost
		{
			get
			{
				var host = content?.Find(v => v is TabHost) as TabHost;
				if (host == null)
				{
					host = new TabHost();
					content = host;
				}
				host.Owner = this;
				return host;
			}
		}

		internal Activity CurrentChild => (content?.Find(v => v is TabHost) as TabHost)?.CurrentActivity;

		internal override void PerformResume()
		{
			base.PerformResume();
			CurrentChild?.PerformResume();
		}

		internal override void PerformPause()
		{
			CurrentChild?.PerformPause();
			base.PerformPause();
		}

		internal override void PerformDestroy()
		{
			foreach (var child in (content?.Find(v => v is TabHost) as TabHost)?.Activities ?? new List<Activity>())
				child.PerformDestroy();
			base.PerformDestroy();
		}
	}

	public class Dialog : Java.Lang.Object
	{
		internal Activity Owner;
		public void Dismiss() => Shadow.Dialogs.Remove(this);
	}

	public class AlertDialog : Dialog
	{
		public string Title { get; private set; }
		public string Message { get; private set; }
		readonly SortedDictionary<int, Button> buttons = new SortedDictionary<int, Button>();

		public Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var b) ? b : null;
		public IEnumerable<KeyValuePair<int, Button>> Buttons => buttons.Reverse();

		public class Builder
		{
			readonly AlertDialog dialog = new AlertDialog();

			public Builder(Context context) { dialog.Owner = (Activity)context; }

			public Builder SetTitle(string title) { dialog.Title = title; return this; }
			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Neutral, text, handler);

			Builder SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
			{
				var button = new Button { Text = text };
				button.Click += (s, e) =>
				{
					dialog.Dismiss();
					handler?.Invoke(dialog, new DialogClickEventArgs((int)which));
				};
				dialog.buttons[(int)which] = button;
				return this;
			}

			public AlertDialog Show()
			{
				Shadow.Dialogs.Add(dialog);
				return dialog;
			}
		}
	}
}
