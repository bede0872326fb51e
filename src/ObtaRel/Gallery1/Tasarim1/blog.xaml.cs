/*
 * Builds a page that lists blog posts fetched from ServiceManager, newest first, with one row per
 * post showing a cover image and title, and opens blog_detail modally for a tapped row. The
 * constructor applies colours and the back-button image from the settings, then starts loading
 * without waiting for it. Loading stores each post in blogModels_ after rewriting its
 * KapakFotografi into the full image URL. That same URL is then the key the tap handler uses to
 * find the post again from the tapped image.
 */
using Gallery1.Models;
using Gallery1.Provider;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Gallery1.Tasarim1
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class blog : ContentPage
    {

        ServiceManager src = new ServiceManager();
        /// <summary>
        /// Holds every fetched post in display order, with KapakFotografi already rewritten; the
        /// tap handler searches this list.
        /// </summary>
        List<BlogModel> blogModels_ = new List<BlogModel>();
        AyarlarModel ayarlar_ = new AyarlarModel();
        public blog(AyarlarModel ayarlar)
        {
            GC.Collect();
            InitializeComponent();

            // Kept in a field because the loading and tap handlers run after the constructor
            // returns.
            ayarlar_ = ayarlar;
            stak_baslik.Padding = new Thickness(0, 5, 0, 0);

            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);
            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);

            TapGestureRecognizer tap_back = new TapGestureRecognizer();
            tap_back.Tapped += Button_Clicked_1;
            // The {0} appends the image name after domain and folder path; TimeSpan(5,0,0,0) keeps
            // the cached image for five days.
            btn_back.Source = new UriImageSource()
            {
                Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", ayarlar.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(tap_back);
            lbl_baslik.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
            // Not awaited, so the constructor returns before any post arrives and rows appear
            // later.
            bloglariYukle();

        }

        async void bloglariYukle()
        {
            var bloglar = await src.BloglariGetir();
            // One recognizer serves every row; the handler tells rows apart by the sender.
            TapGestureRecognizer recognizer = new TapGestureRecognizer();

            recognizer.Tapped += OnTapGestureRecognizerTapped;
            Grid grid = new Grid {BackgroundColor=Color.Transparent, HorizontalOptions = LayoutOptions.FillAndExpand};

            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var r = 0;
            var c = 0;
            // Sorting by descending BlogID puts the newest post first.
            foreach (var item in bloglar.OrderByDescending(i => i.BlogID))
            {
                blogModels_.Add(item);
                // Rewritten in place, so the entry already in blogModels_ sees it: "a.jpg" becomes
                // domain + "/images/a.jpg?h=100&w=100&mode=crop".
                item.KapakFotografi = string.Format(ayarlar_.domainAdi + "/images/{0}?h=100&w=100&mode=crop", item.KapakFotografi);
                Image image = new Image
                {
                    HeightRequest = 100,
                    WidthRequest = 100,
                    Aspect = Aspect.AspectFill,
                    Source = new UriImageSource()
                    {
                        Uri = new Uri(item.KapakFotografi),
                        CachingEnabled = true,
                        CacheValidity = new TimeSpan(5, 0, 0, 0)
                    }
                };
                            Label lbl_title = new Label
                            {
                                TextColor = Color.FromHex(ayarlar_.appYaziRengi),
                                Text = item.BlogBaslik,
                                HorizontalTextAlignment = TextAlignment.Start,
                                VerticalOptions = LayoutOptions.Center,
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                            };
                StackLayout stak_satir = new StackLayout
                {
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(5, 5, 5, 5),
                    Orientation = StackOrientation.Horizontal,
                    HeightRequest = 100,
                };
                // The image must be added as the first child, because the tap handler reads
                // Children[0] as the image.
                stak_satir.GestureRecognizers.Add(recognizer);
                stak_satir.Children.Add(image);
                stak_satir.Children.Add(lbl_title);
                BoxView box = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex(ayarlar_.appYaziRengi),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                ActivityIndicator activityIndicator = new ActivityIndicator
                {
                    Color = Color.FromHex(ayarlar_.appYaziRengi),
                };
                // With the image as binding context, the spinner runs while that image's IsLoading
                // is true.
                activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty,
                "IsLoading");
                activityIndicator.BindingContext = image;
                StackLayout stak_inner = new StackLayout
                {
                    Children =
                    {
                      stak_satir,box
                    },
                };
                // Spinner and row share one cell; the row, added second, draws over it.
                grid.Children.Add(activityIndicator, c, r);
                grid.Children.Add(stak_inner, c, r);
                c++;
                // With a single column, c resets after each post, so post n lands in row n, column
                // 0.
                if (c == 1)
                {
                    c = 0;
                    r++;
                }
            }
            stak_baslik.Children.Add(grid);
       }
        private void OnTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            var resim = (Image)((StackLayout)sender).Children[0];
            // Strips "Uri: " and "}" from the source's text form to get back the URL set when the
            // row was built.
            var yol = resim.Source.ToString().Replace("Uri: ", "").Replace("}", "");
            List<BlogModel> result_ = blogModels_.FindAll(i => i.KapakFotografi == yol);
            BlogModel blog_ = new BlogModel();
            // If several posts share a URL the last one wins; if none match, an empty BlogModel is
            // passed on.
            foreach (var item in result_)
            {
                blog_ = item;
            }
            Navigation.PushModalAsync(new blog_detail(blog_, ayarlar_));
        }
        void onClicked(object sender, System.EventArgs e)
        {
            Button button = (Button)sender;

            DisplayAlert("Button", button.CommandParameter.ToString(), "OK");
        }
        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // Closes this modal page; the back image's tap is wired here.
            Navigation.PopModalAsync();
        }
    }
}
