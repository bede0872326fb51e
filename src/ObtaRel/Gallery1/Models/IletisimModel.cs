/*
 * A property bag without an id that matches IletisimGetirModel minus iletisimID; EklemeTarihi is a
 * non-nullable DateTime, so it is DateTime.MinValue unless set.
 */
using System;

namespace Gallery1.Models
{
    public class IletisimModel
    {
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
