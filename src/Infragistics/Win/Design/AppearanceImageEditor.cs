/*
 * Supplies the image editor with the ImageList that belongs to the appearance being edited. For an
 * Appearance, the list comes from its own collection's ImagelistProvider. If that collection has
 * none, it comes from the collection of the appearance's holder. A LinkedAppearance follows the
 * same two steps through its RootAppearance. Any other case gives null, and the image form then
 * has no list to offer.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class AppearanceImageEditor : ImageEditorEx
    {
        protected override ImageList GetImageList(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            AppearanceBase appearance = AppearanceFromContext(context);
            return GetImageList(appearance);
        }

        private static AppearanceBase AppearanceFromContext(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                return context.Instance as AppearanceBase;
            }
            return null;
        }

        /// <summary>
        /// A missing link anywhere in the provider chain yields null rather than an exception.
        /// </summary>
        private static ImageList GetImageList(AppearanceBase appearanceBase)
        {
            if (appearanceBase != null)
            {
                Infragistics.Win.Appearance appearance = appearanceBase as Infragistics.Win.Appearance;
                if (appearance != null)
                {
                    if (appearance.Collection != null && appearance.Collection.ImagelistProvider != null && appearance.Collection.ImagelistProvider.ImageList != null)
                    {
                        return appearance.Collection.ImagelistProvider.ImageList;
                    }

                    // This is the fallback used when the appearance's own collection has no
                    // provider or list.
                    if (appearance.Holder == null || appearance.Holder.Collection == null || appearance.Holder.Collection.ImagelistProvider == null || appearance.Holder.Collection.ImagelistProvider.ImageList == null)
                    {
                        return null;
                    }

                    return appearance.Holder.Collection.ImagelistProvider.ImageList;
                }

                LinkedAppearance linkedAppearance = appearanceBase as LinkedAppearance;
                if (linkedAppearance != null)
                {
                    Infragistics.Win.Appearance root = linkedAppearance.RootAppearance;
                    if (root != null && root.Collection != null && root.Collection.ImagelistProvider != null && root.Collection.ImagelistProvider.ImageList != null)
                    {
                        return root.Collection.ImagelistProvider.ImageList;
                    }

                    // A LinkedAppearance without a root appearance also yields null.
                    if (root == null || root.Holder == null || root.Holder.Collection == null || root.Holder.Collection.ImagelistProvider == null || root.Holder.Collection.ImagelistProvider.ImageList == null)
                    {
                        return null;
                    }

                    return root.Holder.Collection.ImagelistProvider.ImageList;
                }
            }
            return null;
        }
    }
}
