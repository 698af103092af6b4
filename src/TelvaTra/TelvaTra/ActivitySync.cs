/*
 * Fetches the files the server lists into the user's folder and reports back to the caller.
 * OnCreate queues SyncProcess on the thread pool, and progress and the final result reach the UI
 * thread through RunOnUiThread. The "main" preferences hold the paths, the token and, under each
 * file's name, the version last stored. The result carries the collected errors (empty when none)
 * and whether any file was replaced.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using cytavoLibrary;

namespace telvaTra
{
	[Activity (Label = "ActivitySync", Theme="@android:style/Theme.NoTitleBar.Fullscreen")]
	public class ActivitySync : Activity
	{
		ISharedPreferences p;
		ISharedPreferencesEditor pedit;
		TextView labelSync;
		ProgressBar progressSync;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestedOrientation = ScreenOrientation.Portrait;
			p = GetSharedPreferences ("main", FileCreationMode.Private);
			pedit = p.Edit ();
			SetContentView (Resource.Layout.Sync);

			labelSync = FindViewById<TextView> (Resource.Id.labelSync);
			progressSync = FindViewById<ProgressBar> (Resource.Id.progressSync);
			labelSync.Text = "Synchronisierung wird gestartet ...";

			ThreadPool.QueueUserWorkItem (new WaitCallback (state => SyncProcess ()));
		}

		// Fetches each download whose file is missing or whose version differs from the one stored under its name.
		void SyncProcess ()
		{
			StringBuilder errors = new StringBuilder ();
			bool hasdownloads = false;
			string userpath = p.GetString ("userpath", string.Empty);
			try {
				if (!File.Exists (p.GetString ("meineprodukte", string.Empty))) {
					CytavoHelper.CreateMyProducts (p.GetString ("meineprodukte", string.Empty));
				}
				DownloadValue _parameter = new CytavoProxy ().getMasterData (p.GetString ("token", string.Empty));
				Directory.CreateDirectory (p.GetString ("picturespath", string.Empty));
				int count = _parameter.downloads.Count, done = 0;
				using (HttpClient client = new HttpClient ()) {
					foreach (DictionaryEntry de in _parameter.downloads) {
						Hashtable download = (Hashtable)de.Value;
						string name = download ["name"].ToString ();
						string version = download ["version"].ToString ().Trim ();
						string file = Path.Combine (userpath, name);
						// This per-iteration copy makes each queued UI update show its own entry:
						// the third file shows progress 2 of count.
						int progress = done++;
						RunOnUiThread (() => {
							labelSync.Text = "Synchronisiere " + name;
							progressSync.Max = count;
							progressSync.Progress = progress;
						});
						// A deleted file is fetched again even when its stored version matches.
						if (File.Exists (file) && p.GetString (name, string.Empty).Trim () == version) {
							continue;
						}
						try {
							// .Result wraps failures in an AggregateException, hence
							// InnerException below. The bytes are written only after the download
							// completes and are then moved over the old file, and the version is
							// stored only once the file is in place.
							File.WriteAllBytes (file + ".tmp", client.GetByteArrayAsync (download ["url"].ToString ()).Result);
							File.Move (file + ".tmp", file, true);
							pedit.PutString (name, version);
							pedit.Commit ();
							hasdownloads = true;
						} catch (Exception ex) {
							errors.AppendLine (name + ": " + (ex.InnerException ?? ex).Message);
						}
					}
				}
			} catch (Exception ex) {
				// A failure outside a single download, such as in getMasterData or creating the
				// pictures folder, ends the whole loop.
				errors.AppendLine (ex.Message);
			}
			RunOnUiThread (() => {
				progressSync.Progress = progressSync.Max;
				Intent intent = new Intent ();
				intent.PutExtra ("errors", errors.ToString ());
				intent.PutExtra ("hasdownloads", hasdownloads);
				SetResult (Result.Ok, intent);
				Finish ();
			});
		}
	}
}
