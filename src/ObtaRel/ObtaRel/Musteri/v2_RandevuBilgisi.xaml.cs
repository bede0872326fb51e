/*
 * Shows one appointment's details as a list of caption and value rows, styled with colours and a
 * header image taken from the app settings. The constructor fills the shared row list with the
 * shooting date, appointment status and album status, and starts a fire-and-forget lookup of the
 * shooting type. That lookup appends its own row and only then binds the list to the view. Status
 * codes are turned into readable text by two static mappers that pass unknown codes through
 * unchanged, and the header button closes the page by popping the modal stack.
 */
using System;
using System.Collections.Generic;
using ObtaRel.Models;
using Gallery1.Provider;
using Gallery1.Models;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObtaRel.Musteri
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class v2_RandevuBilgisi : ContentPage
    {
        RandevuModel _randevu = new RandevuModel();
        readonly ServiceManager manager = new ServiceManager();

        /// <summary>
        /// Rows shared by the constructor and CekimTuruGetir; the list view sees them only after
        /// CekimTuruGetir sets its binding context.
        /// </summary>
        List<satir> _satir = new List<satir>();

        public v2_RandevuBilgisi(RandevuModel randevu, AyarlarModel ayarlar)
        {
            InitializeComponent();
            _randevu = randevu;

            // The date is formatted day first, with the year in four digits and the time on a
            // 24-hour clock.
            satir tarih = new satir { Baslik = _randevu.CekimBaslangicTarihi.ToString("dd/MM/yyyy HH:mm"), Aciklama = "Çekim Tarihi" };
            _satir.Add(tarih);
            // This call is not awaited. It runs until its first await and then returns, so the
            // shooting-type row is normally appended after the two status rows below, once the
            // service answers.
            CekimTuruGetir(_randevu.CekimTurID);
            // The "Durum: " prefix is stripped from the stored status, so a value of "Durum: X"
            // shows as "X".
            satir randevuStatus = new satir { Baslik = _randevu.RandevuStatus.Replace("Durum: ", ""), Aciklama = "Randevu Durumu" };
            _satir.Add(randevuStatus);
            satir albumStatus = new satir { Baslik = AlbumDurumuGetir(_randevu.AlbumStatus), Aciklama = "Albüm Durumu" };
            _satir.Add(albumStatus);
            // The image address is the domain, the photo folder and the image name joined as one
            // string, and the loaded image is cached for five days.
            img_surec.Source =
                new UriImageSource
                {
                    Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", ayarlar.appBackButtonImage)),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };
            lbl_hakkinda.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);
            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);
            stak_ic.BackgroundColor = Color.FromHex(ayarlar.color_background);
            lstViewSatis.BackgroundColor = Color.FromHex(ayarlar.color_background);

            lbl_hakkinda.Text = "Randevu Bilgisi";
            lbl_hakkinda.HorizontalOptions = LayoutOptions.Center;
            lbl_hakkinda.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
        }

        /// <summary>
        /// Maps an appointment status code to display text with exact, case-sensitive matches. Null
        /// is treated like "cekilmedi", and any other unknown code is returned as given.
        /// </summary>
        public static string RandevuDurumuGetir(string durumKod)
        {
            if (durumKod == null)
            {
                durumKod = "Çekim Yapılmadı";
            }
            else if (durumKod == "cekilmedi")
            {
                durumKod = "Çekim Yapılmadı";
            }
            else if (durumKod == "cekildi")
            {
                durumKod = "Çekim Yapıldı";
            }
            else if (durumKod == "yuklendi")
            {
                durumKod = "Fotoğraflar Yüklendi";
            }
            else if (durumKod == "secildi")
            {
                durumKod = "Fotoğraflar Seçildi";
            }
            else if (durumKod == "bekleniyor")
            {
                durumKod = "Albüm Bekleniyor";
            }
            else if (durumKod == "tamamlandi")
            {
                durumKod = "Teslim Edildi";
            }
            return durumKod;
        }

        /// <summary>
        /// Uses the same scheme for album status: null and "yapilmadi" map to the same text, and
        /// "kargoda" becomes "Kargoda", while an unrecognised code such as "iade" comes back
        /// unchanged.
        /// </summary>
        public static string AlbumDurumuGetir(string durumKod)
        {
            if (durumKod == null)
            {
                durumKod = "İşlem Yapılmadı";
            }
            else if (durumKod == "yapilmadi")
            {
                durumKod = "İşlem Yapılmadı";
            }
            else if (durumKod == "tasarimda")
            {
                durumKod = "Tasarım Aşamasında";
            }
            else if (durumKod == "baskida")
            {
                durumKod = "Baskıda";
            }
            else if (durumKod == "paketlemede")
            {
                durumKod = "Paketlemede";
            }
            else if (durumKod == "kargoda")
            {
                durumKod = "Kargoda";
            }
            else if (durumKod == "hazir")
            {
                durumKod = "Teslimata Hazır";
            }
            else if (durumKod == "teslimedildi")
            {
                durumKod = "Teslim Edildi";
            }
            return durumKod;
        }

        private async void SureciAc_Clicked(object sender, EventArgs e)
        {
            // Closes this page by popping the top of the modal stack, so it relies on the page
            // having been pushed modally.
            await Navigation.PopModalAsync();
        }

        public async void CekimTuruGetir(int cekimTurID)
        {
            IEnumerable<CekimTurleriModel> cekimturleri;
            try
            {
                cekimturleri = await manager.CekimTurleriGetir();
            }
            catch (Exception)
            {
                // The failed request has no caller to reach, since this method is async void; it
                // is reported, and the rows still show with the shooting type left empty.
                await DisplayAlert("Hata", "Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz", "Tamam");
                cekimturleri = Enumerable.Empty<CekimTurleriModel>();
            }

            // The shooting type is left empty when none matches the ID; the first is taken when
            // several do.
            var cekimTuru = cekimturleri.Where(x => x.CekimTurID == cekimTurID).Select(s => s.CekimTurAdi).FirstOrDefault();
            satir cekimTur = new satir { Baslik = cekimTuru, Aciklama = "Çekim Türü" };
            _satir.Add(cekimTur);
            // The list is bound only here, once the shooting type has loaded or failed to.
            lstViewSatis.BindingContext = _satir;
        }

        /// <summary>
        /// One list row: Baslik carries the value shown and Aciklama its caption.
        /// </summary>
        public class satir
        {
            public string Baslik { get; set; }
            public string Aciklama { get; set; }
        }
    }
}
