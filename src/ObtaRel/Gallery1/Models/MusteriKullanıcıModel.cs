/*
 * Holds MusteriKullaniciAdi and MusteriSifre as plain strings; Aktifmi is a nullable bool, so null
 * is a third state beside true and false.
 */
using System;

namespace Gallery1.Models
{
    public class MusteriKullanıcıModel
    {
        public int MusteriID { get; set; }
        public string MusteriAdiSoyadi { get; set; }
        public string MusteriSifre { get; set; }
        public string MusteriKullaniciAdi { get; set; }
        public int EkleyenID { get; set; }
        public DateTime? EklemeTarihi { get; set; }
        public int? RandevuID { get; set; }
        public bool? Aktifmi { get; set; }
    }
}
