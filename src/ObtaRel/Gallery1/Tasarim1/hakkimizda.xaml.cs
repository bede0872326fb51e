/*
 * Shows an about page built from a settings object: its title, text, colors and two remote images
 * all come from those settings. Tapping the back image closes the page by popping the modal stack.
 */
using Gallery1.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gallery1.Tasarim1
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class hakkimizda : ContentPage
    {
        public hakkimizda(AyarlarModel ayarlar)
        {
            // This must run first, because the named elements set below only exist after the XAML
            // is loaded.
            InitializeComponent();

            lbl_baslik.Text = ayarlar.HakkimizdaBaslik;
            // The settings text marks line breaks with <br>, and each is turned into a newline, so
            // "A<br>B" shows as two lines.
            lbl_metin.Text = ayarlar.HakkimizdaMetin.Replace("<br>", "\n");

            // MENU RENK
            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);
            //ARKAPLAN RENGI
            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);

            // BACK BUTTON
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += Button_Clicked_1;
            // The URL joins the domain, photo folder and file name with no separators, so those
            // values must carry their own slashes. The image is cached for five days.
            btn_back.Source = new UriImageSource
            {
                Uri = new Uri($"{ayarlar.domainAdi}{ayarlar.fotoKlasorYolu}{ayarlar.appBackButtonImage}"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(tap);

            //YAZI RENGI
            lbl_enbaslik.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
            lbl_baslik.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            lbl_metin.TextColor = Color.FromHex(ayarlar.appYaziRengi);

            // RESIM
            string uri = $"{ayarlar.domainAdi}{ayarlar.fotoKlasorYolu}{ayarlar.HakkimizdaFotograf}?w=700&mode=max";
            // The "?w=700&mode=max" query is added to the photo URL, and the image is cached for
            // five days.
            img.Source = new UriImageSource
            {
                Uri = new Uri(uri),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // This pops the top modal page, so it only closes this page when it was shown with a
            // modal push. The returned task is not awaited.
            Navigation.PopModalAsync();
        }
    }
}
