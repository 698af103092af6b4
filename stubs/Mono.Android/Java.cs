// Stand-in for Xamarin.Android's Java bindings (Java.Lang, Java.IO, Java.Util) and the small
// Android.OS, Android.Net, Android.Text and Android.Runtime types the app uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		/// <summary>
		/// Does nothing, while Xamarin's Java.Lang.Object releases its handle to the Java object.
		/// </summary>
		public virtual void Dispose() { }
	}

	public interface ICharSequence
	{
		string ToString();
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public static readonly string Separator = "/";
		public string AbsolutePath { get; }
		public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
		public override string ToString() => AbsolutePath;
	}
}

// Namespaces the app imports without calling anything from them.
namespace Java.Util { public class Locale : Java.Lang.Object { } }
namespace Android.Util { public static class Log { } }
namespace Android.Media { public class AudioManager : Java.Lang.Object { } }
namespace Android.Text.Format { public class DateFormat : Java.Lang.Object { } }
namespace Android.App.Admin { public class DevicePolicyManager : Java.Lang.Object { } }

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class GeneratedEnumAttribute : Attribute { }
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void PutString(string key, string value) => values[key] = value;
		public void PutBoolean(string key, bool value) => values[key] = value;
		public void PutAll(Bundle other) { foreach (var kv in other.values) values[kv.Key] = kv.Value; }
		public string GetString(string key) => Get(key) as string;
		public bool GetBoolean(string key) => Get(key) is bool b && b;
		public bool ContainsKey(string key) => values.ContainsKey(key);
		public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
		public ICollection<string> KeySet() => values.Keys.ToList();
		internal void Put(string key, object value) => values[key] = value;
	}

	public interface IBinder { }

	public static class Environment
	{
		/// <summary>
		/// A folder named sdcard in the data folder, created on every read, rather than the
		/// device's shared storage.
		/// </summary>
		public static Java.IO.File ExternalStorageDirectory
		{
			get
			{
				string dir = System.IO.Path.Combine(Android.App.Shadow.DataDir, "sdcard");
				System.IO.Directory.CreateDirectory(dir);
				return new Java.IO.File(dir);
			}
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;
		Uri(string text) { this.text = text; }
		public static Uri Parse(string uriString) => new Uri(uriString);
		public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
		public override string ToString() => text;
	}
}

namespace Android.Text
{
	public interface ISpanned : Java.Lang.ICharSequence { }

	public class TextChangedEventArgs : EventArgs { }

	public static class Html
	{
		class Spanned : Java.Lang.Object, ISpanned
		{
			readonly string text;
			public Spanned(string text) { this.text = text; }
			public override string ToString() => text;
		}

		// Keeps the text of the HTML: line breaks for <br> and paragraphs, no tags, entities decoded.
		public static ISpanned FromHtml(string source)
		{
			string s = Regex.Replace(source, @"<(head|style|script)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"\s+", " ");
			s = Regex.Replace(s, @"<br\s*/?>|</(p|div|h\d|tr|li)>", "\n", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, "<[^>]+>", "");
			s = string.Join("\n", System.Net.WebUtility.HtmlDecode(s).Split('\n').Select(l => l.Trim())).Trim();
			return new Spanned(s);
		}
	}
}
