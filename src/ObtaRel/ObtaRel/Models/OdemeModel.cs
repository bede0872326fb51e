/*
 * Plain data holder with an integer OdemeMiktari, a date, an Aciklama note and a RandevuID link.
 */
using System;

namespace ObtaRel.Models
{
    public class OdemeModel
    {
        public int OdemeID { get; set; }
        public DateTime OdemeTarihi { get; set; }
        public int OdemeMiktari { get; set; }
        public string Aciklama { get; set; }
        public int RandevuID { get; set; }

    }
}
