// Stand-in for Windows' Windows.UI.Xaml.Media.Imaging.BitmapImage: it only holds the image's Uri.
using System;

namespace Windows.UI.Xaml.Media.Imaging
{
    public class BitmapImage
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}
