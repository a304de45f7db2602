using System;
using System.IO;
using System.Drawing;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    /// <summary>
    /// A Utility class to return a Bitmap or an Icon object given a name.
    /// </summary>
    internal class DesktopAlertImageManager : IDisposable
    {
        private static readonly string imageFolderName = "UltraDesktopAlert.Icons";
        /// <summary>
        /// One bitmap slot per ImageName member, indexed by the member's integer value.
        /// </summary>
        private static int ImageCount { get { return Enum.GetNames(typeof(ImageName)).Length; } }
        private Type owningType;
        // create a place to hold the bitmaps
        private Bitmap[] bitmaps = new Bitmap[ImageCount];

        /// <summary>
		/// Initializes a new instance of the <see cref="DesktopAlertImageManager"/> class.
		/// </summary>
		/// <param name="owningType">The owning class instance.</param>
        internal DesktopAlertImageManager(Type owningType)
        {
            this.owningType = owningType;
        }

		/// <summary>
		/// Loads an Icon object from a manifest stream
		/// </summary>
		/// <param name="iconName">Identifies the icon to load.</param>
		/// <returns>An Icon object.</returns>
        private Icon GetIcon(ImageName iconName)
        {
            // Resource names are the folder, the enum member name and an ICO extension, resolved
            // relative to the owning type's namespace.
            string iconpath = string.Format(@"{0}.{1}.ICO", imageFolderName, iconName.ToString());
            Stream stream = this.owningType.Module.Assembly.GetManifestResourceStream(this.owningType, iconpath);
            Icon icon = null;

            // A missing resource returns null, and GetBitmap then leaves the slot empty and
            // returns null.
            if (stream != null)
            {
                icon = new Icon(stream);
                // cleanup the Stream object
                stream.Close();
            }

            return icon;
        }

		/// <summary>
        /// Returns a Bitmap from a manifest stream
        /// </summary>
        /// <param name="imageName">Identifies the image to load.</param>
		/// <returns>A <see cref="Bitmap"/> to the desired image.</returns>
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Assert, Unrestricted = true)]
        public Bitmap GetBitmap(ImageName imageName)
        {
            int index = (int)imageName;

            // Each image is loaded once and cached; the same Bitmap instance is handed to every
            // caller and freed only in Dispose.
            if (this.bitmaps[index] == null)
            {
                // Only certain bitmaps are actually bitmaps.  Just because it has a .bmp extension,
                // doesn't mean that it is a bitmap.  ICO files are used instead.
                //
				switch(index)
				{
					// Only these names are stored as real bitmap resources; every other name is
					// loaded from an ICO resource and converted.
					case (int)ImageName.DesktopAlert:
					case (int)ImageName.pg_DesktopAlertPin_Office2007:
					case (int)ImageName.pg_DesktopAlertX_Office2007:
					case (int)ImageName.pg_DesktopAlertDropDown_Office2007:
					case (int)ImageName.pg_DesktopAlertGrip_Office2007:
					case (int)ImageName.UltraCalloutBackground_Office2007:
					{
						string path = string.Format(@"{0}.{1}.bmp", imageFolderName, imageName.ToString());
						Stream stream = this.owningType.Module.Assembly.GetManifestResourceStream(this.owningType, path);
						this.bitmaps[index] = System.Drawing.Image.FromStream(stream) as Bitmap;
						break;
					}
					default:
					{
						Icon icon = this.GetIcon( imageName );

						if ( icon == null)
							break;

						this.bitmaps[index] = DrawUtility.IconToBitmap(icon);
						// The icon is only needed for the conversion and is disposed once the
						// bitmap has been made.
						icon.Dispose();
						break;
					}
				}
            }

            return this.bitmaps[index];
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes this <see cref="DesktopAlertImageManager"/>.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            // Every cached bitmap is disposed, so bitmaps handed out earlier become unusable after
            // this call.
            int imageCount = DesktopAlertImageManager.ImageCount;

            for (int i = 0; i < imageCount; i++)
            {
                if (this.bitmaps[i] != null)
                {
                    this.bitmaps[i].Dispose();
                    this.bitmaps[i] = null;
                }
            }
        }

        #endregion
    }
}
