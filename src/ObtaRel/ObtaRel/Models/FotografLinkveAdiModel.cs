/*
 * Plain data holder with two string properties, fotoLink and fotoAdi.
 */
namespace ObtaRel.Models
{
    public class FotografLinkveAdiModel
    {
        public string fotoLink { get; set; }
        public string fotoAdi { get; set; }
    }
}
