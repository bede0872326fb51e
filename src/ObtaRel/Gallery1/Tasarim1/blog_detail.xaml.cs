/*
 * Shows one blog post on a page themed from a settings object: the constructor fills the header,
 * cover image, date and body text, then starts FotograflariYukle without awaiting it.
 * FotograflariYukle fetches the post's media, lays photos out as square thumbnails in vertical
 * groups of three inside a horizontal stack, and embeds Vimeo or YouTube links in WebViews. When
 * it finishes it calls SutunlariYukle, which appends each column as a divider, heading and text,
 * followed by that column's media built the same way. The cover and every thumbnail are collected
 * in imajList, and tapping any of them opens a carousel over that list. The back image pops the
 * modal page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gallery1.Musteri;
using Gallery1.Models;
using Gallery1.Provider;
using Xamarin.Forms;
using FFImageLoading.Forms;

namespace Gallery1.Tasarim1
{
    public partial class blog_detail : ContentPage
    {
        int imajIndex_ = 0;
        /// <summary>
        /// Replaced by the incoming post in the constructor; both loaders read its BlogID to fetch
        /// media and columns.
        /// </summary>
        BlogModel blog = new BlogModel();
        AyarlarModel ayarlar_ = new AyarlarModel();
        /// <summary>
        /// Cover image at index 0, then main-media thumbnails, then column thumbnails, in the order
        /// they are built; the carousel receives this list together with the tapped image.
        /// </summary>
        List<CachedImage> imajList = new List<CachedImage>();
        public blog_detail(BlogModel gelenBlog, AyarlarModel ayarlar)
        {
            InitializeComponent();
            ayarlar_ = ayarlar;
            var geriButon = new TapGestureRecognizer();
            geriButon.Tapped += Button_Clicked_1;
            // The back icon URL is domainAdi + fotoKlasorYolu + appBackButtonImage joined
            // directly, so the settings must supply the separators. The image is cached for five
            // days.
            btn_back.Source = new UriImageSource
            {
                Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + ("{0}"), ayarlar.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(geriButon);
            // Color.FromHex parses the theme strings from the settings, so every colour field must
            // hold a hex colour string.
            lbl_baslik.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            lbl_tarih.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            lbl_aciklama.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);
            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);
            blog = gelenBlog;
            lbl_baslik.Text = gelenBlog.BlogBaslik;

            // Everything after the first '?' is dropped and fixed sizing parameters are appended,
            // e.g. "x/a.jpg?v=2" becomes "x/a.jpg?w=700&mode=max"; new Uri then requires the cover
            // path to be an absolute URL.
            string[] kapakList = gelenBlog.KapakFotografi.Split('?');
            string kapakFotoyolu = string.Format("{0}?w=700&mode=max", kapakList[0]);
            img_kapak.Source = new UriImageSource
            {
                Uri = new Uri(kapakFotoyolu),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };


            img_kapak.Aspect = Aspect.AspectFill;
            img_kapak.HorizontalOptions = LayoutOptions.FillAndExpand;
            img_kapak.VerticalOptions = LayoutOptions.Fill;
            var kapakTap = new TapGestureRecognizer();
            kapakTap.NumberOfTapsRequired = 1;
            kapakTap.Tapped += TapGestureRecognizer_Tapped;
            img_kapak.GestureRecognizers.Add(kapakTap);
            // Added before any thumbnail, so the cover is always first in the carousel list.
            imajList.Add(img_kapak);
            lbl_tarih.Text = string.Format("{0:dd/MM/yyyy HH:mm}", gelenBlog.EklemeTarihi);
            // Only the exact lowercase "<br>" becomes a line break; other HTML stays in the text
            // as written.
            lbl_aciklama.Text = gelenBlog.BlogYazi.Replace("<br>", "\n");
            // Not awaited, so the constructor returns while media and columns are still loading
            // and the page fills in as each request completes.
            FotograflariYukle();
        }

        private async void FotograflariYukle()
        {

            ServiceManager sM = new ServiceManager();
            // Photos and videos come back in one list; an item with a non-null foto_yolu is
            // treated as a photo and any other item as a video.
            var list = await sM.BlogMedyaGetir(blog.BlogID);
            var stakDisIcerik = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };
            // The outer horizontal stack is inserted into stak_ic before the loop, so all photo
            // groups from this list appear above every video, which is appended to stak_ic later.
            stak_ic.Children.Add(stakDisIcerik);
            var stak_satir = new StackLayout
            {

                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5, 0, 5, 5),
                BackgroundColor = Color.Green

            };
            // sayac is the item's slot within the current three-photo group, and numarator counts
            // the photos handled so far, for the final partial-group check.
            int sayac = 1;
            int numarator = 0;
            foreach (var item in list)
            {
                if (item.foto_yolu != null)
                {
                    var fotoTap = new TapGestureRecognizer
                    {
                        NumberOfTapsRequired = 1
                    };
                    fotoTap.Tapped += TapGestureRecognizer_Tapped;

                    // The thumbnail side is a third of the page width after subtracting 24,
                    // rounded to an int, e.g. width 360 gives (360 - 24) / 3 = 112.
                    int resimBoyut = System.Convert.ToInt32((Application.Current.MainPage.Width - 24) / 3);
                    // The same size goes into the query string, e.g. for "a.jpg" and 112 the URL
                    // ends in "a.jpg?h=112&w=112&mode=crop".
                    string foto = string.Format(ayarlar_.domainAdi + ayarlar_.fotoKlasorYolu + ("{0}?h=") + resimBoyut.ToString() + "&w=" + resimBoyut.ToString() + "&mode=crop", item.foto_yolu);
                    // The item keeps the full sized URL rather than the original path.
                    item.foto_yolu = foto;

                    var imajKontrol = new CachedImage
                    {
                        Source = foto,
                        WidthRequest = resimBoyut,
                        HeightRequest = resimBoyut
                    };
                    imajKontrol.GestureRecognizers.Add(fotoTap);
                    var loadingIndicator = new ActivityIndicator
                    {
                        Color = new Color(.50)
                    };
                    // The spinner's IsRunning is bound to the CachedImage's IsLoading, so it shows
                    // only while that image is loading.
                    loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                    loadingIndicator.BindingContext = imajKontrol;
                    loadingIndicator.HorizontalOptions = LayoutOptions.FillAndExpand;
                    loadingIndicator.VerticalOptions = LayoutOptions.Fill;
                    imajList.Add(imajKontrol);
                    var grid = new Grid
                    {
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        RowDefinitions = {
                                new RowDefinition { Height = new GridLength (1, GridUnitType.Star) },
                                },
                        ColumnDefinitions = {
                                new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
                                }
                    };
                    // Both views share the one cell; the indicator is added first, so the image is
                    // drawn over it once loaded.
                    grid.Children.Add(loadingIndicator, 0, 0);
                    grid.Children.Add(imajKontrol, 0, 0);
                    // sayac cycles 1, 2, 3. At 1 a new group stack is started. At 3 the group is
                    // full and is placed in stakDisIcerik, and the count returns to 1. Each group
                    // stacks its three grids vertically, and the groups sit side by side in the
                    // horizontal outer stack.
                    if (sayac == 1)
                    {
                        stak_satir = new StackLayout
                        {

                            HorizontalOptions = LayoutOptions.Start,
                            Orientation = StackOrientation.Vertical,
                            Padding = new Thickness(5, 0, 5, 5)

                        };
                        stak_satir.Children.Add(grid);
                        sayac++;
                    }
                    else if (sayac == 2)
                    {
                        stak_satir.Children.Add(grid);
                        sayac++;
                    }
                    else if (sayac == 3)
                    {
                        stak_satir.Children.Add(grid);


                        stakDisIcerik.Children.Add(stak_satir);
                        sayac = 1;
                    }

                    numarator++;
                    // Adds a last group that has fewer than three photos. For 5 photos, the first
                    // group is added at photo 3, photos 4 and 5 leave sayac at 3, and the count
                    // matches at photo 5, so the two-photo group is added. For exactly 3 photos
                    // sayac is back to 1, so the full group is not added twice.
                    if (numarator == list.Count(m => m.foto_yolu != null) && sayac != 1)
                    {

                        stakDisIcerik.Children.Add(stak_satir);
                        //dış içerik stackina eklendi
                    }
                }
                else
                {
                    var StartPlayer = item.video_yolu.IndexOf(".com/");
                    var youtubeKontrol = item.video_yolu.IndexOf("youtube");
                    var vimeoKontrol = item.video_yolu.IndexOf("vimeo");
                    var videoID = item.video_yolu.Substring(StartPlayer + 5, item.video_yolu.Length - (StartPlayer + 5));
                    string htmlCode_ = "";
                    var webView_ = new WebView();
                    // Vimeo is checked before YouTube, and both checks need the keyword after
                    // index 0. A link matching neither leaves htmlCode_ empty and the WebView at
                    // its default height.
                    if (vimeoKontrol > 0)
                    {
                        htmlCode_ = "<html><body bgcolor='" + ayarlar_.color_background + "' ><iframe width='100%' height='200'   padding='0' margin='0' src='https://player.vimeo.com/video/" + videoID + "?color=ffffff&portrait=0' frameborder='0'  webkitallowfullscreen mozallowfullscreen allowfullscreen></iframe></html></body>";
                        webView_.HeightRequest = 200;

                    }
                    else if (youtubeKontrol > 0)
                    {
                        // Drops the first eight characters of the path, e.g. "watch?v=abc" becomes
                        // "abc".
                        videoID = videoID.Substring(8, videoID.Length - 8);
                        webView_.HeightRequest = 300;
                        htmlCode_ = "<html><body bgcolor='" + ayarlar_.color_background + "' ><iframe width='100%' height='300' padding='0' margin='0' src='https://www.youtube.com/embed/" + videoID + "?rel=0&amp;showinfo=0' frameborder='0' allow='autoplay;encrypted-media' allowfullscreen></iframe></html></body>";

                    }

                    HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                    htmlSource.SetBinding(HtmlWebViewSource.HtmlProperty, "HTMLDesc");
                    // Setting Html directly supplies the embed page.
                    htmlSource.Html = htmlCode_;
                    webView_.Source = htmlSource;
                    webView_.HorizontalOptions = LayoutOptions.FillAndExpand;
                    webView_.VerticalOptions = LayoutOptions.Fill;
                    webView_.BackgroundColor = Color.FromHex(ayarlar_.color_background);
                    // Videos go straight into stak_ic in list order, below the photo groups added
                    // to stakDisIcerik.
                    stak_ic.Children.Add(webView_);

                }

            }
            // Runs only after the main media loop finishes, so column sections always follow the
            // post's own media.
            SutunlariYukle();
        }



        private async void SutunlariYukle()
        {
            ServiceManager sM = new ServiceManager();
            // Columns are shown in the order the service returns them, each one built fully,
            // including its media request, before the next starts.
            var list = await sM.BlogSutunlariGetir(blog.BlogID);
            foreach (var satir in list)
            {
                // Each column gets a one-pixel line in the text colour, then a stack holding its
                // heading and its text with "<br>" turned into line breaks.
                StackLayout stak_satir_sutun = new StackLayout();
                stak_satir_sutun.Padding = new Thickness(5);
                BoxView boxview = new BoxView();
                boxview.HeightRequest = 1;
                boxview.BackgroundColor = Color.FromHex(ayarlar_.appYaziRengi);
                boxview.HorizontalOptions = LayoutOptions.FillAndExpand;

                Label lbl_sutun_baslik = new Label
                {
                    Text = satir.Baslik,
                    FontSize = 30,
                    TextColor = Color.FromHex(ayarlar_.appYaziRengi),
                };
                Label lbl_sutun_metin = new Label
                {
                    Text = satir.Metin.Replace("<br>", "\n"),
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    TextColor = Color.FromHex(ayarlar_.appYaziRengi)
                };

                stak_satir_sutun.Children.Add(lbl_sutun_baslik);
                stak_satir_sutun.Children.Add(lbl_sutun_metin);
                stak_ic.Children.Add(boxview);
                stak_ic.Children.Add(stak_satir_sutun);
                var stak_fotolar = new StackLayout
                {
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal
                };
                // As in the main section, the column's photo stack is placed before its media is
                // fetched, so the column's photos sit above its videos.
                stak_ic.Children.Add(stak_fotolar);
                var stak_satir = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(5, 0, 5, 5),
                    BackgroundColor = Color.Green

                };
                int sayac = 1;
                int numarator = 0;


                // Awaited inside the loop, so media requests for the columns run one after
                // another.
                var sutun_medya = await sM.BlogSutunMedyaGetir(satir.SutunID);
                foreach (var item in sutun_medya)
                {
                    if (item.foto_yolu != null)
                    {
                        var fotoTap = new TapGestureRecognizer
                        {
                            NumberOfTapsRequired = 1
                        };
                        fotoTap.Tapped += TapGestureRecognizer_Tapped;

                        // Same size rule as the main section, e.g. width 360 gives 112.
                        int resimBoyut = System.Convert.ToInt32((Application.Current.MainPage.Width - 24) / 3);
                        string foto = string.Format(ayarlar_.domainAdi + ayarlar_.fotoKlasorYolu + ("{0}?h=") + resimBoyut.ToString() + "&w=" + resimBoyut.ToString() + "&mode=crop", item.foto_yolu);
                        item.foto_yolu = foto;

                        var imajKontrol = new CachedImage
                        {
                            Source = foto,
                            WidthRequest = resimBoyut,
                            HeightRequest = resimBoyut
                        };
                        imajKontrol.GestureRecognizers.Add(fotoTap);
                        var loadingIndicator = new ActivityIndicator
                        {
                            Color = new Color(.50)
                        };
                        loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                        loadingIndicator.BindingContext = imajKontrol;
                        loadingIndicator.HorizontalOptions = LayoutOptions.FillAndExpand;
                        loadingIndicator.VerticalOptions = LayoutOptions.Fill;
                        imajList.Add(imajKontrol);
                        var grid = new Grid
                        {
                            BackgroundColor = Color.Transparent,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.Fill,
                            RowDefinitions = {
                                new RowDefinition { Height = new GridLength (1, GridUnitType.Star) },
                                },
                            ColumnDefinitions = {
                                new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
                                }
                        };
                        grid.Children.Add(loadingIndicator, 0, 0);
                        grid.Children.Add(imajKontrol, 0, 0);
                        // numarator is counted before the grouping here, but the final-group check
                        // still runs after the group has been updated, as in FotograflariYukle.
                        numarator++;
                        if (sayac == 1)
                        {
                            stak_satir = new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Start,
                                Orientation = StackOrientation.Vertical,
                                Padding = new Thickness(5, 0, 5, 5)

                            };
                            stak_satir.Children.Add(grid);
                            sayac++;
                        }
                        else if (sayac == 2)
                        {
                            stak_satir.Children.Add(grid);
                            sayac++;
                        }
                        else if (sayac == 3)
                        {
                            stak_satir.Children.Add(grid);


                            stak_fotolar.Children.Add(stak_satir);
                            sayac = 1;
                        }


                        // Adds a group of one or two photos after the column's last photo; a full
                        // group was already added when sayac returned to 1.
                        if (numarator == sutun_medya.Count(m => m.foto_yolu != null) && sayac != 1)
                        {

                            stak_fotolar.Children.Add(stak_satir);
                            //dış içerik stackina eklendi
                        }
                    }
                    else
                    {
                        // Same id extraction and Vimeo-then-YouTube choice as in
                        // FotograflariYukle.
                        var StartPlayer = item.video_yolu.IndexOf(".com/");

                        var youtubeKontrol = item.video_yolu.IndexOf("youtube");
                        var vimeoKontrol = item.video_yolu.IndexOf("vimeo");
                        var videoID = item.video_yolu.Substring(StartPlayer + 5, item.video_yolu.Length - (StartPlayer + 5));
                        string htmlCode_ = "";
                        var webView_ = new WebView();
                        if (vimeoKontrol > 0)
                        {
                            htmlCode_ = "<html><body bgcolor='" + ayarlar_.color_background + "' ><iframe width='100%' height='200'   padding='0' margin='0' src='https://player.vimeo.com/video/" + videoID + "?color=ffffff&portrait=0' frameborder='0'  webkitallowfullscreen mozallowfullscreen allowfullscreen></iframe></html></body>";
                            webView_.HeightRequest = 200;

                        }
                        else if (youtubeKontrol > 0)
                        {
                            videoID = videoID.Substring(8, videoID.Length - 8);
                            webView_.HeightRequest = 300;
                            htmlCode_ = "<html><body bgcolor='" + ayarlar_.color_background + "' ><iframe width='100%' height='300' padding='0' margin='0' src='https://www.youtube.com/embed/" + videoID + "?rel=0&amp;showinfo=0' frameborder='0' allow='autoplay;encrypted-media' allowfullscreen></iframe></html></body>";

                        }

                        HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                        htmlSource.SetBinding(HtmlWebViewSource.HtmlProperty, "HTMLDesc");
                        htmlSource.Html = htmlCode_;
                        webView_.Source = htmlSource;
                        webView_.HorizontalOptions = LayoutOptions.FillAndExpand;
                        webView_.VerticalOptions = LayoutOptions.Fill;
                        webView_.BackgroundColor = Color.FromHex(ayarlar_.color_background);
                        stak_ic.Children.Add(webView_);

                    }
                }
            }

        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Every tap handler is attached to a CachedImage, the cover included, so the sender is
            // the tapped image, which the carousel receives together with the full list.
            var image = (CachedImage)sender;
            Navigation.PushModalAsync(new mis_MusteriFotosModel_Carusel(imajList, image, ayarlar_));
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // Forces a full garbage collection before the modal page is popped; PopModalAsync is
            // not awaited.
            System.GC.Collect();
            Navigation.PopModalAsync();
        }
    }
}
