/*
 * Data holder with the same fields as OdemelerModel plus RandevuID; OdendiMi and OdenmeTarihi are
 * nullable, so either may hold no value.
 */
using System;

namespace ObtaRel.Models
{
    public class OdemeSozuModel
    {
        public int SozID { get; set; }
        public DateTime OdemeSozTarihi { get; set; }
        public string Aciklama { get; set; }
        public int Tutar { get; set; }
        public bool? OdendiMi { get; set; }

        public DateTime? OdenmeTarihi { get; set; }

        public int RandevuID { get; set; }
    }
}
