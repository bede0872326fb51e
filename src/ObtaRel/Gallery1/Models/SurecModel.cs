/*
 * A dated entry tied to surecRandevuID; mobilMi is a nullable bool, so it has three states.
 */
using System;

namespace Gallery1.Models
{
    public class SurecModel
    {
        public int ID { get; set; }
        public string surecBaslik { get; set; }
        public string surecAciklama { get; set; }
        public DateTime surecTarihi { get; set; }
        public int surecRandevuID { get; set; }
        public bool? mobilMi { get; set; }
    }
}
