/*
 * A media entry with photo and video path strings; BlogID and BlogSutunId are both nullable.
 */
namespace Gallery1.Models
{
    public class BlogMedyaModel
    {
        public int MedyaID { get; set; }
        public string foto_yolu { get; set; }
        public string video_yolu { get; set; }
        public int? BlogID { get; set; }
        public int? BlogSutunId { get; set; }
    }
}
