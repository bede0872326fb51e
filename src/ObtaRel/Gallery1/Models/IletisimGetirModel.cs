/*
 * Has the same fields as IletisimModel plus iletisimID; iletisimCekimTarihi is a string, while
 * EklemeTarihi is a real DateTime.
 */
using System;

namespace Gallery1.Models
{
    public class IletisimGetirModel
    {
        public int iletisimID { get; set; }
        public string iletisimBaslik { get; set; }
        public string iletisimMesaj { get; set; }
        public DateTime EklemeTarihi { get; set; }
        public string iletisimTelefon { get; set; }
        public string iletisimEposta { get; set; }
        public string iletisimCekimTarihi { get; set; }
        public string iletisimCekimTuru { get; set; }
        public string iletisimSehir { get; set; }
    }
}
