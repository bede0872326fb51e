/*
 * Code-behind for a XAML page; the constructor only loads its compiled layout.
 */
using Gallery1.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObtaRel.YeniAnaSayfa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Giris : ContentPage
    {
        public Giris()
        {
            InitializeComponent();
        }
    }
}
