// Stand-in for FFImageLoading's CachedImage (Xamarin.FFImageLoading.Forms is not served by the
// package registry): a plain Xamarin.Forms Image, whose members are all that the app uses.
namespace FFImageLoading.Forms
{
    public class CachedImage : Xamarin.Forms.Image
    {
    }
}
