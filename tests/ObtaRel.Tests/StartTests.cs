using Xunit;

namespace ObtaRel.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void J1_LauncherShowsTheHomeCarouselWithTheSettingsStatusBar()
        {
            string screen = Launch();

            Assert.StartsWith("status bar: #1B2A41", screen);
            Assert.Contains("(banner.jpg)", screen);
            Assert.Contains("(bg7.jpg)", screen);
        }

        [Fact]
        public void J2_OfflineWithoutServerShowsSunucuYok()
        {
            Api.Dispose();
            Phone.Offline = true;

            string screen = Launch();

            Assert.Equal(Api.Url + " ile bağlantısı sağlanamadı", screen.Trim());
        }

        [Fact]
        public void OnlineWithoutServerShowsSunucuYokAndTheThemeStatusBar()
        {
            Api.Dispose();

            string screen = Launch();

            Assert.False(Phone.Crashed, screen);
            Assert.Equal(Api.Url + " ile bağlantısı sağlanamadı", screen.Trim());
        }

        // The home page's categories and photos take their addresses and colours from their own
        // settings, not from the login page's, which come later here.
        [Fact]
        public void HomeDoesNotWaitForTheLoginPagesSettings()
        {
            int settings = 0;
            string screen;
            // 1: App, 2: the home page's, 3: the menu's, 4: the login page's
            using (SlowResponses(uri => uri.AbsolutePath.EndsWith("/AyarlariGetir") && ++settings == 4))
                screen = Launch();

            Assert.False(Phone.Crashed, screen);
            Assert.Contains("(bg7.jpg)", Lines(screen));
            Assert.Contains("Bebek ve Aile", Lines(screen));
        }
    }
}
