/*
 * Fills a form's dock area, inside its borders, with a single caption area child whose height
 * comes from the form style metrics and which spans the element's full width. It also supplies
 * FormStyleSettings as context: GetContext hands out the form manager's settings, which
 * UltraFormCaptionAreaUIElement and its children look up to resolve appearance and layout.
 * Appearance, UI role and input handling all come from those settings. With no form manager,
 * layout adds no children and input notifications are refused.
 */
using System;
using System.Drawing;
using Infragistics.Shared;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinForm
{
    /// <summary>
    /// UltraFormAreaUIElement
    /// </summary>
	public class UltraFormAreaUIElement : UIElement
	{
		#region Private Variables

		/// <summary>
		/// Taken from the parent's hosting control; null if that control is not an
		/// UltraFormDockArea.
		/// </summary>
		private UltraFormDockArea dockArea = null;
		private UltraFormCaptionAreaUIElement captionAreaElement = null;

		#endregion

		#region Constructor/Destructor
		
		internal UltraFormAreaUIElement( UltraFormDockAreaUIElement parent )
            : base( parent )
		{
			this.dockArea = parent.Control as UltraFormDockArea;
		}

		#endregion //Constructor/Destructor

		#region Private Properties

		/// <summary>
		/// Created on first use and reused for every later layout, so the same caption area element
		/// stays in place across layouts.
		/// </summary>
		private UltraFormCaptionAreaUIElement CaptionAreaElement
		{
			get
			{
				if ( this.captionAreaElement == null )
					this.captionAreaElement = new UltraFormCaptionAreaUIElement( this );

				return this.captionAreaElement;
			}
		}

		#endregion //Private Properties

		#region Internal Properties

		internal FormStyleSettings FormStyleSettings
		{
			get
			{
				// Null when the dock area has no form manager; callers treat that as nothing to
				// resolve or lay out.
				if (this.dockArea.FormManager == null)
					return null;

				return this.dockArea.FormManager.FormStyleSettings;
			}
		}

		#endregion //Internal Properties

		#region Private/Internal Methods
		#region DrawBackColor

		/// <summary>
		/// DrawBackColor
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// The glass helper gets the first chance to paint; only when it returns false is the
			// normal back color drawn.
			if (FormManagerUtilities.DrawRegionedAreaForGlass(this.dockArea, this, ref drawParams) == false)
				base.DrawBackColor(ref drawParams);
		}

		#endregion // DrawBackColor

		#region GetContext

		/// <summary>
		/// GetContext
		/// </summary>
		/// <param name="type"></param>
		/// <param name="checkParentElementContexts"></param>
		/// <returns></returns>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if ( type != null )
			{
				// IsAssignableFrom also matches base types of FormStyleSettings, so a request for
				// typeof(object) returns the settings too; a null type goes straight to the base.
				if ( type.IsAssignableFrom( typeof(FormStyleSettings) ) )
					return this.FormStyleSettings;
			}

			return base.GetContext (type, checkParentElementContexts);
		}

		#endregion //GetContext
		#region InitAppearance

		/// <summary>
		/// InitAppearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The form style settings resolve the area appearance first, before the base lookup
			// runs.
			FormStyleSettings formStyleSettings = this.FormStyleSettings;

            if ( null != formStyleSettings )
				formStyleSettings.ResolveUltraFormAreaAppearance( ref appearance, ref requestedProps );
            
			base.InitAppearance(ref appearance, ref requestedProps);

            // Do not accept the appearance from other sources such as control level
            // AppearanceHolder, etc... and don't inherit from other elements.
            // 
			requestedProps = requestedProps & ~( 
				AppearancePropFlags.AnyColor | AppearancePropFlags.BackGradientAlignment | 
				AppearancePropFlags.BackGradientStyle | AppearancePropFlags.Image | 
				AppearancePropFlags.AlphaLevel );
		}

		#endregion //InitAppearance
		#region PositionChildElements

		/// <summary>
		/// PositionChildElements
		/// </summary>
		protected override void PositionChildElements()
		{

			Rectangle workRect = this.RectInsideBorders;

			// Clear the child element collection
			//
			this.ChildElements.Clear();

			// Children are dropped before any check, so an early return leaves none. The size
			// check returns early only when both height and width are zero or less.
			if ( workRect.Height <= 0 && workRect.Width <= 0 )
				return;

			FormStyleSettings formStyleSettings = this.FormStyleSettings;
			if ( formStyleSettings == null )
				return;

			Rectangle captionAreaRect = Rectangle.Empty;

			Rectangle captionAreaWorkRect = workRect;

			// The caption area takes its height from the metrics' CaptionAreaHeight and its X and
			// width from Rect rather than from the inset rect, while its top stays at the inset
			// top.
			captionAreaWorkRect.Height = formStyleSettings.Metrics.CaptionAreaHeight;

			captionAreaWorkRect.X = this.Rect.Left;
			captionAreaWorkRect.Width = this.Rect.Width;

			this.CaptionAreaElement.Rect = captionAreaWorkRect;

			// adjust
			//
			workRect.Y		+= captionAreaWorkRect.Height;
			workRect.Height	-= captionAreaWorkRect.Height;

			this.ChildElements.Add( this.CaptionAreaElement );
		}

		#endregion //PositionChildElements
		#region RectInsideBorders

		/// <summary>
		/// RectInsideBorders
		/// </summary>
		public override Rectangle RectInsideBorders
		{
			get
			{
				// The dock area's AdjustClientRect insets Rect for its borders; without a dock
				// area Rect is returned unchanged.
				Rectangle rect = this.Rect;

				// adjust for dockArea borders
				//
				if ( this.dockArea != null )
					this.dockArea.AdjustClientRect( ref rect );

				return rect;
			}
		}
		#endregion //RectInsideBorders

		#region UIRole

		/// <summary>
		/// UIRole
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				FormStyleSettings formStyleSettings = this.FormStyleSettings;

				if ( null == formStyleSettings )
					return null;

				return formStyleSettings.UIRole;
			}
		}

		#endregion // UIRole

		#region WantsInputNotification

		/// <summary>
		/// WantsInputNotification
		/// </summary>
		/// <param name="inputType"></param>
		/// <param name="point"></param>
		/// <returns></returns>
		protected override bool WantsInputNotification(UIElementInputType inputType, Point point)
		{
			FormStyleSettings formStyleSettings = this.FormStyleSettings;

			// Input is wanted only when settings exist and do not block this input type.
			return null != formStyleSettings && ! formStyleSettings.PreventMouseInputNotification( inputType );
		}

		#endregion // WantsInputNotification

		#endregion //Private/Internal Methods
	}
}
