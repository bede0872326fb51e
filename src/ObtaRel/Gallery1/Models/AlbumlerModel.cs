/*
 * A property bag for an album row; unlike AlbumFotograflariModel, every id here is a non-nullable
 * int, defaulting to 0 when unset.
 */
using System;

namespace Gallery1.Models
{
    public class AlbumlerModel
    {
        public int AlbumID { get; set; }
        public string AlbumAdi { get; set; }
        public DateTime EklemeTarihi { get; set; }
        public int EkleyenID { get; set; }
        public int RandevuID { get; set; }
        public int MusteriID { get; set; }
    }
}
