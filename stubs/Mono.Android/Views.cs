// Stand-in for Android.Views, Android.Widget, Android.Webkit and Android.Graphics: views inflated from
// the app's Resources/layout/*.axml, each with the state the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views.Animations;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	public enum Keycode { Enter = 66 }
	[Flags] public enum SoftInput { StateVisible = 4 }

	public class Window : Java.Lang.Object
	{
		public SoftInput SoftInputMode { get; private set; }
		public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
	}

	public class View : Java.Lang.Object
	{
		public class TouchEventArgs : EventArgs { public bool Handled { get; set; } }

		public class KeyEventArgs : EventArgs
		{
			public KeyEventArgs(Keycode keyCode) { KeyCode = keyCode; }
			public Keycode KeyCode { get; }
			public bool Handled { get; set; }
		}

		public int Id { get; set; }
		public bool Enabled { get; set; } = true;
		public ViewStates Visibility { get; set; }
		public View Parent { get; internal set; }
		public readonly List<View> Children = new List<View>();
		public Animation Animation { get; private set; }
		/// <summary>
		/// Always null here, while on Android an attached view returns its window's token.
		/// </summary>
		public Android.OS.IBinder WindowToken => null;

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<KeyEventArgs> KeyPress;

		public bool PerformClick()
		{
			if (Click == null) return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		/// <summary>
		/// Android's takes a MotionEvent and reports whether it was handled. This takes none and
		/// returns true whenever a Touch handler is attached, whatever the handler sets Handled to.
		/// </summary>
		public bool DispatchTouchEvent()
		{
			var e = new TouchEventArgs { Handled = true };
			Touch?.Invoke(this, e);
			return Touch != null;
		}

		public bool DispatchKeyEvent(Keycode keyCode)
		{
			var e = new KeyEventArgs(keyCode);
			KeyPress?.Invoke(this, e);
			return e.Handled;
		}

		public bool RequestFocus() => true;
		public void StartAnimation(Animation animation) => Animation = animation;

		public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);

		public View FindViewById(int id) => Find(v => v.Id == id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		public View Find(Func<View, bool> match)
		{
			if (match(this)) return this;
			foreach (var child in Children)
			{
				var found = child.Find(match);
				if (found != null) return found;
			}
			return null;
		}

		public void AddView(View child) { child.Parent = this; Children.Add(child); }

		// What the screen shows of this view (its text or state).
		public virtual string Describe() =>
			GetType().Name + (Enabled ? "" : " disabled") + (Visibility == ViewStates.Visible ? "" : " " + Visibility.ToString().ToLower())
			+ (Animation is RotateAnimation r ? " rotated " + r.ToDegrees + "°" : "");
	}

	public class ViewGroup : View { }

	public interface ISurfaceHolder { }

	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace ns = "http://schemas.android.com/apk/res/android";
		static readonly Dictionary<string, int> androidIds = new Dictionary<string, int>
		{ ["tabhost"] = 16908306, ["tabs"] = 16908307, ["tabcontent"] = 16908305 };

		public static LayoutInflater From(Context context) => new LayoutInflater();

		/// <summary>
		/// Given a root, Android's Inflate returns that root, while this returns the inflated view
		/// in both cases.
		/// </summary>
		public View Inflate(int resource, ViewGroup root)
		{
			var view = Create(XDocument.Load(Shadow.LayoutPath(resource)).Root);
			root?.AddView(view);
			return view;
		}

		static View Create(XElement e)
		{
			var type = typeof(Android.Widget.TextView).Assembly.GetTypes()
				.FirstOrDefault(t => t.Name == e.Name.LocalName && typeof(View).IsAssignableFrom(t));
			// An unknown tag becomes a plain ViewGroup here, where Android's inflater throws an
			// InflateException.
			var view = (View)Activator.CreateInstance(type ?? typeof(ViewGroup));
			string id = (string)e.Attribute(ns + "id");
			if (id != null)
				view.Id = id.StartsWith("@android:id/") ? androidIds[id.Substring(12)] : Shadow.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
			if ((string)e.Attribute(ns + "visibility") is string visibility)
				view.Visibility = Enum.Parse<ViewStates>(visibility, true);
			if ((string)e.Attribute(ns + "enabled") == "false") view.Enabled = false;
			// A @string/ reference is kept as literal text, not resolved as on Android.
			if (view is Android.Widget.TextView text) text.Text = (string)e.Attribute(ns + "text") ?? "";
			if (view is Android.Widget.ProgressBar bar && (string)e.Attribute(ns + "max") is string max) bar.Max = int.Parse(max);
			if (view is Android.Widget.ImageView image && (string)e.Attribute(ns + "src") is string src)
				image.SetImageResource(Shadow.ResourceId("Drawable", src.Substring(src.IndexOf('/') + 1)));
			foreach (var child in e.Elements())
				view.AddView(Create(child));
			return view;
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction { None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
	[Flags] public enum HideSoftInputFlags { None = 0 }

	public class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
	}
}

namespace Android.Views.Animations
{
	public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }

	public class Animation : Java.Lang.Object
	{
		public const int Infinite = -1;
		public int RepeatCount { get; set; }
		public void Cancel() { }
	}

	public class RotateAnimation : Animation
	{
		public float FromDegrees { get; }
		public float ToDegrees { get; }
		public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
		{
			FromDegrees = fromDegrees;
			ToDegrees = toDegrees;
		}
	}
}

namespace Android.Graphics
{
	public class Bitmap : Java.Lang.Object
	{
		public string Path { get; internal set; }
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public int InSampleSize { get; set; }
		}

		// As on Android: null when the file can't be read.
		public static Bitmap DecodeFile(string pathName, Options opts) =>
			File.Exists(pathName) ? new Bitmap { Path = pathName } : null;
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		public string Name { get; }
		public Drawable(string name) { Name = name; }
	}
}

namespace Android.Webkit
{
	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
	}

	public class WebView : Android.Views.ViewGroup
	{
		WebViewClient client;
		public WebSettings Settings { get; } = new WebSettings();
		public string Url { get; private set; }
		public string Page { get; private set; }

		public void SetWebViewClient(WebViewClient client) => this.client = client;

		public void LoadUrl(string url)
		{
			const string assets = "file:///android_asset/";
			Page = url.StartsWith(assets) ? Android.Text.Html.FromHtml(File.ReadAllText(Shadow.AssetPath(url.Substring(assets.Length)))).ToString() : null;
			Url = url;
		}

		// A link tapped on the page.
		public void ClickLink(string url)
		{
			if (client == null || !client.ShouldOverrideUrlLoading(this, url)) LoadUrl(url);
		}

		public override string Describe()
		{
			string page = Page == null ? "" : ": " + Page.Replace("\n", " / ");
			return base.Describe() + " " + Url + (page.Length > 120 ? page.Substring(0, 120) + "…" : page);
		}
	}
}
