/*
 * Modal image editor for values that may be null, an int, a string or an Image. EditValue opens an
 * AppearanceImageEditorForm with the ImageList from the virtual GetImageList, which subclasses
 * override. The base GetImageList returns null. PaintValue marks the current value in the property
 * grid with one of two glyphs from embedded resources: one for int or string values, another for
 * Image values.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    [ComVisible(false)]
    public class ImageEditorEx : UITypeEditor
    {
        /// <summary>
        /// The glyphs are static, so they are loaded once and shared by all editors.
        /// </summary>
        private static Bitmap imageSetToImageGraphic;
        private static Bitmap imageSetToIndexGraphic;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && provider != null)
            {
                IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (editorService != null)
                {
                    // Values of any other type are returned unchanged without opening the form.
                    if (value == null || value is int || value is string || value is Image)
                    {
                        ImageList imageList = GetImageList(context, provider, value);
                        // The property's display name is passed to the form, or an empty string
                        // when there is no descriptor.
                        string propertyName = context.PropertyDescriptor != null
                            ? context.PropertyDescriptor.DisplayName
                            : string.Empty;

                        AppearanceImageEditorForm form = new AppearanceImageEditorForm(context, provider, value, imageList, propertyName);
                        // The value changes only when the dialog returns OK with a selected image.
                        if (editorService.ShowDialog(form) == DialogResult.OK && form.SelectedImage != null)
                        {
                            value = form.SelectedImage;
                        }
                    }
                }
            }
            return value;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value == null)
            {
                return;
            }

            Image graphic;
            if (e.Value is int || e.Value is string)
            {
                graphic = ImageSetToIndexGraphic;
            }
            else if (e.Value is Image)
            {
                graphic = ImageSetToImageGraphic;
            }
            else
            {
                // Other value types fall back to the standard UITypeEditor painting.
                base.PaintValue(e);
                return;
            }

            // Magenta pixels in the glyph are remapped to transparent, so the glyph's background
            // does not show.
            ImageAttributes attributes = new ImageAttributes();
            attributes.ClearColorKey();
            ColorMap colorMap = new ColorMap();
            colorMap.NewColor = Color.Transparent;
            colorMap.OldColor = Color.Magenta;
            attributes.SetRemapTable(new ColorMap[] { colorMap });

            // The glyph is drawn at its own size from the top-left of e.Bounds, not scaled to e.Bounds.
            Rectangle destRect = new Rectangle(e.Bounds.X, e.Bounds.Y, graphic.Size.Width, graphic.Size.Height);
            e.Graphics.DrawImage(graphic, destRect, 0, 0, destRect.Width, destRect.Height, GraphicsUnit.Pixel, attributes);
        }

        protected virtual ImageList GetImageList(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return null;
        }

        private static Bitmap ImageSetToImageGraphic
        {
            get
            {
                // The bitmap is created on first use. If the resource stream is missing, the field
                // stays null and the load is tried again on the next call.
                if (imageSetToImageGraphic == null)
                {
                    Stream stream = typeof(ImageEditorEx).Module.Assembly.GetManifestResourceStream(typeof(Infragistics.Win.Appearance), "ImageSetToImage.bmp");
                    if (stream != null)
                    {
                        imageSetToImageGraphic = new Bitmap(stream);
                    }
                }
                return imageSetToImageGraphic;
            }
        }

        private static Bitmap ImageSetToIndexGraphic
        {
            get
            {
                // Loaded lazily in the same way as the other glyph.
                if (imageSetToIndexGraphic == null)
                {
                    Stream stream = typeof(ImageEditorEx).Module.Assembly.GetManifestResourceStream(typeof(Infragistics.Win.Appearance), "ImageSetToIndex.bmp");
                    if (stream != null)
                    {
                        imageSetToIndexGraphic = new Bitmap(stream);
                    }
                }
                return imageSetToIndexGraphic;
            }
        }
    }
}
