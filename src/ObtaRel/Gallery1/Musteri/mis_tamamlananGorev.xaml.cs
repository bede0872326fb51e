/*
 * Shows the photos of a completed task. The constructor builds a themed header from the
 * AyarlarModel colours and image paths: a back image, a title label and a hidden exit image. It
 * then starts two async loads without awaiting them. TumFotolariGetir fetches every photo of the
 * appointment, keeps those named in the comma-separated ID list, and lays them out as thumbnails
 * in a three-column grid. urunAdiBas fills the title with the product name. Tapping a thumbnail
 * finds the photo's name through List_fotoAdiveLink and opens a modal single-photo page.
 */
using FFImageLoading.Forms;
using Gallery1.Models;
using Gallery1.Provider;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObtaRel.Models;
using System.Threading.Tasks;
using ObtaRel.Musteri;

namespace Gallery1.Musteri
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class mis_tamamlananGorev : ContentPage
    {
        readonly ServiceManager manager;
        /// <summary>
        /// Every photo returned for the appointment, replaced wholesale when TumFotolariGetir's
        /// request completes.
        /// </summary>
        List<MusteriFotosModel> model_tumFotolar;
        /// <summary>
        /// Only the photos whose IDs appear in the task's list, in that list's order;
        /// fotograflariBas and the grid both read this.
        /// </summary>
        List<MusteriFotosModel> model_secilenFotolar;
        AyarlarModel model_ayarlar_;
        StackLayout stak_main, stakTop;
        List<CachedImage> imajList;
        /// <summary>
        /// Pairs each thumbnail's link, cut at '?', with the photo name; written in
        /// TumFotolariGetir and searched by OnTapGestureRecognizerTapped.
        /// </summary>
        List<FotografLinkveAdiModel> List_fotoAdiveLink;
        StackLayout stak_ic;
        Label lbl_baslik;
        public int gorevID_ { get; set; }
        public mis_tamamlananGorev(GorevModel itemGorev, AyarlarModel model_ayarlar)
        {
            manager = new ServiceManager();
            model_tumFotolar = new List<MusteriFotosModel>();
            model_secilenFotolar = new List<MusteriFotosModel>();
            model_ayarlar_ = new AyarlarModel();
            // Fields are created before InitializeComponent so the code below can style and fill
            // them.
            stak_main = new StackLayout(); stakTop = new StackLayout(); imajList = new List<CachedImage>(); List_fotoAdiveLink = new List<FotografLinkveAdiModel>();
            stak_ic = new StackLayout(); lbl_baslik = new Label() { FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, BackgroundColor = Color.Transparent };
            InitializeComponent();
            GC.Collect();
            Grid gridTop;
            Image img_backButton, exitButton;

            // The passed settings replace the empty instance made above, and every later colour
            // and URL is read from them.
            model_ayarlar_ = model_ayarlar;
            // One 50-high row with three columns: a 50-wide back button, a star-sized title and a
            // 50-wide exit button.
            gridTop = new Grid { BackgroundColor = Color.FromHex(model_ayarlar.color_menuBar), HorizontalOptions = LayoutOptions.FillAndExpand, RowDefinitions = { new RowDefinition { Height = 50 } }, ColumnDefinitions = { new ColumnDefinition() { Width = 50 }, new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition() { Width = 50 } } };
            stak_main.BackgroundColor = Color.FromHex(model_ayarlar.color_background);
            stakTop.BackgroundColor = Color.FromHex(model_ayarlar.color_menuBar);
            lbl_baslik.TextColor = Color.FromHex(model_ayarlar.appSayfaBaslikRengi);

            var backTap = new TapGestureRecognizer();
            backTap.Tapped += Button_Clicked_1;
            // The image URL is domain + folder + file name, cached for five days.
            img_backButton = new Image { BackgroundColor = Color.Transparent, Source = new UriImageSource { Uri = new Uri(model_ayarlar.domainAdi + model_ayarlar.fotoKlasorYolu + model_ayarlar.appBackButtonImage), CachingEnabled = true, CacheValidity = new TimeSpan(5, 0, 0, 0) }, GestureRecognizers = { backTap } };
            var exitTap = new TapGestureRecognizer();
            exitTap.Tapped += Button_Clicked;
            // Starts hidden, so its tap handler runs only if something makes the image visible.
            exitButton = new Image { BackgroundColor = Color.Transparent, IsVisible = false, Source = new UriImageSource { Uri = new Uri(model_ayarlar.domainAdi + model_ayarlar.fotoKlasorYolu + model_ayarlar.appExitButtonImage), CachingEnabled = true, CacheValidity = new TimeSpan(5, 0, 0, 0) }, GestureRecognizers = { exitTap } };
            gridTop.Children.Add(img_backButton, 0, 0); gridTop.Children.Add(lbl_baslik, 1, 0); gridTop.Children.Add(exitButton, 2, 0);
            stakTop.Children.Add(gridTop);
            stak_main.Children.Add(stakTop);
            ScrollView sc = new ScrollView { Content = stak_ic };
            stak_main.Children.Add(sc);
            // Both calls are async void and not awaited, so Content is set before the photos or
            // the title arrive, and they appear when their requests finish.
            TumFotolariGetir(itemGorev.RandevuID, itemGorev.FotoIDListesi);
            urunAdiBas(itemGorev.UrunID);
            Content = stak_main;

        }

        public async void TumFotolariGetir(int randevuID, string idList)
        {
            var data = await manager.MusteriFotograflariGet(randevuID);
            model_tumFotolar = data.ToList();
            // RemoveEmptyEntries drops blanks, so "12,,7," becomes ["12", "7"].
            var items = idList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // With no photos returned, nothing is added to the page, not even the count label.
            if (model_tumFotolar.Count != 0)
            {
                //tüm fotoğraflar listeye eklendi.
                foreach (var a in items)
                {
                    // Each comma-separated entry must parse as an integer, or Convert.ToInt32
                    // throws; empty entries (an empty list, a trailing comma) were left out above.
                    // Photos appear in idList order, IDs with no match are skipped, and a repeated
                    // ID shows the photo twice.
                    int id = Convert.ToInt32(a);
                    var fndItm = model_tumFotolar.Find(i => i.FotografID == id);
                    if (fndItm != null)
                        model_secilenFotolar.Add(fndItm);//sadece seçilenler eklendi.
                }
                //fotoğraflar item'e göre bulunup listeye ekleniyor. Liste bitince ekrana basılıyor.
                Grid grid_fotolar = new Grid
                {
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowDefinitions = { new RowDefinition { Height = new GridLength(1, GridUnitType.Star) } },
                    ColumnDefinitions = { new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) } }
                };
                // i is the grid row and colCount the column of the next thumbnail.
                int i = 0, colCount = 0;

                // One recognizer is shared by all thumbnails; the handler tells them apart by
                // sender.
                var tapgesture = new TapGestureRecognizer();
                tapgesture.NumberOfTapsRequired = 1;
                tapgesture.Tapped += OnTapGestureRecognizerTapped;
                foreach (var itemFoto in model_secilenFotolar)
                {
                    // The query asks the server for a 100x100 crop. Only the part before '?'
                    // identifies the photo in List_fotoAdiveLink, written as the image's Uri
                    // writes it, since the tap handler reads it back from there.
                    var fullLinkWithParam = string.Format(model_ayarlar_.domainAdi + model_ayarlar_.fotoKlasorYolu + "{0}?h=100&w=100&mode=crop&autorotate.default=true", itemFoto.FotografYolu.ToString());
                    // uriLink is the Uri's own string form, so the key stored below matches how
                    // the tap handler will see the link.
                    var uriLink = new Uri(fullLinkWithParam).ToString();
                    var imaj = new CachedImage { Source = new UriImageSource { Uri = new Uri(fullLinkWithParam), CachingEnabled = true, CacheValidity = new TimeSpan(5, 0, 0, 0) } };

                    // Three squares share the page width less 24 units, for example (360 - 24) / 3
                    // = 112.
                    int picSize = Convert.ToInt32((Application.Current.MainPage.Width - 24) / 3);
                    imaj.WidthRequest = picSize; imaj.HeightRequest = picSize;
                    imaj.Aspect = Aspect.AspectFill;
                    imaj.GestureRecognizers.Add(tapgesture);
                    imajList.Add(imaj);
                    ActivityIndicator indicator = new ActivityIndicator { Color = Color.FromHex(model_ayarlar_.appYaziRengi) };
                    // The spinner follows the CachedImage's IsLoading, so it runs only while that
                    // thumbnail loads; it shares the cell and is added before the image.
                    indicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
                    indicator.BindingContext = imaj;
                    var relativelayout = new RelativeLayout();
                    relativelayout.Children.Add(imaj, Constraint.Constant(0), Constraint.Constant(0));

                    // The name strip is placed 30 units above the square's bottom edge, at 0.6
                    // opacity.
                    relativelayout.Children.Add(new Label { Text = itemFoto.FotografAdi, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)), BackgroundColor = Color.FromHex(model_ayarlar_.color_background), TextColor = Color.FromHex(model_ayarlar_.appYaziRengi), Opacity = 0.6 }, Constraint.Constant(0), Constraint.Constant(picSize - 30));

                    grid_fotolar.Children.Add(indicator, colCount, i);
                    grid_fotolar.Children.Add(relativelayout, colCount, i);
                    string[] leftArray = uriLink.Split('?');
                    var fotoModel = new FotografLinkveAdiModel { fotoAdi = itemFoto.FotografAdi, fotoLink = leftArray[0] };
                    List_fotoAdiveLink.Add(fotoModel);
                    colCount++;
                    // Wraps after the third column, so five photos land at (col,row) (0,0), (1,0),
                    // (2,0), (0,1), (1,1).
                    if (colCount == 3)
                    {
                        colCount = 0;
                        i++;
                    }
                }
                stak_ic.Children.Add(grid_fotolar);
                //tum fotograflar basıldı
                Label lbl_fotoToplam = new Label
                {
                    Text = model_secilenFotolar.Count.ToString() + " Fotoğraf Listelendi",
                    TextColor = Color.FromHex(model_ayarlar_.appYaziRengi),
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment=TextAlignment.Center
                };
                // The count goes into stak_main after the ScrollView, not into the scrolled
                // stak_ic.
                stak_main.Children.Add(lbl_fotoToplam);
            }
        }
        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            var itemimg = ((CachedImage)sender);
            // Relies on the image source's string form being "Uri: " followed by the address; the
            // query and that prefix are cut off to get the stored key.
            string[] ThumbLink = itemimg.Source.ToString().Split('?');
            string ThumbHeadless = ThumbLink[0].Replace("Uri: ", "");
            var imajInfo = List_fotoAdiveLink.Find(i => i.fotoLink == ThumbHeadless);
            // Hands the tapped CachedImage itself, its name and the settings to the modal page.
            Navigation.PushModalAsync(new FotograsSecmeEkraniTekFotoGor(itemimg, imajInfo.fotoAdi, model_ayarlar_));
        }

        /// <summary>
        /// Stacks one 200-high full-width image per selected photo in stak_ic, using FotografYolu
        /// directly as the source.
        /// </summary>
        public void fotograflariBas()
        {

            foreach (var item in model_secilenFotolar)
            {
                var fotograf = new Image { Source = item.FotografYolu, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Fill, BackgroundColor = Color.Transparent , HeightRequest=200};
                stak_ic.Children.Add(fotograf);
            }

        }

        public async void urunAdiBas(int urunID)
        {
            string urun = await urunAdiGetir(urunID);
            lbl_baslik.Text = urun;
        }
        /// <summary>
        /// Returns the UrunAdi of the last item the service returns, or "" when it returns none.
        /// </summary>
        public async Task<string> urunAdiGetir(int UrunID)
        {
            ServiceManager servis = new ServiceManager();
            var data = await servis.UrunGetir(UrunID);
            string sonuc = "";

            foreach (var item in data)
            {
                sonuc = item.UrunAdi;
            }

            return sonuc;

        }
        async void Button_Clicked(object sender, EventArgs e)
        {
            var yanit = await DisplayAlert("Güvenli Çıkış", "Çıkmak istediğinizden emin misiniz ?", "Çıkış Yap", "Vaz Geç");
            // DisplayAlert yields true only for the "Çıkış Yap" button.
            if (yanit == true)
            {
                GC.Collect();
                // Replacing MainPage drops the whole current navigation stack, this page included.
                Application.Current.MainPage = new mainNav3_Carusel();
            }
        }
        void Button_Clicked_1(object sender, EventArgs e)
        {
            // Closes this page, which works as the back button only when the page was pushed
            // modally.
            Navigation.PopModalAsync();
        }
    }
}
