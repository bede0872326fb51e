/*
 * A flat settings record with no behaviour; each of its properties is a string, bool or int, so
 * colours, ports and image references arrive untyped and callers must convert them.
 */
namespace Gallery1.Models
{
    public class AyarlarModel
    {
        public int ID { get; set; }
        /// <summary>
        /// siteBaslik, siteAciklama and siteKelimeler are free text; siteYayindami and
        /// siteBakimMesaj are separate fields, and nothing here ties one to the other.
        /// </summary>
        public string siteBaslik { get; set; }
        public string siteAciklama { get; set; }
        public string siteKelimeler { get; set; }
        public bool siteYayindami { get; set; }
        /// <summary>
        /// The smsGonderilsinmi bool is independent of these three strings, so they may be filled
        /// while it is false.
        /// </summary>
        public string smsKullaniciAdi { get; set; }
        public string smsSifre { get; set; }
        public string smsBaslik { get; set; }
        public bool smsGonderilsinmi { get; set; }
        public string domainAdi { get; set; }
        public string fotoKlasorYolu { get; set; }
        public string mobilLogo50x50 { get; set; }
        public string mobilLogo150x150 { get; set; }
        public string mobilFirmaMarka200x50 { get; set; }
        public string mobilMainBackgroundImage { get; set; }
        public string mobilMainSliderImage { get; set; }
        /// <summary>
        /// The contact and social link fields are plain strings with no format check, so an empty
        /// or malformed value passes through unchanged.
        /// </summary>
        public string Adres { get; set; }
        public string Facebook { get; set; }
        public string Instagram { get; set; }
        public string Pinterest { get; set; }
        public string Twitter { get; set; }
        public string Whatsapp { get; set; }
        public string Youtube { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public string Flickr { get; set; }
        public string GooglePlus { get; set; }
        public string Vimeo { get; set; }
        /// <summary>
        /// Colours are strings rather than Xamarin.Forms Color values, so they must be converted
        /// before a view can use them.
        /// </summary>
        public string color_topBar { get; set; }
        public string color_menuBar { get; set; }
        public string color_background { get; set; }
        public string siteBakimMesaj { get; set; }

        public string Logo { get; set; }
        public string SozlesmeMaddeler { get; set; }
        public string HakkimizdaMetin { get; set; }
        public string HakkimizdaBaslik { get; set; }
        public string HakkimizdaFotograf { get; set; }
        public string EmailAdres { get; set; }
        /// <summary>
        /// EmailPort is a string, so it must be parsed into a number before it can be used as a
        /// port.
        /// </summary>
        public string EmailSunucu { get; set; }
        public string EmailSifre { get; set; }
        public string ccEposta { get; set; }
        public string EmailPort { get; set; }
        /// <summary>
        /// Fligran, FligranText and FiligranOpacity use two spellings, so a search for one spelling
        /// misses the other; the opacity is an int with no range enforced here.
        /// </summary>
        public bool Fligran { get; set; }
        public string FligranText { get; set; }
        public int FiligranOpacity { get; set; }
        public string Android { get; set; }
        public string Apple { get; set; }
        public bool EmailSSL { get; set; }

        /// <summary>
        /// The app-prefixed fields hold image references and colour strings; appLoginBGcolorOpacity
        /// is an int, like FiligranOpacity, with no range check.
        /// </summary>
        public string appLoginBGimage { get; set; }
        public string appLoginBGcolor { get; set; }
        public int appLoginBGcolorOpacity { get; set; }
        public string appYaziRengi { get; set; }

        public string appMenuButtonImage { get; set; }
        public string appLoginButtonImage { get; set; }
        public string appBackButtonImage { get; set; }
        public string appCerceveRengi { get; set; }
        public string appSurecButtonImage { get; set; }
        public string appExitButtonImage { get; set; }
        public string appFotosecOkButtonImage { get; set; }
        public string appFotosecSecButtonImage { get; set; }

        public string appIconCall { get; set; }
        public string appIconSms { get; set; }
        public string appIconEmail { get; set; }
        public string appIconFacebook { get; set; }
        public string appIconInstagram { get; set; }
        public string appIconPinterest { get; set; }
        public string appIconTwitter { get; set; }
        public string appIconWhatsapp { get; set; }
        public string appIconYoutube { get; set; }
        public string appIconFlickr { get; set; }
        public string appIconGooglePlus { get; set; }
        public string appIconVimeo { get; set; }
        public string appIconLoginKullanici { get; set; }
        public string appIconLoginSifre { get; set; }
        public string appSayfaBaslikRengi { get; set; }
    }
}
