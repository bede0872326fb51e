/*
 * Shows a page whose only content is one centered label, built from a new ServiceManager's Url
 * followed by a Turkish message that no connection to it could be made.
 */
using Gallery1.Provider;

using Xamarin.Forms;

namespace Gallery1.Starting
{
    class SunucuYok : ContentPage
    {
        public SunucuYok()
        {
            ServiceManager src = new ServiceManager();
            Label label = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = src.Url + " ile bağlantısı sağlanamadı"

            };

            Content = label;

        }
    }
}
