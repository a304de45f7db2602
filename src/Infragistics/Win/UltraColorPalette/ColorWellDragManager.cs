/*
 * Handles dragging a color well inside a color palette control, and stores the palette's custom
 * colors as a list that raises events and can be serialized. DragStart records the dragged well's
 * color and index, builds a drag image and a drop indicator, installs a keyboard message filter
 * and, when the well comes from the custom palette, removes that color at once. DragMove then
 * follows the cursor, moves the drag image and works out where, if anywhere, a drop would land.
 * DragEnd inserts the color at that spot, while DragCancel, reached through the Escape key, puts a
 * removed color back at its old index. The collection raises CollectionChanged after each clear,
 * insert, remove or set.
 */
namespace Infragistics.Win.UltraColorPalette
{
    using Infragistics.Win.UltraColorPalette.UIElements;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Security.Permissions;
    using System.Windows.Forms;

    /// <summary>
    /// Holds the state of one drag at a time. DragStart fills the fields below and DragMove,
    /// DragEnd and DragCancel read them, so DragMove depends on the indicator manager that
    /// DragStart creates.
    /// </summary>
    internal class ColorWellDragManager : IDisposable
    {
        private UltraColorPalette colorPalette;
        private ColorWellUIElement colorWellUIElementBeingDragged;
        private Color colorBeingDragged;
        /// <summary>
        /// Position of the dragged well as read at drag start. DragCancel uses it to put back a
        /// custom color that DragStart removed.
        /// </summary>
        private int indexBeingDragged;
        private bool isDraggingFromCustomPalette;
        private DragDropIndicatorManager dragDropIndicatorManager;
        private Bitmap dragPreviewBitmap;
        private UltraColorWellMessageFilter ultraColorWellMessageFilter;
        /// <summary>
        /// These three fields hold the drop target found by the latest DragMove. DragEnd reads
        /// them, so the last move before the release decides where the color goes.
        /// </summary>
        private ColorWellUIElement dropColorWellUIElement;
        private IndicatorAlignment indicatorAlignment;
        private bool isDropValid;

        internal ColorWellDragManager(UltraColorPalette colorPalette)
        {
            this.colorPalette = colorPalette;
        }

        /// <summary>
        /// Releases any earlier preview bitmap, then draws the dragged well into a new one. The
        /// bitmap is kept in the field so DisposeDragResources can release it later.
        /// </summary>
        private Bitmap CreateDragPreviewImage()
        {
            this.DisposeDragPreviewImage();

            this.dragPreviewBitmap = this.colorWellUIElementBeingDragged.DrawToBitmap(false, AlphaBlendMode.Optimized);

            return this.dragPreviewBitmap;
        }

        private void DisposeDragPreviewImage()
        {
            if (this.dragPreviewBitmap != null)
                this.dragPreviewBitmap.Dispose();
        }

        private void DisposeDragDropIndicatorManager()
        {
            if (this.dragDropIndicatorManager != null)
            {
                this.dragDropIndicatorManager.HideDragIndicator();
                this.dragDropIndicatorManager.Dispose();
                this.dragDropIndicatorManager = null;
            }
        }

        /// <summary>
        /// Removes the message filter first, then hides and releases the indicators and the preview
        /// bitmap. IsDragging reports false once the indicator manager is cleared here.
        /// </summary>
        private void DisposeDragResources()
        {
            this.DisposeMessageFilter();
            this.DisposeDragDropIndicatorManager();
            this.DisposeDragPreviewImage();
        }

        private void DisposeMessageFilter()
        {
            if (this.ultraColorWellMessageFilter != null)
            {
                Utilities.RemoveMessageFilter(this.ultraColorWellMessageFilter);
                this.ultraColorWellMessageFilter = null;
            }
        }

        /// <summary>
        /// Ends mouse capture and releases the drag resources. For a drag that began in the custom
        /// palette, it then reinserts the color at the index it was removed from.
        /// </summary>
        public void DragCancel()
        {
            this.ColorPalette.UIElement.TerminateCapture();
            this.DisposeDragResources();

            if (this.isDraggingFromCustomPalette)
            {
                UltraPaletteInfo info = this.ColorPalette.PaletteInfo;
                info.InsertCustomColor(this.indexBeingDragged, this.colorBeingDragged);
            }
        }

        public void DragEnd()
        {
            this.ColorPalette.UIElement.TerminateCapture();

            // The valid flag and the drop fields come from the last DragMove. When no valid target
            // was seen, nothing is inserted, so a color dragged from the custom palette stays
            // removed.
            if (this.isDropValid)
            {
                UltraPaletteInfo info = this.ColorPalette.PaletteInfo;
                // Stays 0 when a valid drop has no drop well, which places the color first.
                int index = 0;
                if (this.dropColorWellUIElement != null)
                {
                    // The target well's X coordinate is the insertion index, and the far half puts
                    // the color after that well. Example: a well at X = 3 with the cursor right of
                    // its middle gives Far, so the color is inserted at 4. DragStart already
                    // removed a dragged custom color, so these indices count the palette without
                    // it.
                    index = this.dropColorWellUIElement.Coords.X;
                    if (this.indicatorAlignment == IndicatorAlignment.Far)
                        index++;
                }

                info.InsertCustomColor(index, this.colorBeingDragged);
            }

            this.DisposeDragResources();
        }

