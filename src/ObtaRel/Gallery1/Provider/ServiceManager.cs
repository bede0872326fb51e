/*
 * Wraps a remote REST API as async methods that each build one URL, make one HTTP request and
 * return typed models. Read methods send a GET to Url plus an optional id segment and an action
 * name. They parse the reply as a MobileResult envelope, then parse its Data part a second time
 * into a sequence of the requested model. Write methods serialize a model to JSON, POST it to Url
 * plus an action name, and return the parsed MobileResult without unwrapping it. The only shared
 * state is the Url field, which each call reads once; no call depends on another having run first.
 */
using Gallery1.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

using System.Text;

using System.Threading.Tasks;

using ObtaRel.Models;

namespace Gallery1.Provider
{
    /// <summary>
    /// Keeps no per-request state, because every public method gets its own HttpClient through
    /// GetClient. Methods can therefore be called in any order, and each one reads Url only when it
    /// builds its address.
    /// </summary>
    public class ServiceManager
    {
        /// <summary>
        /// Base address that every request is appended to. It is taken from the STUDIO_API_URL
        /// environment variable when that is set, otherwise from the built-in fallback, which ends
        /// with a slash. Segments are joined by plain concatenation, so the value must end with a
        /// slash: ".../base/" plus "42/AlbumGetir" gives ".../base/42/AlbumGetir", while ".../base"
        /// would give ".../base42/AlbumGetir". The field is public and writable, and a change
        /// affects only calls that build their URL afterwards.
        /// </summary>
        public string Url = Environment.GetEnvironmentVariable("STUDIO_API_URL") ?? "http://api.photostudio.example/api/studio/";
        /// <summary>
        /// Creates a new HttpClient whose default Accept header asks for JSON. It awaits nothing,
        /// so the task it returns is already complete. Every request method calls it once, so no
        /// client or header set is shared between requests.
        /// </summary>
        private async Task<HttpClient> GetClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            return client;
        }

