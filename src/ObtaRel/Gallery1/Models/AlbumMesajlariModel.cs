/*
 * A property bag for a Mesaj text tied to AlbumID; both writer ids are nullable, so either may be
 * absent.
 */
using System;

namespace Gallery1.Models
{
    public class AlbumMesajlariModel
    {
        public int MesajID { get; set; }
        public int AlbumID { get; set; }
        public string Mesaj { get; set; }
        public int? YazanMusteriID { get; set; }
        public int? YazanFirmaUserID { get; set; }
        public DateTime EklemeTarihi { get; set; }
    }
}
