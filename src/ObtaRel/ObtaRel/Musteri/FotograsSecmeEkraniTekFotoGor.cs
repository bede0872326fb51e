/*
 * Opens one image full screen so it can be zoomed and panned. The image is rebuilt from the source
 * text of a CachedImage already shown elsewhere, and a PinchToZoomContainer wraps it. The page
 * uses a two-row grid: the top row holds a semi-transparent caption, and the bottom row holds the
 * image on top of a loading spinner. Colours come from the AyarlarModel settings.
 */
using System;
using Gallery1.Models;
using Xamarin.Forms;
using FFImageLoading.Forms;
using ObtaRel.Tools;



namespace ObtaRel.Musteri
{
    public class FotograsSecmeEkraniTekFotoGor : ContentPage
    {

        int sayac = 0;

        public FotograsSecmeEkraniTekFotoGor
            (FFImageLoading.Forms.CachedImage imaj2, string yaziAdi,
            AyarlarModel ayarlar)
        {

            GC.Collect();

            CachedImage imaj = new CachedImage();
            imaj.HorizontalOptions = LayoutOptions.FillAndExpand;
            imaj.VerticalOptions = LayoutOptions.Fill;
            imaj.Aspect = Aspect.AspectFit;
            // The source's text is cut at the first '?' and its "Uri: " prefix is removed. For
            // example, "Uri: <path>?<query>" becomes "<path>", so any query part is dropped before
            // the image loads again.
            string link = imaj2.Source.ToString().Split('?')[0].Replace("Uri: ", "");
            imaj.Source = link;
            





            BackgroundColor = Color.FromHex(ayarlar.color_background);


            ActivityIndicator yukleniyor = new ActivityIndicator
            {
                Color = Color.FromHex(ayarlar.appYaziRengi)
            };
            yukleniyor.HorizontalOptions = LayoutOptions.FillAndExpand;
            yukleniyor.VerticalOptions = LayoutOptions.Center;
            yukleniyor.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            // The spinner binds to the new image's IsLoading, not to the page, so it runs only
            // while this image is loading.
            yukleniyor.BindingContext = imaj;


            Grid detayGridi = new Grid()
            {
                BackgroundColor = Color.Transparent,
                RowDefinitions = {
                new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                },
                ColumnDefinitions = {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };

            Label yukariLabel = new Label()
            {
                Text = yaziAdi,
                BackgroundColor = Color.FromHex(ayarlar.color_background),
                TextColor = Color.FromHex(ayarlar.appYaziRengi),
                Opacity = 0.6,
            };

            PinchToZoomContainer zoomContainer = new PinchToZoomContainer();
            zoomContainer.Content = imaj;


            // Children added later are drawn on top, so the zoom container covers the spinner in
            // the shared row.
            detayGridi.Children.Add(yukleniyor);
            detayGridi.Children.Add(zoomContainer);
            detayGridi.Children.Add(yukariLabel);



            Grid.SetRow(yukleniyor, 1);
            Grid.SetRow(zoomContainer, 1);
            Grid.SetRow(yukariLabel, 0);



            Content = detayGridi;
        }


        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // The counter lets only the first tap start PopModalAsync; later taps do nothing.
            if (sayac == 0)
            {
                Navigation.PopModalAsync();
                sayac++;
            }
        }
    }
}