        /// <summary>
        /// Fetches AlbumModelleriFotograflariModel items from a fixed action path with no id
        /// segment. The four steps below are the pattern that every GET method in this class
        /// repeats.
        /// </summary>
        public async Task<IEnumerable<AlbumModelleriFotograflariModel>> AlbumModeliFotograflariGetir()
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + "AlbumModeliFotograflariGetir";
                // GetStringAsync throws HttpRequestException for a non-success status code, so an
                // error reply never reaches the parsing below.
                var stringData = await client.GetStringAsync(newUrl);
                // First pass reads the body as the MobileResult envelope, and only its Data member
                // is used. An empty body yields a null envelope, and the member access on the next
                // line then throws NullReferenceException.
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                // Data is turned back into text so that it can be parsed as a concrete type. This
                // works when Data holds a parsed JSON token, whose ToString yields JSON text. A
                // null Data throws NullReferenceException here.
                string data = rootobject.Data.ToString();
                // Second pass turns that text into the typed sequence. A JSON null gives a null
                // result rather than an empty list, and a JSON object instead of an array throws
                // JsonSerializationException.
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<AlbumModelleriFotograflariModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                // Rethrows the caught exception with its original stack trace, so callers see the
                // HTTP or JSON error itself. The method adds no handling of its own.
                throw;
            }
        }
        /// <summary>
        /// Uses the same GET-and-unwrap steps for AlbumModeliAdlariModel items. There are no
        /// parameters, so the URL is the base plus the action name only.
        /// </summary>
        public async Task<IEnumerable<AlbumModeliAdlariModel>> AlbumModeliAdlariGetir()
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + "AlbumModeliAdlariGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<AlbumModeliAdlariModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// randevuID is concatenated exactly as given, with no escaping. "15" gives base +
        /// "15/SozlesmeGetir", while a value containing a slash or a space would change the path
        /// itself.
        /// </summary>
        public async Task<IEnumerable<SozlesmeModel>> SozlesmeGetir(string randevuID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + randevuID + "/SozlesmeGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<SozlesmeModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads AlbumModeliSecModel items for one randevuID. This is the same model type that
        /// InsertAlbumModeli sends through Process_AlbumModeli.
        /// </summary>
        public async Task<IEnumerable<AlbumModeliSecModel>> AlbumModeliSecilenGetir(string randevuID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + randevuID + "/AlbumModeliSecilenGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<AlbumModeliSecModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Like SozlesmeGetir, this puts the string id into the path unescaped. An empty randevuID
        /// gives base + "/OdemeSozleriGetir", which places a second slash right after the base.
        /// </summary>
        public async Task<IEnumerable<OdemeSozuModel>> OdemeSozleriGetir(string randevuID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + randevuID + "/OdemeSozleriGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<OdemeSozuModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Uses the same unescaped string-id segment as the methods above and parses Data into
        /// OdemeModel items.
        /// </summary>
        public async Task<IEnumerable<OdemeModel>> OdemeleriGetir(string randevuID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + randevuID + "/OdemeleriGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<OdemeModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Keyed by musteriID rather than randevuID, with the same unescaped concatenation and
        /// two-pass parsing.
        /// </summary>
        public async Task<IEnumerable<RandevuModel>> RandevulariGetir(string musteriID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + musteriID + "/RandevulariGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<RandevuModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes an int, so the segment is its decimal text: RandevuID 7 gives base +
        /// "7/AlbumGetir". The result is AlbumlerModel items.
        /// </summary>
        public async Task<IEnumerable<AlbumlerModel>> AlbumGetir(int RandevuID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + RandevuID.ToString() + "/AlbumGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<AlbumlerModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// albumID fills the id segment, and the result is AlbumFotograflariModel items parsed from
        /// Data.
        /// </summary>
        public async Task<IEnumerable<AlbumFotograflariModel>> AlbumFotograflariGetir(int albumID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + albumID.ToString() + "/AlbumFotograflariGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<AlbumFotograflariModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }



        /// <summary>
        /// The method name and the action differ. The request goes to "MesajGetir", and that path
        /// text, not the method name, is what the server must expose.
        /// </summary>
        public async Task<IEnumerable<AlbumMesajlariModel>> MesajlariGetir(int albumID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + albumID.ToString() + "/MesajGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<AlbumMesajlariModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the ToString text of date.date as the id segment, placed unescaped, so its exact
        /// format decides the URL. Any slash or space in that text becomes part of the path. A null
        /// date throws NullReferenceException before any request is sent, and the catch rethrows
        /// it.
        /// </summary>
        public async Task<IEnumerable<IletisimGetirModel>> IletisimGetir(dateModel date)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + date.date.ToString() + "/iletisimGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<IletisimGetirModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Reads SurecModel items for one RandevuID. InsertSurec posts the same model type through
        /// SurecProcess.
        /// </summary>
        public async Task<IEnumerable<SurecModel>> SurecGetir(int RandevuID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + RandevuID.ToString() + "/SurecGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<SurecModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists BlogModel items. There is no id, so the URL is the base plus "BloglariGetir".
        /// </summary>
        public async Task<IEnumerable<BlogModel>> BloglariGetir()
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + "BloglariGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<BlogModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// blogID selects the items, and the result is BlogMedyaModel, the same type that
        /// BlogSutunMedyaGetir returns.
        /// </summary>
        public async Task<IEnumerable<BlogMedyaModel>> BlogMedyaGetir(int blogID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + blogID.ToString() + "/BlogMedyaGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<BlogMedyaModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the same blogID segment as BlogMedyaGetir but to a different action, and parses
        /// the reply as BlogSutunModel items.
        /// </summary>
        public async Task<IEnumerable<BlogSutunModel>> BlogSutunlariGetir(int blogID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + blogID.ToString() + "/BlogSutunlariGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<BlogSutunModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Keyed by sutunID instead of blogID but parsed into BlogMedyaModel, so callers get the
        /// same item shape from both media calls.
        /// </summary>
        public async Task<IEnumerable<BlogMedyaModel>> BlogSutunMedyaGetir(int sutunID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + sutunID.ToString() + "/BlogSutunMedyaGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<BlogMedyaModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Parameterless list call: base + "PaketleriGetir", parsed into PaketlerModel items.
        /// </summary>
        public async Task<IEnumerable<PaketlerModel>> PaketleriGetir()
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + "PaketleriGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<PaketlerModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Parameterless list call for CekimTurleriModel items, using the same envelope unwrapping.
        /// </summary>
        public async Task<IEnumerable<CekimTurleriModel>> CekimTurleriGetir()
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + "CekimTurleriGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<CekimTurleriModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns PortfolioKategoriModel items from the "PortfolioTurleriGetir" action. The type
        /// name and the action name do not match, so the generic argument below decides the shape.
        /// </summary>
        public async Task<IEnumerable<PortfolioKategoriModel>> PortfolioTurleriGetir()
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + "PortfolioTurleriGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<PortfolioKategoriModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// The path uses the spelling "PortfolyoImagesGetir", which differs from the method name.
        /// The server path must match that text exactly, and portfolioID fills the id segment.
        /// </summary>
        public async Task<IEnumerable<PortfolioImagesModel>> PortfolioImagesGet(int portfolioID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + portfolioID.ToString() + "/PortfolyoImagesGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<PortfolioImagesModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// portfolioTurID fills the id segment of the "PortfolyolariGetir" action. The reply is
        /// parsed as PortfolioModel items.
        /// </summary>
        public async Task<IEnumerable<PortfolioModel>> PortfolioGet(int portfolioTurID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + portfolioTurID.ToString() + "/PortfolyolariGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<PortfolioModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends the fixed literal segment "True" in the id position, giving base +
        /// "True/BackgroundImagesGetir". No caller value changes this URL.
        /// </summary>
        public async Task<IEnumerable<BackgroundImagesModel>> BackgroundImagesMainGetir()
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + "True/BackgroundImagesGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<BackgroundImagesModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// ayarID selects the AyarlarModel entries. The reply is still a sequence even for one id,
        /// so callers take items from the list.
        /// </summary>
        public async Task<IEnumerable<AyarlarModel>> AyarlariGetir(int ayarID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + ayarID.ToString() + "/AyarlariGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<AyarlarModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Both kAdi and sifre go through Uri.EscapeDataString before joining, so reserved
        /// characters cannot split the path. For example, kAdi "a b" and sifre "x/y" give base +
        /// "a%20b/x%2Fy/MusteriKullaniciDogrula". A null kAdi or sifre makes EscapeDataString throw
        /// ArgumentNullException, which is rethrown to the caller.
        /// </summary>
        public async Task<IEnumerable<MusteriKullanıcıModel>> MusteriDogrula(string kAdi, string sifre)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + Uri.EscapeDataString(kAdi) + "/" + Uri.EscapeDataString(sifre) + "/MusteriKullaniciDogrula";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<MusteriKullanıcıModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Fetches MusteriKullanıcıModel items for an int musteriID through the
        /// "kullaniciMusteriGet" action. The dotless ı in the type name is part of the identifier
        /// and must be kept when referring to it.
        /// </summary>
        public async Task<IEnumerable<MusteriKullanıcıModel>> MusteriBilgisiGetir(int musteriID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + musteriID.ToString() + "/kullaniciMusteriGet";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<MusteriKullanıcıModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns GorevModel items for randevuID from "gorevListesiGetir". GorevDetayiGetir
        /// returns the same type for a gorevID.
        /// </summary>
        public async Task<IEnumerable<GorevModel>> GorevleriGetir(int randevuID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + randevuID.ToString() + "/gorevListesiGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<GorevModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes a gorevID rather than a randevuID but still yields a sequence, so even one result
        /// arrives as a list.
        /// </summary>
        public async Task<IEnumerable<GorevModel>> GorevDetayiGetir(int gorevID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + gorevID.ToString() + "/gorevDetayiGet";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<GorevModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// The parameter is named urunID but the action is "urunAdiGet". The reply is parsed as
        /// UrunModel items.
        /// </summary>
        public async Task<IEnumerable<UrunModel>> UrunGetir(int urunID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + urunID.ToString() + "/urunAdiGet";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<UrunModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// randevuID selects the MusteriFotosModel items. MusteriTekFotoGet returns the same type
        /// for a fotoID.
        /// </summary>
        public async Task<IEnumerable<MusteriFotosModel>> MusteriFotograflariGet(int randevuID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + randevuID.ToString() + "/musteriFotolariGet";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<MusteriFotosModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Puts fotoID in the path with the action "musteriTekFotoGet". The reply is still parsed
        /// as a sequence, not as a single object.
        /// </summary>
        public async Task<IEnumerable<MusteriFotosModel>> MusteriTekFotoGet(int fotoID)
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + fotoID.ToString() + "/musteriTekFotoGet";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<MusteriFotosModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists StudentModel items from "hepsiniGetir". The write side for this type is Insert,
        /// Update and Delete, all through Process.
        /// </summary>
        public async Task<IEnumerable<StudentModel>> hepsiniGetir()
        {
            try
            {
                var client = await GetClient();

                string newUrl = Url + "hepsiniGetir";
                var stringData = await client.GetStringAsync(newUrl);
                var rootobject = JsonConvert.DeserializeObject<MobileResult>(stringData);
                string data = rootobject.Data.ToString();
                var jsonUrunResult = JsonConvert.DeserializeObject<IEnumerable<StudentModel>>(data);
                return jsonUrunResult;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// POST helper for StudentModel. It serializes the model with default Newtonsoft settings,
        /// sends it as JSON to the base plus processType, and parses the reply body as
        /// MobileResult. Unlike the GET methods, PostAsync does not throw on an error status, so
        /// whatever body the server returns is parsed. An empty body gives null, and a non-JSON
        /// body throws JsonReaderException.
        /// </summary>
        private async Task<MobileResult> Process(StudentModel model, string processType)
        {
            var client = await GetClient();
            string newUrl = Url + processType;
            // StringContent built with Encoding.UTF8 and "application/json" sends the Content-Type
            // header application/json; charset=utf-8.
            var result = await client.PostAsync(newUrl, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
            var stringData = await result.Content.ReadAsStringAsync();
            var jsonUrunResult = JsonConvert.DeserializeObject<MobileResult>(stringData);
            return jsonUrunResult;
        }
        /// <summary>
        /// Follows the same steps as Process for IletisimModel bodies, with the action name
        /// supplied by InsertIletisim.
        /// </summary>
        private async Task<MobileResult> IletisimProcess(IletisimModel model, string processType)
        {
            var client = await GetClient();
            string newUrl = Url + processType;
            var result = await client.PostAsync(newUrl, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
            var stringData = await result.Content.ReadAsStringAsync();
            var jsonUrunResult = JsonConvert.DeserializeObject<MobileResult>(stringData);
            return jsonUrunResult;
        }
        /// <summary>
        /// Follows the same steps as Process for SurecModel bodies. It is reached only through
        /// InsertSurec.
        /// </summary>
        private async Task<MobileResult> SurecProcess(SurecModel model, string processType)
        {
            var client = await GetClient();
            string newUrl = Url + processType;
            var result = await client.PostAsync(newUrl, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
            var stringData = await result.Content.ReadAsStringAsync();
            var jsonUrunResult = JsonConvert.DeserializeObject<MobileResult>(stringData);
            return jsonUrunResult;
        }
        /// <summary>
        /// Follows the same steps as Process for BildirimModel bodies, called with
        /// "BildirimInsert".
        /// </summary>
        private async Task<MobileResult> BildirimProcess(BildirimModel model, string processType)
        {
            var client = await GetClient();
            string newUrl = Url + processType;
            var result = await client.PostAsync(newUrl, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
            var stringData = await result.Content.ReadAsStringAsync();
            var jsonUrunResult = JsonConvert.DeserializeObject<MobileResult>(stringData);
            return jsonUrunResult;
        }
        /// <summary>
        /// Follows the same steps as Process for GorevModel bodies. It is reached through
        /// UpdateGorev.
        /// </summary>
        private async Task<MobileResult> Process_Gorev(GorevModel model, string processType)
        {
            var client = await GetClient();
            string newUrl = Url + processType;
            var result = await client.PostAsync(newUrl, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
            var stringData = await result.Content.ReadAsStringAsync();
            var jsonUrunResult = JsonConvert.DeserializeObject<MobileResult>(stringData);
            return jsonUrunResult;
        }
        /// <summary>
        /// Takes the same model type as BildirimProcess and runs identical steps. The two differ
        /// only in which public method supplies the action name.
        /// </summary>
        private async Task<MobileResult> Process_MesajBildirim(BildirimModel model, string processType)
        {
            var client = await GetClient();

            string newUrl = Url + processType;
            var result = await client.PostAsync(newUrl, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
            var stringData = await result.Content.ReadAsStringAsync();
            var jsonUrunResult = JsonConvert.DeserializeObject<MobileResult>(stringData);
            return jsonUrunResult;
        }
        /// <summary>
        /// Posts an AlbumMesajlariModel, the same type that MesajlariGetir reads back, to the
        /// action passed in by InsertMesaj.
        /// </summary>
        private async Task<MobileResult> Process_Mesaj(AlbumMesajlariModel model, string processType)
        {
            var client = await GetClient();

            string newUrl = Url + processType;
            var result = await client.PostAsync(newUrl, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
            var stringData = await result.Content.ReadAsStringAsync();
            var jsonUrunResult = JsonConvert.DeserializeObject<MobileResult>(stringData);
            return jsonUrunResult;
        }
        /// <summary>
        /// Posts an AlbumModeliSecModel, the type that AlbumModeliSecilenGetir returns, to the
        /// action passed in by InsertAlbumModeli.
        /// </summary>
        private async Task<MobileResult> Process_AlbumModeli(AlbumModeliSecModel model, string processType)
        {
            var client = await GetClient();

            string newUrl = Url + processType;
            var result = await client.PostAsync(newUrl, new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json"));
            var stringData = await result.Content.ReadAsStringAsync();
            var jsonUrunResult = JsonConvert.DeserializeObject<MobileResult>(stringData);
            return jsonUrunResult;
        }
        /// <summary>
        /// Posts to "insert". Delete and Update reuse Process with the same StudentModel body, so
        /// only the action segment differs between the three.
        /// </summary>
        public async Task<MobileResult> Insert(StudentModel model)
        {
            return await Process(model, "insert");
        }
        /// <summary>
        /// Sends the model to "IletisimInsert" and returns the envelope without unwrapping Data.
        /// </summary>
        public async Task<MobileResult> InsertIletisim(IletisimModel model)
        {
            return await IletisimProcess(model, "IletisimInsert");
        }
        /// <summary>
        /// Sends the model to "SurecInsert". The caller inspects the returned MobileResult itself.
        /// </summary>
        public async Task<MobileResult> InsertSurec(SurecModel model)
        {
            return await SurecProcess(model, "SurecInsert");
        }
        /// <summary>
        /// Sends the model to "BildirimInsert". InsertMesajBildirim sends the same model type to a
        /// different action.
        /// </summary>
        public async Task<MobileResult> InsertBildirim(BildirimModel model)
        {
            return await BildirimProcess(model, "BildirimInsert");
        }
        /// <summary>
        /// Sends the message model to "MesajGonder" and returns the raw envelope.
        /// </summary>
        public async Task<MobileResult> InsertMesaj(AlbumMesajlariModel model)
        {
            return await Process_Mesaj(model, "MesajGonder");
        }
        /// <summary>
        /// Sends the model to "AlbumModeliSecileniKaydet". The matching read is
        /// AlbumModeliSecilenGetir.
        /// </summary>
        public async Task<MobileResult> InsertAlbumModeli(AlbumModeliSecModel model)
        {
            return await Process_AlbumModeli(model, "AlbumModeliSecileniKaydet");
        }
        /// <summary>
        /// Sends a BildirimModel to "MesajBildirimInsert" rather than "BildirimInsert".
        /// </summary>
        public async Task<MobileResult> InsertMesajBildirim(BildirimModel model)
        {
            return await Process_MesajBildirim(model, "MesajBildirimInsert");
        }
        /// <summary>
        /// Posts the full StudentModel to "delete", so the server receives the whole object, not
        /// just an id.
        /// </summary>
        public async Task<MobileResult> Delete(StudentModel model)
        {
            return await Process(model, "delete");
        }
        /// <summary>
        /// Posts the StudentModel to "update", which is the same action that UpdateGorev uses.
        /// </summary>
        public async Task<MobileResult> Update(StudentModel model)
        {
            return await Process(model, "update");
        }
        /// <summary>
        /// Posts to the same "update" action as Update but with a GorevModel body, so that path
        /// receives two different body shapes.
        /// </summary>
        public async Task<MobileResult> UpdateGorev(GorevModel model)
        {
            return await Process_Gorev(model, "update");
        }
    }
}
