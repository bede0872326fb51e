/*
 * Mirrors GorevModel, with UrunAdi in place of UrunID, plus the extra strings fotoYol and
 * YaziRengi.
 */
using System;
using Xamarin.Forms;

namespace Gallery1.Models
{
    public class GorevModelMenu
    {
        public int GorevID { get; set; }
        public int RandevuID { get; set; }
        public int MusteriID { get; set; }
        public string UrunAdi { get; set; }
        public bool MusteriSectimi { get; set; }
        /// <summary>
        /// A string here, unlike the int in GorevModel, so counts must be formatted when copied
        /// across.
        /// </summary>
        public string FotografSayisi { get; set; }
        public string FotoIDListesi { get; set; }
        public DateTime? MusteriOnayTarihi { get; set; }
        public DateTime? EklemeTarihi { get; set; }

        public int EkleyenID { get; set; }


        public string fotoYol { get; set; }

        public string YaziRengi { get; set; }
    }
}
