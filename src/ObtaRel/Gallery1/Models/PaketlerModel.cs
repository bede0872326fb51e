/*
 * PaketUcreti and PaketMaliyeti are strings, not numbers, so any arithmetic on them needs parsing
 * first.
 */
using System;

namespace Gallery1.Models
{
    public class PaketlerModel
    {
        public int PaketID { get; set; }
        public string PaketAdi { get; set; }
        public string PaketUcreti { get; set; }
        public string PaketAciklama { get; set; }
        public bool Yayindami { get; set; }
        public int EkleyenID { get; set; }
        public DateTime? EklemeTarihi { get; set; }
        public string PaketMaliyeti { get; set; }
        public string FotografYolu { get; set; }
    }
}
