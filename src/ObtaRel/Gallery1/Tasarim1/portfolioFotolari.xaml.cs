/*
 * Shows one portfolio entry: its title, text and date colored from the settings, followed by the
 * entry's photos and videos, which are fetched from the service and laid out in code. The
 * constructor fills the labels, makes the back image pop the modal, and starts FotograflariBas
 * without awaiting it, so the media appears after construction finishes. The first photo becomes a
 * full-width header at the top, later photos go into rows of three square thumbnails, and video
 * items become WebViews with embedded player HTML. Each photo image is collected in imajList in
 * display order, and a tap hands that list and the tapped image to the carousel page.
 */
using Gallery1.Models;
using Gallery1.Musteri;
using Gallery1.Provider;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gallery1.Tasarim1
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class portfolioFotolari : ContentPage
    {
        private readonly ServiceManager src = new ServiceManager();
        PortfolioModel portModel_ = new PortfolioModel();
        AyarlarModel ayarlar_ = new AyarlarModel();
        /// <summary>
        /// Holds the header image first, then the thumbnails in the order they were placed; video
        /// items never enter it, so the carousel only pages through photos.
        /// </summary>
        private List<FFImageLoading.Forms.CachedImage> imajList = new List<FFImageLoading.Forms.CachedImage>();

        public portfolioFotolari(PortfolioModel portModel, AyarlarModel ayarlar, string baslik)
        {
            InitializeComponent();
            portModel_ = portModel;
            ayarlar_ = ayarlar;

            lbl_baslik.Text = portModel.PortfolyoBaslik;
            lbl_baslik.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            // Label shows plain text, so the stored `<br>` tags are turned into line breaks here.
            lbl_yazi.Text = portModel.PortfolyoYazi.Replace("<br>", "\n");
            lbl_yazi.TextColor = Color.FromHex(ayarlar.appYaziRengi);

            lbl_tarih.Text = string.Format("{0:dd/MM/yyyy HH:mm}", portModel.EklemeTarihi);
            lbl_tarih.TextColor = Color.FromHex(ayarlar.appYaziRengi);


            TapGestureRecognizer tapGestureRecognizer1 = new TapGestureRecognizer();
            tapGestureRecognizer1.Tapped += Button_Clicked_1;
            // The back arrow is fetched from the domain plus the photo folder plus the configured
            // file name and is cached for five days; tapping it pops the modal, so this page is
            // meant to be pushed modally.
            btn_back.Source = new UriImageSource()
            {
                Uri = new Uri(string.Format(ayarlar.domainAdi+ayarlar.fotoKlasorYolu + "{0}", ayarlar.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(tapGestureRecognizer1);
            // FotograflariBas is async void, so the constructor does not wait for the download,
            // and an exception from the service call is not thrown here.
            FotograflariBas();

            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);
            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);
        }
        async void FotograflariBas()
        {
            int imajIndex_ = 0;
            var data = await src.PortfolioImagesGet(portModel_.PortfolyoID);

            // This container for thumbnail rows is added to stak before any photo loads, so each
            // row shows up as soon as it is attached.
            StackLayout stak_ = new StackLayout() { Spacing = 0, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start, Orientation = StackOrientation.Vertical };
            stak.Children.Add(stak_);

            StackLayout stak_e = new StackLayout() { HorizontalOptions = LayoutOptions.Start, Orientation = StackOrientation.Horizontal, Padding = new Thickness(5, 0, 5, 5), BackgroundColor = Color.Green };
            // index is the slot (1 to 3) the next thumbnail takes in the current row; count is the
            // number of photo items handled so far, including the header.
            int index = 1;
            int count = 0;
            foreach (PortfolioImagesModel item in data)
            {
                if (!string.IsNullOrEmpty(item.FotografYolu))
                {
                    TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.NumberOfTapsRequired = 1;
                    tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
                    // Thumbnail side is a third of the page width after 24 units of margin; for a
                    // width of 360 that is (360 - 24) / 3 = 112.
                    var w_ = Convert.ToInt32((Application.Current.MainPage.Width - 24) / 3);
                    // The query string requests an image of w_ by w_ with mode=crop, so every
                    // thumbnail matches the square size set below.
                    string url_ = string.Format(ayarlar_.domainAdi+ayarlar_.fotoKlasorYolu + "{0}?h=" + w_.ToString() + "&w=" + w_.ToString() + "&mode=crop", item.FotografYolu);
                    // Overwriting FotografYolu keeps it non-empty, so the photo count taken later
                    // for the last-row check is unchanged.
                    item.FotografYolu = url_;

                    FFImageLoading.Forms.CachedImage image = new FFImageLoading.Forms.CachedImage()
                    {
                        Source = url_,
                        WidthRequest = w_,
                        HeightRequest = w_
                    };
                    image.GestureRecognizers.Add(tapGestureRecognizer);

                    ActivityIndicator aktivite = new ActivityIndicator()
                    {
                        Color = new Color(0.5)
                    };
                    // The spinner is bound to the image's IsLoading and shares its grid cell; the
                    // image is added second, so it is drawn over the spinner once it has loaded.
                    aktivite.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                    aktivite.BindingContext = image;
                    aktivite.HorizontalOptions = LayoutOptions.FillAndExpand;
                    aktivite.VerticalOptions = LayoutOptions.Fill;

                    Grid grid1 = new Grid()
                    {
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        RowDefinitions =
                        {
                            new RowDefinition{Height = new GridLength(1, GridUnitType.Star) }
                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = new GridLength(1,GridUnitType.Star) }
                        }
                    };
                    grid1.Children.Add(aktivite, 0, 0);
                    grid1.Children.Add(image, 0, 0);

                    count++;

                    // imajIndex_ is only 0 for the first photo, so exactly one header is made, and
                    // that item's grid1 thumbnail is never placed.
                    if (imajIndex_ == 0)
                    {
                        // Cuts the crop query off the URL and removes the "Uri: " text the code
                        // expects at the start of the source's string form, so the header loads
                        // the uncropped photo.
                        string[] imgUrl = image.Source.ToString().Split('?');
                        image = new FFImageLoading.Forms.CachedImage();
                        image.GestureRecognizers.Add(tapGestureRecognizer);
                        image.Source = new UriImageSource()
                        {
                            Uri = new Uri(imgUrl[0].Replace("Uri: ", "")),
                            CachingEnabled = true,
                            CacheValidity = new TimeSpan(5, 0, 0, 0)
                        };
                        image.HorizontalOptions = LayoutOptions.Fill;
                        image.VerticalOptions = LayoutOptions.EndAndExpand;
                        image.Aspect = Aspect.AspectFill;
                        // Inserting at 0 puts the header above the thumbnail container and any
                        // video views already added.
                        stak.Children.Insert(0, image);
                        imajList.Add(image);
                        imajIndex_++;
                    }
                    else
                    {
                        imajList.Add(image);
                        // Photos 2, 3 and 4 fill the first row; the row is attached when the third
                        // slot is used, and index goes back to 1.
                        if (index == 1)
                        {
                            stak_e = new StackLayout() { HorizontalOptions = LayoutOptions.Start, Orientation = StackOrientation.Horizontal, Padding = new Thickness(5, 0, 5, 5) };

                            stak_e.Children.Add(grid1);
                            index++;
                        }
                        else if (index == 2)
                        {
                            stak_e.Children.Add(grid1);
                            index++;
                        }
                        else if (index == 3)
                        {
                            stak_e.Children.Add(grid1);
                            stak_.Children.Add(stak_e);
                            index = 1;
                        }
                        // Attaches a row that ended with one or two thumbnails, once the last photo
                        // item (videos aside) is placed.
                        if (count == data.Count(m => !string.IsNullOrEmpty(m.FotografYolu)) && index != 1)
                        {
                            // With six photos, the header and a full row use four, the last two
                            // leave index at 3, and count reaches 6 here, so the partial row is
                            // attached; with seven photos index is back at 1 and no row is added
                            // twice.
                            stak_.Children.Add(stak_e);
                        }
                    }
                }
                else
                {
                    var StartPlayer = item.VideoUrl.IndexOf(".com/");
                    var youtubeKontrol = item.VideoUrl.IndexOf("youtube");
                    var vimeoKontrol = item.VideoUrl.IndexOf("vimeo");

                    string video_kodu = item.VideoUrl.Substring(StartPlayer + 5, item.VideoUrl.Length - (StartPlayer + 5));
                    string aktHtml = "";
                    WebView webView = new WebView()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Fill
                    };

                    // Matches at position 0 are not counted, vimeo is tested before youtube, and
                    // if neither matches, the WebView gets an empty page.
                    if (vimeoKontrol > 0)
                    {
                        aktHtml = "<html><body bgcolor='" + ayarlar_.color_background + "' ><iframe width='100%' height='200'   padding='0' margin='0' src='https://player.vimeo.com/video/" + video_kodu + "?color=ffffff&portrait=0' frameborder='0'  webkitallowfullscreen mozallowfullscreen allowfullscreen></iframe></html></body>";
                        webView.HeightRequest = 200;
                    }
                    else if (youtubeKontrol > 0)
                    {
                        // For YouTube links, the first 8 characters of the text after ".com/" are
                        // dropped before the ID goes into the embed URL.
                        video_kodu = video_kodu.Substring(8, video_kodu.Length - 8);
                        webView.HeightRequest = 300;
                        aktHtml = "<html><body bgcolor='" + ayarlar_.color_background + "' ><iframe width='100%' height='300' padding='0' margin='0' src='https://www.youtube.com/embed/" + video_kodu + "?rel=0&amp;showinfo=0' frameborder='0' allow='autoplay;encrypted-media' allowfullscreen></iframe></html></body>";
                    }
                    var htmlSource = new HtmlWebViewSource();
                    htmlSource.SetBinding(HtmlWebViewSource.HtmlProperty, "HTMLDesc");
                    htmlSource.Html = aktHtml;
                    webView.Source = htmlSource;
                    webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                    webView.VerticalOptions = LayoutOptions.Fill;
                    webView.BackgroundColor = Color.FromHex(ayarlar_.color_background);
                    StackLayout st_ = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Fill, Padding = 0, Spacing = 0 };
                    st_.Children.Add(webView);
                    // Videos are appended to stak after the thumbnail container, so they appear
                    // below all photo rows whatever their order in the data.
                    stak.Children.Add(st_);
                }
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Only CachedImage instances get this recognizer, so the cast holds; the carousel
            // receives the tapped image so it can start there.
            var imaj = (FFImageLoading.Forms.CachedImage)sender;

            Navigation.PushModalAsync(new mis_MusteriFotosModel_Carusel(imajList, imaj, ayarlar_));
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // Closes this modal page with animation and returns to the page that pushed it.
            Navigation.PopModalAsync(true);
        }
    }
}
