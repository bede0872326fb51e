/*
 * Data holder linking SozlesmeID and a string SozlesmeUniqID to a RandevuID, with a nullable
 * OnaylanmaTarihi.
 */
using System;

namespace ObtaRel.Models
{
    public class SozlesmeModel
    {
        public int SozlesmeID { get; set; }
        public string SozlesmeUniqID { get; set; }
        public int RandevuID { get; set; }
        public DateTime? OnaylanmaTarihi { get; set; }
    }
}
