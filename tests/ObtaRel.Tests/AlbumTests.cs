/*
 * Drives the album and photo-choice screens through Run, which takes phone commands such as tap,
 * type, pinch and pan and returns the screen text that follows. Lines turns a screen into a string
 * array, so Assert.Contains on it matches a whole line, while Contains on the plain string matches
 * any substring. Api.Output holds the studio server's console lines, and the server prints one
 * there for each POST it stores.
 */
using System.Linq;
using Xunit;

namespace ObtaRel.Tests
{
    public class AlbumTests : PhoneTest
    {
        [Fact]
        public void J19_FinishedTaskShowsOnlyItsChosenPhotos()
        {
            TaskList();

            string screen = Run("tap Duvar Tablosu 50x70");
            string[] lines = Lines(screen);

            Assert.Contains("Duvar Tablosu 50x70", lines);
            Assert.Contains("(dugun02.jpg)", lines);
            Assert.Contains("Yüzükler", lines);
            Assert.Contains("(dugun05.jpg)", lines);
            Assert.Contains("Gün Batımı", lines);
            Assert.Contains("2 Fotoğraf Listelendi", lines);
            // Only the task's two chosen photos may appear. The six other wedding files are
            // checked against the whole screen string rather than its lines, so they must be
            // absent everywhere, even inside a longer line.
            foreach (string other in new[] { "dugun01", "dugun03", "dugun04", "dugun06", "dugun07", "dugun08" })
                Assert.DoesNotContain(other, screen);
        }

        // The task's photo list ends with a comma; one photo's file name holds an escaped space.
        [Fact]
        public void FinishedTaskWithATrailingCommaOpensItsPhotoWithAnEscapedName()
        {
            LogIn();
            string[] screen = Lines(Run("tap Nişan Çekimi", "tap Fotoğraf Seç", "tap Kolaj Baskı 50x50"));

            // The expected count is 3 even though the list ends with a comma, so the empty entry
            // after that comma must not count as a photo.
            Assert.Contains("3 Fotoğraf Listelendi", screen);
            Assert.Contains("(sahil yuruyusu.jpg)", screen);
            // Tapping the name that holds a space opens the full-screen view, which replaces the
            // list, so the count line must be gone.
            string[] full = Lines(Run("tap sahil yuruyusu.jpg"));
            Assert.Contains("Sahil Yürüyüşü", full);
            Assert.DoesNotContain("3 Fotoğraf Listelendi", full);
        }

        [Fact]
        public void J20_AlbumShowsPagesVersionsAndMessagesAndSendsOne()
        {
            TaskList();

            string[] album = Lines(Run("tap Düğün Albümü Ön Tasarım"));

            Assert.Contains("Düğün Albümü Ön Tasarım", album);
            Assert.Contains("Sayfa :  1-2", album);
            // Each page lists its upload with a date, and a newer version of the same page follows
            // as a Güncelleme line.
            Assert.Contains("(album_s01.jpg)-Yükleme Tarihi:10/07/2026 11:05", album);
            Assert.Contains("Güncelleme (album_s01_v2.jpg)-Yükleme Tarihi:15/07/2026 16:40", album);
            Assert.Contains("Sayfa :  5-6", album);
            Assert.Contains("(album_s03.jpg)", album);
            Assert.Contains("Merhaba, ilk sayfadaki fotoğraf biraz daha aydınlık olabilir mi?", album);
            Assert.Contains("localhost", album);
            Assert.Contains("Tabii, düzenlenmiş hali yüklendi. Onayınızı bekliyoruz.", album);
            Assert.Contains("Çok güzel olmuş, teşekkürler!", album);

            // Typing into field 1 and tapping send first asks for confirmation, and only Gönder
            // goes on to send.
            Assert.Contains("ALERT Gönder: Mesaj Gönderilecek emin misiniz ? [Gönder] [Vazgeç]",
                Run("type 1 = Kapak rengi uygun", "tap Mesaj Gönder"));
            Assert.Contains("ALERT Başarılı: Mesaj Gönderildi. [Tamam]", Run("tap Gönder"));
            string after = Run("tap Tamam");

            Assert.Contains("Kapak rengi uygun", Lines(after));
            // After the send, field 1 shows with empty text again. The count compares whole lines
            // equal to the customer's name, so a message listed twice or not at all changes the
            // total from 3.
            Assert.Contains("{1:  = }", after);
            Assert.Equal(3, Lines(after).Count(line => line == "Ayşe Yılmaz"));
        }

