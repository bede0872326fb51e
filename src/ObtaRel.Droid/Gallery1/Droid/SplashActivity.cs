using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Gallery1.Droid
{
    /// <summary>
    /// As the launcher entry, this activity shows the splash theme while the app starts.
    /// </summary>
    [Activity(Label = "Sample Studio", Icon = "@drawable/icon", MainLauncher = true, Theme = "@style/Theme.Splash", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]

    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Hands over to MainActivity, which loads the shared app, and leaves the back stack, so
            // back on the app does not return to the splash.
            StartActivity(typeof(MainActivity));
            Finish();
        }
    }
}
