/*
 * Opens one image, given by URL text, full screen for zooming and panning. The "Uri: " prefix is
 * removed, and a UriImageSource is built that caches the download for five days. A
 * PinchToZoomContainer wraps the image in a single-cell grid. It shares that cell with a spinner
 * bound to the image's IsLoading.
 */
using System;
using Gallery1.Models;
using ObtaRel.Tools;
using Xamarin.Forms;
using FFImageLoading.Forms;

namespace ObtaRel.Tasarim1
{
    public class fotografGoruntule_tekSayfa : ContentPage
    {


        int sayac = 0;

        public fotografGoruntule_tekSayfa
            ( string imgSource, AyarlarModel ayarlar)
        {
            GC.Collect();

            CachedImage imaj = new CachedImage();

            // Unlike a cut at '?', this keeps any query part. The Uri constructor below throws if
            // the remaining text is not a valid absolute URI.
            string link = imgSource.Replace("Uri: ", "");

            UriImageSource _source = new UriImageSource();
            _source.Uri = new Uri(link);
            _source.CachingEnabled = true;
            // TimeSpan(5, 0, 0, 0) means 5 days, 0 hours, 0 minutes and 0 seconds of cache
            // validity.
            _source.CacheValidity = new System.TimeSpan(5, 0, 0, 0);
            imaj.Source = _source;




            imaj.HorizontalOptions = LayoutOptions.FillAndExpand;
            imaj.VerticalOptions = LayoutOptions.Fill;

            BackgroundColor = Color.FromHex(ayarlar.color_background);


            ActivityIndicator yukleniyor = new ActivityIndicator
            {
                Color = Color.FromHex(ayarlar.appYaziRengi)
            };
            yukleniyor.HorizontalOptions = LayoutOptions.FillAndExpand;
            yukleniyor.VerticalOptions = LayoutOptions.Center;
            yukleniyor.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            yukleniyor.BindingContext = imaj;


            Grid detayGridi = new Grid()
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                RowDefinitions = {
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
            },
                ColumnDefinitions = {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
            }
            };

            detayGridi.Children.Add(yukleniyor, 0, 0);

            PinchToZoomContainer zoomContainer = new PinchToZoomContainer();
            zoomContainer.Content = imaj;


            // Both children sit in cell (0, 0); the container is added last, so it is drawn over
            // the spinner.
            detayGridi.Children.Add(zoomContainer, 0, 0);



            Content = detayGridi;
        }

        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // Only the first tap starts PopModalAsync; later taps do nothing.
            if (sayac == 0)
            {
                Navigation.PopModalAsync();
                sayac++;
            }
        }
    }
}
