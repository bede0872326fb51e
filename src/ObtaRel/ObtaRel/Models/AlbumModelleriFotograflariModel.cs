/*
 * Plain data holder pairing an integer FotoID with a FotografYolu string.
 */
namespace ObtaRel.Models
{
    public class AlbumModelleriFotograflariModel
    {
        public int FotoID { get; set; }
        public string FotografYolu { get; set; }
    }
}
