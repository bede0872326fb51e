/*
 * Shows one customer appointment as a page with three parts: the photo-selection tasks, the
 * albums, and, when the appointment asks for it, the chosen album model. The constructor starts
 * several async void loads that are not awaited, so each one fills its own list whenever its
 * service call returns. Tasks take the path LoadData, then MenuLoader, then LoadData1: tasks are
 * fetched, turned into styled menu rows, and then counted into the selected/total labels. Yukle
 * stores the settings in model_ayarlar_, and later steps read it for image URLs, colours and the
 * pages they open. Row taps and buttons open modal pages chosen by whether the customer has
 * already made the task's selection.
 */
using Gallery1.Models;
using Gallery1.Provider;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gallery1.Musteri
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class mis_GorevListesi : ContentPage
    {
        /// <summary>
        /// Copied from the appointment in Yukle.
        /// </summary>
        int RandevuID;
        /// <summary>
        /// Set in LoadData: true once the service returns at least one task.
        /// </summary>
        bool gorevAtandiMi;
        readonly ServiceManager manager = new ServiceManager();
        /// <summary>
        /// Replaced with a new collection on each LoadData call. The tap handlers look up tasks
        /// here by GorevID.
        /// </summary>
        IList<GorevModel> model = new ObservableCollection<GorevModel>();
        /// <summary>
        /// Rebuilt from model on every MenuLoader call, with one display row per task.
        /// </summary>
        List<GorevModelMenu> model_menu = new List<GorevModelMenu>();
        List<AlbumlerModel> model_album = new List<AlbumlerModel>();
        MusteriKullanıcıModel model_kullaniciMusteri = new MusteriKullanıcıModel();
        /// <summary>
        /// Empty until Yukle assigns the settings passed to the constructor.
        /// </summary>
        AyarlarModel model_ayarlar_ = new AyarlarModel();
        ObtaRel.Models.AlbumModeliSecModel albumModelleri = new ObtaRel.Models.AlbumModeliSecModel();
        ObtaRel.Models.RandevuModel _randevu = new ObtaRel.Models.RandevuModel();
        public mis_GorevListesi(ObtaRel.Models.RandevuModel randevu, MusteriKullanıcıModel musteriModelDetay, AyarlarModel model_ayarlar)
        {
            InitializeComponent();

            _randevu = randevu;
            model_kullaniciMusteri = musteriModelDetay;

            // A null AlbumSecsinMi counts as false, so the album-model row stays hidden and is not
            // loaded.
            if (randevu.AlbumSecsinMi.GetValueOrDefault())
            {
                lstViewAlbumModelleri.IsVisible = true;
                AlbumModelleriYukle(randevu);
            }


            // Yukle runs after AlbumModelleriYukle has started, because that method awaits its
            // service call before it reaches any code that depends on the settings.
            Yukle(model_ayarlar, randevu);
            AlbumYukle(model_ayarlar, model_kullaniciMusteri, randevu);
        }
        private async void YeniAlbumModeliSec(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            // The row is unselected, so tapping it again opens the picker again.
            ((ListView)sender).SelectedItem = null;
            await Navigation.PushModalAsync(new ObtaRel.Musteri.v2_albumModeliSec(model_ayarlar_, _randevu, model_kullaniciMusteri));
        }
        /// <summary>
        /// Fills the album-model list with exactly one row. The row is either a prompt to choose a
        /// model, or the stored choice with its cover name, cover date and model name.
        /// </summary>
        private async void AlbumModelleriYukle(ObtaRel.Models.RandevuModel randevu)
        {
            

            var response = await manager.AlbumModeliSecilenGetir(randevu.RandevuID.ToString());

            // With no stored choice, the row is a placeholder, and only this case wires the tap
            // handler that opens the picker. An existing choice is shown read-only.
            if (response.Count() == 0)
            {
                var albumModelBilgileri = new AlbumModelBilgileri()
                {
                    Durum = "Albüm Modeli Seçiniz",
                    KapakAdi = "",
                    KapakTarihi = "",
                    ModelAdi = "",
                };

                ObservableCollection<AlbumModelBilgileri> albumModelleri = new ObservableCollection<AlbumModelBilgileri>
                    {
                        albumModelBilgileri
                    };



                lstViewAlbumModelleri.ItemsSource = albumModelleri;

                lstViewAlbumModelleri.ItemSelected += new EventHandler<SelectedItemChangedEventArgs>(YeniAlbumModeliSec);
            }
            else
            {
                ObtaRel.Models.AlbumModeliSecModel secilen = new ObtaRel.Models.AlbumModeliSecModel();
                // When the service returns several choices, each one overwrites the previous, so
                // the last one is shown.
                foreach (var secilenModel in response)
                {
                    secilen = secilenModel;
                }



                // Single throws unless exactly one model name has the chosen Randevu_adID.
                var modelAdi = (await manager.AlbumModeliAdlariGetir())
                           .Where(x => x.AdID == secilen.Randevu_adID)
                            .Select(s => s.AlbumKoduAdi)
                           .Single();

                var albumModelBilgileri = new AlbumModelBilgileri()
                {
                    Durum = "Albüm Modeli Seçtiniz",
                    KapakAdi = secilen.KapaktaYazacakAd,
                    KapakTarihi = secilen.KapaktaYazacakTarih,
                    ModelAdi = modelAdi.ToString(),
                };

                ObservableCollection<AlbumModelBilgileri> albumModelleri = new ObservableCollection<AlbumModelBilgileri>
                    {
                        albumModelBilgileri
                    };

                lstViewAlbumModelleri.ItemsSource = albumModelleri;
            }

        }
        /// <summary>
        /// Applies the theme from the settings, starts loading the tasks, and sets the header text.
        /// </summary>
        private void Yukle(AyarlarModel model_ayarlar, ObtaRel.Models.RandevuModel randevu)
        {
            model_ayarlar_ = model_ayarlar;

            // The URL is domain, then photo folder, then image file name, joined with no
            // separator. The image is cached for 5 days.
            this.img_surec.Source = new UriImageSource()
            {
                Uri = new Uri(string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar_.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };

            this.lbl_hakkinda.TextColor = Color.FromHex(model_ayarlar_.appSayfaBaslikRengi);
            stak_full.BackgroundColor = Color.FromHex(model_ayarlar_.color_background);
            grid_menu.BackgroundColor = Color.FromHex(model_ayarlar_.color_menuBar);
            stak_ic.BackgroundColor = Color.FromHex(model_ayarlar_.color_background);
            RandevuID = randevu.RandevuID;
            // LoadData is async void, so the header lines below run before the tasks arrive.
            LoadData(randevu.RandevuID);

            lbl_hakkinda.Text = "Fotoğraf Seç";
            lbl_hakkinda.HorizontalOptions = LayoutOptions.Center;
            lbl_hakkinda.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

        }
        /// <summary>
        /// Loads the appointment's albums. The list is only made visible when there is at least one
        /// album.
        /// </summary>
        private async void AlbumYukle(AyarlarModel model, MusteriKullanıcıModel musteriModelDetay, ObtaRel.Models.RandevuModel randevu)
        {
            model_album.Clear();
            var response = await manager.AlbumGetir(randevu.RandevuID);

            foreach (var a in response)
            {
                model_album.Add(a);
            }
            if (model_album.Count != 0)
            {
                lstViewAlbum.IsVisible = true;

                // Sizes the list at 75 units per album so it needs no scrolling of its own, for
                // example 4 albums give a height of 300.
                lstViewAlbum.HeightRequest = 75 * (model_album.Count);
                // Binds the albums sorted by name and leaves model_album in service order.
                lstViewAlbum.BindingContext = model_album.OrderBy(o => o.AlbumAdi);
            }
        }

        /// <summary>
        /// Builds one menu row per task. The product names are fetched one at a time, so the rows
        /// appear only after every fetch has finished.
        /// </summary>
        public async void MenuLoader()
        {
            model_menu = new List<GorevModelMenu>();

            foreach (var g in model)
            {
                var menu = new GorevModelMenu
                {
                    EklemeTarihi = g.EklemeTarihi,
                    EkleyenID = g.EkleyenID,
                    FotografSayisi = g.FotografSayisi.ToString() + " Fotoğraf",
                    FotoIDListesi = g.FotoIDListesi,
                    GorevID = g.GorevID,
                    MusteriID = g.MusteriID,
                    MusteriOnayTarihi = g.MusteriOnayTarihi,
                    MusteriSectimi = g.MusteriSectimi,
                    RandevuID = g.RandevuID,
                    UrunAdi = await urunAdiGetir(g.UrunID),
                };
                // Tasks the customer has finished get the OK image and green text. Open tasks get
                // the select image and red text.
                if (g.MusteriSectimi)
                {
                    menu.fotoYol = string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar_.appFotosecOkButtonImage);
                    menu.YaziRengi = "#15ab07";
                }
                else
                {
                    menu.fotoYol = string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar_.appFotosecSecButtonImage);
                    menu.YaziRengi = "#e3000b";
                }

                model_menu.Add(menu);
            }

            // Sorting on !MusteriSectimi in descending order puts open tasks (true) before
            // finished ones (false).
            this.lstView.BindingContext = model_menu.OrderByDescending(o => !o.MusteriSectimi);
            // Runs only after every await in the loop, so the counters match the rows just bound.
            LoadData1();
        }
        /// <summary>
        /// Fetches the appointment's tasks into a new collection, sizes or hides the task area, and
        /// hands off to MenuLoader.
        /// </summary>
        public async void LoadData(int randevuID)
        {
            try
            {
                model = new ObservableCollection<GorevModel>();
                var response = await manager.GorevleriGetir(randevuID);
                gorevAtandiMi = false;
                foreach (var r in response)
                {
                    model.Add(r);

                    gorevAtandiMi = true;
                }
                if (!gorevAtandiMi)
                {
                    // With no tasks the info bar is hidden. MenuLoader still runs and leads to the
                    // empty-state message in LoadData1.
                    stak_bilgiBar.IsVisible = false;
                }
                else
                {
                    // 90 units per task row, for example 3 tasks give 270.
                    lstView.HeightRequest = 90 * model.Count;
                }

                MenuLoader();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Writes the selected and total counts and colours them green only when every task is
        /// selected. For example, 2 of 3 gives "2" and "3" in red.
        /// </summary>
        public void LoadData1()
        {
            int tumModel = model.Count;
            int secilenModel = 0;
            foreach (var m in model)
            {
                if (m.MusteriSectimi)
                {
                    secilenModel++;
                }
            }

            lbl_secilen.Text = secilenModel.ToString();
            lbl_tum.Text = tumModel.ToString();

            // With zero tasks both counts are 0, so the labels turn green.
            if (tumModel == secilenModel)
            {
                lbl_secilen.TextColor = Color.FromHex("#15ab07");
                lbl_secilenLabel.TextColor = Color.FromHex("#15ab07");
            }
            else
            {
                lbl_secilen.TextColor = Color.FromHex("#e3000b");
                lbl_secilenLabel.TextColor = Color.FromHex("#e3000b");
            }

            if (model.Count == 0)
            {
                var lblInform = new Label
                {
                    Text = "Fotoğraflarınız henüz yüklenmedi.",
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    TextColor = Color.FromHex(model_ayarlar_.appYaziRengi),
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // Index 0 places the notice above the page's other content.
                stak_ic.Children.Insert(0, lblInform);
            }

        }
        /// <summary>
        /// Uses its own ServiceManager. Returns the name of the last product returned, or "" when
        /// the service returns none.
        /// </summary>
        public async System.Threading.Tasks.Task<string> urunAdiGetir(int UrunID)
        {
            Gallery1.Provider.ServiceManager serviceManager_ = new Gallery1.Provider.ServiceManager();
            var response = await serviceManager_.UrunGetir(UrunID);
            var urunAdi = "";
            foreach (var t in response)
            {
                urunAdi = t.UrunAdi;
            }
            return urunAdi;
        }
        /// <summary>
        /// Opens the completed-task view for a finished task and the photo-selection screen for an
        /// open one.
        /// </summary>
        async void lstView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            var menu = (GorevModelMenu)e.SelectedItem;
            ((ListView)sender).SelectedItem = null;

            List<GorevModel> tumGorevler = model.ToList();

            // Find returns null when no task has this GorevID.
            var secilenModel = tumGorevler.Find(x => x.GorevID == menu.GorevID);

            if (secilenModel.MusteriSectimi)
            {
                await Navigation.PushModalAsync(new mis_tamamlananGorev(secilenModel, model_ayarlar_));
            }
            else
            {
                // Passes a copy of the task list, not the live collection.
                await Navigation.PushModalAsync(new mis_FotografSecmeEkrani(secilenModel, model_ayarlar_, tumGorevler,_randevu));
            }
        }
        async void lstViewAlbum_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            var album = (AlbumlerModel)e.SelectedItem;
            ((ListView)sender).SelectedItem = null;

            await Navigation.PushModalAsync(new mis_albumDetayi(album, model_ayarlar_, model_kullaniciMusteri));
        }
        /// <summary>
        /// After confirmation, replaces the whole main page, which drops this page's navigation
        /// stack.
        /// </summary>
        async void Button_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Güvenli Çıkış", "Çıkmak istediğinizden emin misiniz ?", "Çıkış Yap", "Vazgeç"))
            {
                GC.Collect();
                Xamarin.Forms.Application.Current.MainPage = new mainNav3_Carusel();
            }
        }
        /// <summary>
        /// Does the same routing as lstView_ItemSelected, but reads the task ID from the button's
        /// CommandParameter, which must parse as an int.
        /// </summary>
        async void Button_Clicked_1(object sender, EventArgs e)
        {
            Button button = (Button)sender;

            List<GorevModel> tumGorevler = model.ToList();


            int gorevID = Convert.ToInt32(button.CommandParameter.ToString());

            var secilenModel = tumGorevler.Find(x => x.GorevID == gorevID);

            if (secilenModel.MusteriSectimi)
            {
                await Navigation.PushModalAsync(new mis_tamamlananGorev(secilenModel, model_ayarlar_));
            }
            else
            {
                // Unlike the row handler, this passes the live collection itself.
                await Navigation.PushModalAsync(new mis_FotografSecmeEkrani(secilenModel, model_ayarlar_, model,_randevu));
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back press, so this page can only be left through
        /// its buttons.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        async void SureciAc_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new ObtaRel.Musteri.v2_RandevuAnaSayfa(_randevu, model_ayarlar_, model_kullaniciMusteri));
        }

        /// <summary>
        /// Row shape bound by the album-model list. Durum holds the prompt or the confirmation
        /// text.
        /// </summary>
        public class AlbumModelBilgileri
        {
            public string Durum { get; set; }
            public string ModelAdi { get; set; }
            public string KapakAdi { get; set; }
            public string KapakTarihi { get; set; }
        }

        /// <summary>
        /// Being async void, the delay runs in the background and does not pause whoever calls it.
        /// </summary>
        async void BeklemeYap(int v)
        {
            await System.Threading.Tasks.Task.Delay(v);
        }
    }
}
