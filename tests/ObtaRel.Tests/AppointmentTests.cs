/*
 * Walks a customer from the carousel through login to the appointment list and each appointment's
 * pages, checking the screen text Run returns after each command. The studio server's
 * MusteriKullaniciDogrula route matches the user name ignoring case and the password exactly, and
 * it drops rows whose Aktifmi is false. Some tests call Api.Dispose partway through a session and
 * check that the phone shows an alert instead of crashing. SlowResponses takes a predicate on the
 * request URI and is in force only inside its using block.
 */
using Xunit;

namespace ObtaRel.Tests
{
    public class AppointmentTests : PhoneTest
    {
        [Fact]
        public void J10_LoginOpensTheAppointmentsAndThePrivacyLinkOpensItsPage()
        {
            Launch();
            // The privacy link is tapped before logging in. The screen reports it as an OPEN line
            // carrying the URL.
            string privacy = Run("tap login.png", "tap Gizlilik Politikası");
            string list = Run("type 1 = ayse", "type 2 = 1234", "tap GİRİŞ YAP");

            Assert.Contains("OPEN http://localhost:5080/privacy.html", privacy);
            Assert.Contains("Randevularım", list);
            Assert.Contains("- Düğün Çekimi | ", list);
        }

        // selin's password has a '#'; her appointment's shoot type is not in the shoot type list.
        [Fact]
        public void PasswordIsSentWholeAndAnUnknownShootTypeIsLeftBlank()
        {
            Launch();
            // The password goes into the login route's path. A '#' left unescaped there would
            // start a URI fragment and cut the password short, so a successful login shows the
            // password was sent whole.
            string list = Run("tap login.png", "type 1 = selin", "type 2 = gizli#9", "tap GİRİŞ YAP");

            Assert.Contains("- Durum: Çekim Yapıldı | Çekim Tarihi: 03/10/2026 12:00", Lines(list));
            Assert.Contains("[Randevu Bilgisi]", Lines(Run("tap Çekim Tarihi: 03/10/2026 12:00")));
            string details = Run("tap Randevu Bilgisi");
            Assert.Contains("- Çekim Tarihi | 03/10/2026 12:00", Lines(details));
            // The shoot type line ends bare, with no ' | ' value, because no shoot type matches.
            Assert.Contains("- Çekim Türü", Lines(details));
        }

        [Fact]
        public void LoginRefusesEmptyFieldsWrongPasswordAndInactiveCustomer()
        {
            const string empty = "ALERT Dikkat: Kullanıcı Adı ve Şifrenizi Boş Bırakmayınız [OK]";
            const string wrong = "ALERT Hata: Kullanıcı Bilgileriniz Yanlış [Tamam]";

            Launch();
            // Only the user name is filled, so the empty-fields alert must come.
            Assert.Contains(empty, Run("tap login.png", "type 1 = ayse", "tap GİRİŞ YAP"));
            // A request sent anyway would end in a second alert or the appointments.
            string after = Run("tap OK");
            Assert.DoesNotContain("ALERT", after);
            // Field 2 still shows its placeholder with empty text, so the screen is back on the
            // form.
            Assert.Contains("{2: Şifreniz = }", after);

            // After a try the button comes back as "Giriş Yap".
            Assert.Contains(wrong, Run("type 2 = 9999", "tap Giriş Yap"));
            // mehmet is the inactive customer in the test's name. The server's login filter drops
            // rows whose Aktifmi is false, so he gets the same wrong-details alert as a bad
            // password.
            Assert.Contains(wrong, Run("tap Tamam", "type 1 = mehmet", "type 2 = 5678", "tap Giriş Yap"));
            // Dismissing that alert must leave the form in place and never reach the list.
            Assert.DoesNotContain("Randevularım", Run("tap Tamam"));

            Launch(); // a new start, for an empty user name
            // Now the user name is the empty field, the reverse of the first case.
            Assert.Contains(empty, Run("tap login.png", "type 2 = 1234", "tap GİRİŞ YAP"));
            after = Run("tap OK");
            Assert.DoesNotContain("ALERT", after);
            Assert.Contains("{1: Kullanıcı Adınız = }", after);
        }

        [Fact]
        public void J11_AppointmentsShowTypeStatusAndDateAndExitAsksBeforeReturningToTheCarousel()
        {
            string list = LogIn();

            Assert.Contains("- Düğün Çekimi | Durum: Fotoğraflar Yüklendi | Çekim Tarihi: 13/06/2026 16:00", list);
            Assert.Contains("- Nişan Çekimi | Durum: Teslim Edildi | Çekim Tarihi: 13/09/2025 14:30", list);
            Assert.Contains("- Aile Çekimi | Durum: Çekim Yapılmadı | Çekim Tarihi: 20/02/2027 11:00", list);
            // Exit asks first. Vazgeç keeps the list, and Çıkış Yap returns to the carousel with
            // its banner.
            Assert.Contains("ALERT Güvenli Çıkış: Çıkmak istediğinizden emin misiniz ? [Çıkış Yap] [Vazgeç]", Run("tap exit.png"));
            Assert.Contains("Randevularım", Run("tap Vazgeç"));
            string home = Run("tap exit.png", "tap Çıkış Yap");
            Assert.DoesNotContain("Randevularım", home);
            Assert.Contains("(banner.jpg)", home);
        }

