/*
 * Adapts an UltraTrackBar to the embeddable editor owner contract, so its track bar editor can
 * read value, range, orientation, padding, button style and appearance from the control. Every
 * override ignores ownerContext and answers from the single track bar passed to the constructor,
 * so one owner serves one control. The data type reported to the editor is fixed to int.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTrackBarOwnerInfo : EmbeddableEditorOwnerBase
	{
		private UltraTrackBar trackBar;
		public UltraTrackBarOwnerInfo(UltraTrackBar trackBar)
		{
			this.trackBar = trackBar;
		}
		public override bool DesignMode
		{
			get
			{
				return this.trackBar.IsDesignMode;
			}
		}
		public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
		{
			buttonStyle = this.trackBar.ButtonStyleResolved;
			return true;
		}
		public override Control GetControl(object ownerContext)
		{
			return this.trackBar;
		}
		public override System.Type GetDataType(object ownerContext)
		{
			return typeof(int);
		}
		public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return this.trackBar.TrackBarEditor;
		}
		public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
			UIElement mainUIElement = ((IUltraControlElement)this.trackBar).MainUIElement;
			if (mainUIElement == null)
			{
				return null;
			}
			// Finds the first embeddable element below the control's main element; returns null
			// while no main element exists yet.
			return mainUIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
		}
		public override object GetMaxValue(object ownerContext)
		{
			return this.trackBar.MaxValue;
		}
		public override object GetMinValue(object ownerContext)
		{
			return this.trackBar.MinValue;
		}
		public override bool GetPadding(object ownerContext, out Size padding)
		{
			padding = this.trackBar.Padding;
			return true;
		}
		public override object GetValue(object ownerContext)
		{
			return this.trackBar.ValueObject;
		}
		public override bool IsVertical(object ownerContext)
		{
			return this.trackBar.Orientation == Orientation.Vertical;
		}
		public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			// Only the Default area is resolved, from the control's own appearance; for any other
			// area, false tells the caller nothing was supplied.
			if (area == EmbeddableEditorArea.Default)
			{
				this.trackBar.ResolveAppearance(ref appearance, ref requestedProps);
				return true;
			}
			return false;
		}
	}
}
