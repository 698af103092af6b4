/*
 * Main launcher screen, built as a tab host in portrait mode. Each time it is created it stores
 * the app's file locations in the "main" shared preferences, which the other activities open under
 * the same name. It then adds the tabs in order: Home, then "Meine Produkte" only if a non-empty
 * login token is stored, then the login tab, then the contact tab. The tab set is fixed once this
 * runs, so the login screen restarts this activity to show or hide the products tab.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Webkit;
using cytavoLibrary;
using Android.Graphics;
using Android.Content.PM;
using Java.Util;

namespace telvaTra
{
    [Activity(Label = "telvaTra", MainLauncher = true, Theme = "@android:style/Theme.NoTitleBar.Fullscreen")]
    public class Activity1 : TabActivity
    {

        LinearLayout layoutMain;
        ISharedPreferences p;
        ISharedPreferencesEditor pedit;
        Bundle b;


        public Activity1()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            p = GetSharedPreferences("main", FileCreationMode.Private);
            pedit = p.Edit();

            SetContentView(Resource.Layout.Main);

            RequestedOrientation = ScreenOrientation.Portrait;

            // The base folder ends in "/" so the other paths can be appended directly. The first
            // Commit makes this value readable through p before the next three lines read it back;
            // for a base folder "X/", picturespath becomes "X/resources/".
            pedit.PutString("userpath", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "/");
            pedit.Commit();
            pedit.PutString("picturespath", p.GetString("userpath", String.Empty) + "resources/");
            pedit.PutString("datasource", p.GetString("userpath", String.Empty) + "Stammdaten.sqlite");
            pedit.PutString("meineprodukte", p.GetString("userpath", String.Empty) + "meineprodukte.sqlite");
            pedit.Commit();

            Intent intent = new Intent(this, typeof(ActivityHome));
                intent.AddFlags(ActivityFlags.NewTask);

                TabHost.TabSpec spec = TabHost.NewTabSpec("Home");
                spec.SetIndicator("Home", Resources.GetDrawable(Resource.Drawable.ic_tab_home));
                spec.SetContent(intent);
                TabHost.AddTab(spec);


                // A token exists only after a successful login and is removed on logout. Because
                // this tab is optional, the login tab's index is 2 when logged in and 1 otherwise.
                if (p.GetString("token", String.Empty) != String.Empty)
                {
                    intent = new Intent(this, typeof(ActivityMeineProdukte));
                    intent.AddFlags(ActivityFlags.NewTask);

                    spec = TabHost.NewTabSpec("Meine Produkte");
                    spec.SetIndicator("Meine Produkte", Resources.GetDrawable(Resource.Drawable.ic_tab_produkte));
                    spec.SetContent(intent);
                    TabHost.AddTab(spec);
                }

                
                intent = new Intent(this, typeof(ActivityLogin));
                intent.AddFlags(ActivityFlags.NewTask);

                TabHost.TabSpec specLogin = TabHost.NewTabSpec("Login");
                specLogin.SetIndicator("Meine Daten", Resources.GetDrawable(Resource.Drawable.ic_tab_login));
                specLogin.SetContent(intent);
                TabHost.AddTab(specLogin);
                
            
                intent = new Intent(this, typeof(ActivityKontakt));
                intent.AddFlags(ActivityFlags.NewTask);

                // The contact activity receives the name of the HTML page to show through the
                // "html" extra.
                Bundle extras = new Bundle();
                extras.PutString("html", "kontakt.html");
                intent.PutExtras(extras);

                TabHost.TabSpec specCytavo = TabHost.NewTabSpec("Kontakt");
                specCytavo.SetIndicator("Kontakt", Resources.GetDrawable(Resource.Drawable.ic_tab_kontakt));
                specCytavo.SetContent(intent);
                TabHost.AddTab(specCytavo);
                
                // Opens on the Home tab, which is always added first.
                TabHost.CurrentTab = 0;
            
        }
    }
}
