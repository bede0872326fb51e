using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ObtaRel.Tests
{
    public class PhotoChoiceTests : PhoneTest
    {
        // "Seçilen : N" against the total (task list) or the task's number (photo choice), as "N/M".
        static string Counter(string screen) =>
            Regex.Match(screen, @"Seçilen :\s+(\d+)\s+(?:\||Tümü :)\s+(\d+)").Result("$1/$2");

        int Posts(string route) => Api.Output.Split('\n').Count(line => line.StartsWith(route + ": "));

        [Fact]
        public void J16_TaskListShowsTasksCounterAlbumsAndAlbumModelRow()
        {
            string screen = TaskList();

            Assert.Contains("- Albüm Modeli Seçiniz\n", screen);
            Assert.Contains("- Düğün Albümü Ön Tasarım | Albüm Tasarımı Yüklendi\n", screen);
            // The seed starts with 1 of the 3 tasks counted.
            Assert.Equal("1/3", Counter(screen));
            Assert.Contains("- Kanvas Baskı 40x60 | 2 Fotoğraf\n", screen);
            Assert.Contains("- Masa Çerçevesi 15x21 | 1 Fotoğraf\n", screen);
            Assert.Contains("- Duvar Tablosu 50x70 | 2 Fotoğraf\n", screen);
        }

        [Fact]
        public void J17_AlbumModelChoiceIsSavedAndShownOnTheTaskList()
        {
            TaskList();

            string screen = Run("tap Albüm Modeli Seçiniz");
            Assert.Contains("(albummodel_deri.jpg)", screen);
            Assert.Contains("(albummodel_ahsap.jpg)", screen);
            Assert.Contains("(albummodel_kadife.jpg)", screen);
            Assert.Contains("- AM-101 Klasik Deri Kapak\n", screen);
            Assert.Contains("- AM-205 Ahşap Kutulu\n", screen);
            Assert.Contains("- AM-310 Kadife Kapak\n", screen);

            // Field 1 takes the names and field 2 the cover date. Kaydet only asks for
            // confirmation; the task list row changes only after Evet Kaydet.
            screen = Run("tap AM-205 Ahşap Kutulu", "type 1 = Ayşe & Can", "type 2 = 13.06.2026", "tap Kaydet");
            Assert.Contains("ALERT Kaydedilecek: Albüm Modeli bilgileriniz kaydedilecek, emin misiniz [Evet Kaydet] [İptal]", screen);

            screen = Run("tap Evet Kaydet");
            Assert.Contains("- Albüm Modeli Seçtiniz | AM-205 Ahşap Kutulu | Ayşe & Can | 13.06.2026\n", screen);
        }

        [Fact]
        public void AlbumModelSaveRefusesEachEmptyField()
        {
            TaskList();
            Run("tap Albüm Modeli Seçiniz");

            // The fields are checked in order: model, then names, then date. Each step dismisses
            // the previous alert with Tamam and fills one more field.
            Assert.Contains("ALERT Eksik Bilgi: Albüm Model adı seçiniz [Tamam]", Run("tap Kaydet"));
            Assert.Contains("ALERT Eksik Bilgi: Kapağa yazılacak isimleri giriniz [Tamam]", Run("tap Tamam", "tap AM-101 Klasik Deri Kapak", "tap Kaydet"));
            Assert.Contains("ALERT Eksik Bilgi: Kapağa yazılacak tarihi giriniz [Tamam]", Run("tap Tamam", "type 1 = Ayşe & Can", "tap Kaydet"));
            Assert.Contains("{1: Kapağa Yazılacak İsimler = Ayşe & Can}", Run("tap Tamam"));
            Assert.Equal(0, Posts("AlbumModeliSecileniKaydet"));
        }

        [Fact]
        public void J18_ConfirmedPhotoChoiceCompletesTheTaskAndAddsItsStep()
        {
            TaskList();

            // Kanvas Baskı 40x60 asks for 2 photos, so two sec.png taps complete the choice and
            // raise the alert.
            string screen = Run("tap Kanvas Baskı 40x60", "tap sec.png", "tap sec.png");
            Assert.Contains("ALERT Uyarı: Fotoğraf Seçme İşlemini Tamamladınız. / 2 Adet Fotoğraf Seçtiniz.", screen);

            screen = Run("tap Evet, Şimdi Önizlemeye Git");
            Assert.Contains("Ön İzle: Kanvas Baskı 40x60\n", screen);
            Assert.Contains("(dugun01.jpg)", screen);
            Assert.Contains("(dugun02.jpg)", screen);
            // dugun01 and dugun02 are the two selected photos, so dugun03 must stay out of the
            // preview.
            Assert.DoesNotContain("(dugun03.jpg)", screen);

            screen = Run("tap Onayla", "tap Evet, Onaylıyorum");
            // Confirming counts the task as done: 1 seeded plus this one gives 2 of 3.
            Assert.Equal("2/3", Counter(screen));
            Assert.True(screen.IndexOf("- Masa Çerçevesi 15x21") < screen.IndexOf("- Kanvas Baskı 40x60"), "a done task goes below the open ones");

            screen = Run("tap back.png", "tap Süreçler");
            Assert.Contains("Kanvas Baskı 40x60 Fotoğrafları Seçildi.\n", screen);
        }

        [Fact]
        public void PhotoChoiceCounterFollowsSelectionAndPreviewWaitsForTheTasksNumber()
        {
            TaskList();

            string screen = Run("tap Kanvas Baskı 40x60");
            Assert.Equal("0/2", Counter(screen));
            Assert.Contains("[2 Fotoğraf Seçiniz]", screen);

            screen = Run("tap sec.png");
            Assert.Equal("1/2", Counter(screen));
            Assert.Contains("[1 Fotoğraf Daha Seçiniz]", screen);

            // With too few photos selected, the button raises no alert.
            screen = Run("tap 1 Fotoğraf Daha Seçiniz");
            Assert.DoesNotContain("ALERT", screen);

            // Tapping a selected photo's secildi.png removes it again, which brings the counter
            // back to 0/2 with no selected icon left.
            screen = Run("tap secildi.png");
            Assert.Equal("0/2", Counter(screen));
            Assert.DoesNotContain("[(secildi.png)]", screen);

            screen = Run("tap sec.png", "tap sec.png #2");
            Assert.Equal("2/2", Counter(screen));
            Assert.Contains("ALERT Uyarı: Fotoğraf Seçme İşlemini Tamamladınız.", screen);

            // After Vagzeç dismisses the alert, another sec.png tap with 2 of 2 already selected
            // adds nothing, and the button turns into Önizlemeye Git.
            screen = Run("tap Vagzeç", "tap sec.png");
            Assert.Equal("2/2", Counter(screen));
            Assert.Contains("[Önizlemeye Git]", screen);

            Assert.Contains("Ön İzle: Kanvas Baskı 40x60\n", Run("tap Önizlemeye Git", "tap Evet, Şimdi Önizlemeye Git"));
        }

        [Fact]
        public void OnlyConfirmingTheLastOpenTaskAddsTheAllSelectedStepAndNotification()
        {
            TaskList();

            Run("tap Kanvas Baskı 40x60", "tap sec.png", "tap sec.png", "tap Evet, Şimdi Önizlemeye Git", "tap Onayla", "tap Evet, Onaylıyorum");
            // Confirming one of two open tasks adds only that task's own step and no notification.
            Assert.Equal(1, Posts("SurecInsert"));
            Assert.Equal(0, Posts("BildirimInsert"));

            Run("tap Masa Çerçevesi 15x21", "tap sec.png", "tap Evet, Şimdi Önizlemeye Git", "tap Onayla", "tap Evet, Onaylıyorum");
            // Confirming the last open task adds two steps, its own and Tüm Fotoğraflar Seçildi,
            // so 1 + 2 = 3 in all, plus one notification.
            Assert.Equal(3, Posts("SurecInsert"));
            Assert.Contains("\"surecBaslik\":\"Masa Çerçevesi 15x21\"", Api.Output);
            Assert.Contains("\"surecBaslik\":\"Tüm Fotoğraflar Seçildi\"", Api.Output);
            Assert.Equal(1, Posts("BildirimInsert"));
            Assert.Contains("\"baslik\":\"Tüm Fotoğraflar Seçildi\",\"aciklama\":\"Ayşe Yılmaz Fotoğraf Seçme İşlemini Tamamladı\"", Api.Output);
        }

        [Fact]
        public void PhotoChoiceGridKeepsItsLastRow()
        {
            TaskList();

            string screen = Run("tap Kanvas Baskı 40x60");

            // All eight grid photos must show, each with its own sec.png button, so the last row
            // is not cut off.
            for (int i = 1; i <= 8; i++)
                Assert.Contains($"(dugun0{i}.jpg)", screen);
            Assert.Contains("Havai Fişek\n", screen);
            Assert.Equal(8, Regex.Matches(screen, @"\[\(sec\.png\)\]").Count);
        }
    }
}
