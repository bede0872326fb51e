/*
 * A property bag for a photo record; AlbumID, RandevuID, MusteriID, SiraNo and FotografUstID are
 * nullable, so any of them may be unset.
 */
using System;

namespace Gallery1.Models
{
    public class AlbumFotograflariModel
    {
        public int FotografID { get; set; }
        public int? AlbumID { get; set; }
        public int? RandevuID { get; set; }
        public string FotografAdi { get; set; }
        public int? MusteriID { get; set; }
        public string FotografYolu { get; set; }
        public int? SiraNo { get; set; }
        public DateTime EklemeTarihi { get; set; }
       
        public int EkleyenID { get; set; }
        public int? FotografUstID { get; set; }
    }
}