        public void DragMove()
        {
            // Cursor.Position is in screen coordinates. The drag image is shifted by half the
            // well's size so it is centered on the pointer.
            Point mousePosition = Cursor.Position;
            Point dragIndicatorLocation = mousePosition;
            dragIndicatorLocation.X -= this.colorWellUIElementBeingDragged.Rect.Width / 2;
            dragIndicatorLocation.Y -= this.colorWellUIElementBeingDragged.Rect.Height / 2;

            this.dragDropIndicatorManager.ShowDragIndicator(dragIndicatorLocation);

            // Hit testing needs client coordinates, so the pointer is converted here. The
            // indicator rectangles below are converted back to screen coordinates.
            Point mouseLocation = this.ColorPalette.PointToClient(mousePosition);
            bool showsDropIndicator = false;
            // Reset on every move, so a drop is valid only when this call finds a target.
            this.isDropValid = false;
            
            UIElement mouseHoverElement = this.ColorPalette.UIElement.ElementFromPoint(mouseLocation);

            if (mouseHoverElement != null)
            {
                Rectangle dropIndicatorLocation = Rectangle.Empty;
                this.dropColorWellUIElement = mouseHoverElement as ColorWellUIElement;
                // When the pointer is not on a well but is anywhere inside the custom palette, the
                // nearest well there becomes the target. The drop counts as valid even when no
                // nearest well is found.
                if (this.dropColorWellUIElement == null)
                {
                    CustomPaletteUIElement customPaletteUIElement = mouseHoverElement.GetAncestor(typeof(CustomPaletteUIElement)) as CustomPaletteUIElement;
                    if (customPaletteUIElement != null)
                    {
                        this.isDropValid = true;
                        this.dropColorWellUIElement = customPaletteUIElement.FindClosestColorWellUIElement(mouseLocation);
                    }
				}

                // Only wells whose parent is the custom palette take the indicator. It goes on the
                // near or far side, depending on which half of the well the pointer is in.
                // Example: Left 20 and Width 16 give a midpoint of 28, so X 29 gives Far and X 28
                // gives Near.
                if (this.dropColorWellUIElement != null && this.dropColorWellUIElement.Parent is CustomPaletteUIElement)
                {
                    dropIndicatorLocation = this.colorPalette.RectangleToScreen(this.dropColorWellUIElement.Rect);
                    int midPoint = this.dropColorWellUIElement.Rect.Left + this.dropColorWellUIElement.Rect.Width / 2;
                    this.indicatorAlignment = (mouseLocation.X > midPoint ? IndicatorAlignment.Far : IndicatorAlignment.Near);
                    this.dragDropIndicatorManager.ShowDropIndicator(dropIndicatorLocation, this.indicatorAlignment, Orientation.Vertical);
                    this.isDropValid = true;
                    showsDropIndicator = true;
                }
                else
                {
                    // Otherwise the target is the add-custom-color button, either under the
                    // pointer itself or found inside the enclosing custom palette. DragEnd then
                    // uses whatever drop well this call left set, or index 0 when there is none.
                    AddCustomColorButtonUIElement addCustomColorButton = mouseHoverElement as AddCustomColorButtonUIElement;
                    if (addCustomColorButton == null)
                    {
                        CustomPaletteUIElement customPaletteUIElement = mouseHoverElement.GetAncestor(typeof(CustomPaletteUIElement)) as CustomPaletteUIElement;
                        if (customPaletteUIElement != null)
                            addCustomColorButton = customPaletteUIElement.GetDescendant(typeof(AddCustomColorButtonUIElement)) as AddCustomColorButtonUIElement;
                    }

                    if (addCustomColorButton != null)
                    {
                        dropIndicatorLocation = this.colorPalette.RectangleToScreen(addCustomColorButton.Rect);
                        this.dragDropIndicatorManager.ShowDropIndicator(dropIndicatorLocation, IndicatorAlignment.Near, Orientation.Vertical);
                        this.isDropValid = true;
                        showsDropIndicator = true;
                    }
                }
            }

            // A move that finds no target hides any drop indicator left from an earlier move.
            if (!showsDropIndicator)
                this.dragDropIndicatorManager.HideDropIndicator();
        }

