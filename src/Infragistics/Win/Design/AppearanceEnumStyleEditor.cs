/*
 * Base editor for enum-valued appearance properties. It shows every value of EnumType in an
 * owner-drawn drop-down list, with a swatch beside each name. Subclasses give the enum type and
 * paint the swatch in PaintEnum. InitializeMembers must run before painting, because PaintEnum in
 * subclasses reads the back colors it sets. The editor service is kept in a field so that a click
 * in the list can close the drop-down.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Infragistics.Win.AppStyling;

    [ComVisible(false)]
    public abstract class AppearanceEnumStyleEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc;
        /// <summary>
        /// These back colors persist across calls, so an instance that is not an AppearanceBase
        /// reuses the colors found last time.
        /// </summary>
        private Color backColor = Color.Empty;
        private Color backColor2 = Color.Empty;

        protected AppearanceEnumStyleEditor()
        {
        }

        protected abstract Type EnumType { get; }

        protected Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        protected Color BackColor2
        {
            get { return backColor2; }
            set { backColor2 = value; }
        }

        internal Color BackColorResolved
        {
            get { return NamedColor.GetActualColor(backColor); }
        }

        internal Color BackColor2Resolved
        {
            get { return NamedColor.GetActualColor(backColor2); }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                // The value's exact type must equal EnumType. For any other type the value passes
                // through unchanged.
                if (edSvc != null && value != null && value.GetType() == EnumType)
                {
                    InitializeMembers(context);
                    DropDownListBox listBox = CreateListBox((Enum)value);
                    edSvc.DropDownControl(listBox);
                    // The value is replaced only when an item was actually clicked, not when the
                    // drop-down simply closes. The list items are typed enum values, so
                    // SelectedItem can be returned as the new value.
                    if (listBox.SelectedItem != null && listBox.WasItemClicked)
                    {
                        value = listBox.SelectedItem;
                    }
                }
            }
            return value;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                // Swatches are painted in the property grid only for properties of an
                // AppearanceBase, since that is where the colors come from.
                return context.Instance is AppearanceBase;
            }
            return false;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value == null)
            {
                return;
            }

            InitializeMembers(e.Context);
            PaintEnum((Enum)e.Value, e.Bounds, e.Graphics);
        }

        /// <summary>
        /// Takes BackColor and BackColor2 from the appearance being edited. Either color falls back
        /// to SystemColors.Control or ControlText when empty, so swatches always have two colors to
        /// draw with.
        /// </summary>
        protected virtual void InitializeMembers(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                AppearanceBase appearance = context.Instance as AppearanceBase;
                if (appearance != null)
                {
                    backColor = appearance.BackColor;
                    backColor2 = appearance.BackColor2;
                }
            }

            if (backColor.IsEmpty)
            {
                backColor = SystemColors.Control;
            }

            if (backColor2.IsEmpty)
            {
                backColor2 = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Virtual so that subclasses can change the list, for example its 18-pixel item height.
        /// </summary>
        protected virtual void InitializeListBox(ListBox listbox)
        {
            listbox.ItemHeight = 18;
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            ListBox listBox = sender as ListBox;
            if (listBox == null)
            {
                return;
            }

            e.DrawBackground();

            // Layout example: for an item at x=0 that is 18 high, the swatch is (1,1,20,16) after
            // the offset. Its Right is 21, so the name is drawn from x=22 across Width-22.
            Enum item = (Enum)listBox.Items[e.Index];
            const int swatchWidth = 20;
            Rectangle swatchRect = new Rectangle(e.Bounds.Location, new Size(swatchWidth, e.Bounds.Height - 2));
            swatchRect.Offset(1, 1);
            PaintEnum(item, swatchRect, e.Graphics);

            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;

            string name = Enum.GetName(item.GetType(), item);
            SolidBrush brush = Utilities.CreateSolidBrush(e.ForeColor);
            Rectangle textRect = new Rectangle(
                swatchRect.Right + 1,
                e.Bounds.Top,
                e.Bounds.Width - (swatchRect.Right + 1),
                e.Bounds.Height);
            DrawUtility.DrawString(e.Graphics, name, e.Font, brush, textRect, format);

            brush.Dispose();
            format.Dispose();

            if ((e.State & DrawItemState.Focus) != 0)
            {
                e.DrawFocusRectangle();
            }
        }

        protected virtual void PaintEnum(Enum value, Rectangle rect, Graphics g)
        {
        }

        /// <summary>
        /// The current value is passed as the default item. Clicking an item closes the drop-down
        /// through OnListClick, and each item is drawn by OnDrawItem.
        /// </summary>
        private DropDownListBox CreateListBox(Enum defaultItem)
        {
            object[] items = GetEnumValues(defaultItem);
            DropDownListBox listBox = new DropDownListBox(items, defaultItem, false);
            listBox.Click += OnListClick;
            listBox.DrawItem += OnDrawItem;
            listBox.DrawMode = DrawMode.OwnerDrawFixed;
            InitializeListBox(listBox);
            return listBox;
        }

        private static object[] GetEnumValues(Enum defaultItem)
        {
            ArrayList values = new ArrayList();
            Type enumType = defaultItem.GetType();
            foreach (object item in Enum.GetValues(enumType))
            {
                // Each value from GetValues is turned back into an instance of the enum type, so
                // the items compare and return as values of that enum.
                values.Add(Enum.ToObject(enumType, (int)item));
            }
            return values.ToArray();
        }

        /// <summary>
        /// Closing the drop-down makes DropDownControl in EditValue return.
        /// </summary>
        private void OnListClick(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }
}
