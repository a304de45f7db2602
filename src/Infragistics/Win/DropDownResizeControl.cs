/*
 * Shows a sizing grip for a value list dropdown. The control owns one lazily built element, and
 * that element lays out a single resize-handle child covering its whole rectangle. HandleLocation
 * is stored on the control and passed down through the element to the handle on each layout pass.
 * The control notifies its owner when a resize begins and ends, and gets its styling role from
 * that owner.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
namespace Infragistics.Win
{
	/// <summary>
	/// Control used by the ValueList.DropDown to show sizing handle.
	/// </summary>
	internal class DropDownResizeControl : UltraControlBase, IUltraControl
	{
		#region Private Memebers

		/// <summary>
		/// Built on first access by the ControlUIElement getter and reused after that.
		/// </summary>
		private DropDownResizeControlUIElement controlElement;
		private GrabHandleLocation handleLocation;
		/// <summary>
		/// May be null when the parameterless constructor is used; each use checks it before
		/// calling.
		/// </summary>
		private IDropDownResizeHandleOwner dropDownResizeHandleOwner;

		#endregion Private Memebers

		#region Constructor
		
		/// <summary>
		/// DropDownResizeControl class constructor
		/// </summary>
		public DropDownResizeControl()
		{
		}

		/// <summary>
		/// DropDownResizeControl class constructor
		/// </summary>
		/// <param name="height">Height of the control</param>
		/// <param name="dropDownResizeHandleOwner">owner object</param>
		public DropDownResizeControl( int height, IDropDownResizeHandleOwner dropDownResizeHandleOwner )
		{
			this.Height							= height;
			this.dropDownResizeHandleOwner		= dropDownResizeHandleOwner;
		}

		#endregion Constructor

		#region Methods

		#region Private Methods

		/// <summary>
		/// Only forwards to the owner; with no owner this does nothing.
		/// </summary>
		internal void FireBeforeDropDownResizeStart( )
		{
			if ( null != this.dropDownResizeHandleOwner )
				this.dropDownResizeHandleOwner.FireBeforeDropDownResizeStart( );
		}

		internal void FireAfterDropDownResize( )
		{
			if ( null != this.dropDownResizeHandleOwner )
				this.dropDownResizeHandleOwner.FireAfterDropDownResize( );
		}

		#endregion Private Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Overrides

		/// <summary>
		/// Gets ControlUIElement. Overridden from UltraControlBase.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.controlElement )
				{
					// This control is passed both as the hosting Control and as the IUltraControl,
					// so the element gets its component role from the property below.
					this.controlElement = new DropDownResizeControlUIElement( this, this );
				}

				// Refreshed on every get so the element keeps matching the control's current size
				// after a resize.
				this.controlElement.Rect = this.DisplayRectangle;

				return this.controlElement;
			}
		}

		#endregion Overrides

		#region HandleLocation

		/// <summary>
		/// Location of the Size Grab Handle.
		/// </summary>
		public GrabHandleLocation HandleLocation
		{
			get
			{
				return this.handleLocation;
			}
			set
			{
				this.handleLocation = value;
				// The getter always creates a DropDownResizeControlUIElement, so this cast cannot
				// give null. Reading the property also builds the element if it did not exist yet.
				DropDownResizeControlUIElement dropDownResizeControlUIElement = this.ControlUIElement as DropDownResizeControlUIElement;
				dropDownResizeControlUIElement.HandleLocation = value;
			}
		}
		
		#endregion HandleLocation

		#region IUltraControl members

		Infragistics.Win.AppStyling.ComponentRole IUltraControl.ComponentRole
		{
			get 
			{
				// The role is taken from the first type the owner matches. A ValueList uses its
				// own owner's control, then a stylable component is tried, then another
				// IUltraControl.
				ValueList valueList = this.dropDownResizeHandleOwner as ValueList;

				if ( null != valueList )
				{
					IValueListOwner ivlo = valueList.Owner;
					if ( null != ivlo )
						return ivlo.UltraControl == null ? null : ivlo.UltraControl.ComponentRole;

					// A ValueList with no owner returns null here and never reaches the checks
					// below.
					return null;
				}
					

				UltraStylableComponent ultraStylableComponent = this.dropDownResizeHandleOwner as UltraStylableComponent;

				if ( null != ultraStylableComponent )
					return ultraStylableComponent.ComponentRole;

				IUltraControl ultraControl = this.dropDownResizeHandleOwner as IUltraControl;

				if ( null != ultraControl )
					return ultraControl.ComponentRole;

				return null;
			}
		}

		#endregion IUltraControl members

		#endregion Public Properties

		#endregion Properties
	}

	/// <summary>
	/// Root element of DropDownResizeControl. Its only job is to host the resize handle.
	/// </summary>
	internal class DropDownResizeControlUIElement : ControlUIElementBase
	{
		#region Private Members

		private DropDownResizeHandleUIElement dropDownResizeHandleUIElement;
		private GrabHandleLocation handleLocation;

		#endregion Private Members

		#region Constructor

		internal DropDownResizeControlUIElement( System.Windows.Forms.Control control, IUltraControl ultraControl ) : base( control, ultraControl )
		{
		}
		#endregion // Constructor

		#region Properties
		/// <summary>
		/// The UIElement representing size grab
		/// </summary>
		public DropDownResizeHandleUIElement ResizeHandleUIElement
		{
			get
			{
				if ( null == this.dropDownResizeHandleUIElement )
				{
					this.dropDownResizeHandleUIElement = new DropDownResizeHandleUIElement( this );
					// Makes the handle update itself on every layout adjustment.
					this.ResizeHandleUIElement.ForceUpdateOnAdjustment = true;
				}
				return this.dropDownResizeHandleUIElement;
			}
		}

		/// <summary>
		/// Location of size grab
		/// </summary>
		public GrabHandleLocation HandleLocation
		{
			get 
			{
				return this.handleLocation;
			}
			set
			{
				this.handleLocation = value;
			}
		}

		#endregion // Properties

		#region Base Overrides

		/// <summary>
		/// Positions the resize handle element over the whole rect of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			base.PositionChildElements();

			// Drops the child list left by the base call, so the handle is not added again on each
			// layout pass.
			this.childElementsCollection = null;

			// The handle fills this element completely, and it picks up the current grab location
			// set through the control's HandleLocation.
			this.ResizeHandleUIElement.Rect = this.Rect;
			this.ResizeHandleUIElement.GrabHandleLocation = this.HandleLocation;
			this.ChildElements.Add( this.ResizeHandleUIElement );
		}

		/// <summary>
		/// Gets the LayoutDirection.
		/// </summary>
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get
			{
				// Uses the hosting control's setting, which the editor copies from its base
				// control before dropping down. This keeps the grip on the correct side.
				return this.Control.RightToLeft;
			}
		}

		#endregion //Base Overrides
	}
}
