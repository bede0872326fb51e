/*
 * Links an image path and a VideoUrl string to a PortfolyoID.
 */
namespace Gallery1.Models
{
    public class PortfolioImagesModel
    {
        public int FotografID { get; set; }
        public string FotografYolu { get; set; }
        public int PortfolyoID { get; set; }
        public string VideoUrl { get; set; }
    }
}
