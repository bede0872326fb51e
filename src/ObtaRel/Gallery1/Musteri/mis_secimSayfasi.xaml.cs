/*
 * Shows a customer's selected photos as a three-column preview grid and sends that selection for
 * printing once the customer confirms. The constructor copies the incoming lists and applies
 * colours and button images from the settings model. It starts product-name lookups that fill the
 * header and then builds one tile per selected photo. Tapping a tile opens a single-photo view,
 * found by matching the tile's image address against the name and link list. On confirmation the
 * tasks are updated, process entries are recorded, and once no task in the full list is still
 * unselected, a notification is added and the task list page opens.
 */
using ObtaRel.Models;
using FFImageLoading.Forms;
using Gallery1.Models;
using Gallery1.Provider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Net.Http;

namespace Gallery1.Musteri {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class mis_secimSayfasi : ContentPage {
        /// <summary>
        /// Built at the end of the constructor and added to stak_dis; the confirm handler changes
        /// its text while a confirmation is running.
        /// </summary>
        private Button btn_onay;
        #region gorev değişkeni
        /// <summary>
        /// Tasks that the confirm handler stamps with the joined photo IDs and sends back one by
        /// one.
        /// </summary>
        List<GorevModel> model_gorev_ = new List<GorevModel>();
        #endregion

        public int gorevID_ { get; set; }
        /// <summary>
        /// Shared service client used by the confirm handler for every update and insert.
        /// </summary>
        ServiceManager manager_ = new ServiceManager();
        /// <summary>
        /// Full task list scanned after each successful update to decide whether every selection is
        /// finished.
        /// </summary>
        List<GorevModel> model_gorev_tumu = new List<GorevModel>();
        #region ürünAdı değişkeni
        /// <summary>
        /// Product name from the last lookup to finish; it stays empty until then and is written
        /// into the process entries.
        /// </summary>
        string urunAdi_ = "";
        #endregion
        #region fotoğraf değişkenleri
        List<MusteriFotosModel> model_tumFotolar_ = new List<MusteriFotosModel>();
        /// <summary>
        /// Photos shown in the grid; their IDs are joined into the comma-separated list sent with
        /// each task.
        /// </summary>
        List<MusteriFotosModel> model_secilenFotolar_ = new List<MusteriFotosModel>();

