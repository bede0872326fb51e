/*
 * FotoIDListesi is one string rather than a collection, so any id list must be packed into it and
 * parsed back out of it; both dates are nullable.
 */
using System;

namespace Gallery1.Models
{
    public class GorevModel
    {
        public int GorevID { get; set; }
        public int RandevuID { get; set; }
        public int MusteriID { get; set; }
        public int UrunID { get; set; }
        public bool MusteriSectimi { get; set; }
        public int FotografSayisi { get; set; }
        public string FotoIDListesi { get; set; }
        public DateTime? MusteriOnayTarihi { get; set; }
        public DateTime? EklemeTarihi { get; set; }

        public int EkleyenID { get; set; }
    }
}