        [Fact]
        public void ExitWithTheServerGoneShowsTheCarouselWithAnAlert()
        {
            LogIn();
            // With the server disposed, the next request fails.
            Api.Dispose();

            string home = Run("tap exit.png", "tap Çıkış Yap");

            // The screen text is passed as the failure message, so a crash shows what was on
            // screen.
            Assert.False(Phone.Crashed, home);
            Assert.Contains("ALERT Hata: Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz [Tamam]", Lines(home));
            home = Run("tap Tamam");
            Assert.DoesNotContain("ALERT", home);
            // After the alert is dismissed, the app has still left the appointments.
            Assert.DoesNotContain("Randevularım", home);
        }

        // ayse's appointments show cekilmedi, yuklendi and tamamlandi; zeynep's the other codes.
        [Fact]
        public void AppointmentStatusTextsForTheOtherCodesNullAndUnknown()
        {
            Launch();
            // The five lines checked cover the status codes not used by ayse, plus a null code and
            // an unknown one.
            string list = Run("tap login.png", "type 1 = zeynep", "type 2 = 2468", "tap GİRİŞ YAP");

            Assert.Contains("- Düğün Çekimi | Durum: Çekim Yapıldı | Çekim Tarihi: 08/11/2025 15:00", list);
            Assert.Contains("- Nişan Çekimi | Durum: Fotoğraflar Seçildi | Çekim Tarihi: 18/10/2025 13:00", list);
            Assert.Contains("- Aile Çekimi | Durum: Albüm Bekleniyor | Çekim Tarihi: 27/09/2025 10:30", list);
            Assert.Contains("- Aile Çekimi | Durum: Çekim Yapılmadı | Çekim Tarihi: 11/04/2026 12:00", list);
            // The unknown code is expected to show as its own lowercase text.
            Assert.Contains("- Nişan Çekimi | Durum: ertelendi | Çekim Tarihi: 16/05/2026 17:00", list);
        }

        [Fact]
        public void J12_AppointmentHomeButtonsOpenTheirPages()
        {
            LogIn();
            string home = Run("tap Düğün Çekimi");

            // All five buttons must show on the appointment home.
            foreach (string button in new[] { "[Fotoğraf Seç]", "[Randevu Bilgisi]", "[Ödeme Bilgisi]", "[Sözleşme]", "[Süreçler]" })
                Assert.Contains(button, home);
            Assert.Contains("- Çekim Tarihi | ", Run("tap Randevu Bilgisi"));
            Assert.Contains("Ödeme Bilgileri", Run("tap back.png", "tap Ödeme Bilgisi"));
            Assert.Contains("SÜREÇ", Run("tap back.png", "tap Süreçler"));
            Assert.Contains("Sözleşmenizi İnceleyebilirsiniz", Run("tap back.png", "tap Sözleşme"));
            // Vazgeç on the contract alert opens no URL.
            Assert.DoesNotContain("OPEN", Run("tap Vazgeç"));
            Assert.Contains("- Kanvas Baskı 40x60 | 2 Fotoğraf", Run("tap Fotoğraf Seç"));
        }

        [Fact]
        public void ContractIsNotPreparedToSignOrToReview()
        {
            LogIn();

            // The Aile Çekimi contract is not ready, so only an alert shows.
            Assert.Contains("ALERT Dikkat: Sözleşmeniz Henüz Hazırlanmadı [Tamam]", Run("tap Aile Çekimi", "tap Sözleşme"));
            // back.png on the appointment home pushes a new appointments list.
            Assert.Contains("ALERT Sözleşmeyi İmzala: Sözleşmenizi İnceleyebilirsiniz [İmzala] [Vazgeç]",
                Run("tap Tamam", "tap back.png", "tap Düğün Çekimi", "tap Sözleşme"));
            // Signing opens the contract page with that appointment's query code.
            Assert.Contains("OPEN http://localhost:5080/Sozlesme.aspx?q=SZ7F3C9A2E", Run("tap İmzala"));
            // A contract that can only be read offers İncele instead of İmzala, and it opens the
            // same page with its own code.
            Assert.Contains("ALERT Sözleşmeyi İncele: Sözleşmenizi İnceleyebilirsiniz [İncele] [Vazgeç]",
                Run("tap back.png", "tap Nişan Çekimi", "tap Sözleşme"));
            Assert.Contains("OPEN http://localhost:5080/Sozlesme.aspx?q=SZ4B81D06C", Run("tap İncele"));
        }