        List<CachedImage> imajList = new List<CachedImage>();
        #endregion
        #region appSettings
        AyarlarModel model_ayarlar_ = new AyarlarModel();
        #endregion
        #region Randevu değişkeni
        RandevuModel _randevu = new RandevuModel();
        /// <summary>
        /// Name and link pairs used to turn a tapped image's address back into its photo name.
        /// </summary>
        List<FotografLinkveAdiModel> List_fotoAdiveLink = new List<FotografLinkveAdiModel>();
        #endregion
        public mis_secimSayfasi(List<GorevModel> gorevModel, List<MusteriFotosModel> model_tumFotolar, List<MusteriFotosModel> model_secilenFotolar, AyarlarModel model_ayarlar, List<GorevModel> gorevler_tumu, RandevuModel randevu, List<FotografLinkveAdiModel> _List_fotoAdiveLink) {
            GC.Collect();
            InitializeComponent();
            List_fotoAdiveLink = _List_fotoAdiveLink;
            // Tile size: a third of the page width after 24 units of padding, minus 10. For
            // example, a width of 384 gives (384 - 24) / 3 = 120, then 120 - 10 = 110.
            int Item_Width = Convert.ToInt32((Application.Current.MainPage.Width - 24) / 3) - 10;
            _randevu = randevu;
            #region gorev kontrolu
            model_gorev_ = gorevModel.ToList();
            #endregion
            model_tumFotolar_ = model_tumFotolar.ToList();
            model_secilenFotolar_ = model_secilenFotolar.ToList();
            model_ayarlar_ = model_ayarlar;
            model_gorev_tumu = gorevler_tumu.ToList();
            // Each lookup is started without being awaited, so the header and urunAdi_ hold
            // whichever product name arrives last.
            foreach (GorevModel item in gorevModel) {
                urunAdiBas(item.UrunID);
            }
            #region appSettings
            stak_full.BackgroundColor = Color.FromHex(model_ayarlar.color_background);
            grid_menu.BackgroundColor = Color.FromHex(model_ayarlar.color_menuBar);

            var exitTap = new TapGestureRecognizer();
            exitTap.Tapped += Button_Clicked;
            // The address is the domain, folder path and image name joined together, and the
            // result is cached for five days.
            btn_exit.Source = new UriImageSource() {
                Uri = new Uri(string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar_.appExitButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_exit.GestureRecognizers.Add(exitTap);

            var backTap = new TapGestureRecognizer();
            backTap.Tapped += Button_Clicked_1;
            btn_back.Source = new UriImageSource() {
                Uri = new Uri(string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar_.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(backTap);

            lbl_1.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);
            lbl_2.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);
            lbl_3.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);
            lbl_4.TextColor = Color.FromHex(model_ayarlar.appYaziRengi);

            lbl_baslik.TextColor = Color.FromHex(model_ayarlar.appSayfaBaslikRengi);
            #endregion
            // A single recognizer is shared by all tiles; the handler tells them apart by the
            // sender.
            var tap_foto = new TapGestureRecognizer();
            tap_foto.Tapped += OnTapGestureRecognizerTapped;
            Grid grid_fotolar = new Grid {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                                 {
                                   new RowDefinition {Height =  new GridLength(1, GridUnitType.Star)}
                                 },
                ColumnDefinitions =
                                 {
                                   new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                                   new ColumnDefinition {Width =  new GridLength(1, GridUnitType.Star)},
                                   new ColumnDefinition {Width =  new GridLength(1, GridUnitType.Star)}
                                  }
            };
            // The column moves on after each photo and wraps after the third. For example, the
            // fifth photo (index 4) lands in row 1, column 1.
            int gridSatiri = 0, gridSutunu = 0;
            foreach (var item in model_secilenFotolar) {
                #region foto img
                var imaj1 = new CachedImage {
                    WidthRequest = Item_Width,
                    HeightRequest = Item_Width,
                    Source = new UriImageSource() {
                        Uri = new Uri(item.FotografYolu.ToString()),
                        CachingEnabled = true,
                        CacheValidity = new TimeSpan(5, 0, 0, 0)
                    }

                };
                imaj1.GestureRecognizers.Add(tap_foto);
                #endregion
                var yukleniyor = new ActivityIndicator {
                    Color = Color.FromHex(model_ayarlar.appYaziRengi),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                // Bound to the image's IsLoading, so the indicator spins while that tile's picture
                // downloads.
                yukleniyor.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                yukleniyor.BindingContext = imaj1;
                var lbl1 = new Label {
                    Text = item.FotografAdi,
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                };
                RelativeLayout relayout = new RelativeLayout();
                lbl1.BackgroundColor = Color.FromHex(model_ayarlar_.color_background);
                lbl1.TextColor = Color.FromHex(model_ayarlar_.appYaziRengi);
                lbl1.Opacity = 0.6;
                relayout.Children.Add(imaj1,
                                    Constraint.Constant(0),
                                    Constraint.Constant(0));
                // Places the name 30 units above the bottom of the square image, so it sits as a
                // semi-transparent strip over the picture.
                relayout.Children.Add(lbl1,
                                   Constraint.Constant(0),
                                   Constraint.Constant(Item_Width - 30));
                // The indicator goes into the cell first, so the image layout added next in the
                // same cell draws over it.
                grid_fotolar.Children.Add(yukleniyor, gridSutunu, gridSatiri);
                grid_fotolar.Children.Add(relayout, gridSutunu, gridSatiri);
                imajList.Add(imaj1);
                gridSutunu++;
                if (gridSutunu == 3) {
                    gridSutunu = 0;
                    gridSatiri++;
                }
            }
            stk.Children.Add(grid_fotolar);
            btn_onay = new Button {
                Text = "Onayla",
                TextColor = Color.FromHex(model_ayarlar.appYaziRengi),
                BackgroundColor = Color.Transparent,
                BorderColor = Color.FromHex(model_ayarlar.appYaziRengi),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50,
                CornerRadius = 25,
                BorderWidth = 1
            };
            btn_onay.Clicked += Btn_onay_Clicked;
            stak_dis.Children.Add(btn_onay);
        }
        /// <summary>
        /// Zero means idle. The confirm handler sets it to 1 on entry and back to 0 at the end, so
        /// taps in between are ignored.
        /// </summary>
        int tiklamaSayisi = 0;

        private void OnTapGestureRecognizerTapped(object sender, EventArgs args) {
            var tiklananImaj = (CachedImage)sender;
            // UriImageSource.ToString gives "Uri: " followed by the address. Cutting at '?' and
            // removing that prefix leaves a bare path, which must equal a fotoLink entry for the
            // lookup to match.
            var parcalar = tiklananImaj.Source.ToString().Split('?');
            var yeniYol = parcalar[0].Replace("Uri: ", "");
            var secilenFoto = List_fotoAdiveLink.Find(i => i.fotoLink == yeniYol);
            Navigation.PushModalAsync(new ObtaRel.Musteri.FotograsSecmeEkraniTekFotoGor(tiklananImaj, secilenFoto.fotoAdi, model_ayarlar_));
        }
        /// <summary>
        /// Declared async void, so callers cannot await it. It sets the header to "Ön İzle: " plus
        /// the product name and keeps that name for the process entries.
        /// </summary>
        public async void urunAdiBas(int urunID) {
            var urunAdiSTR = await urunAdiGetir(urunID);
            lbl_baslik.Text = "Ön İzle: " + urunAdiSTR;
            urunAdi_ = urunAdiSTR;
        }
        /// <summary>
        /// Returns the UrunAdi of the last record the service gives back, or an empty string when
        /// it returns none.
        /// </summary>
        public async Task<string> urunAdiGetir(int UrunID) {
            ServiceManager manager = new ServiceManager();
            IEnumerable<UrunModel> urunIsmiMD = await manager.UrunGetir(UrunID);
            string urunAdi = "";
            foreach (var item in urunIsmiMD) {
                urunAdi = item.UrunAdi;
            }
            return urunAdi;

        }
        /// <summary>
        /// Runs the whole confirmation only when no other confirmation is running. Pressing the
        /// cancel choice skips straight to the reset at the end.
        /// </summary>
        private async void Btn_onay_Clicked(object sender, EventArgs e) {
            if (tiklamaSayisi == 0) {
                tiklamaSayisi++;
                btn_onay.Text = "İşlem Yapılıyor, Bekleyiniz...";
                if (await DisplayAlert("Onay", "Seçtiğiniz Fotoğraflar Baskıya Gönderilecek, Onaylıyor Musunuz ?", "Evet, Onaylıyorum", "Vazgeç")) {
                    string fotoIDleri = "";
                    foreach (var item in model_secilenFotolar_) {
                        fotoIDleri += item.FotografID.ToString() + ",";
                    }
                    // Removes the trailing comma; for example, IDs 4 and 9 build "4,9," and become
                    // "4,9".
                    fotoIDleri = fotoIDleri.Substring(0, fotoIDleri.Length - 1);

                    // Every task receives the same ID list and the same selection flag, and each
                    // is updated in turn.
                    foreach (var item in model_gorev_) {
                        item.FotoIDListesi = fotoIDleri;
                        item.MusteriSectimi = true;
                        item.MusteriOnayTarihi = DateTime.Now;

                        MobileResult p = await manager_.UpdateGorev(item);
                        // A process entry and the follow-up steps happen only when the update
                        // succeeds; a failed task is passed over silently.
                        if (p.Result == true) {
                            SurecModel surec = new SurecModel {
                                surecAciklama = urunAdi_ + " Fotoğrafları Seçildi.",
                                surecBaslik = urunAdi_,
                                surecRandevuID = item.RandevuID,
                                surecTarihi = DateTime.Now,
                                mobilMi = true
                            };
                            await manager_.InsertSurec(surec);
                            // varmi becomes true if any task in the full list still has
                            // MusteriSectimi set to false.
                            bool varmi = false;
                            foreach (var gorev in model_gorev_tumu) {
                                if (gorev.MusteriSectimi == false) { varmi = true; }
                            }
                            // For each customer record returned, a notification and a final
                            // process entry are added when all tasks are selected, and then the
                            // task list page is pushed.
                            var apiModel = await manager_.MusteriBilgisiGetir(item.MusteriID);
                            foreach (var userItem in apiModel) {
                                if (varmi == false) {
                                    //BildirimModel eklee
                                    BildirimModel mBildirim = new BildirimModel {
                                        aciklama = userItem.MusteriAdiSoyadi + " Fotoğraf Seçme İşlemini Tamamladı",
                                        baslik = "Tüm Fotoğraflar Seçildi",
                                        eklemeTarihi = DateTime.Now,
                                        randevuID = item.RandevuID,
                                        turu = "fotograf",
                                        mobilMi = true,
                                        okunduMu = false
                                    };
                                    await manager_.InsertBildirim(mBildirim);
                                    surec = new SurecModel {
                                        surecAciklama = "Tüm Fotoğrafları Seçme İşlemi Tamamlandı.",
                                        surecBaslik = "Tüm Fotoğraflar Seçildi",
                                        surecRandevuID = item.RandevuID,
                                        surecTarihi = DateTime.Now,
                                        mobilMi = true
                                    };
                                    await manager_.InsertSurec(surec);
                                };
                                GC.Collect();
                                await Navigation.PushModalAsync(new mis_GorevListesi(_randevu, userItem, model_ayarlar_));
                            }

                        }
                    }
                }
                // Re-enables the button and restores its text, whether or not the customer
                // confirmed.
                tiklamaSayisi = 0;
                btn_onay.Text = "ONAYLA";
            }
        }


        /// <summary>
        /// After the customer confirms, replaces the whole main page with mainNav3_Carusel, leaving
        /// this page's navigation stack behind.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e) {
            if (await DisplayAlert("Güvenli Çıkış", "Çıkmak istediğinizden emin misiniz ?", "Çıkış Yap", "Vaz Geç")) {
                GC.Collect();
                Application.Current.MainPage = new mainNav3_Carusel();
            }

        }

        /// <summary>
        /// Closes this modal page with animation and goes back to the page that opened it.
        /// </summary>
        private void Button_Clicked_1(object sender, EventArgs e) {
            this.Navigation.PopModalAsync(true);
        }
    }
}
