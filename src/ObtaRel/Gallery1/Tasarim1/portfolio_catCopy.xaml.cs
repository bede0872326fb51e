/*
 * Builds a page that lists portfolio categories as a two-column grid of captioned cover images,
 * colored from the AyarlarModel passed in. The constructor styles the page, wires the back image
 * to close this modal page and starts CekimTurleriYukle without awaiting it. That method fetches
 * the categories from ServiceManager, keeps them in portfolioTurleri_model_ and adds the finished
 * grid to stak_kategoriler. Tapping a cover turns its URL back into the cover file name, finds the
 * matching category and opens a portfolio page for it modally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gallery1.Models;
using Gallery1.Provider;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gallery1.Tasarim1
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class portfolio_catCopy : ContentPage
    {
        /// <summary>
        /// The constructor replaces this default with the settings it is given.
        /// </summary>
        AyarlarModel ayarlar = new AyarlarModel();
        ServiceManager src = new ServiceManager();
        /// <summary>
        /// Stays empty until the fetch in CekimTurleriYukle completes, so a tap lookup before then
        /// finds nothing.
        /// </summary>
        List<PortfolioKategoriModel> portfolioTurleri_model_ = new List<PortfolioKategoriModel>();

        public portfolio_catCopy(AyarlarModel ayarlar_)
        {
            InitializeComponent();
            stak.Padding = new Thickness(0,5,0,0);
            


            try
            {
                ayarlar = ayarlar_;
                // Color.FromHex reads the settings strings here; the catch below rethrows, so a
                // failure reaches whoever creates the page.
                grid_menu.BackgroundColor =Color.FromHex(ayarlar.color_menuBar);
                stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);
                lbl_baslik.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += Button_Clicked_1;

                

                // The back image URL is domainAdi + fotoKlasorYolu + appBackButtonImage, cached
                // for five days.
                btn_back.Source = new UriImageSource
                {
                    Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", ayarlar.appBackButtonImage)),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };

                btn_back.GestureRecognizers.Add(tapGestureRecognizer);
                ///////////Burda istek yapıyorum portfolio için yer alan menüleri getiriyorum .
                CekimTurleriYukle();


            }
            catch (Exception)
            {

                throw;
            }


        }
        /// <summary>
        /// Runs without being awaited from the constructor, so the grid is added after the page is
        /// shown; a failed request has no caller to reach, so it is reported here.
        /// </summary>
        public async void CekimTurleriYukle()
        {
            IEnumerable<PortfolioKategoriModel> waitPortfolioKategori;
            try
            {
                waitPortfolioKategori = await src.PortfolioTurleriGetir();
            }
            catch (Exception)
            {
                await DisplayAlert("Hata", "Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz", "Tamam");
                return;
            }
            portfolioTurleri_model_ = waitPortfolioKategori.ToList();

            // All cover images share this single recognizer; the handler tells them apart by
            // sender.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapGestureRecognizerTapped;

            Grid grid = new Grid()
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand

            };
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            // Two star columns split the width equally, giving two covers per row.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            int rowIndex = 0;
            int columnIndex = 0;


            foreach (var item in portfolioTurleri_model_)
            {
                // For a cover "a.jpg" this yields domainAdi + fotoKlasorYolu +
                // "a.jpg?h=200&w=200&mode=crop". OnTapGestureRecognizerTapped strips exactly these
                // parts back off, so both places must change together.
                var photo = string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}?h=200&w=200&mode=crop", item.kapakFoto);
                Image myImage = new Image
                {
                    HeightRequest = 150,
                    WidthRequest = 150,
                    Aspect = Aspect.AspectFill,

                    Source = new UriImageSource
                    {
                        Uri = new Uri(photo),
                        CachingEnabled = true,
                        CacheValidity = new TimeSpan(5, 0, 0, 0)
                    }
                };
                myImage.GestureRecognizers.Add(tapGestureRecognizer);

                Label photolbl = new Label
                {
                    TextColor = Color.FromHex(ayarlar.appYaziRengi),
                    Text = item.KategoriAdi,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
                };
                StackLayout stackLayoutPhoto = new StackLayout()
                {
                    BackgroundColor = Color.FromHex(ayarlar.appCerceveRengi),
                    Padding = new Thickness(10, 10, 10, 10),

                    Children =
                     {
                     photolbl,
                      myImage
                     }
                };



                ActivityIndicator myActivityIndicator = new ActivityIndicator
                {

                    Color = new Color(.5)
                };
                // Bound to the image's IsLoading, so it spins while that cover downloads; it is
                // added to the same cell before the framed stack.
                myActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                myActivityIndicator.BindingContext = myImage;
                grid.Children.Add(myActivityIndicator, columnIndex, rowIndex);
                grid.Children.Add(stackLayoutPhoto, columnIndex, rowIndex);

                // Fills left to right: items 0 and 1 land in row 0 at columns 0 and 1, and item 2
                // wraps to row 1, column 0.
                columnIndex++;

                if (columnIndex == 2)
                {
                    columnIndex = 0;
                    rowIndex++;
                }


            }

            stak_kategoriler.Children.Add(grid);


        }
        private void OnImageClicked1()
        {

            Navigation.PushModalAsync(new iletisim(ayarlar));
        }
        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            Image myImage = (Image)sender;
            // Relies on the source's text being "Uri: " followed by the full URL, which the next
            // two replacements assume.
            var source = myImage.Source.ToString();

            source = source.Replace("Uri: " + ayarlar.domainAdi + ayarlar.fotoKlasorYolu, "");
            source = source.Replace("?h=200&w=200&mode=crop", "");
             // Example: "Uri: " + prefix + "a.jpg?h=200&w=200&mode=crop" reduces to "a.jpg". Find
             // returns the first category with that kapakFoto, or null if none matches, and that
             // null is passed on to portfolio.
             var selectedPortfolioCat = portfolioTurleri_model_.Find(i => i.kapakFoto == source);
            Navigation.PushModalAsync(new portfolio(selectedPortfolioCat,ayarlar));
        }

        void Button_Clicked_1(object sender, EventArgs e)
        {
            // Closes this modally shown page with animation; the call is not awaited.
            Navigation.PopModalAsync(true);
        }

        void Button_Clicked(object sender, EventArgs e)
        {

        }
    }
}
