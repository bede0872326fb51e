/*
 * A named record with a Yayindami flag, EklemeTarihi and EkleyenID.
 */
using System;

namespace Gallery1.Models
{
    public class UrunModel
    {
        public int UrunID { get; set; }
        public string UrunAdi { get; set; }
        public bool Yayindami { get; set; }
        public DateTime EklemeTarihi { get; set; }
        public int EkleyenID { get; set; }
    }
}
