/*
 * A media item that can point at a blog or a portfolio through the nullable BlogID and
 * PortfolyoID; Durum and MedyaFotoVideo are free strings.
 */
using System;

namespace Gallery1.Models
{
    public class MedyalarModel
    {
        public int MedyaID { get; set; }
        public string MedyaBaslik { get; set; }
        public string MedyaURL { get; set; }
        public DateTime? EklemeTarihi { get; set; }
        public int EkleyenID { get; set; }
        public int? BlogID { get; set; }

        public string Durum { get; set; }
        public int? PortfolyoID { get; set; }
        public string MedyaFotoVideo { get; set; }
    }
}
