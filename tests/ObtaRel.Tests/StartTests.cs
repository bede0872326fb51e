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
    }
}
