/*
 * Shows a Xamarin.Forms page listing the process entries of one appointment, identified by the id
 * passed to the constructor. The constructor builds a header bar with a back image and a title,
 * and adds it and a divider line to a shared vertical stack. It then starts an asynchronous load
 * and sets that stack as the page content. The load fetches the entries from ServiceManager,
 * orders them by descending ID and appends a scrolling list to the same stack after the
 * constructor has returned. Tapping the back image pops the top page off the modal navigation
 * stack.
 */
using System;
using System.Linq;
using Gallery1.Models;
using Gallery1.Provider;
using Xamarin.Forms;

namespace Gallery1.Musteri
{
    public class mis_surecler : ContentPage
    {
        /// <summary>
        /// Service client, used only by SurecYukle to fetch the entries.
        /// </summary>
        private readonly ServiceManager src = new ServiceManager();
        /// <summary>
        /// Root stack shared by the constructor, which adds the header and divider, and by
        /// SurecYukle, which adds the scroll view last. Spacing 0 keeps these pieces flush against
        /// each other.
        /// </summary>
        private StackLayout stak = new StackLayout()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Fill,
            Spacing = 0,
        };

        /// <summary>
        /// Divider under the header; the constructor replaces its white colour with the settings'
        /// text colour.
        /// </summary>
        private BoxView box = new BoxView()
        {
            BackgroundColor = Color.White,
            HeightRequest = 1,
            HorizontalOptions = LayoutOptions.FillAndExpand
        }

        ;
        /// <summary>
        /// Read by SurecYukle, so it must be assigned before that call.
        /// </summary>
        int RandevuID;
        public mis_surecler(int randevuID, AyarlarModel ayarlar)
        {
            // Assigned before SurecYukle runs, because the load passes this field to the service.
            RandevuID = randevuID;

            BackgroundColor = Color.FromHex(ayarlar.color_background);

            box.BackgroundColor = Color.FromHex(ayarlar.appYaziRengi);

            var geriTap = new TapGestureRecognizer();
            geriTap.Tapped += OnButtonClicked;

            // One 50-unit row with two columns: a fixed 50-wide column holding the back image and
            // a star column taking the remaining width for the title.
            var grid1 = new Grid
            {
                BackgroundColor = Color.FromHex(ayarlar.color_menuBar),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                    {
                        new RowDefinition
                            {
                                Height=50
                            }
                    },

                ColumnDefinitions =
                {
                                            new ColumnDefinition
                                                        {
                                                            Width =50
                                                        },
                                            new ColumnDefinition
                                                        {
                                                            Width = new GridLength(1, GridUnitType.Star)
                                                        },

                                                    },

                Children =
                                {
                                    { new Image()
                                                            {
                                                                BackgroundColor = Color.Transparent,
                                                                WidthRequest = 50,
                                                                HeightRequest = 50,
                                                                HorizontalOptions=LayoutOptions.Start,
                                                                VerticalOptions=LayoutOptions.Start,
                                                                Source = new UriImageSource
                                                                {
                                                                    Uri = new Uri(String.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", ayarlar.appBackButtonImage)),
                                                                    CachingEnabled = true,
                                                                    CacheValidity = new System.TimeSpan(5, 0, 0, 0)
                                                                },

                                                              GestureRecognizers =
                                                            {
                                                                geriTap
                                                            }

                                                            }
                                    ,0, 0},
                                    { new Label
                                            {
                                                    Text="SÜREÇ",
                                                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                                                    HorizontalOptions = LayoutOptions.Start,
                                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                                    TextColor= Color.FromHex(ayarlar.appSayfaBaslikRengi),
                                        },1, 0},

                                    }
            };
            {
                stak.Children.Add(grid1);
                stak.Children.Add(box);
            }


            // Not awaited, so the constructor goes on and sets Content at once. The list only
            // appears below the header once the fetch completes.
            SurecYukle(ayarlar);

            Content = stak;
        }

        async void SurecYukle(AyarlarModel ayarlar)
        {
            var Surec = await src.SurecGetir(RandevuID);
            // Orders entries by descending ID; for example, IDs 3, 7 and 5 are shown as 7, 5, 3.
            var liste = Surec.OrderByDescending(x => x.ID);
            StackLayout stak_surecler = new StackLayout();
            ScrollView srl = new ScrollView()
            {
                Content = stak_surecler
            };
            foreach (var lst in liste)
            {
                // Each entry is drawn as three labels: title in large text, date in small text and
                // description in medium text.
                StackLayout stak_surec = new StackLayout()
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    Spacing = 5,
                    Children =
                {
                    new Label  {

                            FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                            TextColor=Color.FromHex(ayarlar.appYaziRengi),
                            Text  = lst.surecBaslik.ToString()
                    },
                    new Label
                        { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                          TextColor=Color.FromHex(ayarlar.appYaziRengi),
                          Text = string.Format("{0:dd/MM/yyyy HH:mm}",lst.surecTarihi)
                        },

                    new Label {
                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                        TextColor = Color.FromHex(ayarlar.appYaziRengi),
                        Text = lst.surecAciklama
                    }


                }
                };

                // A divider follows every entry, including the last one.
                var cizgi = new BoxView()
                {
                    BackgroundColor = Color.FromHex(ayarlar.appYaziRengi),
                    HeightRequest = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };


                stak_surecler.Children.Add(stak_surec);
                stak_surecler.Children.Add(cizgi);
            }
            // The scroll view is attached only after every entry is built, so the whole list
            // appears at once. With no entries, an empty scroll view is added.
            stak.Children.Add(srl);



        }

        async void OnButtonClicked(object sender, EventArgs e)
        {
            // Removes the topmost modal page, which returns to whatever page pushed this one.
            await Navigation.PopModalAsync();
        }

    }
}