        [Fact]
        public void J21_AlbumPhotoOpensFullScreenZoomsPansAndClosesOnTap()
        {
            TaskList();
            Run("tap Düğün Albümü Ön Tasarım");

            // Opening a photo full screen hides the message section.
            string full = Run("tap album_s01_v2.jpg");
            Assert.Contains("(album_s01_v2.jpg)", Lines(full));
            Assert.DoesNotContain("Mesajlar", full);

            // Pinch 2 gives the offsets -180, -320, and pan 100 50 adds to them: -180 + 100 = -80
            // and -320 + 50 = -270.
            Assert.Contains("(album_s01_v2.jpg) (zoom 2, -180, -320)", Lines(Run("pinch 2")));
            Assert.Contains("(album_s01_v2.jpg) (zoom 2, -80, -270)", Lines(Run("pan 100 50")));

            // A single tap on the full-screen photo closes it, even while it is zoomed.
            string back = Run("tap album_s01_v2.jpg");
            Assert.Contains("Mesajlar", Lines(back));
            Assert.DoesNotContain("zoom", back);
        }

        [Fact]
        public void AlbumMessageSendRefusesEmptyTextAndCancelSendsNothing()
        {
            TaskList();
            Run("tap Düğün Albümü Ön Tasarım");

            // Sending with empty text raises an alert and leaves the send button in place.
            Assert.Contains("ALERT Dikkat: Mesaj Yazınız [Tamam]", Run("tap Mesaj Gönder"));
            string refused = Run("tap Tamam");
            Assert.Contains("[Mesaj Gönder]", refused);

            Run("type 1 = Vazgeçilen mesaj", "tap Mesaj Gönder");
            string cancelled = Run("tap Vazgeç");
            Assert.DoesNotContain("Vazgeçilen mesaj", Lines(cancelled));
            Assert.DoesNotContain("ALERT", cancelled);

            // The server prints a line naming the route for every POST it stores. Neither route
            // name appears in its output, so neither the refused send nor the cancelled one
            // reached it.
            Assert.DoesNotContain("MesajGonder", Api.Output);
            Assert.DoesNotContain("MesajBildirimInsert", Api.Output);
        }

        [Fact]
        public void ZoomKeepsScaleAtLeastOnePansWithinScaledBoundsAndFirstTapCloses()
        {
            TaskList();
            Run("tap Duvar Tablosu 50x70", "tap dugun02.jpg");

            // A pinch below 1 leaves the photo unzoomed, so no zoom suffix appears.
            string shrunk = Run("pinch 0.5");
            Assert.Contains("(dugun02.jpg)", Lines(shrunk));
            Assert.DoesNotContain("zoom", shrunk);

            Run("pinch 2");
            // Panning far past the edges stops at -360, -610 one way and at 0, 0 the other, so at
            // scale 2 each offset stays within those bounds.
            Assert.Contains("(dugun02.jpg) (zoom 2, -360, -610)", Lines(Run("pan -1000 -1000")));
            Assert.Contains("(dugun02.jpg) (zoom 2, 0, 0)", Lines(Run("pan 1000 1000")));

            // The first tap closes the zoomed photo and returns to the task's list of two.
            string closed = Run("tap dugun02.jpg");
            Assert.Contains("2 Fotoğraf Listelendi", Lines(closed));
            Assert.Contains("Duvar Tablosu 50x70", Lines(closed));
        }
    }
}
