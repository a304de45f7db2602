/*
 * Image editor that always offers the ImageList given when it was constructed, whatever the
 * context or value.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class ImageEditorWithImageList : ImageEditorEx
    {
        private ImageList imageList;

        public ImageEditorWithImageList(ImageList imageList)
        {
            this.imageList = imageList;
        }

        protected override ImageList GetImageList(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return imageList;
        }
    }
}
