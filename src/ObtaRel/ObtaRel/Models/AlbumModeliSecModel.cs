/*
 * Plain data holder with three integer IDs, one of them RandevuID, a SecilmeTarihi DateTime and
 * two KapaktaYazacak strings.
 */
using System;

namespace ObtaRel.Models
{
    public class AlbumModeliSecModel
    {
        public int ID { get; set; }
        public int Randevu_adID { get; set; }
        public int RandevuID { get; set; }
        public DateTime SecilmeTarihi { get; set; }
        public string KapaktaYazacakAd { get; set; }
        public string KapaktaYazacakTarih { get; set; }

    }
}
