/*
 * Shows a page where a customer picks an album model for the given appointment, styled with
 * colours and images from the settings object. The constructor stores the settings, appointment
 * and customer and styles the controls synchronously. It then starts two async loaders without
 * awaiting them: one builds a two-column grid of sample photos and the other fills the list of
 * model names. Picking a name puts its AdID on the save button. Saving checks the inputs, asks for
 * confirmation, writes an album-model record, a notification and a process record in that order
 * through the shared ServiceManager, then opens the task list page.
 */
using Gallery1.Provider;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObtaRel.Musteri
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class v2_albumModeliSec : ContentPage
    {

        /// <summary>
        /// The one service client used by both loaders and by the save handler.
        /// </summary>
        ServiceManager manager = new ServiceManager();
        Gallery1.Models.AyarlarModel _ayarlar = new Gallery1.Models.AyarlarModel();
        /// <summary>
        /// Holds every CachedImage built by YukleAlbumModelleri, in display order; the whole list
        /// is handed to the carousel on a tap, so a tap made before loading ends sees only the
        /// images created so far.
        /// </summary>
        List<FFImageLoading.Forms.CachedImage> list_Allimages = new List<FFImageLoading.Forms.CachedImage>();
        /// <summary>
        /// Backs the name list; YukleAlbumModelleriAdlari appends to it and binds the list to it.
        /// </summary>
        ObservableCollection<Models.AlbumModeliAdlariModel> ad = new ObservableCollection<Models.AlbumModeliAdlariModel>();
        Models.RandevuModel _randevu = new Models.RandevuModel();
        Gallery1.Models.MusteriKullanıcıModel _musteri = new Gallery1.Models.MusteriKullanıcıModel();
       


        public v2_albumModeliSec(Gallery1.Models.AyarlarModel ayarlar, Models.RandevuModel randevu , Gallery1.Models.MusteriKullanıcıModel kullanici)
        {

            InitializeComponent();
           

            _ayarlar = ayarlar;
            _randevu = randevu;
            _musteri = kullanici;
            // Yukle runs to completion here, but the two loaders are async void, so the
            // constructor returns while they wait on the service, and no caller can await them or
            // catch their failures.
            Yukle(ayarlar);
            YukleAlbumModelleri(ayarlar);
            YukleAlbumModelleriAdlari();
        }

        private async void YukleAlbumModelleriAdlari()
        {
            var liste_AlbumModeliAdlari = await manager.AlbumModeliAdlariGetir();
            foreach (var item in liste_AlbumModeliAdlari)
            {
                ad.Add(item);

            }
            // The height is sized to the items so the list does not scroll on its own, at 80 per
            // row; for example, 5 names give a HeightRequest of 400.
            lstViewAlbumModelleriKodlari.BindingContext = ad;
            lstViewAlbumModelleriKodlari.HeightRequest = ad.Count() * 80;
        }

        private async void YukleAlbumModelleri(Gallery1.Models.AyarlarModel _ayarlar)
        {

            var liste_AlbumModelleriFotograflari = await manager.AlbumModeliFotograflariGetir();

            var fotoSayisi = liste_AlbumModelleriFotograflari.Count();
            // With no photos, nothing is added to stak_fotolar and the gallery stays empty.
            if (fotoSayisi != 0)
            {
                // This row is only a placeholder; sutun starts at 1, so the first image always
                // replaces it with a fresh row.
                StackLayout stak_satir = new StackLayout()
                {
                   
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(5, 0, 5, 5),
                };

                double ScreenWidth = Application.Current.MainPage.Width;
                // Two square cells share the width left after 24 units of padding; a 400-wide page
                // gives (400 - 24) / 2 = 188.
                int cellWidth = Convert.ToInt32((ScreenWidth - 24) / 2);

                // sutun counts the slot (1 or 2) the next image fills in the current two-image
                // row; sayac counts images placed so far, so the last one can be detected.
                int sutun = 1;
                int sayac = 0;

                foreach (var item in liste_AlbumModelleriFotograflari)
                {
                    // Asks for a square crop of cellWidth on each side, using the 188 above for h
                    // and w. The full URL is also written back onto the item's FotografYolu.
                    var foto = $"{_ayarlar.domainAdi + _ayarlar.fotoKlasorYolu}{item.FotografYolu.ToString()}" + "?h=" + cellWidth.ToString() + "&w=" + cellWidth.ToString() + "&mode=crop";
                    item.FotografYolu = foto;

                    var image = new FFImageLoading.Forms.CachedImage()
                    {
                        WidthRequest = cellWidth,
                        HeightRequest = cellWidth,

                        Source = foto
                    };

                    // Both a single-tap and a double-tap recognizer go on each image; the single
                    // tap opens the carousel and the double tap only shows an alert.
                    var tapGestureRecognizer = new TapGestureRecognizer()
                    {
                        NumberOfTapsRequired = 1
                    };
                    tapGestureRecognizer.Tapped += OnTapGestureRecognizerTapped;
                    image.GestureRecognizers.Add(tapGestureRecognizer);

                    TapGestureRecognizer doubleTapGestureRecognizer = new TapGestureRecognizer()
                    {
                        NumberOfTapsRequired = 2
                    };
                    doubleTapGestureRecognizer.Tapped += OnTapGestureRecognizerTapped2;
                    image.GestureRecognizers.Add(doubleTapGestureRecognizer);

                    list_Allimages.Add(image);


                    var activityIndicator = new ActivityIndicator
                    {
                        Color = Color.FromHex(_ayarlar.appSayfaBaslikRengi)

                    };
                    // The spinner's IsRunning follows the image's own IsLoading, so it turns while
                    // that image downloads.
                    activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                    activityIndicator.BindingContext = image;



                    var grid = new Grid { BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Fill };
                    grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.Children.Add(activityIndicator, 0, 0);
                    // The spinner and the image share cell (0,0), and the image is added second,
                    // so it is drawn over the spinner.
                    grid.Children.Add(image, 0, 0);

                    sayac++;

                    // Traced with 3 images: image 1 starts a row (sutun becomes 2), image 2 fills
                    // it and the row is added (sutun back to 1), image 3 starts a new row, and
                    // because sayac equals 3 with sutun at 2, that half-filled row is added below.
                    if (sutun == 1)
                    {
                        stak_satir = new StackLayout()
                        {
                 
                            HorizontalOptions = LayoutOptions.Start,
                            Orientation = StackOrientation.Horizontal,
                            Padding = new Thickness(5, 0, 5, 5),
                        };

                        stak_satir.Children.Add(grid);
                        sutun++;
                    }
                    else if (sutun == 2)
                    {
                        stak_satir.Children.Add(grid);
                        stak_fotolar.Children.Add(stak_satir);
                        sutun = 1;
                    }

                    // After the last image, a row holding only one image has not been added yet
                    // (sutun is still 2), so it is added here; a full row was already added in the
                    // branch above.
                    if (sayac == fotoSayisi)
                    {
                        if (sutun == 2)
                        {
                            stak_fotolar.Children.Add(stak_satir);
                        }

                    }

                }




            }



        }

        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // The sender is the CachedImage the recognizer was attached to in YukleAlbumModelleri.
            FFImageLoading.Forms.CachedImage image = (FFImageLoading.Forms.CachedImage)sender;
            // The push is not awaited; the carousel receives all images plus the tapped one.
            Navigation.PushModalAsync(new Gallery1.Musteri.mis_MusteriFotosModel_Carusel(list_Allimages, image, _ayarlar));

        }

        void OnTapGestureRecognizerTapped2(object sender, EventArgs args)
        {

            // Only a notice that a double tap happened; nothing is changed.
            DisplayAlert("İşlem", "Çift tıklama yapıldı", "OK");

        }

        private void Yukle(Gallery1.Models.AyarlarModel model_ayarlar)
        {

            // The back-button image comes from the settings' domain and folder and is cached for
            // five days.
            img_surec.Source = new UriImageSource()
            {
                Uri = new Uri($"{model_ayarlar.domainAdi + model_ayarlar.fotoKlasorYolu}{model_ayarlar.appBackButtonImage}"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            // Every colour on the page is parsed from hex strings in the settings, so each of
            // those fields must hold a hex value Color.FromHex accepts.
            lbl_hakkinda.TextColor = Color.FromHex(model_ayarlar.appSayfaBaslikRengi);



            stak_full.BackgroundColor = Color.FromHex(model_ayarlar.color_background);
            grid_menu.BackgroundColor = Color.FromHex(model_ayarlar.color_menuBar);

            stak_ic.BackgroundColor = Color.FromHex(model_ayarlar.color_background);

            lbl_baslik1.BackgroundColor = Color.Transparent;
            lbl_baslik1.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);

            lbl_baslik2.BackgroundColor = Color.Transparent;
            lbl_baslik2.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);

            lbl_baslik3.BackgroundColor = Color.Transparent;
            lbl_baslik3.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);

            KapakAdi.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);
            KapakAdi.BackgroundColor = Color.FromHex(model_ayarlar.appCerceveRengi);
            KapakAdi.PlaceholderColor = Color.FromHex(model_ayarlar.appYaziRengi);

            KapakTarih.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);
            KapakTarih.BackgroundColor = Color.FromHex(model_ayarlar.appCerceveRengi);
            KapakTarih.PlaceholderColor = Color.FromHex(model_ayarlar.appYaziRengi);

            btn_kaydet.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);
            btn_kaydet.BackgroundColor = Color.Transparent;
            btn_kaydet.BorderColor = Color.FromHex(model_ayarlar.appYaziRengi);
            btn_kaydet.BorderWidth = 1;
            btn_kaydet.CornerRadius = 20;


            // The header label text and size are set here in code, after its colour is set above.
            lbl_hakkinda.Text = "Albüm Modeli";
            lbl_hakkinda.HorizontalOptions = LayoutOptions.Center;
            lbl_hakkinda.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

        }

        private async void SureciAc_Clicked(object sender, EventArgs e)
        {
            // Opens the appointment main page modally with the same appointment, settings and
            // customer.
            await Navigation.PushModalAsync(new v2_RandevuAnaSayfa(_randevu, _ayarlar, _musteri));
        }

        /// <summary>
        /// Returning true swallows the hardware back button, so this page is left only through its
        /// own navigation buttons.
        /// </summary>
        protected override bool OnBackButtonPressed() { return true; }

        private void lstViewAlbumModelleriKodlari_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                Models.AlbumModeliAdlariModel item = (Models.AlbumModeliAdlariModel)e.SelectedItem;
                // The chosen AdID is kept on the save button and read back when saving; when the
                // selection becomes null the earlier value stays.
                btn_kaydet.CommandParameter = item.AdID;

            }
        }

        private async void btn_kaydet_Clicked(object sender, EventArgs e)
        {
            // The checks run in order: list selection, cover name, then cover date, and the first
            // one missing shows its alert and stops the save.
            if (lstViewAlbumModelleriKodlari.SelectedItem == null)
            {
                await DisplayAlert("Eksik Bilgi", "Albüm Model adı seçiniz", "Tamam");
                return;
            }
            else if (string.IsNullOrEmpty(KapakAdi.Text))
            {
                await DisplayAlert("Eksik Bilgi", "Kapağa yazılacak isimleri giriniz", "Tamam");
                return;
            }
            else if (string.IsNullOrEmpty(KapakTarih.Text))
            {
                await DisplayAlert("Eksik Bilgi", "Kapağa yazılacak tarihi giriniz", "Tamam");
                return;
            }
            else
            {
                // The save goes ahead only if the user picks the confirm button; cancel returns
                // with nothing written.
                var result = await DisplayAlert("Kaydedilecek", "Albüm Modeli bilgileriniz kaydedilecek, emin misiniz", "Evet Kaydet", "İptal");
                if (result)
                {
                    try
                    {
                        // The button label shows progress, and the button is disabled, so a second
                        // tap cannot save again while saving runs.
                        btn_kaydet.Text = "İşlem Yapılıyor, Lütfen Bekleyiniz...";
                        // The button stays disabled and keeps the progress text until the page
                        // moves on.
                        btn_kaydet.IsEnabled = false;

                        var AlbumModel = new Models.AlbumModeliSecModel()
                        {
                            SecilmeTarihi = DateTime.Now,
                            KapaktaYazacakAd = KapakAdi.Text,
                            KapaktaYazacakTarih = KapakTarih.Text,
                            Randevu_adID =Convert.ToInt32(btn_kaydet.CommandParameter),
                            RandevuID = _randevu.RandevuID
                        };
                        // The three inserts are awaited one after another, so the notification and
                        // the process record are written only after the album-model call has
                        // returned.
                        await manager.InsertAlbumModeli(AlbumModel);

                        var bildirim = new Gallery1.Models.BildirimModel()
                        {
                            aciklama = _musteri.MusteriAdiSoyadi + " Albüm Modeli Seçti",
                            baslik = "Albüm Modeli Seçildi",
                            eklemeTarihi = DateTime.Now,
                            randevuID = _randevu.RandevuID,
                            turu = "fotograf",
                            mobilMi = true,
                            okunduMu = false
                        };
                        // The notification is marked as coming from mobile and unread, and its
                        // text includes the customer's full name.
                        await manager.InsertBildirim(bildirim);


                        var surec = new Gallery1.Models.SurecModel()
                        {
                            surecAciklama = "Albüm Modeli Seçildi ve Kapak Bilgileri Kaydedildi",
                            surecBaslik = "Albüm Modeli Seçildi",
                            surecRandevuID = _randevu.RandevuID,
                            surecTarihi = DateTime.Now,
                            mobilMi = true
                        };
                        await manager.InsertSurec(surec);

                        btn_kaydet.Text = "Kaydedildi";
                        // After all three records are written, the task list page is pushed
                        // modally with the same appointment, customer and settings.
                        await Navigation.PushModalAsync(new Gallery1.Musteri.mis_GorevListesi(_randevu, _musteri, _ayarlar));

                    }
                    catch (Exception)
                    {

                        // The exception is passed on unchanged; since this handler is async void,
                        // it is not returned to any awaiting caller.
                        throw;
                    }






                }
                else
                {
                    return;
                }
            }


        }
    }
}
