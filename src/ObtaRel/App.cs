using System;
using System.Threading.Tasks;
using Gallery1.Musteri;
using Gallery1.Provider;
using Gallery1.Starting;
using Xamarin.Forms;

namespace LormeRelMobilApp_Temiz_27_10_2021
{
    /// <summary>
    /// The shared app that MainActivity loads: the main carousel once the API answers with the
    /// settings, else the page that names the unreachable address.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            try
            {
                // The constructor cannot await, so the settings are asked for off the UI thread.
                Task.Run(() => new ServiceManager().AyarlariGetir(1)).Wait();
                MainPage = new mainNav3_Carusel();
            }
            catch (Exception)
            {
                MainPage = new SunucuYok();
            }
        }
    }
}
