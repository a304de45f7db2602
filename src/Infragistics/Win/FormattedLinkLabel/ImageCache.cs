namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// The images an owner has loaded by their address, so an image named by several
    /// &lt;img&gt; elements (or laid out again) is read once. A failed load is kept as null.
    /// </summary>
    internal class ImageCache
    {
        private Dictionary<Uri, Image> images = new Dictionary<Uri, Image>();

        internal bool GetCachedImage(Uri uri, out Image image)
        {
            return this.images.TryGetValue(uri, out image);
        }

        internal void CacheImage(Uri uri, Image image)
        {
            this.images[uri] = image;
        }
    }
}
