/*
 * Lists the studio's packages. The constructor applies the settings' colours, title colour and
 * back button. It then starts PaketleriYukle without waiting, which fetches the packages from
 * ServiceManager and appends one framed block per package under stak_baslik. The settings are kept
 * in ayarlar_ because the blocks are built after the constructor returns and still need the
 * domain, photo folder and colours.
 */
using FFImageLoading.Forms;
using Gallery1.Models;
using Gallery1.Provider;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gallery1.Tasarim1
{
    /// <summary>
    /// The studio's packages: one framed block per package with its photo, name, price and
    /// description. The cost (PaketMaliyeti) is the studio's own and is not shown.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class paketler : ContentPage
    {
        ServiceManager src = new ServiceManager();
        /// <summary>
        /// Set in the constructor before PaketleriYukle starts, so the blocks always use the passed
        /// settings rather than this empty default.
        /// </summary>
        AyarlarModel ayarlar_ = new AyarlarModel();
        public paketler(AyarlarModel ayarlar)
        {
            InitializeComponent();

            ayarlar_ = ayarlar;

            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);
            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);

            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += Button_Clicked_1;
            btn_back.Source = new UriImageSource
            {
                Uri = new Uri($"{ayarlar.domainAdi}{ayarlar.fotoKlasorYolu}{ayarlar.appBackButtonImage}"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(tap);
            lbl_baslik.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
            // Not awaited, so the page shows before the packages arrive.
            PaketleriYukle();
        }

        /// <summary>
        /// Adds one block per package, in the order the service returns them.
        /// </summary>
        async void PaketleriYukle()
        {
            // Awaited on the page's thread, so the blocks are added after the page is already
            // shown.
            var paketList = await src.PaketleriGetir();

            foreach (var item in paketList)
            {
                CachedImage img_paket = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 200,
                    Aspect = Aspect.AspectFill,
                    Source = new UriImageSource
                    {
                        Uri = new Uri($"{ayarlar_.domainAdi}{ayarlar_.fotoKlasorYolu}{item.FotografYolu}?h=400&w=700&mode=crop"),
                        CachingEnabled = true,
                        CacheValidity = new TimeSpan(5, 0, 0, 0)
                    }
                };
                Label lbl_paketAdi = new Label
                {
                    Text = item.PaketAdi,
                    TextColor = Color.FromHex(ayarlar_.appYaziRengi),
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    FontAttributes = FontAttributes.Bold
                };
                Label lbl_paketUcreti = new Label
                {
                    Text = item.PaketUcreti,
                    TextColor = Color.FromHex(ayarlar_.appYaziRengi),
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
                };
                // The description arrives with "<br>" line breaks, as the about text does; a null
                // description throws here.
                Label lbl_paketAciklama = new Label
                {
                    Text = item.PaketAciklama.Replace("<br>", "\n"),
                    TextColor = Color.FromHex(ayarlar_.appYaziRengi),
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
                };

                StackLayout stak_paket = new StackLayout
                {
                    BackgroundColor = Color.FromHex(ayarlar_.appCerceveRengi),
                    Padding = new Thickness(10, 10, 10, 10),
                    Spacing = 10,
                    Orientation = StackOrientation.Vertical
                };
                stak_paket.Children.Add(img_paket);
                stak_paket.Children.Add(lbl_paketAdi);
                stak_paket.Children.Add(lbl_paketUcreti);
                stak_paket.Children.Add(lbl_paketAciklama);
                // Blocks go after whatever stak_baslik already holds, so the title stays above the
                // packages.
                stak_baslik.Children.Add(stak_paket);
            }
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // The page must have been pushed modally. The pop is not awaited.
            Navigation.PopModalAsync();
        }
    }
}
