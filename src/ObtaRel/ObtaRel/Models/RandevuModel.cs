/*
 * Data holder keyed by RandevuID, the key other models here also carry. It keeps
 * CekimBaslangicTarihi as a DateTime beside a string cekimtarihi, two status strings and an
 * integer PaketUcret. The two totals are nullable doubles, while ToplamIskonto is a string. It
 * also holds CekimTurID with its cekimturu text.
 */
using System;

namespace ObtaRel.Models
{
    public class RandevuModel
    {
        public int RandevuID { get; set; }
        public DateTime CekimBaslangicTarihi { get; set; }
        public string cekimtarihi { get; set; }
        public string RandevuStatus { get; set; }
        public string AlbumStatus { get; set; }
        public int PaketUcret { get; set; }
        public double? ToplamIndirimliSatisTutari { get; set; }
        public double? ToplamListeFiyati { get; set; }
        public string ToplamIskonto { get; set; }
        public int CekimTurID { get; set; }
        public string cekimturu { get; set; }
        public int MusteriID { get; set; }
        public bool? AlbumSecsinMi { get; set; }
    }
}
