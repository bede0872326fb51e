using System;

using Xamarin.Forms;
using ObtaRel.Extensions;
using Gallery1.Models;

namespace ObtaRel.Tools
{
    /// <summary>
    /// Wraps one view so it can be pinch-zoomed, panned and closed with a tap. All transforms act
    /// on Content, so Content must be set before any gesture arrives.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        /// <summary>
        /// The scale never drops below 1. xOffset and yOffset hold the translation left by the last
        /// finished gesture, so the next pinch or pan continues from there.
        /// </summary>
        double currentScale = 1;
        double xOffset = 0;
        double yOffset = 0;
        double startX=0;
        double startY = 0;

        double startScale = 1;
        /// <summary>
        /// Counts taps so that only the first tap pops the modal page, and later taps pop nothing
        /// else.
        /// </summary>
        int sayac = 0;
        public PinchToZoomContainer()
        {

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.NumberOfTapsRequired = 1;
            var pinchGesture = new PinchGestureRecognizer();
            var panGesture = new PanGestureRecognizer();

            tapGestureRecognizer.Tapped += OnTapGestureRecognizerTapped;
            pinchGesture.PinchUpdated += OnPinchUpdated;
            panGesture.PanUpdated += OnPanUpdated;

            this.GestureRecognizers.Add(tapGestureRecognizer);
            this.GestureRecognizers.Add(pinchGesture);
            this.GestureRecognizers.Add(panGesture);

        }


        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {

            if (e.Status == GestureStatus.Started)
            {
                // Store the current scale factor applied to the wrapped user interface element,
                // and zero the components for the center point of the translate transform.
                startScale = Content.Scale;

                // The translation math below is measured from the top-left corner, so the anchor
                // is moved there to match what is rendered.
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }

            // Update center point.
            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                currentScale += (e.Scale - 1) * startScale;
                // Keeps the content from shrinking below its laid-out size.
                currentScale = Math.Max(1, currentScale);

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the X pixel coordinate.
                double renderedX = Content.X + xOffset;
                double deltaX = renderedX / Width;
                // For example, a container 400 wide holding content 400 wide at startScale 2 gives
                // 0.5.
                double deltaWidth = Width / (Content.Width * startScale);
                double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the Y pixel coordinate.
                double renderedY = Content.Y + yOffset;
                double deltaY = renderedY / Height;
                double deltaHeight = Height / (Content.Height * startScale);
                double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Calculate the transformed element pixel coordinates.
                double targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                double targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                // Apply translation based on the change in origin.
                Content.TranslationX = targetX.Clamp(-Content.Width * (currentScale - 1), 0);
                Content.TranslationY = targetY.Clamp(-Content.Height * (currentScale - 1), 0);

                // Apply scale factor.
                Content.Scale = currentScale;
            }

            // Store the translation delta's of the wrapped user interface element.
            if (e.Status == GestureStatus.Completed)
            {
                // The offsets are saved only on Completed, so the next gesture starts from the
                // final translation.
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
            }
        }


        public void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {

                
                case GestureStatus.Started:

                    // The starting totals are subtracted later, so only the movement since this
                    // pan began is added to the saved offset.
                    startX = e.TotalX;
                    startY = e.TotalY;
                    Content.AnchorX = 0;
                    Content.AnchorY = 0;

                    break;

                case GestureStatus.Running:



                    // This is how far the scaled content overhangs the container. At scale 2 and
                    // width 300, maxX is 300, so TranslationX stays within -300..0.
                    double maxX = Content.Scale * Content.Width - Content.Width;
                    Content.TranslationX = Math.Min(0, Math.Max(-maxX, xOffset + e.TotalX - startX));

                    double maxY = Content.Scale * Content.Height - Content.Height;
                    Content.TranslationY = Math.Min(0, Math.Max(-maxY, yOffset + e.TotalY - startY));

                    break;

                case GestureStatus.Completed:

                    xOffset = Content.TranslationX;
                    yOffset = Content.TranslationY;

                    break;
            }
        }

        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            if (sayac == 0)
            {
                // The pop is not awaited, and sayac is raised right after it, so a tap during the
                // pop does nothing.
                Navigation.PopModalAsync();
                sayac++;
            }
        }

    }
}
