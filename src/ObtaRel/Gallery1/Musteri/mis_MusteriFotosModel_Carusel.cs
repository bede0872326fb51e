/*
 * Shows a set of photos as a swipeable carousel with one full-screen page per photo, opening on
 * the page whose source matches the chosen image. Each photo's address is rewritten to ask for a
 * resized, cached copy. Each page stacks a loading spinner under a pinch-to-zoom container in a
 * single grid cell. The pinch and pan handlers scale and move the carousel page itself, sharing
 * the start values recorded when a gesture begins, and a tap closes the modal page once.
 */
using FFImageLoading.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gallery1.Models;
using Newtonsoft.Json;
using ObtaRel.Tools;
namespace Gallery1.Musteri
{
    public class MyViewCell : ViewCell
    {
        public MyViewCell()
        {

        }
    }

    public class mis_MusteriFotosModel_Carusel : CarouselPage
    {
        /// <summary>
        /// Counts taps that have already closed the page.
        /// </summary>
        int sayac=0;
        const double MIN_SCALE = 1;
        const double MAX_SCALE = 8;
        const double OVERSHOOT = 0.15;
        /// <summary>
        /// Recorded when a gesture starts and read by later Running updates of that gesture.
        /// </summary>
        double StartX, StartY, StartScale;

        public mis_MusteriFotosModel_Carusel(List<CachedImage> model_fotos, CachedImage setImage, AyarlarModel ayarlar)
        {
                Scale = 1;
                TranslationX = TranslationY = 0;
                AnchorX = AnchorY = 0;
            try
            {
                GC.Collect();
                this.BackgroundColor = Color.FromHex(ayarlar.color_background);
                foreach (var img in model_fotos)
                {
                    var imageToAdd = new CachedImage { Source = img.Source, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Fill };

                    // For a UriImageSource the string starts with "Uri: ", so ".../a.jpg?w=300"
                    // becomes ".../a.jpg?w=1024&mode=max" after the old query is dropped and the
                    // prefix removed.
                    string _imagesource = imageToAdd.Source.ToString();
                    string[] _imageparse = _imagesource.Split('?');
                    imageToAdd.Source = new UriImageSource { Uri = new Uri(_imageparse[0].Replace("Uri: ", "") + "?w=1024&mode=max"), CachingEnabled = true, CacheValidity = new TimeSpan(5, 0, 0, 0) };

                    var activityIndicator = new ActivityIndicator
                    {
                        Color = Color.FromHex(ayarlar.appSayfaBaslikRengi),
                    };
                    // The spinner runs while the image's IsLoading is true; it is added to the
                    // cell first, so the image is drawn over it.
                    activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                    activityIndicator.BindingContext = imageToAdd;
                    PinchToZoomContainer img_pin = new PinchToZoomContainer
                    {
                        Content = imageToAdd
                    };
                    Grid view = new Grid { BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Fill, RowDefinitions ={
                                new RowDefinition {Height = new GridLength (1, GridUnitType.Star)}}, ColumnDefinitions={
                                new ColumnDefinition {Width = new GridLength (1,GridUnitType.Star) }}
                    };
                    view.Children.Add(activityIndicator, 0, 0);
                    view.Children.Add(img_pin, 0, 0);
                    this.Children.Add(new ContentPage { BackgroundColor = Color.FromHex(ayarlar.color_background), Content = view });
                }

                // Sources are matched with ==; if none match, the index is -1 and the Children
                // indexer throws, which lands in the catch below.
                int selectionIndex = model_fotos.FindIndex(i => i.Source == setImage.Source);
                CurrentPage = this.Children[selectionIndex];
               
            }
            catch (Exception e)
            {
                // Any failure while building shows an alert; pages added before the failure stay
                // in the carousel.
                DisplayAlert("Hata", "Bir Hata Oluştu", "Tamam");
            }

        }

       
    
        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Panning only happens while zoomed in past 1.
            if (Scale > MIN_SCALE)
            { // Only pan if we're zoomed in
                switch (e.StatusType)
                {
                    case GestureStatus.Started:
                        // Store the translation delta's of the wrapped image
                        StartX = (1 - AnchorX) * Width;
                        StartY = (1 - AnchorY) * Height;
                        break;

                    case GestureStatus.Running:
                        // The offset is kept within half the page size in each direction.
                        TranslationX = Clamp(StartX + (e.TotalX * Scale), -Width / 2, Width / 2);
                        TranslationY = Clamp(StartY + (e.TotalY * Scale), -Height / 2, Height / 2);
                        break;
                }
            }
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            switch (e.Status)
            {
                case GestureStatus.Started:
                    StartScale = Scale;
                    AnchorX = e.ScaleOrigin.X;
                    AnchorY = e.ScaleOrigin.Y;
                    break;

                case GestureStatus.Running:
                    // Calculate the scale factor to be applied.
                    double targetScale = Scale + ((e.Scale - 1) * StartScale);
                    // The range is wider than 1 to 8 so the pinch can overshoot; Completed
                    // animates the scale back inside that range.
                    Scale = Clamp(targetScale, 0.85, 9.2);
                    break;
                case GestureStatus.Completed:
                    if (Scale > MAX_SCALE)
                    {
                        this.ScaleTo(MAX_SCALE, 250, Easing.SpringOut);
                    }
                    else if (Scale < MIN_SCALE)
                    {
                        this.ScaleTo(MIN_SCALE, 250, Easing.SpringOut);
                    }
                    break;
            }
        }

        public static double Clamp(double value, double min, double max)
        {
            // For example, Clamp(12, 0.85, 9.2) returns 9.2, and Clamp(0.5, 0.85, 9.2) returns
            // 0.85.
            return value < min ? min : value > max ? max : value;
        }

        protected override void OnCurrentPageChanged()
        {
 
        }
        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // This guard means repeated taps pop the modal only once.
            if(sayac==0)
            {
                Navigation.PopModalAsync();
                sayac++;
            }         
        }
    }
}
