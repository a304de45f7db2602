/*
 * Supplies the design-time and runtime helpers nested in PopupGalleryTool. A type converter lists
 * the tool's group filters as the only allowed values, sorted by their converted display text. An
 * accessibility object presents the gallery preview as a list: its children come from the preview
 * items and its focused child from the active item. A size-info class records the preview column
 * count, which must be at least one, and uses that count for equality and hashing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.UltraWinToolbars.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class PopupGalleryTool : PopupMenuTool, ISerializable
    {
        public partial class GroupFilterReferenceConverter : TypeConverter
        {
            /// <summary>
            /// Copies the group filters of the PopupGalleryTool being edited into a list and sorts
            /// it, so a dropdown shows them alphabetically. If the context's instance is not a
            /// PopupGalleryTool, an empty collection is returned. The base result is used only when
            /// there is no context.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context != null)
                {
                    List<GalleryToolItemGroupFilter> groupFilters = new List<GalleryToolItemGroupFilter>();
                    PopupGalleryTool tool = context.Instance as PopupGalleryTool;
                    if (tool != null)
                    {
                        foreach (GalleryToolItemGroupFilter groupFilter in tool.GroupFilters)
                        {
                            groupFilters.Add(groupFilter);
                        }
                    }
                    // The comparer converts each filter back through this same converter, so the
                    // sort order matches the text the user sees in the list.
                    groupFilters.Sort(new GroupFilterComparer(this));
                    return new StandardValuesCollection(groupFilters); // using a alpha-sorted version of the ICollection we found

                }
                return base.GetStandardValues(context);
            }
            /// <summary>
            /// Returning true restricts the property to the listed filters, so free-typed values
            /// are not offered.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            private class GroupFilterComparer : System.Collections.Generic.IComparer<GalleryToolItemGroupFilter>
            {
                private GroupFilterReferenceConverter converter;

                public GroupFilterComparer(GroupFilterReferenceConverter converter)
                {
                    this.converter = converter;
                }

                #region IComparer<GalleryToolItemGroupFilter> Members

                /// <summary>
                /// Compares filters by their converted string, not by reference, so two filters
                /// with the same text count as equal in the sort.
                /// </summary>
                public int Compare(GalleryToolItemGroupFilter item1, GalleryToolItemGroupFilter item2)
                {
                    string name1 = converter.ConvertToString(item1);
                    string name2 = converter.ConvertToString(item2);

                    // The comparison is case-sensitive and uses the invariant culture, so the
                    // order does not change with the user's locale. For example, "B" and "a" are
                    // ordered by invariant rules, not by raw character codes.
                    return String.Compare(name1, name2, false, System.Globalization.CultureInfo.InvariantCulture);
                }

                #endregion

            }
        }

        /// <summary>
        /// Exposes the gallery preview to accessibility clients in the List role, reusing each
        /// item's accessible object for the Preview area.
        /// </summary>
        internal class GalleryPreviewAccessibleObject : ToolBase.ToolAccessibleObject
        {
            private PopupGalleryTool galleryInstance;

            public GalleryPreviewAccessibleObject(PopupGalleryTool galleryInstance) : base(galleryInstance)
            {
                this.galleryInstance = galleryInstance;
            }

            /// <summary>
            /// Maps a child index directly onto PreviewInfo.Items. Negative indexes and indexes
            /// past the end of the preview items return null.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                if (index < 0)
                {
                    return null;
                }
                if (index < galleryInstance.PreviewInfo.Items.Count)
                {
                    GalleryToolItem item = galleryInstance.PreviewInfo.Items[index];
                    return GetAccessibleObjectForItem(item);
                }
                index -= galleryInstance.Items.Count;
                return null;
            }

            /// <summary>
            /// Sums the items of every visible group returned by GetAllVisibleGroups, then adds
            /// three to the total.
            /// </summary>
            public override int GetChildCount()
            {
                int total = 0;
                foreach (GalleryToolItemGroup group in this.galleryInstance.GetAllVisibleGroups())
                {
                    total += group.Items.Count;
                }
                return total + 3;
            }

            /// <summary>
            /// The active item is reported as the focused child. When no item is active, the result
            /// is null.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                if (this.galleryInstance.ActiveItem != null)
                {
                    return GetAccessibleObjectForItem(this.galleryInstance.ActiveItem);
                }
                return null;
            }

            /// <summary>
            /// Selection and focus are the same here, so the selected child is always the focused
            /// one.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                return GetFocused();
            }

            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.List;
                }
            }

            private AccessibleObject GetAccessibleObjectForItem(GalleryToolItem item)
            {
                if (item == null)
                    return null;
                // Asks the item for its accessible object in the Preview area of this gallery,
                // passing null for the second argument.
                return item.AccessibleObjects.GetAccessibleObject(galleryInstance, null, GalleryArea.Preview);
            }
        }

        #region GalleryPreviewToolSizeInfo Class

        /// <summary>
        /// An object that holds size-specific information for a GalleryTool.
        /// </summary>
        protected internal class GalleryPreviewToolSizeInfo : ToolBase.RibbonToolSizeInfo
        {
            /// <summary>
            /// Fixed at construction and never changed afterwards, so Equals and GetHashCode stay
            /// consistent for the life of the instance.
            /// </summary>
            private int previewColumns;

            /// <summary>
            /// Initializes a new GalleryPreviewToolSizeInfo with a <see cref="RibbonToolSize"/>.
            /// </summary>
            internal GalleryPreviewToolSizeInfo(int previewColumns)
                : base(RibbonToolSize.Large)
            {
                // Rejects zero and negative counts, so PreviewColumns is always at least one.
                if (previewColumns < 1)
                    throw new ArgumentOutOfRangeException();
                this.previewColumns = previewColumns;
            }

            /// <summary>
            /// Determines whether this is the same instance, or if the setting for PreviewColumns is the same.
            /// </summary>
            /// <param name="obj">The object to compare against.</param>
            /// <returns>True if this is the same instance or property settings.</returns>
            public override bool Equals(object obj)
            {
                // Two distinct instances are equal only when their column counts match; any other
                // type compares unequal.
                if (obj == this)
                    return true;
                GalleryPreviewToolSizeInfo other = obj as GalleryPreviewToolSizeInfo;
                if (other != null)
                    return other.previewColumns == this.previewColumns;
                return false;
            }

            /// <summary>
            /// Returns the hash code of this instance.
            /// </summary>
            /// <returns>The hash code.</returns>
            public override int GetHashCode()
            {
                // The column count itself serves as the hash, so equal instances, for example two
                // with 4 columns, share the hash 4.
                return this.previewColumns;
            }

            /// <summary>
            /// Returns the current setting for the number of preview columns.
            /// </summary>
            public int PreviewColumns
            {
                get
                {
                    return this.previewColumns;
                }
            }
        }

        #endregion

    }
}
