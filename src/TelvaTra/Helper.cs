/*
 * Checks in the background whether the local data needs a sync and asks the user to start one.
 * HandleSyncAvailable subscribes the class's own handler to SyncAvailableFinished and then runs
 * syncavailableprocess on a thread-pool thread. That method raises the event with 0, 1 or 2 from
 * its finally block. The handler switches back to the UI thread to show an optional or a mandatory
 * prompt, and both start the sync activity with request code 2. A nested WebView client sends
 * links out to other apps instead of loading them in the WebView.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Webkit;
using System.IO;
using cytavoLibrary;
using Android.OS;
using System.Threading;

namespace telvaTra
{
	public class Helper
	{
		#region Event
		public class SyncAvailableEventArgs:EventArgs{
			public int SyncAvailable {get;set;}
		}
		public class QREventArgs:EventArgs{
			public ZXing.Result Result { get; set; }
		}
		public delegate void SyncAvailableFinishedEventHandler(object sender, SyncAvailableEventArgs e);
		public event SyncAvailableFinishedEventHandler SyncAvailableFinished;
		#endregion
		#region Private
		private ISharedPreferences p;
		private ISharedPreferencesEditor pedit;
		private Activity activity;
		#endregion
		#region Construktor
		public Helper (Activity _sender)
		{
			activity = _sender;  
			p = activity.GetSharedPreferences ("main", FileCreationMode.Private);  
			pedit = p.Edit();
		}
		#endregion

		#region Public
		public void HandleSyncAvailable(){
			// Removing the handler before adding it keeps one subscription however often the check
			// is started, so each result shows a single dialog.
			this.SyncAvailableFinished -= this.HandleSyncAvailableFinished;
			this.SyncAvailableFinished += this.HandleSyncAvailableFinished;

			// The event is raised on this worker thread, not on the UI thread.
			ThreadPool.QueueUserWorkItem(new WaitCallback(state => syncavailableprocess()));
		}

		public void HandleSyncAvailableFinished (object sender, SyncAvailableEventArgs e)
		{
			// A value of 0 means no sync is needed or the check failed, and nothing is shown. A
			// value of 1 lets the user decline, while 2 offers only Ok.
			switch(e.SyncAvailable)
			{         
			case 1:
				activity.RunOnUiThread(() => {
					new AlertDialog.Builder (activity)
					.SetTitle ("Hinweis")
					.SetMessage ("Es ist eine Aktualisierung verfügbar, möchten Sie jetzt synchronisieren?")
					.SetPositiveButton ("Ja", (b, h) => {
						Sync(activity);
					})
					.SetNegativeButton ("Nein", (b, w) => {} )
						.Show ();
				});
				break;
			case 2:
				activity.RunOnUiThread(() => {
					new AlertDialog.Builder (activity)
					.SetTitle ("Hinweis")
					.SetMessage ("Eine Aktualisierung ist erforderlich, das Programm wird jetzt synchronisiert.")
					.SetPositiveButton ("Ok", (b, h) => {
						Sync(activity);
					})
					.Show ();
				});
				break;
			}
		}

		public static void Sync(Activity _sender){
			Intent i = new Intent (_sender, typeof(ActivitySync));			
			Bundle b = new Bundle ();
			// Passes updateUserdata as false to the sync activity. The caller receives its result
			// under request code 2.
			b.PutBoolean ("updateUserdata", false);
			i.PutExtras (b);			
			_sender.StartActivityForResult (i, 2); 
		}

		public class MyWebViewClient : WebViewClient
		{
			private Activity act;

			public MyWebViewClient (Activity _act)
			{
				act = _act;
			}

			public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{
				// Each URL goes to an external ACTION_VIEW intent, and returning true stops the
				// WebView from loading it itself.
				Intent intent = new Intent (Intent.ActionView, Android.Net.Uri.Parse (url));
				act.StartActivity (intent);
				return true;
			}
		}
		#endregion

	#region Sync-Process
	public void syncavailableprocess(){				
		SyncAvailableEventArgs sye = new SyncAvailableEventArgs ();
		sye.SyncAvailable = 0;
		try {
			System.Console.WriteLine (p.GetString ("userpath", string.Empty));
			// If either the data source or the product file is missing under the user folder, a
			// sync is required (2) without asking the server.
			if (File.Exists (Path.Combine (p.GetString ("userpath", string.Empty), p.GetString ("datasource", string.Empty))) && File.Exists (Path.Combine (p.GetString ("userpath", string.Empty), p.GetString ("meineprodukte", string.Empty)))) {
				CytavoProxy cytavoProxy = new CytavoProxy ();                    
				DownloadValue _parameter = cytavoProxy.getMasterData (p.GetString ("token", string.Empty));
				Directory.CreateDirectory (p.GetString ("picturespath", string.Empty));
				// Each download entry names a file. An optional sync (1) is flagged, and the loop
				// stops, when no version is stored for that name, or when the file exists and the
				// server version differs from the stored one after trimming. For example, a stored
				// version of 3 against a server version of 4 gives 1.
				foreach (System.Collections.DictionaryEntry de in _parameter.downloads) {                  
					if(p.GetString(((CookComputing.XmlRpc.XmlRpcStruct)de.Value)["name"].ToString(),string.Empty) == string.Empty)
					{
						sye.SyncAvailable = 1;
						break;
					}
					else if (File.Exists (Path.Combine(p.GetString ("userpath", string.Empty), ((CookComputing.XmlRpc.XmlRpcStruct)de.Value) ["name"].ToString ())) && ((CookComputing.XmlRpc.XmlRpcStruct)de.Value) ["version"].ToString ().Trim () != p.GetString (((CookComputing.XmlRpc.XmlRpcStruct)de.Value) ["name"].ToString (), string.Empty).Trim()) {                            
						sye.SyncAvailable = 1;                            
						break;
					}                         
				}                    
			} else {
				sye.SyncAvailable = 2;
			}
		} catch (Exception ex) {
			// Any error, such as no network connection, reports 0, so no prompt appears.
			sye.SyncAvailable = 0;                
		} finally {
			SyncAvailableFinished(this, sye);     
		}
	}
	#endregion
	}	
}
