// Stand-in for the Forms Android platform (Forms.Init, FormsAppCompatActivity), FFImageLoading's
// renderer and Plugin.Connectivity: each hands on to the phone (Phone.cs).
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle) => global::Android.Phone.Current.InitForms();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application) => global::Android.Phone.Current.Load(application);
    }
}

namespace FFImageLoading.Forms.Platform
{
    // No renderer is rebuilt: images are shown by their file names on the phone's screen.
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }

    public class Connectivity
    {
        // True while the machine has a network interface up, unless the phone is in airplane mode.
        public bool IsConnected => !global::Android.Phone.Current.Offline && NetworkInterface.GetAllNetworkInterfaces()
            .Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
    }
}
