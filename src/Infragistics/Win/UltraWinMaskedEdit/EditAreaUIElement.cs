#region Using directives

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win;
using System.Diagnostics.CodeAnalysis;

#endregion // Using directives

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// UI element class which manages drawing the text 
	/// inside a UltraMaskedEdit.
	/// </summary>
	public class EditAreaUIElement : UIElement
	{
		/// <summary>
		/// This is the left inset for the section elements. It is set by CalcSize and read in
		/// PositionChildElements, so CalcSize must run first or the offset is stale.
		/// </summary>
		private int sectionsOffset;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="EditAreaUIElement"/> with a weak reference to the parent and the associated control
		/// </summary>
		/// <param name="parent">The parent to this <see cref="EditAreaUIElement"/></param>
		public EditAreaUIElement(UIElement parent) : base(parent)
		{
		}
		#endregion //Constructor	

		#region MaskedEdit		
		
		internal EditorWithMask MaskedEdit
		{
			get
			{
				return (EditorWithMask)this.GetContext(typeof(EditorWithMask), true);
			}
		}
		#endregion  //MaskedEdit	
	
		#region MaskedEditEmbeddableElement

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get
			{
				return (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));
			}
		}
		#endregion //MaskedEditEmbeddableElement

		#region MaskInfo

		internal MaskInfo MaskInfo
		{
			get
			{
				if (null != this.MaskedEditEmbeddableElement)
					return this.MaskedEditEmbeddableElement.MaskInfo;

				return null;
			}
		}
		#endregion //MaskInfo

		#region CalcSize

		internal Size CalcSize()
		{
			// This assumes MaskInfo is not null, because it is dereferenced before the sections
			// check.
			SectionsCollection sections = this.MaskInfo.Sections;

			if (sections == null)
				return Size.Empty;

			// Char locations are marked dirty before the sections are re-measured, since sizes may
			// change.
			this.MaskInfo.DirtyDisplayCharLocations();

			int totalWidth = 0;
			int maxHeight = 0;

			// Calculate the combined width and the height of 
			// the sections collection.
			for (int i = 0, count = sections.Count; i < count; i++)
			{
				SectionBase sb = sections[i];

				Size size = sb.CalcSize();

				totalWidth += size.Width;
				if (maxHeight < size.Height)
					maxHeight = size.Height;
			}

			AppearanceData appData = new AppearanceData();
			
			AppearancePropFlags flags = AppearancePropFlags.TextHAlign;

			this.MaskInfo.ResolveAppearance(ref appData, ref flags);

			// Round the average character width to get the extra space.
			// 
			double avgCharWidth = maxHeight / 7.0;
            int space = (int)Math.Round( avgCharWidth );

			// Round up the pad if using gdi plus.
			int pad = 0;
			bool useGdiPlus = false;
			if (null != this.MaskedEditEmbeddableElement)
			{
				useGdiPlus = this.MaskedEditEmbeddableElement.UseGdiPlus;
				if ( useGdiPlus )
					pad = (int)Math.Ceiling( avgCharWidth );
				else
					pad = (int)Math.Round( avgCharWidth / 2.0 );
			}

			// For right-to-left the display char rects are laid out from right to left,
			// so the hot alignment is reversed to retain the same appearance.
			// 
			// --------------------------------------------------------------
			bool reversed = this.ParentIsRightToLeft;
			HAlign hotAlignment = appData.TextHAlign;
			// In right-to-left layout the chars run reversed, so Left and Right swap. The plus or
			// minus 2 nudge keeps the visible gap matching the left-to-right look.
			if ( reversed )
			{
				switch ( hotAlignment )
				{
					case HAlign.Left:
						space += 2;
						hotAlignment = HAlign.Right;
						break;
					case HAlign.Center:
						break;
					case HAlign.Right:
						space -= 2;
						hotAlignment = HAlign.Left;
						break;
				}
			}			
			// --------------------------------------------------------------

			if ( HAlign.Center == hotAlignment )
			{
				totalWidth += space + pad;	// for A_ISINTBOX
				this.sectionsOffset = pad;
			}				
			// if the alignment is right, the pad is at the start since we're firmly
			// placing the text at the right
			//
			else if ( HAlign.Right == hotAlignment )
			{
				totalWidth += space + (useGdiPlus ? 0 : pad);
				this.sectionsOffset = pad;
			}
            else
            {
                // For left alignment, the sections start after the space plus the pad, where the
                // pad counts only under GDI.
                this.sectionsOffset = space + (useGdiPlus ? 0 : pad);
				totalWidth += this.sectionsOffset;
			}

			return new Size( totalWidth, maxHeight );
		}
		#endregion //CalcSize

		#region PositionChildElements

		/// <summary>
		/// Creates and positions a section element for each section of the mask.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Nothing to position when there is no masked edit.
			//
			if ( null == this.MaskedEdit )
				return;

			SectionsCollection sections = this.MaskedEditEmbeddableElement.MaskInfo != null ? this.MaskedEditEmbeddableElement.MaskInfo.Sections : null;
			if ( null == sections )
				return;

			UIElementsCollection childElements = this.ChildElements;

			// Reset the cached child elements collection so a new one gets
			// created for the new elements.
			//
			// ------------------------------------------------------------------------------------------
			this.childElementsCollection = null;
			// ------------------------------------------------------------------------------------------

			Rectangle rectToDrawIn = this.RectInsideBorders;

			rectToDrawIn.X += this.sectionsOffset;
			rectToDrawIn.Width -= this.sectionsOffset;

			
			UIElementsCollection newElements;
			newElements = new UIElementsCollection( 1 + sections.Count );

			for ( int i = 0, count = sections.Count; i < count ; i++ )
			{
				SectionBase section = sections[i];

				SectionUIElement elem;

				elem = (SectionUIElement)UIElement.ExtractExistingElement( childElements, typeof( SectionUIElement ), true );
					
				Size size = section.CalcSize();

				int width = size.Width;

				// A section element is also created for a zero width section
				// while the editor is being edited and has focus.
				//
				if ( 0 != width || this.MaskInfo.IsBeingEditedAndFocused)
				{
					if (null == elem )
						elem = new SectionUIElement(this, section); 
					else
						elem.Initialize(section);
				
					elem.Rect = new Rectangle(
						rectToDrawIn.X, 
						rectToDrawIn.Y, 
						width, 
						rectToDrawIn.Height);

					rectToDrawIn.Offset(width, 0);


					newElements.Add( elem );
				}
			}
			
			// The elements are added in reverse order of the sections.
			for (int i = newElements.Count - 1; i >= 0; i--)
			{
				if (newElements[i] != null)
					this.ChildElements.Add( newElements[i] );
			}

			// Add the existing elements back to the pool.
			//
			childElements.Clear( );
		}
		#endregion // PositionChildElements
		
		#region InitAppearance

		/// <summary>
		/// This is an overridable method that gives an element a chance to set its own appearance
		/// </summary>
		/// <param name="appData"><see cref="AppearanceData"/> struct to set the appearance properties into</param>
		/// <param name="requestedProps">Flags indicating which properties are requested</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// No default appearance for this element.
		}
		#endregion //InitAppearance

		#region DrawBackColor

		/// <summary>
		/// Prevent back color from being drawn.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// No default backcolor for this element.
		}
		#endregion //DrawBackColor	

		#region DrawImageBackground

		/// <summary>
		/// Prevent back image from being drawn.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// no default background image.
		}
		#endregion //DrawImageBackground		
		
		#region BorderStyle

		/// <summary>
		/// Overridden. Returns the border style for this ui element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}
		#endregion // BorderStyle

		#region RightToLeft

		/// <summary>
		/// Overridden. Gets the right to left setting for this UI element.
		/// </summary>
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get { return System.Windows.Forms.RightToLeft.No; }
		}
		#endregion // RightToLeft
	}
}
