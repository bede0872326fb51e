/*
 * A property bag for one background image path with a yayindaMi flag.
 */
namespace Gallery1.Models
{
    public class BackgroundImagesModel
    {
        public int fotoID { get; set; }
        public string fotoYol { get; set; }
        public bool yayindaMi { get; set; }
    }
}
