// The stand-in's runtime, as Robolectric's shadows are for Java: the back stack, the UI thread's queue,
// dialogs, toasts and intents that left the app, the app's resources, the camera and the sensors.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;

namespace Android.App
{
	public static class Shadow
	{
		public static string DataDir { get; private set; }
		public static Assembly App { get; private set; }
		public static readonly List<Activity> Stack = new List<Activity>();
		public static readonly List<Dialog> Dialogs = new List<Dialog>();
		// Toasts and intents that left the app, in the order they happened; the device prints and clears them.
		public static readonly List<string> Events = new List<string>();
		public static readonly List<Intent> Left = new List<Intent>();

		static BlockingCollection<Action> queue = new BlockingCollection<Action>();
		static int uiThread, idleThreads;

		public static Activity Top => Stack.LastOrDefault();
		public static Activity Current => Top is TabActivity t && t.CurrentChild != null ? t.CurrentChild : Top;
		public static AlertDialog Dialog => (AlertDialog)Dialogs.LastOrDefault();

		// A new device: the data folder (the app's Personal folder, HOME) and the app's assembly.
		public static void Reset(string dataDir, Assembly app)
		{
			DataDir = Path.GetFullPath(dataDir);
			// HOME is the data folder; .NET's Personal folder on Linux is its Documents folder.
			Directory.CreateDirectory(Path.Combine(DataDir, "Documents"));
			System.Environment.SetEnvironmentVariable("HOME", DataDir);
			App = app;
			Stack.Clear(); Dialogs.Clear(); Events.Clear(); Left.Clear();
			SharedPreferences.Forget();
			Android.Hardware.SensorManager.Listeners.Clear();
			Android.Hardware.Camera.Reset();
			queue = new BlockingCollection<Action>();
			uiThread = Thread.CurrentThread.ManagedThreadId;
			idleThreads = BusyThreads();
		}

		// Starts the activity marked MainLauncher, as the launcher does.
		public static Activity Launch()
		{
			var type = App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Start(new Intent(null, type), null, -1);
			return Top;
		}

		/// <summary>
		/// Unlike Android, where starting an activity returns before the new one is created, here
		/// the new activity is created and resumed before this call returns.
		/// </summary>
		internal static void Start(Intent intent, Activity caller, int requestCode)
		{
			if (intent.Component == null)
			{
				Left.Add(intent);
				Events.Add("intent left the app: " + Describe(intent));
				return;
			}
			var activity = (Activity)Activator.CreateInstance(intent.Component, true);
			activity.Intent = intent;
			activity.caller = caller;
			activity.requestCode = requestCode;
			var previous = Top;
			Stack.Add(activity);
			previous?.PerformPause();
			activity.PerformCreate();
			if (!activity.finished && Top == activity)
				activity.PerformResume();
		}

		internal static void StartChild(Activity child, TabActivity parent)
		{
			child.Parent = parent;
			child.PerformCreate();
		}

		public static string Describe(Intent intent)
		{
			var parts = new List<string>();
			if (intent.Action == Intent.ActionChooser && intent.Extras?.Get(Intent.ExtraIntent) is Intent inner)
			{
				parts.Add("chooser \"" + intent.GetStringExtra(Intent.ExtraTitle) + "\" for");
				intent = inner;
			}
			parts.Add("action=" + intent.Action);
			if (intent.Type != null) parts.Add("type=" + intent.Type);
			if (intent.Data != null) parts.Add("data=" + intent.Data);
			foreach (var key in intent.Extras?.KeySet() ?? new string[0])
			{
				var value = intent.Extras.Get(key);
				parts.Add("\n    " + key + "=" + (value is string[] a ? "[" + string.Join(", ", a) + "]" : value?.ToString()));
			}
			return string.Join(" ", parts);
		}

		// The app's process ends (a crash, or the device shuts down).
		public static void Kill()
		{
			Stack.Clear(); Dialogs.Clear();
			Android.Hardware.SensorManager.Listeners.Clear();
			Android.Hardware.Camera.Reset();
			while (queue.TryTake(out _)) { }
		}

		public static void Back()
		{
			if (Dialog != null) Dialog.Dismiss();
			else Top?.OnBackPressed();
		}

		internal static void RunOnUiThread(Action action)
		{
			if (Thread.CurrentThread.ManagedThreadId == uiThread) action();
			else queue.Add(action);
		}

		// Runs what other threads posted to the UI thread; true when something ran.
		public static bool RunPosted(int waitMs)
		{
			if (!queue.TryTake(out var action, waitMs)) return false;
			action();
			return true;
		}

		// Thread-pool threads at work besides the UI thread (a test host keeps some busy of its own).
		static int BusyThreads()
		{
			ThreadPool.GetAvailableThreads(out int available, out _);
			ThreadPool.GetMaxThreads(out int max, out _);
			return max - available - (Thread.CurrentThread.IsThreadPoolThread ? 1 : 0);
		}

		// Runs the UI thread until no background work is left and nothing more is posted.
		public static void Idle(int timeoutMs = 30000)
		{
			var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			int quiet = 0;
			while (DateTime.UtcNow < end)
			{
				if (RunPosted(10)) { quiet = 0; continue; }
				if (BusyThreads() <= idleThreads && ThreadPool.PendingWorkItemCount == 0) { if (++quiet >= 3) return; }
				else quiet = 0;
			}
		}

		// The app's resources: Resource.<kind> constants, files under Resources/ and Assets/ beside the app.
		static Type ResourceClass(string kind) =>
			App.GetTypes().First(t => t.DeclaringType?.Name == "Resource" && t.Name == kind);

		public static string ResourceName(string kind, int id) =>
			ResourceClass(kind).GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name;

		public static int ResourceId(string kind, string name)
		{
			var field = ResourceClass(kind).GetField(name);
			if (field == null) throw new Android.Content.Res.Resources.NotFoundException("Resource." + kind + "." + name);
			return (int)field.GetRawConstantValue();
		}

		public static string ResourceFile(params string[] parts) => Path.Combine(new[] { AppContext.BaseDirectory }.Concat(parts).ToArray());

		public static string LayoutPath(int id)
		{
			string name = ResourceName("Layout", id);
			string path = ResourceFile("Resources", "layout", name + ".axml");
			if (name == null || !File.Exists(path)) throw new Android.Content.Res.Resources.NotFoundException("layout " + (name ?? id.ToString()));
			return path;
		}

		public static string DrawableName(int id)
		{
			string name = ResourceName("Drawable", id);
			string dir = ResourceFile("Resources", "drawable");
			if (name == null || !Directory.Exists(dir) || !Directory.GetFiles(dir, name + ".*").Any())
				throw new Android.Content.Res.Resources.NotFoundException("drawable " + (name ?? id.ToString()));
			return name;
		}

		public static string AssetPath(string name)
		{
			string path = ResourceFile("Assets", name);
			if (!File.Exists(path)) throw new FileNotFoundException("asset " + name);
			return path;
		}
	}
}
