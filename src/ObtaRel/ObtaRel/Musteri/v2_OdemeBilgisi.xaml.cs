/*
 * Builds a payment summary page for one appointment by collecting display rows into a single
 * observable list. The constructor adds four price rows from the appointment, styles the page from
 * the settings, and then starts two unawaited loads. Each load fetches records from the service
 * and appends its own rows to the same list. Only the payment-promise load binds the list to the
 * view, and rows from the two loads can arrive in either order.
 */
using ObtaRel.Models;
using Gallery1.Models;
using Gallery1.Provider;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObtaRel.Musteri
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class v2_OdemeBilgisi : ContentPage
    {
        OdemelerModel _odeme = new OdemelerModel();
        OdemeSozuModel _odemeSozu = new OdemeSozuModel();
        ServiceManager manager = new ServiceManager();

        /// <summary>
        /// Shared by the constructor and both loads, and bound to lstViewSatis once the promise
        /// load has finished adding its rows.
        /// </summary>
        ObservableCollection<Odemeler> SatisList = new ObservableCollection<Odemeler>();
        public v2_OdemeBilgisi(RandevuModel randevu, AyarlarModel ayar)
        {
            InitializeComponent();
            Odemeler data = new Odemeler()
            {
                Baslik = "Liste Fiyatı",
                Tutar = randevu.ToplamListeFiyati.ToString()
            };

            Odemeler data1 = new Odemeler()
            {
                Baslik = "İndirimli Fiyat",
                Tutar = randevu.ToplamIndirimliSatisTutari.ToString()
            };

            Odemeler data2 = new Odemeler()
            {
                Baslik = "İskonto",
                Tutar = randevu.ToplamIskonto.ToString()
            };

            Odemeler data3 = new Odemeler()
            {
                Baslik = "Satış Fiyatı",
                Tutar = randevu.PaketUcret.ToString()
            };

            // These rows are added synchronously before either load starts, so they always open
            // the list in this order.
            SatisList.Add(data);
            SatisList.Add(data1);
            SatisList.Add(data2);
            SatisList.Add(data3);

            // Styling runs first; the two loads are async void, so the constructor returns before
            // either has fetched anything.
            Yukle(ayar);
            OdemeleriYukle(randevu.RandevuID);
            OdemeSozleriYukle(randevu.RandevuID);
        }

        async void OdemeSozleriYukle(int randevuID)
        {
            var odemeSozleri = await manager.OdemeSozleriGetir(randevuID.ToString());

            // The one-second wait gives the payment load a chance to add its rows before the list
            // is bound below; rows it adds later still show, as the list is observable.
            await Task.Delay(1000);

            foreach (var item in odemeSozleri)
            {
                Odemeler data1 = new Odemeler()
                {
                    Baslik = "Ödeme Sözü Verildi",
                    Tutar = item.Tutar.ToString(),
                    // Only a promise known to be paid shows as paid; an unknown (null) flag does not.
                    Durum = item.OdendiMi != true ? "Ödenmedi: " + item.OdemeSozTarihi.ToString("dd/MM/yyyy HH:mm") : "Ödendi: " + Convert.ToDateTime(item.OdenmeTarihi).ToString("dd/MM/yyyy HH:mm"),
                    Aciklama = item.Aciklama,

                };
                SatisList.Add(data1);
            }
           
            // This is the only place the list is bound; payment rows added after this point show
            // too, since SatisList reports each row it gains.
            lstViewSatis.BindingContext = SatisList;
        }

        /// <summary>
        /// Every field holds preformatted text; the four price rows leave Durum and Aciklama null.
        /// </summary>
        public class Odemeler
        {
            public string Baslik { get; set; }
            public string Tutar { get; set; }
            public string Durum { get; set; }
            public string Aciklama { get; set; }
        }


        /// <summary>
        /// This never binds the list; its rows show whether they are added before or after the
        /// payment promise load binds it.
        /// </summary>
        async void OdemeleriYukle(int randevuID)
        {
            var odemeler = await manager.OdemeleriGetir(randevuID.ToString());

            // Both loads wait the same second, so which fetched set lands first still depends on
            // which service call returns first.
            await Task.Delay(1000);

            foreach (var item in odemeler)
            {
                Odemeler data2 = new Odemeler()
                {
                    Baslik = "Ödeme Yapıldı",
                    Tutar = item.OdemeMiktari.ToString(),
                    Durum = "Ödeme Tarihi: " + item.OdemeTarihi.ToString("dd/MM/yyyy HH:mm"),
                    Aciklama = "Açıklama: " + item.Aciklama,
                };
                SatisList.Add(data2);
            }
        }


        /// <summary>
        /// Closing only pops the modal stack, so this page is expected to have been pushed modally.
        /// </summary>
        async void SureciAc_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }


        void Yukle(AyarlarModel model_ayarlar)
        {

            // The image URL joins domainAdi, fotoKlasorYolu and appBackButtonImage directly, with
            // no separator added, and the image stays cached for five days.
            img_surec.Source = new UriImageSource
            {
                Uri = new Uri(string.Format(model_ayarlar.domainAdi + model_ayarlar.fotoKlasorYolu + "{0}", model_ayarlar.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            // Each colour comes from a hex string in the settings, so these settings must hold
            // values that Color.FromHex accepts.
            lbl_hakkinda.TextColor = Color.FromHex(model_ayarlar.appSayfaBaslikRengi);
            stak_full.BackgroundColor = Color.FromHex(model_ayarlar.color_background);
            grid_menu.BackgroundColor = Color.FromHex(model_ayarlar.color_menuBar);
            stak_ic.BackgroundColor = Color.FromHex(model_ayarlar.color_background);

            lstViewSatis.BackgroundColor = Color.FromHex(model_ayarlar.color_background);
            lbl_hakkinda.Text = "Ödeme Bilgileri";
            lbl_hakkinda.HorizontalOptions = LayoutOptions.Center;
            lbl_hakkinda.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
        }
    }
}
