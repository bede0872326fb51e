/*
 * Builds the contact page from the AyarlarModel it is given. The constructor colours the menu,
 * background, inputs and send button, then adds one tappable row per filled contact field. It
 * starts the shoot-type picker load last and does not wait for it. The send handler checks the
 * required fields, disables the button while InsertIletisim runs, and clears the form only when
 * the result is true. The settings are kept in ayarlar_ because KanalEkle reads the domain, photo
 * folder and text colour from that field rather than from its arguments.
 */
using FFImageLoading.Forms;
using Gallery1.Models;
using Gallery1.Provider;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gallery1.Tasarim1
{
    /// <summary>
    /// The studio's address and contact channels from the settings, and a contact form sent to the
    /// studio with InsertIletisim.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class iletisim : ContentPage
    {
        private readonly ServiceManager manager = new ServiceManager();
        /// <summary>
        /// Replaced in the constructor before any row is built; KanalEkle depends on that order,
        /// since it reads this field rather than a parameter.
        /// </summary>
        AyarlarModel ayarlar_ = new AyarlarModel();
        public iletisim(AyarlarModel ayarlar)
        {
            InitializeComponent();

            ayarlar_ = ayarlar;

            // MENU RENK
            grid_menu.BackgroundColor = Color.FromHex(ayarlar.color_menuBar);
            //ARKAPLAN RENGI
            stak_full.BackgroundColor = Color.FromHex(ayarlar.color_background);

            // BACK BUTTON
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += Button_Clicked_1;
            // The image address is the domain, photo folder and file name joined with no separator
            // added, so the settings must carry their own slashes. TimeSpan(5, 0, 0, 0) keeps the
            // cached image for five days.
            btn_back.Source = new UriImageSource
            {
                Uri = new Uri($"{ayarlar.domainAdi}{ayarlar.fotoKlasorYolu}{ayarlar.appBackButtonImage}"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(5, 0, 0, 0)
            };
            btn_back.GestureRecognizers.Add(tap);

            //YAZI RENGI
            lbl_enbaslik.TextColor = Color.FromHex(ayarlar.appSayfaBaslikRengi);
            lbl_adres.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            // Entries and the editor share InputView's colours, so placeholders use the same
            // colour as the typed text.
            foreach (var giris in new InputView[] { txt_adSoyad, txt_telefon, txt_eposta, txt_sehir, txt_cekimTarihi, txt_mesaj })
            {
                giris.TextColor = Color.FromHex(ayarlar.appYaziRengi);
                giris.PlaceholderColor = Color.FromHex(ayarlar.appYaziRengi);
            }
            // Only the message editor gets the frame colour; the other inputs keep their default
            // background.
            txt_mesaj.BackgroundColor = Color.FromHex(ayarlar.appCerceveRengi);
            pck_cekimTuru.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            pck_cekimTuru.TitleColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_gonder.BackgroundColor = Color.Transparent;
            btn_gonder.BorderColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_gonder.TextColor = Color.FromHex(ayarlar.appYaziRengi);
            btn_gonder.BorderWidth = 1;

            IletisimBilgileriniYukle(ayarlar);
            // Not awaited, so the page shows before the shoot types arrive.
            CekimTurleriniYukle();
        }

        /// <summary>
        /// The address, then one row per contact channel the settings fill in.
        /// </summary>
        void IletisimBilgileriniYukle(AyarlarModel ayarlar)
        {
            lbl_adres.Text = ayarlar.Adres;

            // The telephone feeds two rows, one per scheme. A Telefon of "123" gives rows opening
            // "tel:123" and "sms:123"; an empty Telefon gives neither row.
            KanalEkle(ayarlar.appIconCall, ayarlar.Telefon, "tel:" + ayarlar.Telefon);
            KanalEkle(ayarlar.appIconSms, ayarlar.Telefon, "sms:" + ayarlar.Telefon);
            KanalEkle(ayarlar.appIconEmail, ayarlar.Email, "mailto:" + ayarlar.Email);
            // These fields are used as their own tap addresses, so each must already be a full
            // URI. Only the schemes above are added by this method.
            KanalEkle(ayarlar.appIconWhatsapp, ayarlar.Whatsapp, ayarlar.Whatsapp);
            KanalEkle(ayarlar.appIconFacebook, ayarlar.Facebook, ayarlar.Facebook);
            KanalEkle(ayarlar.appIconInstagram, ayarlar.Instagram, ayarlar.Instagram);
            KanalEkle(ayarlar.appIconPinterest, ayarlar.Pinterest, ayarlar.Pinterest);
            KanalEkle(ayarlar.appIconTwitter, ayarlar.Twitter, ayarlar.Twitter);
            KanalEkle(ayarlar.appIconYoutube, ayarlar.Youtube, ayarlar.Youtube);
            KanalEkle(ayarlar.appIconFlickr, ayarlar.Flickr, ayarlar.Flickr);
            KanalEkle(ayarlar.appIconGooglePlus, ayarlar.GooglePlus, ayarlar.GooglePlus);
            KanalEkle(ayarlar.appIconVimeo, ayarlar.Vimeo, ayarlar.Vimeo);
        }

        /// <summary>
        /// One row: the channel's icon and text; a tap opens the address. An empty field adds no
        /// row.
        /// </summary>
        void KanalEkle(string ikon, string metin, string adres)
        {
            // A missing icon does not stop a row, but empty text does; an empty field leaves no
            // gap, because rows are only appended.
            if (String.IsNullOrEmpty(metin))
            {
                return;
            }
            TapGestureRecognizer tap = new TapGestureRecognizer();
            // The Uri is parsed only when the row is tapped, not while the page is built.
            tap.Tapped += (sender, e) => Device.OpenUri(new Uri(adres));

            CachedImage img_ikon = new CachedImage
            {
                WidthRequest = 30,
                HeightRequest = 30,
                Source = new UriImageSource
                {
                    Uri = new Uri($"{ayarlar_.domainAdi}{ayarlar_.fotoKlasorYolu}{ikon}"),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                }
            };
            Label lbl_metin = new Label
            {
                Text = metin,
                TextColor = Color.FromHex(ayarlar_.appYaziRengi),
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            StackLayout stak_kanal = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10
            };
            stak_kanal.Children.Add(img_ikon);
            stak_kanal.Children.Add(lbl_metin);
            stak_kanal.GestureRecognizers.Add(tap);
            // Rows are appended in the order of the KanalEkle calls, so that call order is the
            // on-screen order.
            stak_kanallar.Children.Add(stak_kanal);
        }

        /// <summary>
        /// Fills the picker with the shoot types; it shows CekimTurAdi.
        /// </summary>
        async void CekimTurleriniYukle()
        {
            var cekimTurleri = await manager.CekimTurleriGetir();
            // The display binding is set before the items arrive, so the picker lists CekimTurAdi
            // from its first fill.
            pck_cekimTuru.ItemDisplayBinding = new Binding("CekimTurAdi");
            pck_cekimTuru.ItemsSource = cekimTurleri.ToList();
        }

        private async void btn_gonder_Clicked(object sender, EventArgs e)
        {
            // Name, telephone and message are required; nothing is sent without them.
            if (String.IsNullOrEmpty(txt_adSoyad.Text) || String.IsNullOrEmpty(txt_telefon.Text) || String.IsNullOrEmpty(txt_mesaj.Text))
            {
                await DisplayAlert("Dikkat", "Adınızı, Telefonunuzu ve Mesajınızı Boş Bırakmayınız", "Tamam");
                return;
            }
            // Disabling the button keeps a second tap from sending the same message while
            // InsertIletisim is awaited.
            btn_gonder.IsEnabled = false;
            btn_gonder.Text = "İşlem Yapılıyor, Bekleyiniz...";

            // The chosen shoot type's stored key; null when none is chosen.
            string cekimTuru = null;
            // SelectedItem is null when SelectedIndex is -1, which is also the state after a
            // successful send.
            if (pck_cekimTuru.SelectedItem != null)
            {
                cekimTuru = ((CekimTurleriModel)pck_cekimTuru.SelectedItem).CekimTurValue;
            }
            // The model has no name field, so the sender's name goes into the title.
            var iletisimModel = new IletisimModel
            {
                iletisimBaslik = txt_adSoyad.Text,
                iletisimTelefon = txt_telefon.Text,
                iletisimEposta = txt_eposta.Text,
                iletisimSehir = txt_sehir.Text,
                iletisimCekimTarihi = txt_cekimTarihi.Text,
                iletisimCekimTuru = cekimTuru,
                iletisimMesaj = txt_mesaj.Text,
                EklemeTarihi = DateTime.Now
            };
            var sonuc = await manager.InsertIletisim(iletisimModel);

            // The button is restored on both outcomes. On failure the fields keep their text so
            // the user can send again.
            btn_gonder.IsEnabled = true;
            btn_gonder.Text = "Gönder";
            if (sonuc.Result == false)
            {
                await DisplayAlert("Hata", "Bir Hata Oluştu", "Tamam");
            }
            else
            {
                txt_adSoyad.Text = "";
                txt_telefon.Text = "";
                txt_eposta.Text = "";
                txt_sehir.Text = "";
                txt_cekimTarihi.Text = "";
                txt_mesaj.Text = "";
                // -1 clears the picker's choice, so the next message starts with no shoot type.
                pck_cekimTuru.SelectedIndex = -1;
                await DisplayAlert("Başarılı", "Mesajınız Gönderildi.", "Tamam");
            }
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // The page must have been pushed modally. The pop is not awaited.
            Navigation.PopModalAsync();
        }
    }
}
