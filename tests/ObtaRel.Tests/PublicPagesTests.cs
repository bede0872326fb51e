using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ObtaRel.Tests
{
    public class PublicPagesTests : PhoneTest
    {
        /// <summary>
        /// The form gives this same alert whichever of name, telephone or message is empty, so one
        /// constant serves every refused case.
        /// </summary>
        const string Refused = "ALERT Dikkat: Adınızı, Telefonunuzu ve Mesajınızı Boş Bırakmayınız [Tamam]";

        /// <summary>
        /// Launches the app, opens the menu and returns the screen after tapping the given button.
        /// </summary>
        string Menu(string button)
        {
            Launch();
            Run("tap menu.png");
            return Run("tap " + button);
        }

        [Fact]
        public void J3_HomeShowsBannerCategoriesAndNewestPhotosFirstAndOpensTheCarousel()
        {
            // Lines trims each line, so whole-line checks such as "(banner.jpg)" match despite
            // indentation.
            string[] home = Lines(Launch());

            Assert.Contains("(banner.jpg)", home);
            Assert.Contains("(kat_dugun.jpg)", home);
            Assert.Contains("Bebek ve Aile", home);
            // Joins the lines back and picks, in screen order, each line that is only a bgN.jpg
            // image, so the newest photo, bg7, must come first.
            Assert.Equal("bg7 bg6 bg5 bg4 bg3 bg2 bg1", string.Join(" ", Regex.Matches(string.Join("\n", home), @"^\((bg\d)\.jpg\)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value)));

            // An opened photo shows alone, and swipe left moves on to bg4, the next one in the
            // newest-first order.
            string[] photo = Lines(Run("tap bg5.jpg"));
            Assert.Contains("(bg5.jpg)", photo);
            Assert.DoesNotContain("(bg6.jpg)", photo);
            Assert.DoesNotContain("(banner.jpg)", photo);
            Assert.Contains("(bg4.jpg)", Lines(Run("swipe left")));
        }

        [Fact]
        public void J4_MenuButtonsAndCarouselIconsOpenTheirPages()
        {
            Launch();
            Assert.Contains("[Paketler]", Lines(Run("tap menu.png")));
            // After each page, back.png must return to the menu; the page's button showing again
            // proves it.
            foreach (var (button, title) in new[] { ("Portfolio", "PORTFOLİO"), ("Paketler", "PAKETLER"), ("Blog", "BLOG"), ("Hakkımızda", "HAKKIMIZDA"), ("İletişim", "İLETİŞİM") })
            {
                Assert.Contains(title, Lines(Run("tap " + button)));
                Assert.Contains("[" + button + "]", Lines(Run("tap back.png")));
            }

            // Swipe right from the login page returns home, and so does Ana Sayfa in the menu.
            Assert.Contains("[GİRİŞ YAP]", Lines(Run("tap Giriş Yap")));
            Assert.Contains("(banner.jpg)", Lines(Run("swipe right")));
            Assert.Contains("(banner.jpg)", Lines(Run("tap menu.png", "tap Ana Sayfa")));
            Assert.Contains("[GİRİŞ YAP]", Lines(Run("tap login.png")));
        }

        [Fact]
        public void J5_PortfolioLeadsFromCategoriesToAnItemsPhotosVideoAndCarousel()
        {
            string[] categories = Lines(Menu("Portfolio"));
            Assert.Contains("Düğün", categories);
            Assert.Contains("Bebek ve Aile", categories);
            // The lists leave some rows out: Kurumsal here, and Eski Düğün Taslağı among the items
            // below.
            Assert.DoesNotContain("Kurumsal", categories);

            string[] items = Lines(Run("tap kat_dugun.jpg"));
            Assert.Contains("Elif & Burak Kır Düğünü", items);
            Assert.Contains("Selin & Kaan Sahil Düğünü", items);
            Assert.DoesNotContain("Eski Düğün Taslağı", items);

            string[] item = Lines(Run("tap port_selin_kaan.jpg"));
            Assert.Contains("Bodrum'da gün batımında bir sahil düğünü.", item);
            foreach (int n in new[] { 1, 2, 3, 4 })
                Assert.Contains($"(p2_foto{n}.jpg)", item);
            // The (web) line is the item's video.
            Assert.Contains("(web)", item);

            string[] photo = Lines(Run("tap p2_foto3.jpg"));
            Assert.Contains("(p2_foto3.jpg)", photo);
            Assert.DoesNotContain("(p2_foto2.jpg)", photo);
            Assert.Contains("(p2_foto4.jpg)", Lines(Run("swipe left")));
        }

        [Fact]
        public void PortfolioWithTheServerGoneShowsAnAlertOnItsPage()
        {
            Launch();
            Run("tap menu.png");
            // The API stops after the menu is already on screen, so only the Portfolio request
            // meets the missing server.
            Api.Dispose();

            string screen = Run("tap Portfolio");

            // Crashed is checked first, with the screen as the failure message.
            Assert.False(Phone.Crashed, screen);
            Assert.Contains("ALERT Hata: Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz [Tamam]", Lines(screen));
            // Once the alert is dismissed, back.png still returns to the menu.
            Assert.Contains("[Portfolio]", Lines(Run("tap Tamam", "tap back.png")));
        }

        [Fact]
        public void PortfolioItemWithAVideoKeepsItsLastRowOfThumbnails()
        {
            Launch();
            // Düğün is tapped on the home page itself, without going through the menu.
            Run("tap Düğün");

            // This item has five photos and a video, so its last thumbnail row must still show.
            string[] item = Lines(Run("tap port_elif_burak.jpg"));

            foreach (int n in new[] { 1, 2, 3, 4, 5 })
                Assert.Contains($"(p1_foto{n}.jpg)", item);
            Assert.Contains("(web)", item);
        }

        [Fact]
        public void J6_PackagesShowPublishedNamesAndPrices()
        {
            string[] packages = Lines(Menu("Paketler"));

            foreach (string line in new[] { "Altın Düğün Paketi", "12000", "Gümüş Düğün Paketi", "8000", "Nişan Paketi", "4500" })
                Assert.Contains(line, packages);
            Assert.DoesNotContain("Eski Kampanya Paketi", packages);
            // The left-out package's price must be absent too.
            Assert.DoesNotContain("3000", packages);
        }

        [Fact]
        public void J7_BlogListsPublishedPostsAndOpensOneWithColumnsPhotosAndVideos()
        {
            string[] posts = Lines(Menu("Blog"));
            Assert.Contains("Nişan Çekimi İçin 5 Öneri", posts);
            Assert.DoesNotContain("Taslak: Stüdyomuz Yenileniyor", posts);

            string[] post = Lines(Run("tap Düğün Fotoğraflarında Doğal Işık"));

            Assert.Contains("Flaş yerine doğal ışığı seçmek fotoğraflara sıcaklık katar. / Bu yazıda gün boyunca ışığı nasıl kullandığımızı anlatıyoruz.", post);
            Assert.Contains("Altın Saat", post);
            Assert.Contains("Kapalı Mekânda Işık", post);
            foreach (string photo in new[] { "blog1_foto1", "blog1_foto4", "sutun1_foto2", "sutun2_foto1" })
                Assert.Contains($"({photo}.jpg)", post);
            // Since lines are trimmed, exactly four lines equal (web), one for each video in the
            // post.
            Assert.Equal(4, post.Count(line => line == "(web)"));
        }

        [Fact]
        public void J8_AboutUsShowsTitlePhotoAndText()
        {
            string[] about = Lines(Menu("Hakkımızda"));

            Assert.Contains("(hakkimizda.jpg)", about);
            Assert.Contains("Biz Kimiz?", about);
            Assert.Contains("Işık Atölyesi 2012'den beri İstanbul'da düğün, nişan ve aile fotoğrafları çekiyor. / Her çekimi doğal ışıkla, sade ve zamansız bir dille anlatmayı seviyoruz.", about);
        }

        [Fact]
        public void J9_ContactListsChannelsCallsAndSendsTheForm()
        {
            string[] contact = Lines(Menu("İletişim"));
            foreach (string line in new[] { "Moda Caddesi No:12 Kadıköy / İstanbul", "(icon_call.png)", "02165550123", "info@isikatolyesi.example", "https://wa.example/905550102030", "(icon_vimeo.png)" })
                Assert.Contains(line, contact);
            Assert.DoesNotContain("(icon_flickr.png)", contact);
            Assert.DoesNotContain("(icon_googleplus.png)", contact);

            // Tapping the phone number opens a tel: address with that number.
            Assert.Contains("OPEN tel:02165550123", Lines(Run("tap 02165550123")));

            // Fields 1, 2 and 6 take the name, telephone and message, and pick 1 chooses the shoot
            // type.
            string[] sent = Lines(Run("type 1 = Zeynep Kaya", "type 2 = 05551112233", "pick 1 = Aile Çekimi", "type 6 = Eylülde dış çekim için fiyat alabilir miyim?", "tap Gönder"));
            Assert.Contains("ALERT Başarılı: Mesajınız Gönderildi. [Tamam]", sent);
            // After Tamam, field 1 shows an empty value, so the form was cleared.
            Assert.Contains("{1: Adınız Soyadınız = }", Lines(Run("tap Tamam")));
            // The chosen Aile Çekimi is stored as aile. The .* parts allow other fields in
            // between, and \? matches the message's question mark literally.
            Assert.Matches("IletisimInsert: .*\"iletisimBaslik\":\"Zeynep Kaya\",\"iletisimMesaj\":\"Eylülde dış çekim için fiyat alabilir miyim\\?\".*\"iletisimTelefon\":\"05551112233\".*\"iletisimCekimTuru\":\"aile\"", Api.Output);
        }

        [Fact]
        public void ContactFormRefusesAnEmptyNameTelephoneOrMessage()
        {
            Launch();
            Run("tap menu.png");
            // Reopens İletişim from the menu for each call, sends what was typed, then dismisses
            // the alert and goes back to the menu, so every call starts from a reopened form.
            string Send(params string[] typed)
            {
                string screen = Run(new[] { "tap İletişim" }.Concat(typed).Append("tap Gönder").ToArray());
                Run("tap Tamam", "tap back.png");
                return screen;
            }

            // Each call leaves out one of name, telephone and message in turn.
            Assert.Contains(Refused, Lines(Send("type 2 = 05551112233", "type 6 = Merhaba")));
            Assert.Contains(Refused, Lines(Send("type 1 = Zeynep Kaya", "type 6 = Merhaba")));
            Assert.Contains(Refused, Lines(Send("type 1 = Zeynep Kaya", "type 2 = 05551112233")));
            Assert.DoesNotContain("IletisimInsert", Api.Output);
        }
    }
}
