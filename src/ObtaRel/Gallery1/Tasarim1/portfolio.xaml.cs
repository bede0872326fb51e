/*
 * Shows the portfolio entries of one category. The constructor styles the header and back button
 * from the settings model, then starts an asynchronous fetch that builds a two-column grid of
 * cover images with titles. The fetched list is kept in a field so the tap handler can map a
 * tapped image back to its entry, by rebuilding the cover path from the image URL, and open a
 * modal detail page. Tapping the back image pops the modal stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gallery1.Models;
using Gallery1.Provider;

namespace Gallery1.Tasarim1
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class portfolio : ContentPage
    {
        private readonly ServiceManager manager = new ServiceManager();
        /// <summary>
        /// Filled by FotograflariGetir and searched by the tap handler; stays empty until the fetch
        /// completes.
        /// </summary>
        List<PortfolioModel> portfolyolar = new List<PortfolioModel>();
        /// <summary>
        /// Kept for the tap handler, which must strip the same domain and folder prefix that was
        /// used to build each image URL.
        /// </summary>
        AyarlarModel ayarlar_ = new AyarlarModel();
        public portfolio(PortfolioKategoriModel cekimModel, AyarlarModel ayarlar)
        {
            InitializeComponent();
            GC.Collect();
            ayarlar_ = ayarlar;
            stak_ic.Padding = new Thickness(0, 10, 0, 0);
            lbl_baslik.Text = cekimModel.KategoriAdi.ToString();
            lbl_baslik.TextColor = Color.FromHex(ayarlar_.appSayfaBaslikRengi);
            TapGestureRecognizer backButton = new TapGestureRecognizer();
            backButton.Tapped += Button_Clicked_1;
            // The back image URL is domain plus folder plus image name, cached for five days.
            btn_back.Source = new UriImageSource { Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", ayarlar.appBackButtonImage)), CachingEnabled = true, CacheValidity = new TimeSpan(5, 0, 0, 0) };
            btn_back.GestureRecognizers.Add(backButton);
            // Not awaited: the constructor returns first, and the grid is added to stak_ic only
            // once the fetch completes.
            FotograflariGetir(cekimModel.ID, ayarlar);

            grid_menu.BackgroundColor = Xamarin.Forms.Color.FromHex(ayarlar.color_menuBar);
            stak_full.BackgroundColor = Xamarin.Forms.Color.FromHex(ayarlar.color_background);
        }
        private async void FotograflariGetir(int portfolioTurID, AyarlarModel ayarlar)
        {
            IEnumerable<PortfolioModel> _portfolioliste = await manager.PortfolioGet(portfolioTurID);
            portfolyolar = _portfolioliste.ToList();
            Grid gridKisim = new Grid()
            {
                BackgroundColor = Color.FromHex(ayarlar.color_background),
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };
            gridKisim.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(1, GridUnitType.Star)
            });
            // Two star-width columns split the page width evenly between the two cells of each
            // row.
            gridKisim.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });
            gridKisim.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });
            int rowCount = 0;
            int colCount = 0;
            foreach (PortfolioModel portfolyo in _portfolioliste)
            {

                // Cover URL with a 200x200 crop query. The tap handler strips exactly this prefix
                // and query to get KapakFotoYolu back, so both places must change together.
                String _resimYolu = string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}?h=200&w=200&mode=crop", portfolyo.KapakFotoYolu);
                TapGestureRecognizer resimTap = new TapGestureRecognizer();
                // All images share one handler, which finds the entry from the image's source
                // rather than from a captured variable.
                resimTap.Tapped += OnTapGestureRecognizerTapped;


                Xamarin.Forms.Image imageFoto = new Xamarin.Forms.Image
                {
                    WidthRequest = 150,
                    HeightRequest = 150,
                    Aspect = Aspect.AspectFill,
                    Source = new UriImageSource { Uri = new Uri(_resimYolu), CachingEnabled = true, CacheValidity = new TimeSpan(5, 0, 0, 0) }
                };
                imageFoto.GestureRecognizers.Add(resimTap);
                Label Excerpt = new Label
                {
                    TextColor = Color.FromHex(ayarlar_.appYaziRengi),
                    Text = portfolyo.PortfolyoBaslik,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                };

                StackLayout layout = new StackLayout
                {
                    BackgroundColor = Color.FromHex(ayarlar.appCerceveRengi),
                    Padding = new Thickness(10, 10, 10, 10),
                    VerticalOptions = LayoutOptions.Start,
                    Spacing = 10,
                    Orientation = StackOrientation.Vertical
                };

                ActivityIndicator loading = new ActivityIndicator
                {
                    Color = new Color(0.5)
                };
                // The spinner runs while the image reports IsLoading. It shares the image's grid
                // cell and sits beneath the layout, which is added after it.
                loading.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                loading.BindingContext = imageFoto;
                layout.Children.Add(Excerpt);
                layout.Children.Add(imageFoto);
                gridKisim.Children.Add(loading, colCount, rowCount);
                gridKisim.Children.Add(layout, colCount, rowCount);

                // **************************************************************************
                // count arttır. 
                // 2 sütunda göstereceeğiz. ona göre ayarlıyoruz.
                // **************************************************************************

                colCount++;
                // Wraps to a new row after every two cells. Five entries land at (column,row)
                // (0,0), (1,0), (0,1), (1,1), (0,2).
                if (colCount == 2)
                {
                    colCount = 0;
                    rowCount++;
                }
            }

            stak_ic.Children.Add(gridKisim);

        }

        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // The sender is the tapped image, since this handler is attached only to cover images.
            var _imageSource = ((Xamarin.Forms.Image)sender).Source;

            // Page B ye göndereceğimiz model bilgisini tespit ettik.
            String _yol = _imageSource.ToString();
            // Removes the "Uri: " prefix that the source's text starts with, together with the
            // domain and folder. The next line removes the crop query, leaving only the cover
            // path.
            _yol = _yol.Replace("Uri: " + ayarlar_.domainAdi + ayarlar_.fotoKlasorYolu, "");
            _yol = _yol.Replace("?h=200&w=200&mode=crop", "");
            // Finds the first entry with a matching cover path. If two entries share a cover, the
            // first one opens; if none matches, md is null.
            PortfolioModel md = portfolyolar.Find(i => i.KapakFotoYolu == _yol);
            // Passes the entry, the settings and the category title to the detail page; the push
            // is not awaited.
            Navigation.PushModalAsync(new portfolioFotolari(md, ayarlar_, lbl_baslik.Text));
        }

        void Button_Clicked_1(object sender, EventArgs e)
        {
            // Closes this page, which is assumed to have been pushed modally.
            Navigation.PopModalAsync();
        }
        void resmeTikla(System.Object sender, System.EventArgs e)
        {
        }
    }
}
