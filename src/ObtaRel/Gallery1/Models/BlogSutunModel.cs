/*
 * A titled text block tied to a blog by the required BlogID.
 */
namespace Gallery1.Models
{
    public class BlogSutunModel
    {
        public int SutunID { get; set; }
        public int BlogID { get; set; }
        public string Baslik { get; set; }
        public string Metin { get; set; }
    }
}
