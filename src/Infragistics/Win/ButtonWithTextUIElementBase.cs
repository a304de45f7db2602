using System;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
	#region ButtonWithTextUIElementBase

	/// <summary>
	/// The base class for <see cref="UIElement">UIElements</see> that represent buttons
	/// that contian a <see cref="TextUIElement"/> as a child element.
	/// </summary>
	/// <seealso cref="ButtonUIElement"/>
	/// <seealso cref="CheckBoxUIElement"/>
	public abstract class ButtonWithTextUIElementBase : ButtonUIElementBase
	{
		/// <summary>
		/// A UIElement that displays the text in a button and applies the formatting and alignment specified in it's appearance object
		/// </summary>
		protected TextUIElement			textElement;

		#region Constructor
		/// <summary>
		/// Creates a new instance of a <see cref="ButtonWithTextUIElementBase"/>
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/></param>
		protected ButtonWithTextUIElementBase( UIElement parent ) : base (parent)
		{
		}
		#endregion Constructor

		#region TextRect

		/// <summary>
		/// The <see cref="System.Drawing.Rectangle"/> of the text area of the button
		/// </summary>
		public abstract Rectangle TextRect
		{
			get;
		}

		#endregion TextRect

		#region InitAppearance

		/// <summary>
		/// Intializes the appearance for this element.  The default implementation copies the element's parent's appearance.
		/// </summary>
		/// <param name="appearance">The <see cref="AppearanceData"/> that holds the cumulative appearance attributes for this element.</param>
		/// <param name="requestedProps">The AppearancePropFlags enum whose flags are set to indicate the requested appearance properties</param>
		/// <remarks>
		/// <p class="body">Any derived classes that override this method should call the base class implementation first before setting any
		/// appearance properties.  This will ensure that the values from the parent element are applied and that appearance properties
		/// set directly on this element supercede the parent appearance values.</p>
		/// </remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Center is only a default: it is applied when the caller asked for horizontal
			// alignment and nothing closer to the element has set it yet, so an explicit setting
			// always wins.
			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ))
			{
				appearance.TextHAlign    = HAlign.Center;

				// Clearing the flag tells the base call the property is resolved, so the parent's
				// alignment cannot overwrite the centered default.
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
			// Same rule for vertical alignment: Middle is filled in only when requested and still
			// unset.
			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ))
			{
				appearance.TextVAlign    = VAlign.Middle;

				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// The base call runs last so it only resolves properties still left in requestedProps
			// after the defaults above.
			base.InitAppearance( ref appearance, ref requestedProps );
		}
		#endregion InitAppearance

		#region PositionChildElements
		/// <summary>
		/// Subclasses should override this method to set the 
		/// Rect property of child elements and to add them to
		/// the ChildElements collection of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The collection is rebuilt from scratch on each layout, so a text element dropped by
			// setting Text to null does not linger as a child.
			if ( this.childElementsCollection != null )
				this.childElementsCollection.Clear();

			// With no text element the button has no children at all.
			if ( null == this.textElement )
				return;

			this.ChildElements.Add( this.textElement );
			// The rect is read from the abstract TextRect, so each subclass decides where the
			// caption goes.
			this.textElement.Rect = this.TextRect;

		}
		#endregion PositionChildElements

		#region OnClick
		/// <summary>
		/// OnClick - Fires the click event when the left button was pressed.
		/// </summary>
		protected internal override void OnClick()
		{
			// A click is raised only when the left button started it; clicks from other buttons
			// are ignored.
			if ( this.leftButtonDown )
				this.FireClickEvent();
		}
		#endregion	//OnClick

		#region Text
		/// <summary>
		/// Gets / sets the text string for the element
		/// </summary>
		public string Text
		{
			get
			{
				if ( null != this.textElement )
					return textElement.Text;

				return null;
			}

			set
			{
				// A null value discards the text element, so Text then reads back as null and
				// layout adds no caption child; an empty string still keeps an element.
				if ( null == value )
				{
					textElement = null;
				}
				else if ( null == this.textElement )
				{
					this.textElement = new TextUIElement(this, value);
				}
				else
				{
					this.textElement.Text = value;
				}
				// Marks the children for a rebuild so the next layout adds, removes or re-places
				// the caption.
				this.childElementsCollectionDirty = true;

				// Skips invalidation while the parent is painting, since invalidating during a
				// paint would request another paint.
				if ( !this.Parent.IsDrawing )
					this.Invalidate( false );
			}
		}
		#endregion Text

		#region Vertical
		/// <summary>
		/// Gets / sets whether the text should be reversed to read up-to-down
		/// </summary>
		public bool Vertical
		{
			get
			{
				if ( null != this.textElement )
					return textElement.Vertical;

				return false;
			}

			set
			{
				// Without a text element the setting is dropped, and the getter keeps returning
				// false.
				if ( null != this.textElement )
				{
					this.textElement.Vertical = value;

					this.childElementsCollectionDirty = true;

					if ( !this.Parent.IsDrawing )
						this.Invalidate( false );
				}
			}
		}
		#endregion Vertical

		#region TextHAlign

		/// <summary>
		/// Determines how to align text horizontally in the control to the left, center, or right.
		/// </summary>
		public HAlign TextHAlign
		{
			get
			{
				if ( null != this.textElement )
					return this.textElement.TextHAlign;

				return HAlign.Default;
			}
			set
			{
				// Setting the same value, or setting it when there is no caption, does nothing and
				// does not validate the value.
				if ( null != this.textElement && value != this.textElement.TextHAlign )
				{
					// Rejects values cast to HAlign that are not named members.
					if ( !Enum.IsDefined( typeof( HAlign ), value ) )
						throw new ArgumentException( );

					this.textElement.TextHAlign = value;
					this.childElementsCollectionDirty = true;

					if ( !this.Parent.IsDrawing )
						this.Invalidate( );
				}
			}
		}
		#endregion TextHAlign

		#region TextVAlign

		/// <summary>
		/// Determines how to align text vertically in the control to the top, center, or bottom...
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				if ( null != this.textElement )
					return this.textElement.TextVAlign;

				return VAlign.Default;
			}
			set
			{
				// Same rules as TextHAlign: ignored with no caption or an unchanged value, and
				// only named VAlign members are accepted.
				if ( null != this.textElement && value != this.textElement.TextVAlign  )
				{
					if ( !Enum.IsDefined( typeof( VAlign ), value ) )
						throw new ArgumentException( );

					this.textElement.TextVAlign = value;
					this.childElementsCollectionDirty = true;

					if ( !this.Parent.IsDrawing )
						this.Invalidate( );
				}
			}
		}
		#endregion TextVAlign
	}

	#endregion ButtonWithTextUIElementBase
}
