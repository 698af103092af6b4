// Stand-in for Android.Widget: the widgets the app looks up, lists with adapters, tabs and toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		string text;
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
		/// <summary>
		/// Only appends the text to Shadow.Events, ignoring the context and duration given to
		/// MakeText; Android shows the message on screen for the chosen length.
		/// </summary>
		public void Show() => Shadow.Events.Add("toast: " + text);
	}

	public class LinearLayout : ViewGroup { }
	public class FrameLayout : ViewGroup { }
	public class TabWidget : LinearLayout { }
	// The view's surface is there as soon as the view is: the stand-in has no window to lay it out.
	public class SurfaceView : View, ISurfaceHolder { public ISurfaceHolder Holder => this; }

	public class TextView : View
	{
		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(ImeAction actionId) { ActionId = actionId; }
			public ImeAction ActionId { get; }
			public bool Handled { get; set; }
		}

		string text = "";
		public string Text
		{
			get => text;
			set { text = value ?? ""; TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs()); }
		}
		public int Height { get; private set; }

		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		public void SetHeight(int pixels) => Height = pixels;

		// The keyboard's action key (Done, Next) pressed in this view.
		public void OnEditorAction(ImeAction actionCode) => EditorAction?.Invoke(this, new EditorActionEventArgs(actionCode));

		public override string Describe() => base.Describe() + " \"" + Text.Replace("\n", "\\n") + "\"";
	}

	public class EditText : TextView
	{
		/// <summary>
		/// Empty in this stub, so no text is selected; Android's EditText selects the whole text.
		/// </summary>
		public void SelectAll() { }
	}

	public class Button : TextView { }

	public class CheckBox : Button
	{
		public bool Checked { get; set; }
		public override string Describe() => base.Describe() + (Checked ? " [x]" : " [ ]");
	}

	public class ImageView : View
	{
		public string Image { get; private set; }
		public void SetImageResource(int resId) => Image = "@drawable/" + Shadow.DrawableName(resId);
		public void SetImageBitmap(Bitmap bm) => Image = bm?.Path;
		public override string Describe() => base.Describe() + (Image == null ? "" : " " + Image);
	}

	public class ImageButton : ImageView { }

	public class ProgressBar : View
	{
		int progress;
		public int Max { get; set; } = 100;
		public int Progress
		{
			get => progress;
			set
			{
				int p = Math.Max(0, Math.Min(Max, value));
				if (p == progress) return;
				progress = p;
				OnProgressChanged(p);
			}
		}
		internal virtual void OnProgressChanged(int p) { }
		public override string Describe() => base.Describe() + " " + Progress + "/" + Max;
	}

	public class SeekBar : ProgressBar
	{
		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		/// <summary>
		/// Every change is reported with fromUser false here; Android reports true when the change
		/// comes from the user's touch.
		/// </summary>
		internal override void OnProgressChanged(int p) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, p, false));
	}

	public class DatePicker : View
	{
		public int Year { get; private set; } = DateTime.Now.Year;
		public int Month { get; private set; } = DateTime.Now.Month - 1;
		public int DayOfMonth { get; private set; } = DateTime.Now.Day;

		public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
		public override string Describe() => base.Describe() + $" {Year:0000}-{Month + 1:00}-{DayOfMonth:00}";
	}

	public interface IListAdapter
	{
		int Count { get; }
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		public abstract int Count { get; }
		public abstract View GetView(int position, View convertView, ViewGroup parent);
	}

	public class ArrayAdapter<T> : BaseAdapter
	{
		readonly IList<T> objects;
		readonly int resource;

		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
		{
			Context = context;
			resource = textViewResourceId;
			this.objects = objects;
		}

		public Context Context { get; }
		public override int Count => objects.Count;

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? LayoutInflater.From(Context).Inflate(resource, null);
			// Where the row layout is not itself a TextView, this stub fills the first TextView
			// inside it; Android's ArrayAdapter built with this constructor throws instead.
			var text = view as TextView ?? (TextView)view.Find(v => v is TextView);
			text.Text = objects[position]?.ToString();
			return view;
		}
	}

	public class AdapterView : ViewGroup
	{
		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	public class ListView : AdapterView
	{
		public IListAdapter Adapter { get; set; }
		public int DividerHeight { get; set; }
		public event EventHandler<ItemClickEventArgs> ItemClick;

		// The rows as the list draws them.
		public List<View> Rows() => Enumerable.Range(0, Adapter?.Count ?? 0).Select(i => Adapter.GetView(i, null, this)).ToList();

		public bool PerformItemClick(View view, int position, long id)
		{
			if (ItemClick == null) return false;
			ItemClick(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}

		public override string Describe() => base.Describe() + " " + (Adapter?.Count ?? 0) + " rows";
	}

	public class TabHost : FrameLayout
	{
		public class TabSpec : Java.Lang.Object
		{
			public string Tag { get; }
			public string Label { get; private set; }
			internal Intent Content;
			internal Activity Activity;
			public TabSpec(string tag) { Tag = tag; }
			/// <summary>
			/// The icon argument is ignored here; Android shows it in the tab's indicator.
			/// </summary>
			public TabSpec SetIndicator(string label, Android.Graphics.Drawables.Drawable icon) { Label = label; return this; }
			public TabSpec SetContent(Intent intent) { Content = intent; return this; }
		}

		internal TabActivity Owner;
		readonly List<TabSpec> tabs = new List<TabSpec>();
		int current = -1;

		public IReadOnlyList<TabSpec> Tabs => tabs;
		internal Activity CurrentActivity => current >= 0 ? tabs[current].Activity : null;
		internal List<Activity> Activities => tabs.Where(t => t.Activity != null).Select(t => t.Activity).ToList();

		public TabSpec NewTabSpec(string tag) => new TabSpec(tag);

		public void AddTab(TabSpec tabSpec)
		{
			tabs.Add(tabSpec);
			if (current == -1) CurrentTab = 0;
		}

		// A tab's activity is created when the tab is first shown and resumed whenever it is shown.
		public int CurrentTab
		{
			get => current;
			set
			{
				if (value < 0 || value >= tabs.Count || value == current) return;
				CurrentActivity?.PerformPause();
				current = value;
				var tab = tabs[current];
				if (tab.Activity == null)
				{
					tab.Activity = (Activity)Activator.CreateInstance(tab.Content.Component, true);
					tab.Activity.Intent = tab.Content;
					Shadow.StartChild(tab.Activity, Owner);
				}
				if (Owner.resumed && !Owner.finished) tab.Activity.PerformResume();
			}
		}
	}
}
