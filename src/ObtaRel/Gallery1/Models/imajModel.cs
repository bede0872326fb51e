/*
 * Holds imageSource as a string, not an ImageSource, with an index and an isRunning flag.
 */
using Xamarin.Forms;

namespace Gallery1.Models
{
    public class imajModel
    {
        public int imajIndex { get; set; }
        public string imageSource { get; set; }
        public bool isRunning { get; set; }
    }
}
