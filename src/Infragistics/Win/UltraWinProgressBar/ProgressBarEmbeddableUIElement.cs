using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
    /// <summary>
    /// ProgressBarEmbeddableUIElement class derived from EmbeddableUIElementBase.
    /// </summary>
    public class ProgressBarEmbeddableUIElement : EmbeddableUIElementBase, IProgressBarInfoEx
	{		
        
		#region Member Variables

        private ProgressBarUIElement progressElement;
        private Infragistics.Win.UltraWinProgressBar.ProgressBarEditor.ProgressEditorInfo progressInfo;
		
		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="ProgressBarEmbeddableUIElement"/>.
		/// </summary>
		/// <param name="parentElement">Reference to parent element. <b>Cannot be null.</b></param>
		/// <param name="owner">
		/// A reference to and EmbeddableEditorOwnerBase derived object that implements the IEditorOwner interface which will 
		/// supply the data and settings for the elements. <b>Cannot be null.</b>
		/// </param>
		/// <param name="editor">
		/// A reference to EmbeddableEditorBase derived object that will be drawn by the elements.
		/// </param>
		/// <param name="ownerContext">
		/// An application defined instance that can be used as the context parameter on the various methods and properties of the 
		/// editor owner's implementation of the IEditorOwner interface.Cannot be null
		/// </param>
		/// <param name="includeEditElements">
		/// A boolean value that indicates whether the eleemnt should inlcude the sub-element that will draw
		/// the buttons or other editing elements that are associated with the owner.
		/// </param>
		/// <param name="reserveSpaceForEditElements">
		/// A boolean value that inidcates whether the element should reserve space for an edit element that would update the owners
		/// value but does not really draw one.
		/// </param>
		/// <param name="drawOuterBorders">
		/// A boolean value that indicates whether the element should draw borders around the element.
		/// </param>
		/// <param name="isToolTip">
		/// A boolean valude that indicates whether the element will represent data in a tool tip.
		/// </param>
		public ProgressBarEmbeddableUIElement(UIElement	parentElement, 
												EmbeddableEditorOwnerBase owner, 
												EmbeddableEditorBase editor,
												object ownerContext,
												bool includeEditElements, 
												bool reserveSpaceForEditElements, 
												bool drawOuterBorders,
												bool isToolTip)
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
        }
		
		#endregion Constructor
		
		#region Base class overrides

		/// <summary>
		/// Positions the child elements of this element.
		/// </summary>		
		protected override void PositionChildElements()
		{
			// The single child fills the inner rectangle. The collection is cleared first so that
			// repeated layouts never add the child twice.
			this.ChildElements.Clear();
			Rectangle r = this.RectInsideBorders;

			// Position the child elements. 
			this.ProgressElement.Rect = r;									   
			
			this.ChildElements.Add(this.ProgressElement);
		}

		#endregion

        #region IProgressBarInfo Members

        /// <summary>
        /// The cached info is rebuilt whenever the owner, the owner context or the editor differs
        /// from the one it was built with. This keeps the values it returns matched to the current
        /// host.
        /// </summary>
        private IProgressBarInfoEx ProgressInfo
        {
            get
			{
				if (this.progressInfo == null ||
					this.progressInfo.OwnerContext != this.OwnerContext ||
					this.progressInfo.Owner != this.Owner ||
					this.progressInfo.Editor != this.Editor)
				{
					this.progressInfo = new Infragistics.Win.UltraWinProgressBar.ProgressBarEditor.ProgressEditorInfo(this.Owner, this.OwnerContext, this.Editor, null);
				}
                return this.progressInfo;
            }
        }

        int IProgressBarInfo.SegmentWidth
        {
            get { return this.ProgressInfo.SegmentWidth; }
        }

        System.IFormatProvider IProgressBarInfo.FormatInfo
        {
            get { return this.ProgressInfo.FormatInfo; }
        }

        Infragistics.Win.AppearanceBase IProgressBarInfo.Appearance
        {
            // Returns null so that no appearance object is supplied here. Base appearance comes
            // through ResolveAppearance instead.
            get { return null; }
        }

        Infragistics.Win.AppearanceBase IProgressBarInfo.FillAppearance
        {
            get { return this.ProgressInfo.FillAppearance; }
        }

        /// <summary>
		/// Converts the value to an integer.
		/// </summary>
		/// <param name="value">Value to convert.</param>
		/// <returns></returns>
		private static int ConvertObjectToInt(object value)
		{	
			// Null and DBNull map to 0. Any value that cannot be converted also ends up as 0,
			// after both the direct conversion and the TypeConverter fallback have failed.
			if (value == null || System.Convert.IsDBNull(value)) 
				return 0;

			if (value is System.Int32 )
				return (System.Int32)value;

			int valueInt;

			try
			{
				if (value is System.IConvertible )
					valueInt = Convert.ToInt32(value); 
				else
				{
					// Reached only for values that are not IConvertible. Unboxing a non-decimal
					// throws, which sends the value to the TypeConverter fallback.
					decimal dResult = (decimal)value;
					valueInt = Decimal.ToInt32(dResult);
				}
			}
			catch
			{
				System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Int32));
				try
				{
					valueInt = (Int32)converter.ConvertFrom(value);
				}
				catch
				{
					valueInt = 0;
				}
			}

			return valueInt;
		}
        int IProgressBarInfo.Minimum
        {
            get { return this.ProgressInfo.Minimum; }
        }

        int IProgressBarInfo.Maximum
        {
            get { return this.ProgressInfo.Maximum; }
        }

        int IProgressBarInfo.Value
        {
            // The value is read through the editor each time rather than from the cached info, so
            // it reflects the owner's current value. Without an owner the value stays null and
            // converts to 0.
            get
			{
				object value = null;
				IFormatProvider formatInfo = ProgressBarEditor.ProgressEditorInfo.GetFormatProvider(this.Owner, this.OwnerContext);

				if (this.Owner != null)
				{
					value = this.Editor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);
				}

				return ProgressBarEditor.ProgressEditorInfo.ConvertObjectToInt(value, formatInfo);	
			}
        }

        string IProgressBarInfo.Label
        {
            get { return this.ProgressInfo.Label; }
        }

        string IProgressBarInfo.PercentFormat
        {
            get { return this.ProgressInfo.PercentFormat; }
        }

        bool IProgressBarInfo.ShowLabel
        {
            get { return this.ProgressInfo.ShowLabel; }
        }

        System.Windows.Forms.Orientation IProgressBarInfo.Orientation
        {
            get { return this.ProgressInfo.Orientation; }
        }

        UIElementBorderStyle IProgressBarInfo.BorderStyle
        {
			get
			{
				UIElementBorderStyle borderStyle;

				// Borders are reported only when this element draws outer borders and the owner
				// supplies a style. In every other case the style is None, which keeps the border
				// from being drawn twice.
				if (this.DrawOuterBorders &&
					this.Owner != null &&  
					this.Owner.GetBorderStyle(this.OwnerContext, out borderStyle))					
				{
					return borderStyle;
				}

				return UIElementBorderStyle.None;
			}
        }

        ProgressBarStyle IProgressBarInfo.Style
        {
            get { return this.ProgressInfo.Style; }
        }

        void IProgressBarInfo.ResolveAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            this.ProgressInfo.ResolveAppearance( ref appearance, ref requestedProps );
        }

        void IProgressBarInfo.ResolveFillAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            this.ProgressInfo.ResolveFillAppearance( ref appearance, ref requestedProps );
        }

        PercentSettingsCollection IProgressBarInfoEx.PercentSettings
        {
            get { return this.ProgressInfo.PercentSettings; }
        }
		
		#region AppStyling

        AppStyling.UIRole IProgressBarInfo.UIRole
        {
            get { return this.ProgressInfo.UIRole; }
        }

        AppStyling.UIRole IProgressBarInfo.UIRoleFillArea
        {
            get { return this.ProgressInfo.UIRoleFillArea; }
        }

        AppStyling.ResolutionOrder IProgressBarInfo.ResolutionOrder
        {
            get { return this.ProgressInfo.ResolutionOrder; }
        }

		#endregion //AppStyling
		
		#endregion

        #region Private Properties

        private ProgressBarUIElement ProgressElement
        {
            get 
			{ 
				// A disposed child is replaced, so layout never positions a dead element.
				if (null == this.progressElement || this.progressElement.Disposed)
					this.progressElement = new ProgressBarUIElement(this, this);

				return this.progressElement;
            }
        }

		#endregion // Private Properties

		#region Base Class Overrides

		/// <summary>
		/// Returns true if the element should draw a dashed line around the interior of its borders. This is typically
		/// done when the element has focus.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				// Without an owner, no focus rectangle is drawn.
				if (this.Owner != null)
					return this.Owner.ShouldDrawFocus(this.OwnerContext);

				return false;
			}
		}
		
		#endregion Base Class Overrides      
  }
}
