using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Graphics;
using Xamarin.Forms.Platform.Android;
using LormeRelMobilApp_Temiz_27_10_2021;
using FFImageLoading.Forms.Platform;
using Gallery1.Provider;
using Plugin.Connectivity;

namespace Gallery1.Droid
{
    /// <summary>
    /// Rotation and resize do not recreate the activity, so OnCreate and the settings fetch do not
    /// rerun.
    /// </summary>
    [Activity(Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {


        protected override async void OnCreate(Bundle bundle)
        {
            // Register the cached image renderers before Forms starts, so images the app loads use
            // FFImageLoading.
            CachedImageRenderer.Init(true);


            base.OnCreate(bundle);
            Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new LormeRelMobilApp_Temiz_27_10_2021.App());
            // The status bar is only recoloured when online; offline, or when the settings or their
            // colour cannot be had, it keeps the theme colour.
            if (CrossConnectivity.Current.IsConnected)//eğer bağlıysa
            {
                try
                {
                    ServiceManager servicemanager = new ServiceManager();
                    var ayarlar = await servicemanager.AyarlariGetir(1);
                    // Each settings item sets the colour again, so the last item wins.
                    foreach (var item in ayarlar) //üst bar renklendir
                    {

                        // Setting the status bar colour needs API level 21 or higher.
                        if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                            Window.SetStatusBarColor(Color.ParseColor(item.color_topBar));

                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }


}
