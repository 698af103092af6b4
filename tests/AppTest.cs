/*
 * One Python server process is started for the whole collection. Every test gets a fresh Shadow
 * device with its own data folder and CYTAVO_URL pointing at that server. Tests act only through
 * console commands run by Do, which lets the device go idle after each one, and then read back
 * views, dialogs and events. Parallel runs are switched off because Shadow and the environment
 * variable are shared by the whole process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android.App;
using Android.Widget;
using telvaTra;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The server stand-in, started once for all tests on a free loopback port.
public sealed class Server : IDisposable
{
	public readonly string Url;
	readonly Process process;
	readonly string folder = Path.Combine(Path.GetTempPath(), "cytavo-server-" + Guid.NewGuid().ToString("N"));

	public Server()
	{
		// Binding port 0 lets the system pick a free port, which is read and released so the
		// script can bind it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string script = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/CytavoServer/server.py");
		process = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {port} \"{folder}\"") { RedirectStandardOutput = true });
		// Blocks until the script writes its first output line, so tests start only after that.
		process.StandardOutput.ReadLine();
		Url = $"http://127.0.0.1:{port}/";
	}

	public void Dispose()
	{
		process.Kill();
		Directory.Delete(folder, true);
	}
}

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<Server> { }

// Each test is a new device with the app installed, its commands those of the device's console.
[Collection("app")]
public abstract class AppTest : IDisposable
{
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "telvatra-test-" + Guid.NewGuid().ToString("N"));

	protected AppTest(Server server)
	{
		Environment.SetEnvironmentVariable("CYTAVO_URL", server.Url);
		Shadow.Reset(Data, typeof(Activity1).Assembly);
	}

	public void Dispose()
	{
		Shadow.Kill();
		Directory.Delete(Data, true);
	}

	protected static string Personal(string name) => Path.Combine(Shadow.DataDir, "Documents", name);

	protected static void Launch()
	{
		Shadow.Launch();
		Shadow.Idle();
	}

	// First start: the required sync, then the app ends and is started again.
	protected static void LaunchSynced()
	{
		Launch();
		Do("dialog positive", "dialog positive", "launch");
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			// Any result other than null from Device.Execute fails the test.
			Assert.Null(Device.Execute(command));
			Shadow.Idle();
		}
	}

	protected static T View<T>(int id) where T : Android.Views.View => Shadow.Current.FindViewById<T>(id);
	protected static string Text(int id) => View<TextView>(id).Text;
	protected static string Screen => Shadow.Current.GetType().Name;
	protected static string Message => Shadow.Dialog?.Message;

	// The toasts and intents since the last call.
	protected static string Events()
	{
		string events = string.Join("\n", Shadow.Events);
		Shadow.Events.Clear();
		return events;
	}

	protected static string NewUser(string password = "geheim")
	{
		string mail = Guid.NewGuid().ToString("N").Substring(0, 8) + "@berg.de";
		// The account is made through the library's proxy rather than the screens; a register code
		// other than 0 fails the test.
		Assert.Equal(0, new cytavoLibrary.CytavoProxy().createUser(mail, password, password, "Anna", "Berg", "", "", false).register);
		return mail;
	}

	protected static void Login(string mail, string password = "geheim")
	{
		// The account tab is second to last: in the logged-out row of three tabs this is tab 1.
		Do("tab " + (((TabActivity)Shadow.Top).TabHost.Tabs.Count - 2), "type editTextUser " + mail, "type editTextPassLogin " + password, "tap buttonLogin");
	}

	protected static string Tabs => string.Join("|", ((TabActivity)Shadow.Top).TabHost.Tabs.Select(t => t.Label));
}