        [Fact]
        public void J13_AppointmentDetailsShowDateStatusAlbumAndShootType()
        {
            LogIn();
            string details = Run("tap Düğün Çekimi", "tap Randevu Bilgisi");

            Assert.Contains("- Çekim Tarihi | 13/06/2026 16:00", details);
            Assert.Contains("- Randevu Durumu | Fotoğraflar Yüklendi", details);
            Assert.Contains("- Albüm Durumu | Tasarım Aşamasında", details);
            Assert.Contains("- Çekim Türü | Düğün Çekimi", details);
        }

        [Fact]
        public void AppointmentDetailsWithTheServerGoneShowAnAlertThenTheirRows()
        {
            LogIn();
            Run("tap Düğün Çekimi");
            // The server goes down only after the appointment home has loaded, so the details page
            // is the first to fail.
            Api.Dispose();

            string details = Run("tap Randevu Bilgisi");
            Assert.False(Phone.Crashed, details);
            Assert.Contains("ALERT Hata: Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz [Tamam]", Lines(details));
            details = Run("tap Tamam");
            // After the alert the rows still show: the status is filled and the shoot type line is
            // bare.
            Assert.Contains("- Randevu Durumu | Fotoğraflar Yüklendi", Lines(details));
            Assert.Contains("- Çekim Türü", Lines(details));
        }

        [Fact]
        public void J14_PaymentsShowThePricesPaymentsAndPaidAndUnpaidPromises()
        {
            LogIn();
            string payments = Run("tap Düğün Çekimi", "tap Ödeme Bilgisi");

            // The discount is the list price less the sale price: 9000 - 900 = 8100, which shows
            // as both the discounted and the sale price.
            Assert.Contains("- Liste Fiyatı | 9000", payments);
            Assert.Contains("- İndirimli Fiyat | 8100", payments);
            Assert.Contains("- İskonto | 900", payments);
            Assert.Contains("- Satış Fiyatı | 8100", payments);
            Assert.Contains("- Ödeme Yapıldı | 2000 | Ödeme Tarihi: 10/03/2026 12:00 | Açıklama: Kapora", payments);
            Assert.Contains("- Ödeme Yapıldı | 1500 | Ödeme Tarihi: 13/06/2026 20:00 | Açıklama: Çekim günü nakit ödeme", payments);
            Assert.Contains("- Ödeme Sözü Verildi | 2000 | Ödendi: 30/06/2026 15:20 | İkinci taksit", payments);
            // A promise shows Ödendi with a date when it is paid and Ödenmedi otherwise.
            Assert.Contains("- Ödeme Sözü Verildi | 2600 | Ödenmedi: 15/01/2027 12:00 | Albüm teslimi öncesi son taksit", payments);
            // Paid unknown (null), and no description.
            Assert.Contains("- Ödeme Sözü Verildi | 500 | Ödenmedi: 01/09/2026 12:00 | Ek baskı ödemesi", payments);
            // Without a description the line ends right after the date. The newline in the
            // expected text makes sure nothing follows it.
            Assert.Contains("- Ödeme Sözü Verildi | 750 | Ödenmedi: 01/10/2026 12:00\n", payments);
        }

        [Fact]
        public void PaymentsArrivingAfterThePromisesStillShow()
        {
            LogIn();
            string payments;
            // Only responses whose path ends in /OdemeleriGetir are slowed, and only inside the
            // using block, so the payments arrive after the promises.
            using (SlowResponses(uri => uri.AbsolutePath.EndsWith("/OdemeleriGetir")))
                payments = Run("tap Düğün Çekimi", "tap Ödeme Bilgisi");

            // Both kinds must show even though their responses came in the other order.
            Assert.Contains("- Ödeme Yapıldı | 2000 | Ödeme Tarihi: 10/03/2026 12:00 | Açıklama: Kapora", payments);
            Assert.Contains("- Ödeme Sözü Verildi | 2000 | Ödendi: 30/06/2026 15:20 | İkinci taksit", payments);
        }

        [Fact]
        public void J15_ProcessTimelineShowsTheStepsNewestFirst()
        {
            LogIn();
            string steps = Run("tap Düğün Çekimi", "tap Süreçler");

            Assert.Contains("SÜREÇ", steps);
            Assert.Contains("Çekim Yapıldı", steps);
            Assert.Contains("13/06/2026 23:30", steps);
            Assert.Contains("Düğün çekiminiz tamamlandı.", steps);
            // Newest first means the latest step's text sits before the first step's text.
            Assert.True(steps.IndexOf("Duvar Tablosu 50x70 Fotoğrafları Seçildi.") < steps.IndexOf("Randevu Oluşturuldu"), "newest step first");
        }
    }
}
