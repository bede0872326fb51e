using Gallery1.Karsilastirma;
using Gallery1.Models;
using Gallery1.ParamModels;
using Gallery1.Ui;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObtaRel.YeniAnaSayfa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Giris : ContentPage
    {
        /// <summary>
        /// Loads the markup from Giris.xaml, which holds a single centered welcome label.
        /// </summary>
        public Giris()
        {
            InitializeComponent();
        }
    }
}
