using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinEditors
{
	#region Event argument classes

	#region EditorButtonEventArgs

	/// <summary>
	/// Provides data for editor button related events.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Doing so is desirable for this scenario.")]
	public class EditorButtonEventArgs : System.EventArgs
	{
		private EditorButtonBase button;
		private object context;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;

		/// <summary>
		/// Initializes a new <see cref="EditorButtonEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="context"></param>
		public EditorButtonEventArgs(EditorButtonBase button, object context)
		{
			this.button = button;
			this.context = context;
		}

		/// <summary>
		/// Initializes a new <see cref="EditorButtonEventArgs"/>.
		/// </summary>
		/// <param name="button"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		public EditorButtonEventArgs(EditorButtonBase button, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			this.button = button;
			this.owner = owner;
			this.ownerContext = ownerContext;
		}

		/// <summary>
		/// Returns the editor button instance.
		/// </summary>
		public EditorButtonBase Button
		{
			get
			{
				return this.button;
			}
		}

		/// <summary>
		/// Returns the context associated with the owner control. 
		/// </summary>
		public Object Context 
		{
			get 
			{
				// The owner's external context is looked up lazily on first access and then
				// cached. A context passed directly to the constructor is never replaced.
				if (this.context == null && this.owner != null)
					this.context = this.owner.GetExternalContext(this.ownerContext);
				
				return this.context;
			}
		}
	}

	#endregion EditorButtonEventArgs

	#region CancelableEditorButtonEventArgs

	/// <summary>
	/// Provides data for editor button drop down before event.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Doing so is desirable for this scenario.")]
	public class CancelableEditorButtonEventArgs : System.ComponentModel.CancelEventArgs
	{
		private EditorButtonBase button;
		private object context;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;

		/// <summary>
		/// Initializes a new <see cref="CancelableEditorButtonEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="context"></param>
		public CancelableEditorButtonEventArgs(EditorButtonBase button, object context)
		{
			this.button = button;
			this.context = context;
		}

		/// <summary>
		/// Initializes a new <see cref="CancelableEditorButtonEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		public CancelableEditorButtonEventArgs(EditorButtonBase button, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			this.button = button;
			this.owner = owner;
			this.ownerContext = ownerContext;
		}

		/// <summary>
		/// Returns the editor button instance.
		/// </summary>
		public EditorButtonBase Button
		{
			get
			{
				return this.button;
			}
		}

		/// <summary>
		/// Returns the context associated with the owner control. 
		/// </summary>
		public Object Context 
		{
			get 
			{
				// The owner's external context is looked up lazily on first access and then
				// cached. A context passed directly to the constructor is never replaced.
				if (this.context == null && this.owner != null)
					this.context = this.owner.GetExternalContext(this.ownerContext);

				return this.context;
			}
		}
    }

    #endregion CancelableEditorButtonEventArgs

    #region BeforeEditorButtonDropDownEventArgs

    /// <summary>
    /// Provides data for editor button drop down before event.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Doing so is desirable for this scenario.")]
    public class BeforeEditorButtonDropDownEventArgs : CancelableEditorButtonEventArgs
    {
        /// <summary>
        /// Handlers can change Location to move where the drop-down appears.
        /// </summary>
        private System.Drawing.Point location = System.Drawing.Point.Empty;
        
        /// <summary>
        /// Initializes a new <see cref="BeforeEditorButtonDropDownEventArgs"/>
        /// </summary>
        /// <param name="button"></param>
        /// <param name="context"></param>
        /// <param name="location"></param>
        public BeforeEditorButtonDropDownEventArgs(DropDownEditorButtonBase button, object context, System.Drawing.Point location)
            : base(button, context)
        {
            this.location = location;
        }

        /// <summary>
        /// Initializes a new <see cref="BeforeEditorButtonDropDownEventArgs"/>
        /// </summary>
        /// <param name="button"></param>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="location"></param>
        public BeforeEditorButtonDropDownEventArgs(DropDownEditorButtonBase button, EmbeddableEditorOwnerBase owner, object ownerContext, System.Drawing.Point location)
            :base(button, owner, ownerContext)
        {
            this.location = location;
        }


        /// <summary>
        /// Gets or sets the location where the editor button drop down is going to be displayed.
        /// </summary>
        public System.Drawing.Point Location 
        {
            get { return this.location; }
            set { this.location = value; }
        }

    }
    #endregion BeforeEditorButtonDropDownEventArgs

    #region SpinButtonClickEventArgs
    /// <summary>
    /// Provides data for SpinButtonClick
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Doing so is desirable for this scenario.")]
    public class SpinButtonClickEventArgs : EditorButtonEventArgs
	{
		private SpinButtonItem buttonType;

		/// <summary>
		/// Initializes a new <see cref="SpinButtonClickEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="context"></param>
		/// <param name="buttonType"></param>
		public SpinButtonClickEventArgs(SpinEditorButton button, object context, SpinButtonItem buttonType)
			: base(button, context)
		{
			this.buttonType = buttonType;
		}

		/// <summary>
		/// Initializes a new <see cref="SpinButtonClickEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="buttonType"></param>
		public SpinButtonClickEventArgs(SpinEditorButton button, EmbeddableEditorOwnerBase owner, object ownerContext,  SpinButtonItem buttonType)
			:base(button, owner, ownerContext)
		{
			this.buttonType = buttonType;
		}

		/// <summary>
		/// Indicates whether the up or down min was hit.
		/// </summary>
		public SpinButtonItem ButtonType 
		{
			get { return this.buttonType; }
		}
	}
	#endregion SpinButtonClickEventArgs

	#region InitializeCheckStateEventArgs
	/// <summary>
	/// Provides data for InitializeCheckState
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Doing so is desirable for this scenario.")]
	public class InitializeCheckStateEventArgs : EditorButtonEventArgs
	{
		private System.Windows.Forms.CheckState checkState;

		/// <summary>
		/// Initializes a new <see cref="InitializeCheckStateEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="context"></param>
		/// <param name="defaultState"></param>
		public InitializeCheckStateEventArgs(StateEditorButton button, object context, System.Windows.Forms.CheckState defaultState)
			: base(button, context)
		{
			this.checkState = defaultState;
		}

		/// <summary>
		/// Initializes a new <see cref="InitializeCheckStateEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="defaultState"></param>
		public InitializeCheckStateEventArgs(StateEditorButton button, EmbeddableEditorOwnerBase owner, object ownerContext,  System.Windows.Forms.CheckState defaultState)
			: base(button, owner, ownerContext)
		{
			this.checkState = defaultState;
		}

		/// <summary>
		/// Gets or sets the check state of the editor button.
		/// </summary>
		public System.Windows.Forms.CheckState CheckState
		{
			get { return this.checkState; }
			set { this.checkState = value; }
		}
	}
	#endregion InitializeCheckStateEventArgs

	#region BeforeCheckStateChangedEventArgs
	/// <summary>
	/// Provides data for BeforeCheckStateChanged
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Doing so is desirable for this scenario.")]
	public class BeforeCheckStateChangedEventArgs : CancelableEditorButtonEventArgs
	{
		private System.Windows.Forms.CheckState newCheckState;

		/// <summary>
		/// Initializes a new <see cref="BeforeCheckStateChangedEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="newCheckState"></param>
		/// <param name="context"></param>
		public BeforeCheckStateChangedEventArgs(StateEditorButton button, System.Windows.Forms.CheckState newCheckState, object context)
			: base(button, context)
		{
			this.newCheckState = newCheckState;
		}

		/// <summary>
		/// Initializes a new <see cref="BeforeCheckStateChangedEventArgs"/>
		/// </summary>
		/// <param name="button"></param>
		/// <param name="newCheckState"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		public BeforeCheckStateChangedEventArgs(StateEditorButton button, System.Windows.Forms.CheckState newCheckState,  EmbeddableEditorOwnerBase owner, object ownerContext)
			: base(button, owner, ownerContext)
		{
			this.newCheckState = newCheckState;
		}

        /// <summary>
        /// Gets or sets the CheckState for the editor button
        /// </summary>
        public System.Windows.Forms.CheckState NewCheckState
        {
            get { return this.newCheckState; }
            set { this.newCheckState = value; }
        }
    }

    #endregion BeforeCheckStateChangedEventArgs

	#endregion Event argument classes

	#region EditorButtonInfo Class

	/// <summary>
	/// Editor button info class
	/// </summary>
	public class EditorButtonInfo : Infragistics.Shared.DisposableObject
	{
		#region Private members

		private EmbeddableEditorOwnerBase		owner;
		private object							ownerContext;
		private AppearanceData					buttonAppearance;
		private bool							resolvedAppearance;
		private Size							imageSize;
		private bool							resolvedImageSize;
		private Control							ownerControl;

		private FontData						lastFontData;
		private Font							lastFont;
		private bool							wasLastFontCreated;
		private Graphics						graphics;

		#endregion // Private Members

		#region Constructor
		internal EditorButtonInfo( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			this.owner					= owner;
			this.ownerContext			= ownerContext;

			// Paired with EndGraphicsCaching in OnDispose. Each instance must be disposed to
			// balance this call.
			DrawUtility.BeginGraphicsCaching();
		}
		#endregion // Constructor

		#region Properties

		#region ImageSize

		/// <summary>
		/// Returns the size of buttons images
		/// </summary>
		public Size ImageSize
		{
			get
			{
				if ( !this.resolvedImageSize )
				{
					// When the owner gives no image size, 16 by 16 is used. The result is resolved
					// once and cached for the life of this instance.
					if ( false == this.owner.GetSizeOfImages( this.ownerContext, out this.imageSize ) )
						this.imageSize = new Size( 16, 16 );

					this.resolvedImageSize = true;
				}

				return this.imageSize;
			}
		}

		#endregion // ImageSize

		#region Control

		/// <summary>
		/// Returns the control associated with this editor info
		/// </summary>
		public Control Control
		{
			get
			{
				if ( null == this.ownerControl )
					this.ownerControl = this.owner.GetControl( this.ownerContext );

				return this.ownerControl;
			}
		}

		#endregion // Control

		#region Owner

		/// <summary>
		/// Returns the owner 
		/// </summary>
		public EmbeddableEditorOwnerBase Owner
		{
			get
			{
				return this.owner;
			}
		}

		#endregion // Owner

		#region OwnerContext

		/// <summary>
		/// Returns the owner context
		/// </summary>
		public object OwnerContext
		{
			get
			{
				return this.ownerContext;
			}
		}

		#endregion // OwnerContext
		
		#endregion // Properties

		#region Methods

		#region ResolveOwnerButtonAppearance
		private void ResolveOwnerButtonAppearance()
		{
			AppearancePropFlags flags = AppearancePropFlags.AllRender;

			this.owner.ResolveAppearance( ownerContext, ref this.buttonAppearance, ref flags, EmbeddableEditorArea.Button );
		}
		#endregion // ResolveOwnerButtonAppearance

		#region IsFontDataDifferent

		/// <summary>
		/// Two null values count as equal, and one null counts as different. Beyond that, fonts
		/// compare by their set flags and then by each style, size and name.
		/// </summary>
		internal static bool IsFontDataDifferent( FontData font1, FontData font2 )
		{
			if ( null == font1 && null == font2 )
				return false;

			if ( null == font1 || null == font2 )
				return true;

			if ( font1.NonDefaultSettings != font2.NonDefaultSettings )
				return true;

			return	font1.Bold != font2.Bold
				||	font1.Italic != font2.Italic
				||	font1.SizeInPoints != font2.SizeInPoints
				||	font1.Strikeout != font2.Strikeout
				||	font1.Underline != font2.Underline
				||	font1.Name != font2.Name;
        }

        #endregion // IsFontDataDifferent

        #region MergeData

        internal void MergeData(ref AppearanceData destination)
		{
			if ( !this.resolvedAppearance )
			{
				ResolveOwnerButtonAppearance();
				this.resolvedAppearance = true;
			}

			AppearancePropFlags apf = AppearancePropFlags.AllRender;
			
			AppearanceData.Merge(ref destination, ref this.buttonAppearance, ref apf);
		}

		#endregion // MergeData

		#region MeasureString

		internal Size MeasureString( FontData fontData, string text )
		{
			// Returns empty for null or empty text, and after disposal, without touching the
			// control.
			if ( null == text || 0 == text.Length || this.Disposed )
				return Size.Empty;

			Control ctl			= this.Control;
			Font font			= null;
			Font controlFont	= ctl.Font;

			// Re-use the last font that was created.
			//
			if ( null != this.lastFont && !IsFontDataDifferent( fontData, this.lastFontData ) )
				font	= this.lastFont;
			else
			{
				if ( null == fontData )
					font = controlFont;
				else
				{
					font				= fontData.CreateFont( controlFont );
					if ( null == font )
						font = controlFont;
				}
			}

			if ( null == this.graphics )
				this.graphics = this.owner.GetCachedGraphics( this.ownerContext );

			AppearanceData appData = new AppearanceData();

			Size size = ImageAndTextUIElement.CalculateTextSize( text, HotkeyPrefix.None, false, this.graphics, font, ref appData, ImageAndTextUIElement.MeasureStringCallback.CreateDelegate( this.Owner, this.OwnerContext ) );

			// Cache the last font that was created. If it's a control's font
			// then don't cache it because we don't know if it gets disposed
			// when the control is disposed or it just gets reset.
			//
			if ( this.lastFont != font )
			{
				if ( null != this.lastFont && this.wasLastFontCreated )
					this.lastFont.Dispose( );

				this.lastFont = font;					
				this.lastFontData = fontData;
				this.wasLastFontCreated = font != controlFont;
			}

			return size;
		}

		#endregion // MeasureString

		#region OnDispose

		/// <summary>
		/// Overridden. Called when this instance is disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			if ( null != this.lastFontData )
				this.lastFontData = null;

			if ( null != this.lastFont )
			{
				// Only dispose the fonts we created and not any of the control fonts.
				//
				if ( this.wasLastFontCreated )
					this.lastFont.Dispose( );

				this.lastFont = null;
			}
	
			if ( null != this.graphics )
				this.graphics = null;

			DrawUtility.EndGraphicsCaching( );
		}

		#endregion // OnDispose

		#endregion // Methods
	} 

	#endregion // EditorButtonInfo Class 

	#region EmbeddableEditorButtonUIElementBase Class

	/// <summary>
	/// Helpful editor button UI element.
	/// </summary>
	public abstract class EmbeddableEditorButtonUIElementBase : EmbeddableUIElementBase
	{
		#region Constructor
		protected EmbeddableEditorButtonUIElementBase ( UIElement parentElement,
													   EmbeddableEditorOwnerBase owner, 
													   EmbeddableEditorBase editor,
													   object ownerContext,
													   bool includeEditElements, bool reserveSpaceForEditElements,
													   bool drawOuterBorders, bool isToolTip ) 
			: base ( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}
		#endregion // Constructor

		#region CreateButtonElements

		/// <summary>
		/// Called by PositionChildElements when it needs to create/position button elements.
		/// </summary>
		/// <param name="workRect">Work rect that's used to position the child elements.</param>
		/// <param name="addButtonElements">If true, then this method should create and add the button elements otherwise don't and just return false.</param>
		/// <param name="displayStyle">Specifies the current display style of the editor or element. Note that it's the editors responsobility to default the display style to ActiveAllowEdit.</param>
		/// <param name="clientRect">The rectangle that is the size of the scrollable area. This is usually not the same as the size of the editor as there might be scroll bars that take a little real estate.</param>
		/// <param name="oldElements">Pre-existing old elements that we should re-use by possibly editing.</param>
		/// <returns>The created button elements, or null if none were created.</returns>
		protected virtual System.Collections.ICollection CreateButtonElements( ref System.Drawing.Rectangle workRect, 
			bool addButtonElements,
			EmbeddableElementDisplayStyle displayStyle, System.Drawing.Rectangle clientRect,
			UIElementsCollection oldElements )
		{
			// Returns null when the editor is not an EmbeddableEditorButtonBase, when workRect is
			// empty, or when there are no buttons to display on either side.
			EmbeddableEditorButtonBase ee = this.Editor as EmbeddableEditorButtonBase;

			if ( null != ee && workRect.Width > 0 && workRect.Height > 0 )
			{
				if ( ee.HasButtonsLeftForDisplay || ee.HasButtonsRightForDisplay )
				{
					List<UIElement> buttonElements = null;

					// Initialize MaxImageSize and MaxWidth of the buttons.
					//
					ee.CalculateButtonExtent( this.Owner, this.OwnerContext );

					// Loop over left and right lists.
					//
					for ( int i = 0; i < 2; i++ )
					{
						bool isRightCollection = 1 == i;

						// On the first pass (i is 0) this picks ButtonsRightInternal, and on the
						// second pass ButtonsLeftInternal, so the right-hand buttons are placed
						// before the left-hand ones.
						EditorButtonsCollection buttons = isRightCollection ? ee.ButtonsLeftInternal : ee.ButtonsRightInternal;

						if ( 0 != buttons.Count )
						{
							// Loop over the buttons in the button collection and create and position their
							// corresponding UI elements.
							//
							int start, end, incr;
							// When isRightCollection is true the list is walked from first to
							// last, and otherwise from last to first. For example, with 3 buttons
							// the reverse walk visits indexes 2, 1 and 0, and stops when the index
							// reaches -1.
							if ( isRightCollection )
							{
								start = 0;
								end = buttons.Count;
								incr = 1;
							}
							else
							{
								start = buttons.Count - 1;
								end   = -1;
								incr  = -1;
							}

							int buttonIndex = start;
							while ( buttonIndex != end )
							{
								EditorButtonBase button = buttons[buttonIndex];
								if ( button.Visible )
								{
									// A width of zero or less leaves workRect unchanged. The
									// button is skipped after the assert, so a hidden or
									// zero-width button never places an element.
									int width = button.WidthResolved;
									if ( width <= 0 )
										Debug.Assert( width > 0, "Button has 0 width. This shouldn't happen are we could end up with an infinite loop." );
									else
									{
										// CalculateButtonRect takes the button's width out of
										// workRect through the ref parameter. The rectangle it
										// returns is the strip that was removed for this button.
										Rectangle buttonRect = Utilities.CalculateButtonRect( ref workRect, isRightCollection, width );

										if ( addButtonElements )
										{
											// Reusing an existing element of the same type for
											// this button keeps the element tree stable across
											// layouts. When oldElements is null, CreateUIElement
											// is given a null old element.
											UIElement oldElement = null != oldElements ?
												UIElement.ExtractExistingElement(oldElements, button.UIElementType, true, button) as UIElement : null;

											UIElement buttonElement = button.CreateUIElement( oldElement, this );

											if ( null != buttonElement )
											{
												buttonElement.Rect = buttonRect;

												// Try to reuse the collection to reduce number of garbage arrays
												// getting created.
												//
												if ( null == buttonElements )
													buttonElements = new List<UIElement>( 8 );

												buttonElements.Add( buttonElement );
											}										
										}

										// Once workRect has no width or height left, the rest of
										// the buttons in this list are dropped. The check after
										// the loop then stops the second list from being
										// processed.
										if ( workRect.Width <= 0 || workRect.Height <= 0 )
											break;
									}
								}

								buttonIndex = buttonIndex + incr;
							}

						
							// Returns only the elements placed so far. This is null if every
							// button that fit was invisible or returned no element.
							if ( workRect.Width <= 0 || workRect.Height <= 0 )
								return buttonElements;							
						}
					}

					return buttonElements;
				}
			}

			return null;
		}

		#endregion // CreateButtonElements
	} 

	#endregion // EmbeddableEditorButtonUIElementBase Class
}
