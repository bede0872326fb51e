/*
 * Builds a customer's appointment home page. The constructor stores the appointment, settings and
 * customer, creates five text buttons, colors the buttons and page from the settings' hex values,
 * wires each button to a handler and adds it to the stack layout. It then starts loading the
 * appointment's contract without awaiting it. The handlers open modal pages that reuse these
 * stored instances. The contract handler reads whatever contract record has been loaded by the
 * time it is tapped.
 */
using ObtaRel.Models;
using Gallery1.Models;
using Gallery1.Musteri;
using Gallery1.Provider;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObtaRel.Musteri
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class v2_RandevuAnaSayfa : ContentPage
    {
        RandevuModel _randevu = new RandevuModel();
        AyarlarModel _ayarlar = new AyarlarModel();
        /// <summary>
        /// Holds a default empty model until SozlesmeGetir replaces it, so a tap on the contract
        /// button before the fetch finishes sees this instance.
        /// </summary>
        SozlesmeModel _sozlesme = new SozlesmeModel();
        private readonly ServiceManager manager = new ServiceManager();
        MusteriKullanıcıModel _musteri = new MusteriKullanıcıModel();
        public v2_RandevuAnaSayfa(RandevuModel randevu, AyarlarModel ayarlar, MusteriKullanıcıModel musteri)
        {
            InitializeComponent();
            _ayarlar = ayarlar;
            _randevu = randevu;
            _musteri = musteri;


            // All five buttons share the same transparent, untransformed style; only their text
            // and handler differ, and their text color is set from the settings below.
            Button btn_fotoSec = new Button
            {
                Text = "Fotoğraf Seç",
                BackgroundColor = Color.Transparent,
                FontSize = 25,
                TextTransform = TextTransform.None,
            };
            Button btn_surecler = new Button
            {
                Text = "Süreçler",
                BackgroundColor = Color.Transparent,
                FontSize = 25,
                TextTransform = TextTransform.None
            };

            Button btn_sozlesme = new Button
            {
                Text = "Sözleşme",
                BackgroundColor = Color.Transparent,
                FontSize = 25,
                TextTransform = TextTransform.None
            };
            Button btn_odemeBilgisi = new Button
            {
                Text = "Ödeme Bilgisi",
                BackgroundColor = Color.Transparent,
                FontSize = 25,
                TextTransform = TextTransform.None
            };
            Button btn_randevuBilgisi = new Button
            {
                Text = "Randevu Bilgisi",
                BackgroundColor = Color.Transparent,
                FontSize = 25,
                TextTransform = TextTransform.None
            };

            btn_fotoSec.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_odemeBilgisi.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_randevuBilgisi.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_sozlesme.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_surecler.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            lbl_hakkinda.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
            // The page title is the shoot type of the appointment, empty when its type is unknown.
            lbl_hakkinda.Text = randevu.cekimturu;
            this.stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);
            this.grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);
            this.stak_ic.BackgroundColor = Color.FromHex(ayarlar.color_background);
            // The image URL is built by joining domainAdi, fotoKlasorYolu and appBackButtonImage.
            // The image is cached for five days, since TimeSpan(5, 0, 0, 0) is days, hours,
            // minutes, seconds.
            this.img_surec.Source = new UriImageSource
            {
                Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", ayarlar.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };

            btn_fotoSec.Clicked += GorevlereGit;
            btn_odemeBilgisi.Clicked += OdemeBilgisineGit;
            btn_randevuBilgisi.Clicked += RandevuBilgisineGitAsync;
            btn_sozlesme.Clicked += SozlesmeyeGit;
            btn_surecler.Clicked += SureclereGit;

            // The order of these Add calls, not the order of declaration, fixes the on-screen
            // order: photo, appointment info, payment, contract, processes.
            this.stak_ic.Children.Add(btn_fotoSec);
            this.stak_ic.Children.Add(btn_randevuBilgisi);
            this.stak_ic.Children.Add(btn_odemeBilgisi);
            this.stak_ic.Children.Add(btn_sozlesme);
            this.stak_ic.Children.Add(btn_surecler);

            // The call is async void and is not awaited, so the constructor returns and the page
            // shows before _sozlesme is filled.
            SozlesmeGetir(randevu.RandevuID.ToString());
        }

        /// <summary>
        /// Each returned record overwrites _sozlesme, so only the last one is kept; an empty result
        /// leaves the previous model in place.
        /// </summary>
        async void SozlesmeGetir(string randevuID)
        {
            var sozlesme = await manager.SozlesmeGetir(randevuID);
            foreach (var item in sozlesme)
            {
                _sozlesme = new SozlesmeModel
                {
                    SozlesmeID = item.SozlesmeID,
                    OnaylanmaTarihi = item.OnaylanmaTarihi,
                    RandevuID = item.RandevuID,
                    SozlesmeUniqID = item.SozlesmeUniqID,
                };
            }
        }

        /// <summary>
        /// After confirmation, the exit replaces the application's main page with a new carousel
        /// page, which drops this page and its navigation stack. Cancelling does nothing.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            bool response = await DisplayAlert("Güvenli Çıkış", "Çıkmak istediğinizden emin misiniz ?", "Çıkış Yap", "Vaz Geç");



            if (response)
            {
                GC.Collect();
                Xamarin.Forms.Application.Current.MainPage = new mainNav3_Carusel();
            }
            else
            {
                return;
            }
        }
        private void SureclereGit(object sender, EventArgs e)
        {
            // Unlike the other pages, the processes page gets only the appointment ID and the
            // settings.
            Navigation.PushModalAsync(new mis_surecler(_randevu.RandevuID, _ayarlar));
        }
        private async void SozlesmeyeGit(object sender, EventArgs e)
        {
            // A missing or empty unique ID is treated as a contract that is not yet prepared, and
            // only an alert is shown.
            if (_sozlesme.SozlesmeUniqID == null || _sozlesme.SozlesmeUniqID == "")
            {
                await DisplayAlert("Dikkat", "Sözleşmeniz Henüz Hazırlanmadı", "Tamam");
            }
            else
            {
                string buttontext = "";
                string message1 = "";
                // An empty text form of the approval date means the contract is unsigned, so the
                // wording offers signing; otherwise it offers reviewing. Both choices open the
                // same page.
                if (_sozlesme.OnaylanmaTarihi.ToString() == "" || _sozlesme.OnaylanmaTarihi.ToString() == null)
                {
                    message1 = "Sözleşmeyi İmzala";
                    buttontext = "İmzala";
                }
                else
                {
                    message1 = "Sözleşmeyi İncele";
                    buttontext = "İncele";
                }

                bool a = await DisplayAlert(message1, "Sözleşmenizi İnceleyebilirsiniz", buttontext, "Vazgeç");
                if (a)
                {
                    // The contract opens outside the app at domainAdi + "/Sozlesme.aspx?q=" +
                    // unique ID; for example, the ID abc gives the suffix /Sozlesme.aspx?q=abc.
                    Device.OpenUri(new Uri(_ayarlar.domainAdi + "/Sozlesme.aspx?q=" + _sozlesme.SozlesmeUniqID));
                }
            }

        }

        /// <summary>
        /// Returning true consumes the hardware back press, so this page can only be left through
        /// its buttons or the exit confirmation.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        private async void RandevuBilgisineGitAsync(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new v2_RandevuBilgisi(_randevu, _ayarlar));
        }
        private async void OdemeBilgisineGit(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new v2_OdemeBilgisi(_randevu, _ayarlar));
        }
        private async void GorevlereGit(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new mis_GorevListesi(_randevu, _musteri, _ayarlar));
        }
        /// <summary>
        /// Going back pushes a new appointment list page as a modal rather than popping this page
        /// off the stack.
        /// </summary>
        private async void GeriGit(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new v2_randevular(_musteri, _ayarlar));
        }
    }
}
