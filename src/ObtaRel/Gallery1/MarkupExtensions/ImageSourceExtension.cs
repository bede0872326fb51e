/*
 * A Xamarin.Forms XAML markup extension that turns the Source string, which can be set as element
 * content, into an ImageSource read from an embedded resource.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gallery1.MarkupExtensions

{
    [ContentProperty(nameof(Source))]
    internal class ImageSourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null Source yields null instead of an image.
            if (Source == null)
                return null;

            return ImageSource.FromResource(Source, (System.Reflection.Assembly)null);
        }
    }
}
