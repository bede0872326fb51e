/*
 * Shows one album's detail page: its photos and the message thread with the studio, colored and
 * iconed from the settings model, plus a box for the customer to send a new message. The
 * constructor styles the page and then starts two async loaders without awaiting them, so photos
 * and messages appear after the page is built, in whatever order the server answers. Photos are
 * grouped into top-level spreads with their update images listed beneath. Sending a message saves
 * it, notifies the studio only on success, and then reloads the thread through the same loader the
 * constructor used.
 */
using Gallery1.Provider;
using System;


using System.Net.Http;
using Newtonsoft.Json;
using Gallery1.Models;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using ObtaRel.Tasarim1;

namespace Gallery1.Musteri
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class mis_albumDetayi : ContentPage
    {
        /// <summary>
        /// Single service client used for every server call on this page: loading photos, loading
        /// messages, saving a message and saving the notification.
        /// </summary>
        private readonly ServiceManager manager = new ServiceManager();

        /// <summary>
        /// These defaults are replaced in the constructor; MesajiKaydet and the message reload read
        /// these fields rather than the constructor parameters, so they must be assigned before any
        /// send.
        /// </summary>
        MusteriKullanıcıModel MusteriModelim = new MusteriKullanıcıModel();
        AlbumlerModel AlbumModelim = new AlbumlerModel();
        AyarlarModel AyarlarModelim = new AyarlarModel();
        List<Image> allImageList = new List<Image>();
        /// <summary>
        /// Builds the page from the album, the settings and the logged-in customer; every color is
        /// parsed with Color.FromHex, so each color setting must be a valid hex string or
        /// construction fails.
        /// </summary>
        public mis_albumDetayi(AlbumlerModel albumModel, AyarlarModel ayarlar, MusteriKullanıcıModel musteri)

        {
            InitializeComponent();
            MusteriModelim = musteri;
            AlbumModelim = albumModel;
            AyarlarModelim = ayarlar;
            var tap_Back = new TapGestureRecognizer();
            tap_Back.Tapped += Button_Clicked_3;
            // Icon URLs are the plain concatenation of domainAdi, fotoKlasorYolu and the file
            // name, so the first two must already contain any separating slashes; images are
            // cached for five days.
            btn_back.Source = new UriImageSource()
            {
                Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", ayarlar.appBackButtonImage)),
                CachingEnabled = true,
                CacheValidity = new System.TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(tap_Back);

            var tap_exit = new TapGestureRecognizer();
            tap_exit.Tapped += Button_Clicked;
            btn_exit.Source = new UriImageSource()
            {
                Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", ayarlar.appExitButtonImage)),
                CachingEnabled = true,
                CacheValidity = new System.TimeSpan(5, 0, 0, 0)
            };
            btn_exit.GestureRecognizers.Add(tap_exit);
            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);

            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);

            stak_ic.BackgroundColor = Color.FromHex(ayarlar.color_background);

            txt_albumAdi.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
            txt_albumAdi.Text = albumModel.AlbumAdi;

            btn_mesaj.BackgroundColor = Color.Transparent;
            btn_mesaj.BorderColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_mesaj.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_mesaj.BorderWidth = 1;
            box3.BackgroundColor = Color.FromHex(ayarlar.appCerceveRengi);
            boxEnd.BackgroundColor = Color.FromHex(ayarlar.appCerceveRengi);


            lbl_mesajBaslik.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            lbl_mesajBoxBaslik.TextColor = Color.FromHex(ayarlar.appYaziRengi);



            txt_mesaj.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            txt_mesaj.BackgroundColor = Color.FromHex(ayarlar.appCerceveRengi);
            // Neither call is awaited: each is async void and fills its own container when its
            // request completes, and an exception in either is not observed by the constructor.
            AlbumFotograflariniYukle(albumModel, ayarlar, musteri);
            MesajlariYukle(albumModel, ayarlar, musteri);
        }
        /// <summary>
        /// Rebuilds the message list from the server, one block per message, with the customer's
        /// messages right-aligned on the frame color and the studio's left-aligned without a
        /// background.
        /// </summary>
        async void MesajlariYukle(AlbumlerModel album, AyarlarModel ayarlar, MusteriKullanıcıModel musteri)
        {

            var mesajList = await manager.MesajlariGetir(album.AlbumID);

            // Clearing first keeps the list from doubling when this runs again after a send.
            stak_mesajlar.Children.Clear();
            foreach (var item in mesajList)
            {
                StackLayout stakMesaj = new StackLayout() { Orientation = StackOrientation.Vertical, Spacing = 0 };
                stakMesaj.VerticalOptions = LayoutOptions.Start;
                Label lblGonderen = new Label() { FontAttributes = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), TextColor = Color.FromHex(ayarlar.appYaziRengi), };
                Label lblGonderilenTarih = new Label() { FontAttributes = FontAttributes.Italic, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)), TextColor = Color.FromHex(ayarlar.appYaziRengi), };
                Label lblGonderilenMesaj = new Label() { FontAttributes = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), TextColor = Color.FromHex(ayarlar.appYaziRengi), };


                // A message whose YazanFirmaUserID renders as empty text is treated as written by
                // the customer and shown under the customer's name; any other value is treated as
                // a studio message.
                if (string.IsNullOrEmpty(item.YazanFirmaUserID.ToString()))
                {
                    lblGonderen.HorizontalTextAlignment = TextAlignment.End;
                    lblGonderilenTarih.HorizontalTextAlignment = TextAlignment.End;
                    lblGonderilenMesaj.HorizontalTextAlignment = TextAlignment.End;
                    lblGonderen.Text = musteri.MusteriAdiSoyadi;
                    lblGonderilenTarih.Text = String.Format("{0:dd/MM/yyyy HH:mm}", item.EklemeTarihi);
                    lblGonderilenMesaj.Text = item.Mesaj;

                    stakMesaj.Children.Add(lblGonderen);
                    stakMesaj.Children.Add(lblGonderilenTarih);
                    stakMesaj.HorizontalOptions = LayoutOptions.End;
                    stakMesaj.Children.Add(lblGonderilenMesaj);
                    stakMesaj.Padding = new Thickness(5, 5, 10, 5);
                    stakMesaj.Margin = new Thickness(10, 0, 5, 0);
                    stakMesaj.BackgroundColor = Color.FromHex(ayarlar.appCerceveRengi);
                    stak_mesajlar.Children.Add(stakMesaj);
                }
                else
                {
                    lblGonderen.HorizontalTextAlignment = TextAlignment.Start;
                    lblGonderilenTarih.HorizontalTextAlignment = TextAlignment.Start;
                    lblGonderilenMesaj.HorizontalTextAlignment = TextAlignment.Start;
                    // Studio messages carry no sender name here, so the host part of the
                    // configured domain is shown instead; domainAdi must be an absolute URI or
                    // this throws.
                    Uri uri = new Uri(ayarlar.domainAdi);
                    lblGonderen.Text = uri.Host;
                    lblGonderilenTarih.Text = String.Format("{0:dd/MM/yyyy HH:mm}", item.EklemeTarihi);
                    lblGonderilenMesaj.Text = item.Mesaj;



                    stakMesaj.Children.Add(lblGonderen);
                    stakMesaj.Children.Add(lblGonderilenTarih);
                    stakMesaj.HorizontalOptions = LayoutOptions.Start;
                    stakMesaj.Children.Add(lblGonderilenMesaj);
                    stakMesaj.Padding = new Thickness(10, 5, 5, 5);
                    stakMesaj.Margin = new Thickness(5, 0, 10, 0);
                    stak_mesajlar.Children.Add(stakMesaj);
                }

            }



        }
        /// <summary>
        /// Fetches every photo of the album, splits them into top-level photos and update photos,
        /// and adds one block per top-level photo with its updates listed under it; the container
        /// is not cleared, so this is meant to run once per page.
        /// </summary>
        async void AlbumFotograflariniYukle(AlbumlerModel albumModel, AyarlarModel ayarlar, MusteriKullanıcıModel musteri)
        {

            List<AlbumFotograflariModel> ustFotoList = new List<AlbumFotograflariModel>();
            List<AlbumFotograflariModel> altFotoList = new List<AlbumFotograflariModel>();
            var fotoList = await manager.AlbumFotograflariGetir(albumModel.AlbumID);

            // A photo with a FotografUstID is an update of that parent and goes to altFotoList; a
            // photo without one is a top-level spread.
            foreach (var item in fotoList)
            {
                if (!string.IsNullOrEmpty(item.FotografUstID.ToString()))
                {
                    altFotoList.Add(item);
                }
                else
                {
                    ustFotoList.Add(item);
                }

            }

            // Top-level photos are shown in SiraNo order; update photos whose parent id matches no
            // top-level photo are never drawn.
            ustFotoList = ustFotoList.OrderBy(o => o.SiraNo).ToList();
            int kacincisayfa = 1;
            for (int i = 0; i < ustFotoList.Count; i++)
            {

                AlbumFotograflariModel item = ustFotoList[i];

                StackLayout stk_albumFoto = new StackLayout();
                stk_albumFoto.Padding = new Thickness(0, 5, 0, 5);
                stk_albumFoto.Spacing = 0;
                stk_albumFoto.VerticalOptions = LayoutOptions.Start;


                Label lblAlbumSiraNo = new Label();
                // Each spread is labelled as two pages: the first gets 1-2, the second 3-4, the
                // third 5-6, because the counter advances by two per photo.
                lblAlbumSiraNo.Text = "Sayfa :  " + kacincisayfa.ToString() + "-" + (kacincisayfa + 1).ToString();
                kacincisayfa = kacincisayfa + 2;
                lblAlbumSiraNo.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
                lblAlbumSiraNo.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                lblAlbumSiraNo.FontAttributes = FontAttributes.Bold;
                lblAlbumSiraNo.FontAttributes |= FontAttributes.Italic;
                stk_albumFoto.Children.Add(lblAlbumSiraNo);

                var tapAlbumFoto = new TapGestureRecognizer();
                tapAlbumFoto.NumberOfTapsRequired = 1;
                tapAlbumFoto.Tapped += OnTapGestureRecognizerTapped;
                Image img_albumFotograflari = new Image() { HorizontalOptions = LayoutOptions.FillAndExpand, Aspect = Aspect.AspectFit };
                img_albumFotograflari.Source = new UriImageSource()
                {
                    Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", item.FotografYolu)),
                    CachingEnabled = true,
                    CacheValidity = new System.TimeSpan(5, 0, 0, 0)
                };
                img_albumFotograflari.GestureRecognizers.Add(tapAlbumFoto);
                stk_albumFoto.Children.Add(img_albumFotograflari);

                Label lblAlbumFotograflari = new Label() { Text = "(" + item.FotografYolu + ")-Yükleme Tarihi:" + String.Format("{0:dd/MM/yyyy HH:mm}", item.EklemeTarihi), FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)), TextColor = Color.FromHex(ayarlar.appYaziRengi) };
                stk_albumFoto.Children.Add(lblAlbumFotograflari);


                // Updates for this spread are shown oldest id first, each with its own tappable
                // image and a label naming the file and its upload time.
                var guncelFoto = altFotoList.Where(o => o.FotografUstID == item.FotografID).OrderBy(x => x.FotografID).ToList();

                if (guncelFoto.Count != 0)
                {
                    for (int g = 0; g < guncelFoto.Count; g++)
                    {
                        AlbumFotograflariModel itemAlt = guncelFoto[g];

                        var tapAlbumFotoAlt = new TapGestureRecognizer();
                        tapAlbumFotoAlt.NumberOfTapsRequired = 1;
                        tapAlbumFotoAlt.Tapped += OnTapGestureRecognizerTapped;
                        Image imgAltFoto = new Image() { HorizontalOptions = LayoutOptions.FillAndExpand, Aspect = Aspect.AspectFit };
                        imgAltFoto.Source = new UriImageSource()
                        {
                            Uri = new Uri(string.Format(ayarlar.domainAdi + ayarlar.fotoKlasorYolu + "{0}", itemAlt.FotografYolu)),
                            CachingEnabled = true,
                            CacheValidity = new System.TimeSpan(5, 0, 0, 0)
                        };
                        imgAltFoto.GestureRecognizers.Add(tapAlbumFotoAlt);
                        stk_albumFoto.Children.Add(imgAltFoto);

                        Label lblAltAlbumFotograflari = new Label() { Text = "Güncelleme (" + itemAlt.FotografYolu + ")-Yükleme Tarihi:" + String.Format("{0:dd/MM/yyyy HH:mm}", itemAlt.EklemeTarihi), FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)), TextColor = Color.FromHex(ayarlar.appYaziRengi) };
                        stk_albumFoto.Children.Add(lblAltAlbumFotograflari);

                    }
                }

                // A one-unit-high rule in the frame color, padded by five above and below, closes
                // each spread's block.
                BoxView bx = new BoxView();
                bx.BackgroundColor = Color.FromHex(ayarlar.appCerceveRengi);
                bx.HeightRequest = 1;

                StackLayout stk_bx = new StackLayout();
                stk_bx.Padding = new Thickness(0, 5, 0, 5);
                stk_bx.Children.Add(bx);

                stk_albumFoto.Children.Add(stk_bx);
                stak_fotograflar.Children.Add(stk_albumFoto);
            }

        }
        /// <summary>
        /// Shared tap handler for every album image; it opens the tapped image in a full-page
        /// viewer as a modal.
        /// </summary>
        void OnTapGestureRecognizerTapped(object sender, EventArgs e)
        {

            // The path passed on is the image source's string form up to the first question mark,
            // so any query part is dropped.
            string fotoPath = ((Image)sender).Source.ToString().Split('?')[0];
            Navigation.PushModalAsync(new fotografGoruntule_tekSayfa(fotoPath, AyarlarModelim));
        }
        /// <summary>
        /// The back icon closes this page, which is expected to have been pushed modally.
        /// </summary>
        private void Button_Clicked_3(object sender, EventArgs e)
        {
            Navigation.PopModalAsync(true);
        }
        /// <summary>
        /// Asks for confirmation before logging out; on confirm the whole navigation stack is
        /// dropped by replacing the main page, so no back navigation leads here.
        /// </summary>
        async void Button_Clicked(object sender, EventArgs e)
        {
            bool secim = await DisplayAlert("Güvenli Çıkış", "Çıkmak istediğinizden emin misiniz ?", "Çıkış Yap", "Vaz Geç");
            if (secim == true)
            {
                GC.Collect();
                Application.Current.MainPage = new mainNav3_Carusel();

            }
        }

        private async void btn_mesaj_Clicked(object sender, EventArgs e)
        {
            // The button stays disabled while the dialogs are open and the message is saved, so
            // repeated taps cannot queue several sends. It is re-enabled on every path, including
            // an empty message or a cancel.
            btn_mesaj.IsEnabled = false;
            btn_mesaj.Text = "İşlem Yapılıyor, Bekleyiniz...";
            if (string.IsNullOrEmpty(txt_mesaj.Text))
            {
                await DisplayAlert("Dikkat", "Mesaj Yazınız", "Tamam");
            }
            else
            {
                bool secim = await DisplayAlert("Gönder", "Mesaj Gönderilecek emin misiniz ?", "Gönder", "Vazgeç");
                if (secim == true)
                {
                    await MesajiKaydet(txt_mesaj.Text);
                }
            }
            btn_mesaj.IsEnabled = true;
            btn_mesaj.Text = "Mesaj Gönder";
        }

        /// <summary>
        /// Saves the message, then, once it is saved, sends the studio a notification that carries
        /// the album, the appointment and the message text.
        /// </summary>
        async System.Threading.Tasks.Task MesajiKaydet(string mesaj)
        {
            // The message is stamped with the device's local time and tied to the album and the
            // customer from the stored fields.
            var albummesaj = new AlbumMesajlariModel
            {

                EklemeTarihi = DateTime.Now,
                AlbumID = AlbumModelim.AlbumID,
                Mesaj = mesaj,
                YazanMusteriID = MusteriModelim.MusteriID
            };
            var boolMesaj = await manager.InsertMesaj(albummesaj);


            // The notification is built before the save result is known, with a title made from
            // the customer name and album name and with the message as its body; turu is always
            // AlbumOnay here.
            BildirimModel bildirimModel = new BildirimModel
            {

                AlbumID = AlbumModelim.AlbumID,
                baslik = MusteriModelim.MusteriAdiSoyadi + " " + AlbumModelim.AlbumAdi.ToString() + " Mesaj Bildirimi",
                eklemeTarihi = DateTime.Now,
                aciklama = mesaj,
                mobilMi = true,
                randevuID = AlbumModelim.RandevuID,
                turu = "AlbumOnay"
            };
            // The studio is notified only of a message that was saved.
            if (boolMesaj.Result == true)
            {
                await manager.InsertMesajBildirim(bildirimModel);
            }
            // On failure the text stays in the box so the customer can retry; on success the
            // thread is reloaded, not awaited, before the box is cleared and the confirmation is
            // shown.
            if (boolMesaj.Result == false)
            {
                await DisplayAlert("Hata", "Bir Hata Oluştu", "Tamam");
                return;
            }
            else
            {
                // Reloads the thread so the saved message appears; since the call is not awaited,
                // the success dialog can show before the list updates.
                MesajlariYukle(AlbumModelim, AyarlarModelim, MusteriModelim);
                txt_mesaj.Text = "";
                await DisplayAlert("Başarılı", "Mesaj Gönderildi.", "Tamam");
            }

        }


    }
}
