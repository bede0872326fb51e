/*
 * A category record with a name, a yayindami flag and a cover image path.
 */
namespace Gallery1.Models
{
    public class PortfolioKategoriModel
    {
        public int ID { get; set; }
        public string KategoriAdi { get; set; }
        public bool yayindami { get; set; }
        public string kapakFoto { get; set; }
    }
}
