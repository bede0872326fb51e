/*
 * Data holder matching OdemeSozuModel without RandevuID; the nullable OdendiMi and OdenmeTarihi
 * may be empty.
 */
using System;

namespace ObtaRel.Models
{
    public class OdemelerModel
    {
        public int SozID { get; set; }
        public DateTime OdemeSozTarihi { get; set; }
        public string Aciklama { get; set; }
        public int Tutar { get; set; }
        public bool? OdendiMi { get; set; }

        public DateTime? OdenmeTarihi { get; set; }
    }
}
