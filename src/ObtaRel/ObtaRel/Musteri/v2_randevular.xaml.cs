/*
 * Shows a customer's appointments, styled from the settings model passed in. The constructor
 * applies the colors and the exit image, stores the appointment id, then starts loading without
 * waiting for it. RandevuLoad gets the appointments and shoot types from the service. It turns
 * each status code into display text, looks up the shoot type name, formats the date and binds the
 * filled list. Selecting a row opens a detail page modally, and tapping the exit image asks for
 * confirmation before replacing the app's main page.
 */
using Gallery1.Models;
using Gallery1.Provider;
using Gallery1.Musteri;
using ObtaRel.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObtaRel.Musteri
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class v2_randevular : ContentPage
    {
        /// <summary>
        /// RandevuID comes from the customer in the constructor and is passed to mis_surecler when
        /// the process button is clicked.
        /// </summary>
        int RandevuID, musteriID_;
        readonly ServiceManager manager = new ServiceManager();
        MusteriKullanıcıModel modelMusteri = new MusteriKullanıcıModel();
        /// <summary>
        /// Each RandevuLoad call appends to this list, and nothing here clears it.
        /// </summary>
        List<RandevuModel> listRandevular = new List<RandevuModel>();
        AyarlarModel model_ayarlar_ = new AyarlarModel();
        public v2_randevular(MusteriKullanıcıModel musteri, AyarlarModel ayarlar)
        {
            InitializeComponent();
            modelMusteri = musteri;
            model_ayarlar_ = ayarlar;

            // An exception thrown while building the exit image or applying colors is swallowed,
            // so the RandevuLoad call at the end still runs.
            try
            {
           

                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += Button_Clicked;
                // The URL is domain, photo folder path and image name joined with nothing in
                // between, and the image is cached for five days.
                btn_exit.Source = new UriImageSource
                {
                    Uri = new Uri(string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}", model_ayarlar_.appExitButtonImage)),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };
                btn_exit.GestureRecognizers.Add(tapGestureRecognizer);
                lbl_hakkinda.TextColor = Color.FromHex(model_ayarlar_.appSayfaBaslikRengi);
                stak_full.BackgroundColor = Color.FromHex(model_ayarlar_.color_background);
                grid_menu.BackgroundColor = Color.FromHex(model_ayarlar_.color_menuBar);
                stak_ic.BackgroundColor = Color.FromHex(model_ayarlar_.color_background);
                // A customer with no RandevuID keeps 0, and the title setup that follows still runs.
                RandevuID = modelMusteri.RandevuID.GetValueOrDefault();
                lbl_hakkinda.Text = "Randevularım";
                lbl_hakkinda.HorizontalOptions = LayoutOptions.Center;
              

                lbl_hakkinda.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            }
            catch (System.Exception e)
            {

                e.ToString();
            }
            // RandevuLoad is async void and not awaited, so the constructor returns before the
            // list is filled, and any exception it throws is not caught here.
            RandevuLoad(musteri.MusteriID.ToString());
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so the user leaves this page by
            // navigating from it or through the exit confirmation.
            return true;
        }
        private async void lstViewRandevu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;


            var _item = (RandevuModel)e.SelectedItem;
            ((ListView)sender).SelectedItem = null;
            await Navigation.PushModalAsync(new v2_RandevuAnaSayfa(_item, model_ayarlar_,modelMusteri));
        }
        public async void RandevuLoad(string musteriID)
        {
            var randevular = await manager.RandevulariGetir(musteriID);

            var cekimTurleri = await manager.CekimTurleriGetir();


            // A code outside the known ones keeps its raw text, but every status gets the prefix,
            // so "cekildi" becomes "Durum: Çekim Yapıldı" and null becomes "Durum: Çekim
            // Yapılmadı".
            foreach (var item in randevular)
            {
                if (item.RandevuStatus == null)
                {
                    item.RandevuStatus = "Çekim Yapılmadı";
                }
                else if (item.RandevuStatus == "cekilmedi")
                {
                    item.RandevuStatus = "Çekim Yapılmadı";
                }
                else if (item.RandevuStatus == "cekildi")
                {
                    item.RandevuStatus = "Çekim Yapıldı";
                }
                else if (item.RandevuStatus == "yuklendi")
                {
                    item.RandevuStatus = "Fotoğraflar Yüklendi";
                }
                else if (item.RandevuStatus == "secildi")
                {
                    item.RandevuStatus = "Fotoğraflar Seçildi";
                }
                else if (item.RandevuStatus == "bekleniyor")
                {
                    item.RandevuStatus = "Albüm Bekleniyor";
                }
                else if (item.RandevuStatus == "tamamlandi")
                {
                    item.RandevuStatus = "Teslim Edildi";
                }


                item.RandevuStatus = "Durum: " + item.RandevuStatus;
                // The shoot type is left empty when none matches the appointment's CekimTurID.
                item.cekimturu = cekimTurleri.Where(w => w.CekimTurID == item.CekimTurID).Select(s => s.CekimTurAdi).FirstOrDefault();
                item.cekimtarihi = "Çekim Tarihi: " + item.CekimBaslangicTarihi.ToString("dd/MM/yyyy HH:mm");

                listRandevular.Add(item);
            }

            // With no appointments the list keeps the visibility and height it had before this
            // method ran.
            if (listRandevular.Count != 0)
            {
                lstViewRandevu.IsVisible = true;
                // Each row gets 110 units, so three appointments request a height of 330.
                lstViewRandevu.HeightRequest = (110 * listRandevular.Count);
                lstViewRandevu.BindingContext = listRandevular;

            }

        }
        void SureciAc_Clicked(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new mis_surecler(RandevuID, model_ayarlar_));
        }
        async void Button_Clicked(object sender, EventArgs e)
        {
            var answer = await DisplayAlert("Güvenli Çıkış", "Çıkmak istediğinizden emin misiniz ?", "Çıkış Yap", "Vazgeç");

            if (answer == true)
            {
                System.GC.Collect();
                // Setting MainPage replaces the whole navigation root, so this page and any modal
                // pages above it are dropped.
                Application.Current.MainPage = new mainNav3_Carusel();
            }
        }
    }
}
