/*
 * A property bag for a blog post; EklemeTarihi is nullable, while okunma is a plain int that
 * starts at 0.
 */
using System;

namespace Gallery1.Models
{
    public class BlogModel
    {
        public int BlogID { get; set; }
        public string BlogBaslik { get; set; }
        public string BlogYazi { get; set; }
        public int EkleyenID { get; set; }
        public DateTime? EklemeTarihi { get; set; }
        public string KapakFotografi { get; set; }
        public bool yayin { get; set; }
        public int okunma { get; set; }
    }
}
