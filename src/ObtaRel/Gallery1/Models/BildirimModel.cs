/*
 * A property bag with baslik, aciklama and an okunduMu flag; okunmaTarihi is the only nullable
 * date, so it can stay null while eklemeTarihi always holds a value.
 */
using System;

namespace Gallery1.Models
{
    public class BildirimModel
    {
        public int ID { get; set; }
        public string baslik { get; set; }
        public string aciklama { get; set; }
        public int randevuID { get; set; }
        public string turu { get; set; }
        public bool okunduMu { get; set; }
        public DateTime eklemeTarihi { get; set; }
        public DateTime? okunmaTarihi { get; set; }
        public int iletisimID { get; set; }
        public bool mobilMi { get; set; }
        public int AlbumID { get; set; }
    }
}
