/*
 * Builds a three-page swipeable main screen whose look, images and texts come from a settings
 * record fetched from the service. The page at index 0 is a menu of buttons, index 1 is the
 * gallery shown first, and index 2 is a login form. The constructor builds the static layout and
 * starts several async void loaders. Each loader fetches settings by itself and fills shared
 * fields when its request returns. FotograflariYukle stores the settings in ayarlarModel_ and then
 * starts the portfolio strip and photo grid loaders, which use that field to build image URLs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using ObtaRel.Musteri;
using Gallery1.Tasarim1;
using System.Windows.Input;

namespace Gallery1.Musteri
{
    /// <summary>
    /// A CarouselPage with three ContentPage children. Several handlers switch between them by
    /// setting CurrentPage to Children[0], [1] or [2], so adding, removing or reordering pages in
    /// the constructor changes what every one of those handlers shows.
    /// </summary>
    public class mainNav3_Carusel : CarouselPage
    {
        /// <summary>
        /// Service client used by PortfoliolariGetir and AyarlariGetir; the login and photo grid
        /// code use the separate manager field instead.
        /// </summary>
        Provider.ServiceManager src = new Provider.ServiceManager();
        /// <summary>
        /// Filled by PortfoliolariGetir so a later tap on a category cell can find its model again
        /// by cover photo name.
        /// </summary>
        List<Models.PortfolioKategoriModel> portfolioTurleri_model_ = new List<Models.PortfolioKategoriModel>();
        /// <summary>
        /// Settings stored by FotograflariYukle. They supply the domain and folder for every
        /// gallery image URL and are handed to each modal page. Until that request returns, the
        /// field holds a fresh default model.
        /// </summary>
        Models.AyarlarModel ayarlarModel_ = new Models.AyarlarModel();
        List<CachedImage> imagesList = new List<CachedImage>();
        /// <summary>
        /// Slider and grid images, in the order they were created. The whole list goes to the
        /// full-screen carousel when any one image is tapped.
        /// </summary>
        List<CachedImage> list_Allimages = new List<CachedImage>();

        StackLayout stak_full = new StackLayout()
        {
            HorizontalOptions = LayoutOptions.Fill
        };


        StackLayout stak_menu = new StackLayout();

        Grid grid_menu = new Grid
        {
            Padding = new Thickness(0, 5, 0, 0),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
                    {
                        new RowDefinition { Height =50 },

                    },
            ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 50 },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = 50 }
                    },
        };

        CachedImage
            icoHamb = new CachedImage()
            {
                HeightRequest = 50,
                WidthRequest = 50,
                BackgroundColor = Color.Transparent,
                IsOpaque = true,
                VerticalOptions = LayoutOptions.Center
            },
            img_firmaLogo = new CachedImage()
            {
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center
            },
            img_login = new CachedImage()
            {
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center
            };

        ScrollView scroll = new ScrollView();
        StackLayout stak = new StackLayout()
        {
            HorizontalOptions = LayoutOptions.Fill,
            Spacing = 5,
            Padding = 0
        };


        Button btn_menuyeGit = new Button()
        {
            Text = "Menüye Git",
            FontSize = 50,
        };



        /// <summary>
        /// Set once the slider image has been put at the top of the gallery stack.
        /// PortfoliolariGetir reads it to insert the category strip after the slider rather than
        /// before it.
        /// </summary>
        bool mainSliderVarmi = false;




        /// <summary>
        /// The menu page. It sits at index 0 of Children and AyarlariYukle colours it.
        /// </summary>
        ContentPage contentMenu = new ContentPage();

        StackLayout stak_ANA = new StackLayout()
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            Spacing = 15
        };

        Button btn_anaSayfa = new Button
        {
            Text = "Ana Sayfa",
            BackgroundColor = Color.Transparent,
            FontSize = 25,
            TextTransform = TextTransform.None
        };

        Button btn_portfolio = new Button
        {
            Text = "Portfolio",
            BackgroundColor = Color.Transparent,
            FontSize = 25,
            TextTransform = TextTransform.None
        };
        Button btn_paketler = new Button
        {
            Text = "Paketler",
            BackgroundColor = Color.Transparent,
            FontSize = 25,
            TextTransform = TextTransform.None
        };
        Button btn_blog = new Button
        {
            Text = "Blog",
            BackgroundColor = Color.Transparent,
            FontSize = 25,
            TextTransform = TextTransform.None
        };
        Button btn_hakkimizda = new Button
        {
            Text = "Hakkımızda",

            BackgroundColor = Color.Transparent,
            FontSize = 25,
            TextTransform = TextTransform.None
        };
        Button btn_iletisim = new Button
        {
            Text = "İletişim",
            BackgroundColor = Color.Transparent,
            FontSize = 25,
            TextTransform = TextTransform.None,
        };
        Button btn_girisYap = new Button
        {
            Text = "Giriş Yap",
            BackgroundColor = Color.Transparent,
            FontSize = 20,
            FontAttributes = FontAttributes.Bold,
            BorderWidth = 1,
            CornerRadius = 25,
            TextTransform = TextTransform.None
        };
        CachedImage btn_back = new CachedImage()
        {
            HorizontalOptions = LayoutOptions.Start,
            WidthRequest = 50,
            HeightRequest = 50,
            BackgroundColor = Color.Transparent
        };
        Button btn_privacy = new Button()
        {
            Text = "Gizlilik Politikası",
            FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
            BackgroundColor = Color.Transparent,
            TextTransform = TextTransform.None
        };
        /// <summary>
        /// Client used for the login check and the background photo grid.
        /// </summary>
        private readonly Provider.ServiceManager manager = new Provider.ServiceManager();
        /// <summary>
        /// Settings stored by IconuYukle and read by the privacy link and the page opened after a
        /// successful login.
        /// </summary>
        Models.AyarlarModel model_ayarlar = new Models.AyarlarModel();
        /// <summary>
        /// The login page at index 2. IconuYukle gives it its content once the settings arrive.
        /// </summary>
        ContentPage contentLogin = new ContentPage();

        StackLayout login_stak = new StackLayout()
        {
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = Color.Transparent
        };

        StackLayout login_stakAlt = new StackLayout()
        {
            Padding = new Thickness(20, 20, 20, 20),
            VerticalOptions = LayoutOptions.StartAndExpand,
            HorizontalOptions = LayoutOptions.Center,
            BackgroundColor = Color.Transparent,
            Spacing = 20
        };
        StackLayout login_stakFull = new StackLayout()
        {
            HorizontalOptions = LayoutOptions.Center,
            BackgroundColor = Color.Transparent
        };
        CachedImage img_lormerelLogo = new CachedImage()
        {
            Source = "http://lormerel.example/images/logo-blue-.png",
            HeightRequest = 30,
            VerticalOptions = LayoutOptions.End,
            HorizontalOptions = LayoutOptions.Center
        };
        StackLayout stak_lormerelLogo = new StackLayout()
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            Padding = new Thickness(0, 0, 0, 10),
            BackgroundColor = Color.Transparent
        };

        Grid grid_login = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
                    {
                        new RowDefinition { Height =50 },

                    },
            ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 50 },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = 50 }
                    },
            VerticalOptions = LayoutOptions.Start
        };

        Label lbl_Baslik = new Label
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Text = "Giriş",
            FontSize = 25
        };

        /// <summary>
        /// Row heights, top to bottom: app icon 100, user and password rows 50 each, login button
        /// and privacy link 60 each. Column 0 (75 wide) holds the small icons, column 1 holds the
        /// entries, and full-width items span both.
        /// </summary>
        Grid grid_loginAlt = new Grid()
        {

            HorizontalOptions = LayoutOptions.Center,
            RowDefinitions =
                    {
                        new RowDefinition { Height =100 },

                        new RowDefinition { Height =50 },
                        new RowDefinition { Height =50 },

                        new RowDefinition { Height =60 },
                        new RowDefinition { Height =60 },

                    },
            ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 75 },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
            VerticalOptions = LayoutOptions.Start
        };


        CachedImage img_iconLogin = new CachedImage()
        {
            HeightRequest = 100,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.FillAndExpand,

            Aspect = Aspect.AspectFit
        };
        CachedImage img_loginUSer = new CachedImage()
        {
            WidthRequest = 50,
            HorizontalOptions = LayoutOptions.EndAndExpand,
        };
        Entry kAdi = new Entry()
        {
            WidthRequest = 200,
            Placeholder = "Kullanıcı Adınız",
            HorizontalOptions = LayoutOptions.Center,
            Keyboard = Keyboard.Chat
        };
        CachedImage img_loginLock = new CachedImage()
        {
            WidthRequest = 50,
            Source = "loginLock.png",
            HorizontalOptions = LayoutOptions.EndAndExpand
        };
        /// <summary>
        /// Uses the numeric keyboard and masked text. A password containing letters has to be typed
        /// some other way.
        /// </summary>
        Entry kSifre = new Entry()
        {
            WidthRequest = 200,
            Placeholder = "Şifreniz",
            HorizontalOptions = LayoutOptions.Center,
            Keyboard = Keyboard.Numeric,
            IsPassword = true
        };
        Button btn_login = new Button()
        {
            Text = "GİRİŞ YAP",
            FontSize = 20
        };
        /// <summary>
        /// Counts presses of the login button. Only the first press while the count is zero runs
        /// the check, and the count is set back to zero when the handler ends.
        /// </summary>
        int tiklamaSayisi;
        /// <summary>
        /// Builds the fixed layout in order: gallery header, slider and grid loading, menu buttons,
        /// then the login form. Only then are the three pages added and the gallery chosen as the
        /// start page. The loaders it calls are async void, so their awaited parts run after the
        /// constructor returns.
        /// </summary>
        public mainNav3_Carusel()
        {
            try
            {
                GC.Collect();

                TapGestureRecognizer g3 = new TapGestureRecognizer();
                g3.NumberOfTapsRequired = 1;
                g3.Tapped += OnTapGestureRecognizerTappedLogin;

                img_lormerelLogo.GestureRecognizers.Add(g3);

                btn_menuyeGit.Clicked += MenuyeGit_Clicked;

                // Header columns: the 50-wide menu icon on the left, the company logo stretching
                // in the middle, and the 50-wide login icon on the right.
                grid_menu.Children.Add(icoHamb, 0, 0);

                grid_menu.Children.Add(img_firmaLogo, 1, 0);

                grid_menu.Children.Add(img_login, 2, 0);

                TapGestureRecognizer g1 = new TapGestureRecognizer();
                g1.NumberOfTapsRequired = 1;
                g1.Tapped += TapGestureRecognizer_Tapped;
                img_login.GestureRecognizers.Add(g1);

                stak_menu.Children.Add(grid_menu);

                stak_full.Children.Add(stak_menu);
                scroll.Content = stak;
                stak_full.Children.Add(scroll);
                // Tapping the menu icon swipes back to the menu page at index 0.
                icoHamb.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command((t) => { CurrentPage = Children[0]; })
                });

                try
                {
                    // Only a fault thrown before the method's first await can reach these catch
                    // blocks. Later failures are handled inside the method.
                    FotograflariYukle();
                }
                catch (Exception)
                {

                    throw;
                }


                btn_anaSayfa.Clicked += AnaSayfayaGit;
                btn_portfolio.Clicked += btn_portfolyoClick;
                btn_paketler.Clicked += paket_Clicked;
                btn_blog.Clicked += btn_blog_Clicked;
                btn_iletisim.Clicked += iletisim_Clicked;
                btn_girisYap.Clicked += girisYap_Clicked;
                btn_hakkimizda.Clicked += hakkimizda_Clicked;


                stak_ANA.Children.Add(btn_anaSayfa);
                stak_ANA.Children.Add(btn_portfolio);
                stak_ANA.Children.Add(btn_paketler);
                stak_ANA.Children.Add(btn_blog);
                stak_ANA.Children.Add(btn_hakkimizda); 
                stak_ANA.Children.Add(btn_iletisim); 
                stak_ANA.Children.Add(btn_girisYap);


                ScrollView x = new ScrollView()
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Fill,

                    Content = stak_ANA
                };
                StackLayout s = new StackLayout()
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Padding = new Thickness(20, 20, 20, 20),
                    Children = { x }
                };
                // Loads the menu colours and the header and login icons. It does not wait for
                // this, so the images show up once the request returns.
                AyarlariYukle();


                // Login header: the back image in column 0 and the title in the wide middle
                // column.
                grid_login.Children.Add(btn_back, 0, 0);
                grid_login.Children.Add(lbl_Baslik, 1, 0);

                grid_loginAlt.Children.Add(img_iconLogin, 0, 0);
                Grid.SetColumnSpan(img_iconLogin, 2);

                grid_loginAlt.Children.Add(img_loginUSer, 0, 1);
                grid_loginAlt.Children.Add(kAdi, 1, 1);

                grid_loginAlt.Children.Add(img_loginLock, 0, 2);
                grid_loginAlt.Children.Add(kSifre, 1, 2);

                grid_loginAlt.Children.Add(btn_login, 0, 3);
                Grid.SetColumnSpan(btn_login, 2);

                grid_loginAlt.Children.Add(btn_privacy, 0, 4);
                Grid.SetColumnSpan(btn_privacy, 2);






                stak_lormerelLogo.Children.Add(img_lormerelLogo);


                login_stak.Children.Add(grid_login);
                login_stakAlt.Children.Add(grid_loginAlt);
                login_stakFull.Children.Add(login_stak);
                login_stakFull.Children.Add(login_stakAlt);
                login_stakFull.Children.Add(stak_lormerelLogo);

                btn_login.Clicked += Button_ClickedLogin;
                btn_privacy.Clicked += Button_ClickedPrivacy;

                TapGestureRecognizer g5 = new TapGestureRecognizer();
                g5.NumberOfTapsRequired = 1;
                g5.Tapped += Button_Clicked_1;
                btn_back.GestureRecognizers.Add(g5);


                // Fills contentLogin, which stays empty until this request returns.
                IconuYukle();


                contentMenu.Content = s;




                // The order of these three Add calls sets the indices 0 (menu), 1 (gallery) and 2
                // (login) that every navigation handler uses.
                Children.Add(contentMenu);
                Children.Add(new ContentPage()
                {
                    Content = stak_full
                });

                Children.Add(contentLogin);
                

                // Opens on the gallery, so the menu can be reached by swiping one page back and
                // the login page one page forward.
                CurrentPage = Children[1];
            }
            catch (Exception)
            {
                // Shows a generic alert for any synchronous failure while the page is built.
                DisplayAlert("Hata", "ex", "ok");
            }
        }

        private void Button_ClickedPrivacy(object sender, EventArgs e)
        {
            // The address is built from the settings that IconuYukle stores, plus a fixed privacy
            // page path.
            Device.OpenUri(new Uri(model_ayarlar.domainAdi  + "/privacy.html"));
        }

        private async void BeklemeYap()
        {
            await Task.Delay(2500);
        }

        private async void hakkimizda_Clicked(object sender, EventArgs e)
        {
            // The modal pages get ayarlarModel_ as it is when the button is pressed, so they may
            // get default settings if the first request has not finished.
            await Navigation.PushModalAsync(new hakkimizda(ayarlarModel_));
        }

        private void AnaSayfayaGit_Clicked(object sender, EventArgs e)
        {
            CurrentPage = Children[1];
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            CurrentPage = Children[2];
        }
        private async void SunucuCont()
        {

        }

        /// <summary>
        /// Fetches settings, applies the menu bar and background colours, and sets the slider and
        /// logo images. Only after that does it start the category strip and photo grid loaders.
        /// They must wait until now because both build URLs from ayarlarModel_.
        /// </summary>
        private async void FotograflariYukle()
        {

            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.NumberOfTapsRequired = 1;
            tapGestureRecognizer.Tapped += OnTapGestureRecognizerTapped;

            int satir = 0;

            // One slider image is made before the loop and reused for whatever settings rows come
            // back.
            CachedImage img_slider = new CachedImage
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Aspect = Aspect.AspectFill,
            };
            Provider.ServiceManager manager = new Provider.ServiceManager();
            IEnumerable<Models.AyarlarModel> ayarlar;
            // The constructor's catch cannot see a failed request, since this method is async
            // void, so it is reported here.
            try
            {
                ayarlar = await manager.AyarlariGetir(1);
            }
            catch (Exception)
            {
                await DisplayAlert("Hata", "Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz", "Tamam");
                return;
            }
            // With more than one settings row, each pass overwrites ayarlarModel_ and the images,
            // so the last row wins.
            foreach (Models.AyarlarModel model in ayarlar)
            {
                ayarlarModel_ = model;


                grid_menu.BackgroundColor = Color.FromHex(model.color_menuBar);
                stak_full.BackgroundColor = Color.FromHex(model.color_menuBar);
                stak.BackgroundColor = Color.FromHex(model.color_background);


                // The URL is the domain, then the photo folder, then the file name from the
                // settings, joined with no separator, so the stored values must already have their
                // slashes.
                string fotoYol = string.Format(model.domainAdi + model.fotoKlasorYolu + "{0}", model.mobilMainSliderImage);




                string fotoYol_firmaLogo = string.Format(model.domainAdi + model.fotoKlasorYolu + "{0}", model.mobilFirmaMarka200x50);




                img_slider.Source = new UriImageSource
                {
                    Uri = new Uri(fotoYol),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };


                img_slider.GestureRecognizers.Add(tapGestureRecognizer);

                list_Allimages.Add(img_slider);


                img_firmaLogo.Source = new UriImageSource
                {
                    Uri = new Uri(fotoYol_firmaLogo),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };

                // The slider is added to the gallery only when a main background image name is
                // set. The check uses that field even though the image shown is the main slider
                // image.
                if (!String.IsNullOrEmpty(model.mobilMainBackgroundImage)) {

                    ActivityIndicator loading = new ActivityIndicator { Color = new Color(0.5) };

                    loading.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                    loading.BindingContext = img_slider;

                    stak.Children.Add(img_slider);
                    mainSliderVarmi = true;
                    satir++;

                }



            }


            // Both calls are async void and run side by side. Only the photo grid adds its
            // container before awaiting, and that is what fixes the final order in stak.
            PortfoliolariGetir();
            SliderFotografleri3luYatayGridleGetir();
        }


        /// <summary>
        /// Builds a horizontal strip of category cells, each a cover image and a name, and puts it
        /// in the gallery stack.
        /// </summary>
        private async void PortfoliolariGetir()
        {
           IEnumerable<Models.PortfolioKategoriModel> portfolioTurleri;
            try
            {
                portfolioTurleri = await src.PortfolioTurleriGetir();
            }
            catch (Exception)
            {
                await DisplayAlert("Hata", "Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz", "Tamam");
                return;
            }

            // Keeps the list so OnTapGestureRecognizerTappedPortfolio can match a tapped cover
            // back to its category.
            portfolioTurleri_model_ = portfolioTurleri.ToList();

            Grid grid_kategoriler = new Grid()
            {
                BackgroundColor = Color.Transparent,

                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },

                    },
                ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },

            };


            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapGestureRecognizerTappedPortfolio;
            // Every cell stays in row 0 and only stun grows, so three categories fill columns 0, 1
            // and 2. Columns past the two defined ones are added by the grid, and the horizontal
            // ScrollView lets the user scroll the strip.
            int satir = 0, stun = 0;
            

            foreach (Models.PortfolioKategoriModel list in portfolioTurleri)
            {
                // The fixed query suffix added here is the same text the tap handler strips off
                // again. Both places must stay identical, or the lookup by cover name finds
                // nothing.
                string fotoYolu = string.Format(ayarlarModel_.domainAdi + ayarlarModel_.fotoKlasorYolu + "{0}", list.kapakFoto + "?h=150&w=150&mode=crop");


                CachedImage Resim = new CachedImage() { HeightRequest = 100, WidthRequest = 100 };
                Resim.Aspect = Aspect.AspectFill;
                Resim.Source = new UriImageSource { Uri = new Uri(fotoYolu), CachingEnabled = true, CacheValidity = new TimeSpan(5, 0, 0, 0) };

                Label lbl = new Label()
                {
                    TextColor = Color.FromHex(ayarlarModel_.appYaziRengi),
                    Text=list.KategoriAdi,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                };


                StackLayout stackLayout = new StackLayout()
                {
                    BackgroundColor = Color.FromHex(ayarlarModel_.appCerceveRengi),
                    Padding = 5,
                    Spacing = 2,
                };
                // One recognizer is shared by every cell. The handler works out which category was
                // tapped from the sender, the StackLayout whose first child is the cover image.
                stackLayout.GestureRecognizers.Add(tapGestureRecognizer);


                ActivityIndicator loading = new ActivityIndicator { Color = new Color(0.5) };

                loading.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                loading.BindingContext = Resim;

                stackLayout.Children.Add(Resim);
                stackLayout.Children.Add(lbl);



                // The indicator and the cell share one grid cell, and the indicator is added first
                // so it sits under the cell. It is bound to the image's IsLoading, so it spins
                // while that cover loads.
                grid_kategoriler.Children.Add(loading, stun, satir);
                grid_kategoriler.Children.Add(stackLayout, stun, satir);


                stun++;
            }


            //ekleme işlemi
            StackLayout fotograflar_stak = new StackLayout() { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, Spacing = 0, Padding = 0 };

            fotograflar_stak.Children.Add(grid_kategoriler);

            ScrollView ssview = new ScrollView() { Padding = 0 };

            

            ssview.Content = fotograflar_stak;
            ssview.Orientation = ScrollOrientation.Horizontal;

                // At this point stak may hold the slider at index 0 and the photo grid container
                // after it, added by SliderFotografleri3luYatayGridleGetir before its await.
                // Inserting at 1, or at 0 with no slider, places the strip between the slider and
                // the photo grid.
                if (mainSliderVarmi)
                {
                    stak.Children.Insert(1, ssview);
                }
                else
                {
                    stak.Children.Insert(0, ssview);
                }
        }

        /// <summary>
        /// Fetches the main background photos and arranges them newest first, three square images
        /// per row, in a vertical stack added to the gallery.
        /// </summary>
        public async void SliderFotografleri3luYatayGridleGetir()
        {
            ScrollView scroll_fotolar = new ScrollView { Orientation = ScrollOrientation.Vertical };
            StackLayout stak_fotolar = new StackLayout() { Spacing = 0, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start };
            stak_fotolar.Orientation = StackOrientation.Vertical;
            scroll_fotolar.Content = stak_fotolar;


            // The container is added before the request is awaited, so it already sits in stak
            // when PortfoliolariGetir inserts its strip in front of it.
            stak.Children.Add(scroll_fotolar);
            StackLayout stak_satir = new StackLayout() { HorizontalOptions = LayoutOptions.Start, Padding = new Thickness(5, 0, 5, 5) };
            stak_satir.Orientation = StackOrientation.Horizontal;

            IEnumerable<Models.BackgroundImagesModel> model;
            try
            {
                model = await manager.BackgroundImagesMainGetir();
            }
            catch (Exception)
            {
                await DisplayAlert("Hata", "Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz", "Tamam");
                return;
            }
           

            int foto_sayisi_endex = 1;
            int foto_sayisi_sayac = 0;
            // Sorted by fotoID, highest first. The code treats a higher ID as a newer photo.
            foreach (Models.BackgroundImagesModel fotograf in model.OrderByDescending(x => x.fotoID))
            {
                // The side length is a third of the app window width after taking off 24. For
                // example, a width of 360 gives (360 - 24) / 3 = 112. This reads MainPage.Width,
                // so it assumes the main page has already been laid out.
                int resimBoyut = Convert.ToInt32(((Application.Current.MainPage.Width) - 24) / 3);

                // The size is passed as h and w query values with crop mode. The full URL is
                // written back to the model's fotoYol.
                string fotoYol = string.Format(ayarlarModel_.domainAdi + ayarlarModel_.fotoKlasorYolu + "{0}?h=" + resimBoyut + "&w=" + resimBoyut + "&mode=crop", fotograf.fotoYol.ToString());
                fotograf.fotoYol = fotoYol;
                CachedImage image = new CachedImage()
                {
                    WidthRequest = resimBoyut,
                    HeightRequest = resimBoyut,
                    Source = fotoYol,

                };


                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.NumberOfTapsRequired = 1;
                tapGestureRecognizer.Tapped += OnTapGestureRecognizerTapped;
                image.GestureRecognizers.Add(tapGestureRecognizer);

                ActivityIndicator loading = new ActivityIndicator { Color = Color.FromHex(ayarlarModel_.appSayfaBaslikRengi) };

                loading.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");


                loading.BindingContext = image;

                Grid grid_foto = new Grid()
                {
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Fill,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },

                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },

                    }
                };

                grid_foto.Children.Add(loading, 0, 0);
                grid_foto.Children.Add(image, 0, 0);

                list_Allimages.Add(image);

                foto_sayisi_sayac++;


                // foto_sayisi_endex cycles 1, 2, 3. Position 1 starts a new row, 2 adds to it, and
                // 3 adds to it, puts the row in the stack and resets to 1.
                if (foto_sayisi_endex == 1)
                {
                    stak_satir = new StackLayout() { HorizontalOptions = LayoutOptions.Start, Padding = new Thickness(5, 0, 5, 5) };
                    stak_satir.Orientation = StackOrientation.Horizontal;
                    stak_satir.Children.Add(grid_foto);
                    foto_sayisi_endex++;
                }
                else if (foto_sayisi_endex == 2)
                {
                    stak_satir.Children.Add(grid_foto);
                    foto_sayisi_endex++;
                }
                else if (foto_sayisi_endex == 3)
                {
                    stak_satir.Children.Add(grid_foto);
                    stak_fotolar.Children.Add(stak_satir);
                    foto_sayisi_endex = 1;
                }

                // Adds an unfinished last row. For example, with 7 photos, rows are added after
                // photos 3 and 6. Photo 7 starts a new row and leaves the index at 2, and since 7
                // equals the total the row is added here. With 6 photos the index is back at 1, so
                // nothing is added twice.
                if (foto_sayisi_sayac == model.Count() && foto_sayisi_endex != 1)
                {
                    stak_fotolar.Children.Add(stak_satir);
                }
            }
        }



        private void OnTapGestureRecognizerTappedPortfolio(object sender, EventArgs args)
        {
            // The sender is the cell StackLayout, and its first child is the cover image, as built
            // in PortfoliolariGetir.
            CachedImage sended = (CachedImage)((StackLayout)sender).Children[0];

            string stak_fotograf_tiklama = sended.Source.ToString();
            // The image source's text is the prefix "Uri: " followed by the full URL. Removing
            // that prefix with the domain and folder, and then the size query, leaves the bare
            // file name that was stored in kapakFoto.
            stak_fotograf_tiklama = stak_fotograf_tiklama.Replace("Uri: " + ayarlarModel_.domainAdi + ayarlarModel_.fotoKlasorYolu, "");
            stak_fotograf_tiklama = stak_fotograf_tiklama.Replace("?h=150&w=150&mode=crop", "");



            // Finds the first category whose cover file name matches the stripped name.
            Models.PortfolioKategoriModel portfolioTıklanan_model = portfolioTurleri_model_.Find(delegate (Models.PortfolioKategoriModel i) { return i.kapakFoto == stak_fotograf_tiklama; });

            Navigation.PushModalAsync(new portfolio(portfolioTıklanan_model, ayarlarModel_));
        }

        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // Used for both the slider and the grid images, which are CachedImage senders.
            CachedImage sended = (CachedImage)sender;
            string stak_fotograf_tiklama = sended.Source.ToString();

            string[] stak_fotograf_tiklama_bol = stak_fotograf_tiklama.Split('?');

            stak_fotograf_tiklama = stak_fotograf_tiklama_bol[0];


            // Opens the full-screen viewer with every loaded image and the tapped one, so the
            // viewer can start at the tapped image.
            this.Navigation.PushModalAsync(new mis_MusteriFotosModel_Carusel(list_Allimages, sended, ayarlarModel_));
        }




        private void DefinationEkle()
        {
        }



        private void Button_Clicked(object sender, EventArgs e)
        {
            CurrentPage = Children[0];
        }
        private void MenuyeGit_Clicked(object sender, EventArgs e)
        {
            CurrentPage = Children[0];
        }

        /// <summary>
        /// Fetches the settings separately to colour the menu page and set the header and
        /// login-form icon images. All of them are built from the domain, folder and an image name,
        /// and each is cached for 5 days.
        /// </summary>
        private async void AyarlariYukle()
        {
            IEnumerable<Models.AyarlarModel> ayarlar;
            try
            {
                ayarlar = await src.AyarlariGetir(1);
            }
            catch (Exception)
            {
                // FotograflariYukle asks for the same settings and reports the failure.
                return;
            }
            foreach (Models.AyarlarModel model in ayarlar)
            {

                bool platform = Device.RuntimePlatform == "Android";

                contentMenu.BackgroundColor = Color.FromHex(model.color_background);
                stak_ANA.BackgroundColor = Color.FromHex(model.color_background);

                icoHamb.Source = new UriImageSource
                {
                    Uri = new Uri(string.Format(model.domainAdi + model.fotoKlasorYolu + "{0}", model.appMenuButtonImage)),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };

                img_login.Source = new UriImageSource
                {
                    Uri = new Uri(string.Format(model.domainAdi + model.fotoKlasorYolu + "{0}", model.appLoginButtonImage)),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };


                btn_back.Source = new UriImageSource
                {
                    Uri = new Uri(string.Format(model.domainAdi + model.fotoKlasorYolu + "{0}", model.appBackButtonImage)),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };


                img_loginUSer.Source = new UriImageSource
                {
                    Uri = new Uri(string.Format(model.domainAdi + model.fotoKlasorYolu + "{0}", model.appIconLoginKullanici)),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };

                img_loginLock.Source = new UriImageSource
                {
                    Uri = new Uri(string.Format(model.domainAdi + model.fotoKlasorYolu + "{0}", model.appIconLoginSifre)),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };
            }



        }

        private async void btn_blog_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new blog(ayarlarModel_));
        }

        private void girisYap_Clicked(object sender, EventArgs e)
        {
            CurrentPage = Children[2];
        }

        private async void iletisim_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new iletisim(ayarlarModel_));
        }

        private async void paket_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new paketler(ayarlarModel_));
        }

        private void AnaSayfayaGit(object sender, EventArgs e)
        {
            CurrentPage = Children[1];
        }

        private async void btn_portfolyoClick(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new portfolio_catCopy(ayarlarModel_));
        }
        private async void OnButtonClicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();

        }
        private void LogineGit_Clicked(object sender, EventArgs e)
        {
            CurrentPage = Children[2];
        }

        /// <summary>
        /// Fetches the settings again to build the login page. It layers a background image, a
        /// coloured overlay and the form in one grid cell, and then colours the form, the menu
        /// buttons and the header.
        /// </summary>
        private async void IconuYukle()
        {
            Provider.ServiceManager manager = new Provider.ServiceManager();

            IEnumerable<Models.AyarlarModel> ayarlarList;
            try
            {
                ayarlarList = await manager.AyarlariGetir(1);
            }
            catch (Exception)
            {
                // FotograflariYukle asks for the same settings and reports the failure.
                return;
            }
            string fotoYolu_AppIcon = "";

            foreach (Models.AyarlarModel ayarlar in ayarlarList)
            {
                // Keeps the last row's app icon URL. It is used after the loop for the large icon
                // above the form.
                fotoYolu_AppIcon = ayarlar.domainAdi + ayarlar.fotoKlasorYolu + ayarlar.mobilLogo150x150 + "?h=150&w=150";

                // Later code reads model_ayarlar: the privacy link and the settings passed on after
                // login.
                model_ayarlar = ayarlar;
                string yol = ayarlar.domainAdi + ayarlar.fotoKlasorYolu + ayarlar.appLoginBGimage + "?w=700&mode=max";

                

                CachedImage image = new CachedImage()
                {
                    Aspect = Aspect.AspectFill
                };
                image.Source = new UriImageSource
                {
                    Uri = new Uri(yol),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };


                // The stored opacity is a percentage. For example, 60 / 100 gives an overlay
                // Opacity of 0.6.
                double opaklik = ayarlar.appLoginBGcolorOpacity / 100f;

                StackLayout stopacity = new StackLayout { BackgroundColor = Color.FromHex(ayarlar.appLoginBGcolor), Opacity = opaklik };

                Grid gridFull = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                    }
                };
                // All three are in cell 0,0 and are added in drawing order: background image at
                // the back, tinted overlay over it, and the login form on top.
                gridFull.Children.Add(image, 0, 0);
                gridFull.Children.Add(stopacity, 0, 0);

                gridFull.Children.Add(login_stakFull, 0, 0);


                contentLogin.Content = gridFull;

                kAdi.BackgroundColor = Color.Transparent;
                kSifre.BackgroundColor = Color.Transparent;

                login_stak.BackgroundColor = Color.Transparent;

                login_stakAlt.BackgroundColor = Color.Transparent;

                btn_login.BackgroundColor = Color.Transparent;
                btn_login.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_login.BorderColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_login.CornerRadius = 25;
                btn_login.BorderWidth = 1;

                btn_anaSayfa.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_blog.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_girisYap.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_girisYap.BorderColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_privacy.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_hakkimizda.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_iletisim.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_paketler.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                btn_portfolio.TextColor = Color.FromHex(ayarlar.appYaziRengi);

                lbl_Baslik.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);

                kAdi.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                kSifre.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                kAdi.PlaceholderColor = Color.FromHex(ayarlar.appYaziRengi);
                kSifre.PlaceholderColor = Color.FromHex(ayarlar.appYaziRengi);






            }
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.NumberOfTapsRequired = 1;
            tapGestureRecognizer.Tapped += OnTapGestureRecognizerTappedLogin;

            img_iconLogin.Source = new UriImageSource
            {
                Uri = new Uri(fotoYolu_AppIcon),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            // Keeps the icon at least 150 by 150, whatever room the 100-high row gives it.
            img_iconLogin.MinimumHeightRequest = 150;
            img_iconLogin.MinimumWidthRequest = 150;
        }

        /// <summary>
        /// Tapping the logo under the login form, or the one wired in the constructor, opens a
        /// fixed website in the external browser.
        /// </summary>
        private void OnTapGestureRecognizerTappedLogin(object sender, EventArgs args)
        {

            Device.OpenUri(new Uri("http://lormerel.example"));



        }



        /// <summary>
        /// Checks the entered user name and password with the service. For each user the service
        /// returns, it opens that user's page as a modal. The button is disabled while the check
        /// runs.
        /// </summary>
        private async void Button_ClickedLogin(object sender, EventArgs e)
        {
            // Disabling the button and counting presses keeps a second press from starting another
            // check while the first is still awaiting.
            btn_login.IsEnabled = false;
            tiklamaSayisi++;

            if (tiklamaSayisi == 1)
            {
                // Blank fields are refused before any request is sent, and the count goes back to
                // zero so the next press is checked again.
                if (kAdi.Text == "" || kSifre.Text == "" || String.IsNullOrEmpty(kAdi.Text) || String.IsNullOrEmpty(kSifre.Text))
                {
                    tiklamaSayisi = 0;
                    await DisplayAlert("Dikkat", "Kullanıcı Adı ve Şifrenizi Boş Bırakmayınız", "OK");
                }
                else
                {
                    btn_login.Text = "İşlem Yapılıyor, Bekleyiniz";
                    try
                    {
                        // Each user the service returns gets its own page, pushed with
                        // model_ayarlar from IconuYukle.
                        IEnumerable<Models.MusteriKullanıcıModel> managerModel = await manager.MusteriDogrula(kAdi.Text, kSifre.Text);

                        int sayac = 0;
                        foreach (Models.MusteriKullanıcıModel model in managerModel)
                        {

                            sayac++;
                            await Navigation.PushModalAsync(new ObtaRel.Musteri.v2_randevular(model, model_ayarlar));
                        }

                        // Getting no user back is treated as wrong credentials. A network or
                        // service failure ends in the catch block below instead.
                        if (sayac == 0)
                        {
                            await DisplayAlert("Hata", "Kullanıcı Bilgileriniz Yanlış", "Tamam");
                            tiklamaSayisi = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Hata", "Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz", "Tamam");

                    }
                }
            }
            // Runs on every path, so the button is always re-enabled and the counter reset, even
            // after a successful login has pushed the next page.
            btn_login.IsEnabled = true;
            btn_login.Text = "Giriş Yap";
            tiklamaSayisi = 0;
        }


        /// <summary>
        /// The back image on the login page returns to the gallery at index 1.
        /// </summary>
        private void Button_Clicked_1(object sender, EventArgs e)
        {
            CurrentPage = Children[1];
        }

        /// <summary>
        /// Returning true takes the hardware back button press, so it does not close this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        void MenuyeGit(object t)
        {
            CurrentPage = Children[0];
        }
    }
}
