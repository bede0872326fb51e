/*
 * Plain data holder pairing an integer AdID with an AlbumKoduAdi string.
 */
namespace ObtaRel.Models
{
    public class AlbumModeliAdlariModel
    {
        public int AdID { get; set; }
        public string AlbumKoduAdi { get; set; }
    }
}
