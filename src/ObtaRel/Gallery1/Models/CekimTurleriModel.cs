/*
 * A property bag with a display name, a separate string value, a Yayindami flag and a mobile image
 * path.
 */
namespace Gallery1.Models
{
    public class CekimTurleriModel
    {
        public int CekimTurID { get; set; }
        public string CekimTurAdi { get; set; }
        public string CekimTurValue { get; set; }
        public bool Yayindami { get; set; }
        public int EkleyenID { get; set; }

        public string FotoYolu_Mobil { get; set; }
    }
}
