/*
 * A photo record like AlbumFotograflariModel, but with required int ids and an extra yaziRengi
 * string.
 */
using System;

namespace Gallery1.Models
{
   public class MusteriFotosModel
    {
        public int FotografID { get; set; }
        public int RandevuID { get; set; }
        public string FotografAdi { get; set; }
        public int MusteriID { get; set; }
        public string FotografYolu { get; set; }
        public DateTime EklemeTarihi { get; set; }
        public int EkleyenID { get; set; }

        public string yaziRengi { get; set; }
    }
}
