/*
 * Shows a fixed error page: a pink screen with one large black label saying the server connection
 * could not be made.
 */
using Xamarin.Forms;

namespace ObtaRel.Starting
{
    public class ApiKontrol : ContentPage
    {
        public ApiKontrol()
        {
            BackgroundColor = Color.Pink;
            Content = new Label() {
                Text = "Sunucu bağlantı kurulamadı...",
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))

            };

        }
    }
}
