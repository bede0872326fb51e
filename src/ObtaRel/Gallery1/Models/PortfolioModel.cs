/*
 * A portfolio entry with a title, text, a cover path and a required int PortfolyoKategoriID;
 * EklemeTarihi is the only nullable field.
 */
using System;

namespace Gallery1.Models
{
    public class PortfolioModel
    {
        public int PortfolyoID { get; set; }
        public string PortfolyoBaslik { get; set; }
        public int EkleyenID { get; set; }
        public DateTime? EklemeTarihi { get; set; }
        public string PortfolyoYazi { get; set; }
        public int PortfolyoKategoriID { get; set; }
        public bool YayindaMi { get; set; }
        public string KapakFotoYolu { get; set; }
    }
}
