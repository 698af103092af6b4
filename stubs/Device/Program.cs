// Stand-in for the Android device: launches the app's MainLauncher activity on the Mono.Android stand-in,
// prints the screen, then takes typed commands from standard input, one a line (see README.md).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Hardware;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;

public static class Device
{
	static int Main(string[] args)
	{
		string data = args.Length > 1 && args[0] == "--data" ? args[1] : Environment.GetEnvironmentVariable("DEVICE_DATA") ?? "device-data";
		Shadow.Reset(data, typeof(telvaTra.Activity1).Assembly);
		Console.WriteLine("device data folder: " + Shadow.DataDir);
		var commands = new BlockingCollection<string>();
		new Thread(() => { string line; while ((line = Console.ReadLine()) != null) commands.Add(line); commands.CompleteAdding(); }) { IsBackground = true }.Start();

		Run(() => Shadow.Launch());
		while (true)
		{
			if (commands.TryTake(out string line, 20))
			{
				line = line.Trim();
				if (line == "" || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				if (line == "quit") break;
				Run(() => { string refused = Execute(line); if (refused != null) Console.WriteLine("refused: " + refused); });
			}
			else if (commands.IsCompleted) break;
			else if (Shadow.RunPosted(0)) Run(() => { });
		}
		Shadow.Kill();
		return 0;
	}

	// Runs a step on the UI thread, lets the app settle, then prints the screen; an uncaught exception ends the app.
	static void Run(Action step)
	{
		try { step(); Shadow.Idle(); }
		catch (Exception e)
		{
			Console.WriteLine("FATAL EXCEPTION: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message + " (the app was closed)");
			Shadow.Kill();
		}
		Print();
	}

	static View Find(string id)
	{
		var view = Shadow.Current?.FindViewById(Shadow.ResourceId("Id", id));
		if (view == null) throw new CommandException(id + " is not on the screen");
		return view;
	}

	static View Tappable(string id)
	{
		if (Shadow.Dialog != null) throw new CommandException("a dialog is open");
		var view = Find(id);
		if (!view.IsShown) throw new CommandException(id + " is not visible");
		if (!view.Enabled) throw new CommandException(id + " is disabled");
		return view;
	}

	class CommandException : Exception { public CommandException(string m) : base(m) { } }

	// Carries out one command; the reason when it is refused, else null.
	public static string Execute(string line)
	{
		string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string arg(int i) => w.Length > i ? w[i] : throw new CommandException("missing argument");
		try
		{
			if (Shadow.Top == null && w[0] != "launch" && w[0] != "show") throw new CommandException("the app is not running (launch starts it)");
			switch (w[0])
			{
				case "show": break;
				case "launch": if (Shadow.Top == null) Shadow.Launch(); break;
				case "tap": Tappable(arg(1)).PerformClick(); break;
				case "touch": Tappable(arg(1)).DispatchTouchEvent(); break;
				case "type": ((EditText)Tappable(arg(1))).Text = w.Length > 2 ? w[2] : ""; break;
				case "done": ((TextView)Tappable(arg(1))).OnEditorAction(ImeAction.Done); break;
				case "enter": Tappable(arg(1)).DispatchKeyEvent(Keycode.Enter); break;
				case "seek": ((SeekBar)Tappable(arg(1))).Progress = int.Parse(arg(2)); break;
				case "check": var box = (CheckBox)Tappable(arg(1)); box.Checked = !box.Checked; break;
				case "date":
					var d = DateTime.ParseExact(arg(2), "yyyy-MM-dd", null);
					((DatePicker)Tappable(arg(1))).UpdateDate(d.Year, d.Month - 1, d.Day);
					break;
				case "item":
					var list = (ListView)Tappable(arg(1));
					int n = int.Parse(arg(2));
					if (n < 0 || n >= list.Adapter.Count) throw new CommandException("the list has no row " + n);
					// A real tap passes the adapter's GetItemId and the row on screen, while this
					// passes the position as id and a fresh view from GetView.
					list.PerformItemClick(list.Adapter.GetView(n, null, list), n, n);
					break;
				case "tab":
					if (!(Shadow.Top is TabActivity tabs)) throw new CommandException("no tabs on the screen");
					if (Shadow.Dialog != null) throw new CommandException("a dialog is open");
					tabs.TabHost.CurrentTab = int.Parse(arg(1));
					break;
				case "dialog":
					var button = Shadow.Dialog?.GetButton((int)Enum.Parse<Android.Content.DialogButtonType>(arg(1), true));
					if (button == null) throw new CommandException("no such dialog button");
					button.PerformClick();
					break;
				case "back": Shadow.Back(); break;
				case "scan":
					if (!Camera.IsPreviewing) throw new CommandException("no camera preview is open");
					var (frame, width, height) = QrFrame(line.Substring(line.IndexOf(' ') + 1));
					Camera.Feed(frame, width, height);
					break;
				case "tilt": SensorManager.Tilt(float.Parse(arg(1), System.Globalization.CultureInfo.InvariantCulture)); break;
				case "link": ((WebView)Find(arg(1))).ClickLink(arg(2)); break;
				default: throw new CommandException("unknown command");
			}
			return null;
		}
		catch (CommandException e) { return e.Message; }
		catch (Android.Content.Res.Resources.NotFoundException e) when (e.Message.StartsWith("Resource.Id")) { return "no view id " + w[1]; }
		catch (Exception e) when (e is FormatException || e is InvalidCastException) { return e.Message; }
	}

	// A camera preview frame (NV21) showing a QR code that holds the text.
	static (byte[], int, int) QrFrame(string text)
	{
		var matrix = new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, 240, 240);
		int width = matrix.Width, height = matrix.Height;
		var frame = new byte[width * height * 3 / 2];
		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
				frame[y * width + x] = matrix[x, y] ? (byte)16 : (byte)235;
		Array.Fill(frame, (byte)128, width * height, width * height / 2);
		return (frame, width, height);
	}

	static void Print()
	{
		var top = Shadow.Top;
		if (top == null) Console.WriteLine("(the app is not running)");
		else
		{
			if (top is TabActivity tabs)
				Console.WriteLine("== " + top.GetType().Name + "  tabs: " + string.Join(" | ",
					tabs.TabHost.Tabs.Select((t, i) => (i == tabs.TabHost.CurrentTab ? "*" : "") + t.Label)));
			var current = Shadow.Current;
			Console.WriteLine("== " + current.GetType().Name);
			PrintViews(current.ContentView, "   ");
		}
		if (Shadow.Dialog is AlertDialog dialog)
			Console.WriteLine("dialog: [" + dialog.Title + "] " + dialog.Message + "  " +
				string.Join("  ", dialog.Buttons.Select(b => ((Android.Content.DialogButtonType)b.Key).ToString().ToLower() + "=\"" + b.Value.Text + "\"")));
		foreach (var e in Shadow.Events) Console.WriteLine(e);
		Shadow.Events.Clear();
		Console.WriteLine();
	}

	static void PrintViews(View view, string indent)
	{
		if (view == null || view is TabHost) return;
		string name = view.Id == 0 ? null : Shadow.ResourceName("Id", view.Id);
		if (name != null) Console.WriteLine(indent + name + ": " + view.Describe());
		if (view is ListView list)
			foreach (var (row, i) in list.Rows().Select((r, i) => (r, i)))
			{
				Console.WriteLine(indent + "  [" + i + "]");
				PrintViews(row, indent + "    ");
			}
		foreach (var child in view.Children) PrintViews(child, indent);
	}
}
