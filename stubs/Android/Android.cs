// Stand-in for the Android types that the Android head uses. Activities run on the phone's one UI
// thread (Phone.cs); the status bar colour is kept by the phone and shown on its screen.
using System;
using System.Globalization;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Content.Context
    {
        public Views.Window Window { get; } = new Views.Window();

        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        // As on Android, the new activity is created on the UI thread after the current work.
        public void StartActivity(Type type) => Phone.Current.Looper.Post(_ => Start(type), null);

        internal static void Start(Type type) => ((Activity)Activator.CreateInstance(type)).OnCreate(null);

        // The phone keeps no back stack of activities, so there is nothing to leave.
        public void Finish()
        {
        }
    }
}

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        Q = 29
    }
}

namespace Android.Views
{
    public class Window
    {
        public void SetStatusBarColor(Graphics.Color color) => Phone.Current.StatusBar = color.ToString();
    }
}

namespace Android.Graphics
{
    public readonly struct Color
    {
        readonly uint argb;

        Color(uint argb) => this.argb = argb;

        // #RRGGBB or #AARRGGBB; anything else is refused, as Android's IllegalArgumentException does.
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint value))
                return new Color(colorString.Length == 7 ? value | 0xFF000000 : value);
            throw new ArgumentException("Unknown color: " + colorString);
        }

        public override string ToString() => "#" + (argb & 0xFFFFFF).ToString("X6");
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