        /// <summary>
        /// Reads the color, the index and whether the well sits in the custom palette before the
        /// removal at the end changes that palette. Returns true.
        /// </summary>
        public bool DragStart(ColorWellUIElement colorWellUIElement)
        {
            this.colorWellUIElementBeingDragged = colorWellUIElement;
            this.colorBeingDragged = this.colorWellUIElementBeingDragged.Color;
            this.indexBeingDragged = this.colorWellUIElementBeingDragged.Index;
            this.isDraggingFromCustomPalette = colorWellUIElement.GetAncestor(typeof(CustomPaletteUIElement)) != null;
            // Created first, because IsDragging reports a drag in progress exactly while this
            // manager exists.
            this.dragDropIndicatorManager = new DragDropIndicatorManager(Point.Empty, new UIElement[] { this.colorWellUIElementBeingDragged }, Orientation.Vertical, this.colorWellUIElementBeingDragged.Control, 1);

            Bitmap image = this.CreateDragPreviewImage();
            this.dragDropIndicatorManager.InitializeDragIndicator(image);

            DragDropIndicatorSettings dropIndicator = new DragDropIndicatorSettings();
            // The drop indicator is always drawn in this fixed color.
            dropIndicator.Color = Color.FromArgb(74, 144, 226);
            this.dragDropIndicatorManager.InitializeDropIndicator(dropIndicator);

            // Registered so the Escape key can cancel the drag while the filter swallows other
            // keyboard input.
            this.ultraColorWellMessageFilter = new UltraColorWellMessageFilter(this);
            Utilities.AddMessageFilter(this.ultraColorWellMessageFilter);

            // The color leaves the custom palette for the length of the drag. DragEnd or
            // DragCancel inserts it again.
            if (this.isDraggingFromCustomPalette)
            {
                UltraPaletteInfo info = this.ColorPalette.PaletteInfo;
                info.RemoveCustomColorAt(this.indexBeingDragged);
            }

            return true;
        }

        public void Dispose()
        {
            this.DisposeDragResources();
        }

        public bool IsDragging
        {
            get
            {
                return this.dragDropIndicatorManager != null;
            }
        }

        private UltraColorPalette ColorPalette
        {
            get
            {
                return this.colorPalette;
            }
        }

        /// <summary>
        /// Application message filter that exists only during a drag. It swallows every keyboard
        /// message and turns an Escape key-down into DragCancel.
        /// </summary>
        private class UltraColorWellMessageFilter : IMessageFilter
        {
            private ColorWellDragManager colorWellDragManager;

            internal UltraColorWellMessageFilter(ColorWellDragManager colorWellDragManager)
            {
                this.colorWellDragManager = colorWellDragManager;
            }

            [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
            bool IMessageFilter.PreFilterMessage(ref Message m)
            {
                bool consumeMessage = true;

                // Messages outside the Windows keyboard message range, 0x100 to 0x109, pass
                // through untouched.
                if (m.Msg < 0x100 || m.Msg > 0x109)
                    return false;

                // 0x100 is WM_KEYDOWN and 0x1B is the Escape virtual key. The message is still
                // consumed after the cancel.
                if (m.Msg == 0x100 && (int)m.WParam == 0x1b)
                    this.colorWellDragManager.DragCancel();

                return consumeMessage;
            }
        }
    }
}

namespace Infragistics.Win.UltraColorPalette
{
    using Infragistics.Shared.Serialization;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Colors are kept boxed in the inner list, and each one is serialized under its index.
    /// </summary>
    [Serializable]
    public class CustomColorsCollection : CollectionBase, ISerializable
    {
        public CustomColorsCollection()
        {
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            this.OnCollectionChanged(EventArgs.Empty);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            this.OnCollectionChanged(EventArgs.Empty);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            this.OnCollectionChanged(EventArgs.Empty);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            this.OnCollectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Add and Insert write to InnerList directly, which skips CollectionBase's own hooks. So
        /// they call OnInsertComplete themselves, which raises CollectionChanged.
        /// </summary>
        public void Add(Color color)
        {
            this.InnerList.Add(color);
            this.OnInsertComplete(this.Count - 1, color);
        }

        public void Insert(int index, Color color)
        {
            this.InnerList.Insert(index, color);
            this.OnInsertComplete(index, color);
        }

        /// <summary>
        /// Read-only indexer; the stored object is cast back to Color.
        /// </summary>
        public Color this[int index]
        {
            get
            {
                return (Color)this.InnerList[index];
            }
        }

        public event EventHandler CollectionChanged;
        protected virtual void OnCollectionChanged(EventArgs e)
        {
            if (this.CollectionChanged != null)
                this.CollectionChanged(this, e);
        }

        #region ISerializable Methods

        /// <summary>
        /// Rebuilds the list from every entry in the serialization info, in the order the
        /// enumerator yields them. The index names that GetObjectData writes are not read back, and
        /// Color.Empty is passed as the fallback for each entry.
        /// </summary>
        public CustomColorsCollection(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator infoEnumerator = info.GetEnumerator();

            while (infoEnumerator.MoveNext())
            {
                SerializationEntry serializationEntry = infoEnumerator.Current;
                Color color = Utils.DeserializeProperty<Color>(serializationEntry, Color.Empty);

                this.Add(color);
            }
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each color is written under its index as a string; for example, the third color is
            // stored under the name 2.
            for (int i = 0; i < this.Count; i++)
                Utils.SerializeProperty(info, i.ToString(), this[i]);
        }

        #endregion //ISerializable Methods
    }
}
