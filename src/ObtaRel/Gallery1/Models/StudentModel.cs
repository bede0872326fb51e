/*
 * Has the same fields as MusteriFotosModel minus yaziRengi, but each carries a model_ prefix, so
 * names don't line up one-to-one.
 */
using System;

namespace Gallery1.Models
{
    public class StudentModel
    {
        public int model_FotografID { get; set; }
        public int model_RandevuID { get; set; }
        public string model_FotografAdi { get; set; }
        public int model_MusteriID { get; set; }
        public string model_FotografYolu { get; set; }
        public DateTime model_EklemeTarihi { get; set; }
        public int model_EkleyenID { get; set; }
    }
}
