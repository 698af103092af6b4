// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res: contexts, intents,
// shared preferences (a file per name in the device's data folder), the manifest and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0 }

	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000 }

	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

	public class DialogClickEventArgs : EventArgs
	{
		public int Which { get; }
		public DialogClickEventArgs(int which) { Which = which; }
	}

	public class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string SensorService = "sensor";

		/// <summary>
		/// The mode is ignored and each name maps to a JSON file under the data folder, where
		/// Android keeps an XML file per name.
		/// </summary>
		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

		public Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
				case SensorService: return new Android.Hardware.SensorManager();
				default: return null;
			}
		}

		public Resources Resources { get; } = new Resources();
		public AssetManager Assets { get; } = new AssetManager();
		public PackageManager PackageManager { get; } = new PackageManager();
		public string PackageName => PackageManager.Manifest.Attribute("package")?.Value;
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		Bundle extras;

		public Intent() { }
		public Intent(Context packageContext, Type type) { Component = type; }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

		public Type Component { get; }
		public string Action { get; }
		public string Type { get; private set; }
		public Android.Net.Uri Data { get; private set; }
		public ActivityFlags Flags { get; private set; }
		public Bundle Extras => extras;

		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }

		public Intent PutExtras(Bundle bundle) { (extras ??= new Bundle()).PutAll(bundle); return this; }
		Intent Put(string name, object value) { (extras ??= new Bundle()).Put(name, value); return this; }
		public Intent PutExtra(string name, string value) => Put(name, value);
		public Intent PutExtra(string name, bool value) => Put(name, value);
		public Intent PutExtra(string name, int value) => Put(name, value);
		public Intent PutExtra(string name, float value) => Put(name, value);
		public Intent PutExtra(string name, string[] value) => Put(name, value);
		public Intent PutExtra(string name, Java.Lang.ICharSequence value) => Put(name, value);
		public Intent PutExtra(string name, Intent value) => Put(name, value);

		public bool HasExtra(string name) => extras != null && extras.ContainsKey(name);
		/// <summary>
		/// Any value comes back through ToString (a bool as "True"), where Android returns null for
		/// an extra that is not a string.
		/// </summary>
		public string GetStringExtra(string name) => extras?.Get(name)?.ToString();
		public bool GetBooleanExtra(string name, bool defaultValue) => extras?.Get(name) is bool b ? b : defaultValue;
		public int GetIntExtra(string name, int defaultValue) => extras?.Get(name) is int i ? i : defaultValue;
		public float GetFloatExtra(string name, float defaultValue) => extras?.Get(name) is float f ? f : defaultValue;

		public static Intent CreateChooser(Intent target, string title) =>
			new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
	}

	public interface ISharedPreferences
	{
		string GetString(string key, string defValue);
		bool GetBoolean(string key, bool defValue);
		bool Contains(string key);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor Remove(string key);
		bool Commit();
	}

	// One object per name and data folder; an edit becomes visible (and is written) on Commit.
	class SharedPreferences : ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
		readonly string file;
		Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>
		/// Loads only strings and booleans; any other JSON value throws on GetBoolean, whereas
		/// Android's files can also hold ints, longs, floats and string sets.
		/// </summary>
		SharedPreferences(string file)
		{
			this.file = file;
			if (File.Exists(file))
				foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
					values[kv.Key] = kv.Value.ValueKind == JsonValueKind.String ? kv.Value.GetString() : (object)kv.Value.GetBoolean();
		}

		public static SharedPreferences Get(string name)
		{
			string file = Path.Combine(Shadow.DataDir, "shared_prefs", name + ".json");
			lock (open)
			{
				if (!open.TryGetValue(file, out var prefs))
					open[file] = prefs = new SharedPreferences(file);
				return prefs;
			}
		}

		internal static void Forget() { lock (open) open.Clear(); }

		public string GetString(string key, string defValue) { lock (this) return values.TryGetValue(key, out var v) ? (string)v : defValue; }
		public bool GetBoolean(string key, bool defValue) { lock (this) return values.TryGetValue(key, out var v) ? (bool)v : defValue; }
		public bool Contains(string key) { lock (this) return values.ContainsKey(key); }
		public ISharedPreferencesEditor Edit() => new Editor(this);

		class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly List<(string key, object value)> changes = new List<(string, object)>();
			public Editor(SharedPreferences prefs) { this.prefs = prefs; }
			public ISharedPreferencesEditor PutString(string key, string value) { changes.Add((key, value)); return this; }
			public ISharedPreferencesEditor PutBoolean(string key, bool value) { changes.Add((key, value)); return this; }
			public ISharedPreferencesEditor Remove(string key) { changes.Add((key, this)); return this; }

			/// <summary>
			/// Always returns true; a failed write throws instead, where Android's commit returns
			/// false.
			/// </summary>
			public bool Commit()
			{
				lock (prefs)
				{
					var values = new Dictionary<string, object>(prefs.values);
					foreach (var (key, value) in changes)
						if (value == this) values.Remove(key); else values[key] = value;
					changes.Clear();
					prefs.values = values;
					Directory.CreateDirectory(Path.GetDirectoryName(prefs.file));
					File.WriteAllText(prefs.file, JsonSerializer.Serialize(values));
				}
				return true;
			}
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

	[Flags]
	public enum PackageInfoFlags { MatchDefaultOnly = 0x10000 }

	public class PackageInfo : Java.Lang.Object
	{
		public int VersionCode { get; set; }
	}

	// Reads the app's Properties/AndroidManifest.xml.
	public class PackageManager : Java.Lang.Object
	{
		internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
		internal XElement Manifest => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root;

		/// <summary>
		/// Both arguments are ignored and versionCode comes from the manifest file, or 0 if it is
		/// absent; Android throws NameNotFoundException for an unknown package.
		/// </summary>
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			var manifest = Manifest;
			return new PackageInfo
			{
				VersionCode = int.Parse(manifest.Attribute(AndroidNs + "versionCode")?.Value ?? "0"),
			};
		}
	}
}

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message) { }
		}

		public Android.Graphics.Drawables.Drawable GetDrawable(int id) =>
			new Android.Graphics.Drawables.Drawable(Shadow.DrawableName(id));
	}

	public class AssetManager : Java.Lang.Object
	{
		public Stream Open(string fileName) => File.OpenRead(Shadow.AssetPath(fileName));
	}
}
