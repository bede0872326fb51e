/*
 * Loads the settings and portfolio categories from ServiceManager, colors the page from those
 * settings, and adds one card per category (name label above a 200x200 cover image) to the stak
 * layout. The ayarlar and portfolioTurleri_model_ fields are filled by the loader and read later
 * by the tap handler. That handler turns a tapped image's source back into the category's
 * kapakFoto value and opens the portfolio page modally with that category and the settings.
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
	public partial class portfolio_cat : ContentPage
    {
        /// <summary>
        /// Replaced by the loaded settings; until then it holds a default instance.
        /// </summary>
        AyarlarModel ayarlar = new AyarlarModel();
         ServiceManager src = new ServiceManager();
        /// <summary>
        /// Filled by the loader and searched by the tap handler to map a cover image back to its
        /// category.
        /// </summary>
        List<PortfolioKategoriModel> portfolioTurleri_model_ = new List<PortfolioKategoriModel>();


        public portfolio_cat ()
		{
			InitializeComponent ();
            try
            {
                CekimTurleriYukle();
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// async void, so the constructor does not wait for it and an exception thrown after the
        /// first await bypasses the constructor's catch; a failed request is reported here.
        /// </summary>
        public async void CekimTurleriYukle()
        {

          
            IEnumerable<PortfolioKategoriModel> kategoriler;
            try
            {
                // Only the last returned settings item is kept; if none is returned, the default
                // instance stays.
                foreach (var data in await src.AyarlariGetir(1))
                {
                    ayarlar = data;
                }
                kategoriler = await src.PortfolioTurleriGetir();
            }
            catch (Exception)
            {
                await DisplayAlert("Hata", "Bir Hata Oluştu, İnternet Bağlantınızı Kontrol Ediniz", "Tamam");
                return;
            }
            // Both requests have succeeded at this point, so the page is styled and filled only
            // when the settings and categories both loaded.
            portfolioTurleri_model_ = kategoriler.ToList();
            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);
            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);
            lbl_enBaslik.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
            // One recognizer is shared by every cover image; the handler tells them apart by the
            // sender.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.NumberOfTapsRequired = 1;
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                OnTapGestureRecognizerTapped(s, e);
            };
            foreach (var data in kategoriler)
            {

                // For kapakFoto "a.jpg" this gives domainAdi + fotoKlasorYolu +
                // "a.jpg?h=200&w=200&mode=crop"; the tap handler strips these same parts back off.
                string img_url_ = string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}?h=200&w=200&mode=crop", data.kapakFoto);
                Image kapak_img_ = new Image
                {
                    WidthRequest = 200,
                    HeightRequest = 200,
                    Source = new UriImageSource
                    {
                        Uri = new Uri(img_url_),
                        CachingEnabled = false,
                        CacheValidity = new System.TimeSpan(5, 0, 0, 0)
                    }

                };
                Label lbl_ = new Label
                {
                    TextColor = Color.White,
                    Text = data.KategoriAdi,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
                };

                StackLayout stak_scroll = new StackLayout
                {
                    BackgroundColor = Color.FromHex(ayarlar.color_topBar),
                    Padding = new Thickness(10, 10, 10, 10),
                    VerticalOptions = LayoutOptions.Start,
                    Spacing = 10,
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        lbl_,
                            kapak_img_
                    }
                };
                // Only the image is tappable, not the label or card background.
                kapak_img_.GestureRecognizers.Add(tapGestureRecognizer);

                // The indicator is bound to the image's IsLoading, so it spins while that cover
                // downloads; it is placed after the card.
                var progress = new ActivityIndicator { Color = new Color(0.5) };
                progress.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                progress.BindingContext = kapak_img_;
                stak.Children.Add(stak_scroll);
                stak.Children.Add(progress);
            }
        }

        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            Image tappedImage = (Image)sender;
            // Relies on the source's text being "Uri: " followed by the URL built in the loader,
            // so removing the prefix and query leaves the bare kapakFoto, e.g. "a.jpg".
            string yol_ = tappedImage.Source.ToString();
            yol_ = yol_.Replace("Uri: " + ayarlar.domainAdi + ayarlar.fotoKlasorYolu, "");
            yol_ = yol_.Replace("?h=200&w=200&mode=crop", "");
            // If no category matches, Find returns null and that null is passed to the portfolio
            // page.
            var gelen_model = portfolioTurleri_model_.Find(i => i.kapakFoto == yol_);
            Navigation.PushModalAsync(new portfolio(gelen_model, ayarlar));
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // Closes this modal page with animation.
            Navigation.PopModalAsync(true);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
        }
    }
}
