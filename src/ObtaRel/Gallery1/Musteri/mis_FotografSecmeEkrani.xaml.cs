/*
 * Shows the photos of one appointment as a three-column grid of square thumbnails and lets the
 * user pick exactly the number of photos the task asks for. The constructor starts three
 * asynchronous loads: the required count, the photos and the product name. It then builds the page
 * chrome. Each thumbnail's overlay button toggles between the `sec` and `secili` images, and that
 * image is the only per-photo selection state. The counts live as text in `lbl_gereken` and
 * `lbl_secilen`. When the two counts match, the save button is enabled and the page offers to open
 * `mis_secimSayfasi` with the chosen photos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gallery1.Models;
using Gallery1.Provider;
using FFImageLoading.Forms;
using ObtaRel.Musteri;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObtaRel.Models;

namespace Gallery1.Musteri
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class mis_FotografSecmeEkrani : ContentPage
    {
        readonly ServiceManager manager = new ServiceManager();

        public int gorevID_ { get; set; }
        public int musteriID_ { get; set; }

        /// <summary>
        /// `model_gorev` holds only the current task, because the preview page takes a list;
        /// `model_gorev_tumu` keeps every task passed in.
        /// </summary>
        private List<GorevModel> model_gorev = new List<GorevModel>();
        private List<GorevModel> model_gorev_tumu = new List<GorevModel>();
        private GorevModel itemGorev_ = new GorevModel();

        private List<MusteriFotosModel> model_tumFotolar = new List<MusteriFotosModel>();
        /// <summary>
        /// Photos in the order the user picked them; `FotoEkle` and `FotoKaldir` keep it in step
        /// with the `lbl_secilen` counter.
        /// </summary>
        private List<MusteriFotosModel> model_secilenFotolar = new List<MusteriFotosModel>();

        private AyarlarModel model_ayarlar_ = new AyarlarModel();

        /// <summary>
        /// Full URLs of the "not selected" (`sec`) and "selected" (`secili`) button images;
        /// `Button_Clicked_1` compares a button's current image against these to tell its state.
        /// </summary>
        private string sec;
        private string secili;
        RandevuModel _randevu = new RandevuModel();
        List<CachedImage> list_Allimages = new List<CachedImage>();
        /// <summary>
        /// Maps each thumbnail URL, without its query string, to the photo's name so a tapped image
        /// can be resolved back to its name.
        /// </summary>
        List<FotografLinkveAdiModel> List_fotoAdiveLink = new List<FotografLinkveAdiModel>();
        public mis_FotografSecmeEkrani(GorevModel itemGorev, AyarlarModel model_ayarlar, IList<GorevModel> tumGorevler, RandevuModel randevu)
        {
            GC.Collect();
            _randevu = randevu;
            itemGorev_ = itemGorev;
            model_gorev_tumu = tumGorevler.ToList();
            model_ayarlar_ = model_ayarlar;
            model_gorev.Add(itemGorev);
            gorevID_ = itemGorev.GorevID;
            musteriID_ = itemGorev.MusteriID;
            // These async void calls return at their first await, so construction goes on; the
            // labels, the thumbnail grid and the title are filled in when the service replies
            // arrive.
            GorevBilgileriBas(itemGorev.GorevID);
            FotograflariBas(itemGorev.RandevuID);
            urunAdiBas(itemGorev.UrunID);
            sec = string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar.appFotosecSecButtonImage);
            secili = string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar.appFotosecOkButtonImage);
            // The page is its own binding context, so XAML bindings resolve against this page's
            // properties.
            BindingContext = this;
            InitializeComponent();
            stak_full.BackgroundColor = Color.FromHex(model_ayarlar.color_background);
            stak_top.BackgroundColor = Color.FromHex(model_ayarlar.color_menuBar);
            var back = new TapGestureRecognizer();
            back.Tapped += Button_Clicked_3;
            btn_back.Source = new UriImageSource()
            {
                Uri = new Uri(string.Format(model_ayarlar.domainAdi + model_ayarlar.fotoKlasorYolu + "{0}", model_ayarlar.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(back);
            var close = new TapGestureRecognizer();
            close.Tapped += Button_Clicked;
            btn_exit.Source = new UriImageSource()
            {
                Uri = new Uri(string.Format(model_ayarlar.domainAdi + model_ayarlar.fotoKlasorYolu + "{0}", model_ayarlar.appExitButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_exit.GestureRecognizers.Add(close);
            txt_urunAdi.TextColor = Color.FromHex(model_ayarlar.appSayfaBaslikRengi);
        }

        void OnTapGestureRecognizerTapped(Object sender, EventArgs args)
        {
            // The tapped thumbnail's source prints as "Uri: " followed by the URL. Dropping the
            // query and that prefix gives the same key that `FotograflariBas` stored, so the name
            // can be found for the full-size view.
            CachedImage sendimage = (CachedImage)sender;
            string[] textTip = sendimage.Source.ToString().Split('?');
            string yeniYol = textTip[0].Replace("Uri: ", "");
            FotografLinkveAdiModel veri = List_fotoAdiveLink.Find(i => i.fotoLink == yeniYol);
            Navigation.PushModalAsync(new FotograsSecmeEkraniTekFotoGor((CachedImage)sender, veri.fotoAdi, model_ayarlar_));
        }

        void OnTapGestureRecognizerTapped2(Object sender, EventArgs args)
        {
            DisplayAlert("İşlem", "Çift tıklama yapıldı", "OK");
        }

        public async void urunAdiBas(int urunID)
        {
            string urunAdi = await urunAdiGetir(urunID);
            txt_urunAdi.Text = "Seç: " + urunAdi;
        }
        public async void FotograflariBas(int randevuID)
        {
            StackLayout stak_satir = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5, 0, 5, 5)
            };
            var fotoRes = await manager.MusteriFotograflariGet(randevuID);
            foreach (var item in fotoRes)
            {
                model_tumFotolar.Add(item);
            }
            int i = 1, sayac = 0;
            foreach (var row in fotoRes)
            {
                // Three thumbnails per row after 24 units of padding; for example, a width of 384
                // gives (384 - 24) / 3 = 120, so the server is asked for a 120x120 crop.
                int Size = Convert.ToInt32(((Application.Current.MainPage.Width - 24) / 3));
                string foto = string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}?h=" + Size.ToString() + "&w=" + Size.ToString() + "&mode=crop&autorotate.default=true", row.FotografYolu.ToString());
                row.FotografYolu = foto;
                row.yaziRengi = model_ayarlar_.appYaziRengi;
                var dataImage = new CachedImage
                {
                    Source = foto,
                };
                dataImage.WidthRequest = Size;
                dataImage.HeightRequest = Size;
                var tap = new TapGestureRecognizer();
                tap.NumberOfTapsRequired = 1;
                tap.Tapped += OnTapGestureRecognizerTapped;
                dataImage.GestureRecognizers.Add(tap);
                var doubleTap = new TapGestureRecognizer();
                doubleTap.NumberOfTapsRequired = 2;
                doubleTap.Tapped += OnTapGestureRecognizerTapped2;
                dataImage.GestureRecognizers.Add(doubleTap);
                var activityIndicator = new ActivityIndicator
                {
                    Color = Color.FromHex(model_ayarlar_.appSayfaBaslikRengi)
                };
                // The spinner is bound to the image's `IsLoading`, so it turns while that
                // thumbnail downloads.
                activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                activityIndicator.BindingContext = dataImage;

                var gridAktivite = new Grid
                {
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Fill,
                    RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                },
                    ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                }
                };
                // The spinner and the `RelativeLayout` go into the same single grid cell, so the
                // image is drawn over the spinner.
                gridAktivite.Children.Add(activityIndicator, 0, 0);

                // Built with the same formula as `sec`, so a fresh button counts as "not selected"
                // on its first tap.
                string sec2 = string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar_.appFotosecSecButtonImage);
                Button btn = new Button
                {
                    HeightRequest = 30,
                    WidthRequest = 30,
                    ImageSource = sec2,
                    CommandParameter = row.FotografID,
                    BackgroundColor = Color.Transparent,

                };
                btn.Clicked += Button_Clicked_1;

                RelativeLayout relativeLayout = new RelativeLayout();

                relativeLayout.Children.Add(view: dataImage,
                    xConstraint: Constraint.Constant(0),
                    yConstraint: Constraint.Constant(0));
                // The toggle button sits near the top-right corner: 30 units wide at x = Size -
                // 30, 5 units down.
                relativeLayout.Children.Add(view: btn,
                    xConstraint: Constraint.Constant(Size - 30),
                    yConstraint: Constraint.Constant(5));
                var lbl_fotoAdi = new Label
                {
                    Text = row.FotografAdi,
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                };
                lbl_fotoAdi.BackgroundColor = Color.FromHex(model_ayarlar_.color_background);
                lbl_fotoAdi.TextColor = Color.FromHex(model_ayarlar_.appYaziRengi);
                lbl_fotoAdi.Opacity = 0.6;
                // The name label is laid 20 units above the thumbnail's bottom edge, half
                // transparent over the image.
                relativeLayout.Children.Add(view: lbl_fotoAdi,
                    xConstraint: Constraint.Constant(0),
                    yConstraint: Constraint.Constant(Size - 20));

                gridAktivite.Children.Add(relativeLayout, 0, 0);
                string[] textTip = new Uri(foto).ToString().Split('?');
                // The link is stored without its query string so taps can look up the name
                // regardless of the size parameters, and as the image's Uri writes it, since taps
                // read it back from there.
                FotografLinkveAdiModel veri = new FotografLinkveAdiModel { fotoAdi = row.FotografAdi, fotoLink = textTip[0] };
                List_fotoAdiveLink.Add(veri);
                list_Allimages.Add(dataImage);
                sayac++;
                // `i` counts the position in the current row (1 to 3). Position 1 starts a new row
                // and position 3 adds the full row to `stak_fotolar` and resets. With 7 photos,
                // two full rows are added, and the 7th starts a row that the check below adds.
                if (i == 1)
                {
                    stak_satir = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.Start,
                        Orientation = StackOrientation.Horizontal,
                        Padding = new Thickness(5, 0, 5, 5)
                    };
                    stak_satir.Children.Add(gridAktivite);
                    i++;
                }
                else if (i == 2)
                {
                    stak_satir.Children.Add(gridAktivite);
                    i++;
                }
                else if (i == 3)
                {
                    stak_satir.Children.Add(gridAktivite);
                    stak_fotolar.Children.Add(stak_satir);
                    i = 1;
                }


                // After the last photo, a row that is not full (`i` is not 1) is still added. With
                // 6 photos, `i` is back to 1, so no row is added twice.
                if (sayac == fotoRes.Count() && i != 1)
                {
                    stak_fotolar.Children.Add(stak_satir);
                }
            }
            lbl_toplam.Text = fotoRes.Count().ToString();
        }


        private void SecButonOnTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            Button img = (Button)sender;
            DisplayAlert("Resim Seçildi", img.CommandParameter.ToString(), "ok");
        }
        /// <summary>
        /// Reads the required photo count from the task details; if several entries come back, the
        /// last one wins. It also resets the selected count to 0 and disables saving until the
        /// count is reached.
        /// </summary>
        public async void GorevBilgileriBas(int gorevID)
        {
            var gorev = await manager.GorevDetayiGetir(gorevID);
            foreach (var detay in gorev)
            {
                lbl_gereken.Text = detay.FotografSayisi.ToString();
            }
            lbl_secilen.Text = "0";
            btn_kaydet.Text = lbl_gereken.Text + " Fotoğraf Seçiniz";
            btn_kaydet.IsEnabled = false;
        }

        private async void Button_Clicked(object sender, EventArgs e)//Çıkış butonu
        {
            bool answer = await DisplayAlert("Güvenli Çıkış", "Çıkmak istediğinizden emin misiniz ?", "Çıkış Yap", "Vaz Geç");
            if (answer)
            {
                GC.Collect();
                // Replaces the whole navigation stack with the carousel page, rather than popping
                // back.
                Application.Current.MainPage = new mainNav3_Carusel();
            }
        }
        private void lstView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var listView = (ListView)sender;
            // Clearing the selection removes the highlight and lets the same row be tapped again.
            listView.SelectedItem = null;
        }

        /// <summary>
        /// Toggles one photo. When the count already equals the requirement, only a selected photo
        /// can be tapped off; a tap on an unselected photo does nothing. Otherwise an unselected
        /// photo is added and the counter rises, and a selected one is removed and the counter
        /// drops. Reaching the requirement turns the save button on and offers the preview at once.
        /// </summary>
        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Button img = sender as Button;
            if (tamamMi(lbl_gereken.Text, lbl_secilen.Text))
            {
                // The "Uri: " prefix is dropped from the image source's text so it can be compared
                // with the plain `secili` and `sec` URLs.
                if (img.ImageSource.ToString().Replace("Uri: ", "") == secili)
                {
                    img.ImageSource = sec;
                    img.TextColor = Color.Black;
                    lbl_secilen.Text = Azalt(lbl_secilen.Text);
                    FotoKaldir(Convert.ToInt32(img.CommandParameter.ToString()));
                    lbl_secilen.TextColor = Color.FromHex("#e85474");
                    lbl_secilenBaslik.TextColor = Color.FromHex("#e85474");
                    KaydetmeyeDonustur();
                }
            }
            else
            {
                KaydetmeyeDonustur();
                if (img.ImageSource.ToString().Replace("Uri: ", "") == sec)
                {
                    lbl_secilen.Text = Artir(lbl_secilen.Text);
                    FotoEkle(Convert.ToInt32(img.CommandParameter.ToString()));
                    img.ImageSource = secili;
                    img.TextColor = Color.Green;
                    if (tamamMi(lbl_gereken.Text, lbl_secilen.Text))
                    {
                        lbl_secilen.TextColor = Color.Green;
                        lbl_secilenBaslik.TextColor = Color.Green;
                        KaydeteDonustur();
                        SecimTamamlandi_OnizlemeyeGit();
                        return;
                    }
                    KaydetmeyeDonustur();
                }
                else
                {
                    img.ImageSource = sec;
                    img.TextColor = Color.Black;
                    lbl_secilen.Text = Azalt(lbl_secilen.Text);
                    FotoKaldir(Convert.ToInt32(img.CommandParameter.ToString()));
                    lbl_secilen.TextColor = Color.FromHex("#e85474");
                    lbl_secilenBaslik.TextColor = Color.FromHex("#e85474");
                    if (!tamamMi(lbl_gereken.Text, lbl_secilen.Text))
                    {
                        KaydetmeyeDonustur();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the preview only if the user confirms and the selected count still equals the
        /// required count. The preview gets the selected photos, all photos and the name-link map.
        /// </summary>
        async void SecimTamamlandi_OnizlemeyeGit()
        {
            bool yonlendir = await DisplayAlert("Uyarı", "Fotoğraf Seçme İşlemini Tamamladınız. \n" + lbl_gereken.Text + " Adet Fotoğraf Seçtiniz.\nŞimdi Önizlemeye Sayfasına Gidip Fotoğrafları Gözden Geçirmelisiniz",
            "Evet, Şimdi Önizlemeye Git", "Vagzeç");
            if (yonlendir && (lbl_secilen.Text == lbl_gereken.Text))
            {
                await Navigation.PushModalAsync(new mis_secimSayfasi(model_gorev, model_tumFotolar, model_secilenFotolar, model_ayarlar_, model_gorev_tumu, _randevu, List_fotoAdiveLink));
            }
        }

        /// <summary>
        /// Turns an empty string into 0 first; "4" becomes "5". `Azalt` below does the same but
        /// subtracts one.
        /// </summary>
        public static string Artir(string deger)
        {
            if (deger == "")
            {
                deger = "0";
            }
            int sayi = Convert.ToInt32(deger);
            sayi = sayi + 1;
            deger = sayi.ToString();
            return deger;
        }
        public static string Azalt(string deger)
        {
            if (deger == "")
            {
                deger = "0";
            }
            int sayi = Convert.ToInt32(deger);
            sayi = sayi - 1;
            deger = sayi.ToString();
            return deger;
        }

        /// <summary>
        /// Compares as integers, so "05" and "5" count as equal.
        /// </summary>
        public static bool tamamMi(string istenen, string secilen)
        {
            bool tamam = false;
            int iSayi = Convert.ToInt32(istenen);
            int sSayi = Convert.ToInt32(secilen);
            if (iSayi == sSayi)
            {
                tamam = true;
            }
            else
            {
                tamam = false;
            }
            return tamam;
        }

        public void KaydeteDonustur()
        {
            btn_kaydet.BackgroundColor = Color.Green;
            btn_kaydet.Text = "Önizlemeye Git";
            btn_kaydet.IsEnabled = true;
            btn_kaydet.TextColor = Color.White;
        }

        /// <summary>
        /// Shows how many photos are still needed and keeps saving disabled. With 5 required and 0
        /// selected it reads "5 Fotoğraf Seçiniz"; with 2 selected it reads "3 Fotoğraf Daha
        /// Seçiniz".
        /// </summary>
        public void KaydetmeyeDonustur()
        {
            int kalan = Convert.ToInt32(lbl_gereken.Text) - Convert.ToInt32(lbl_secilen.Text);
            btn_kaydet.BackgroundColor = Color.White;
            if (kalan == Convert.ToInt32(lbl_gereken.Text))
            {
                btn_kaydet.Text = kalan.ToString() + " Fotoğraf Seçiniz";
            }
            else
            {
                btn_kaydet.Text = kalan.ToString() + " Fotoğraf Daha Seçiniz";
            }
            btn_kaydet.IsEnabled = false;
            btn_kaydet.TextColor = Color.White;
        }
        public void FotoEkle(int fotoID)
        {
            // Adds the full record from `model_tumFotolar`, looked up by the ID carried on the
            // button.
            var item = model_tumFotolar.Find(i => i.FotografID == fotoID);
            model_secilenFotolar.Add(item);
        }
        public void FotoKaldir(int fotoID)
        {
            // Removes by ID, so the photo's place in the selection order does not matter.
            int index = model_secilenFotolar.FindIndex(i => i.FotografID == fotoID);
            model_secilenFotolar.RemoveAt(index);
        }
        /// <summary>
        /// Returns the name of the last product the service returns, or an empty string when none
        /// come back.
        /// </summary>
        public async Task<string> urunAdiGetir(int UrunID)
        {
            ServiceManager manager = new ServiceManager();
            var urunler = await manager.UrunGetir(UrunID);
            string urunAdi = "";
            foreach (var item in urunler)
            {
                urunAdi = item.UrunAdi;
            }
            return urunAdi;
        }

        private void btn_kaydet_Clicked(object sender, EventArgs e)
        {
            SecimTamamlandi_OnizlemeyeGit();
        }

        /// <summary>
        /// Returning true swallows the hardware back button, so only the on-screen back and exit
        /// icons leave the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        private void Button_Clicked_3(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }
    }
}
