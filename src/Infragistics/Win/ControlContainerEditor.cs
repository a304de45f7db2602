using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;

// The application's editors (its process state selectors) override the values below.
[assembly: InternalsVisibleTo( "JobManager.CmdToolsLib" )]

namespace Infragistics.Win
{
	/// <summary>
	/// The editor of UltraControlContainerEditor: an owner's value is shown by a rendering control
	/// (drawn into the cell as an image) and edited by an editing control that is placed over the
	/// cell while in edit mode. Without a rendering control the value is shown as text. The values
	/// go in and out of the controls through the named properties (Value, else Text, when no name is
	/// given).
	/// </summary>
	public class ControlContainerEditor : EditorWithText
	{
		#region Private Members

		private Control editingControl;
		private Control renderingControl;
		private string editingControlPropertyName;
		private string renderingControlPropertyName;
		private bool applyOwnerAppearanceToEditingControl = true;
		private bool applyOwnerAppearanceToRenderingControl = true;
		private EnterEditModeMouseBehavior enterEditModeMouseBehavior = EnterEditModeMouseBehavior.EnterEditModeOnly;
		private ControlContainerEditorHost controlContainerEditorHost;
		private RenderingControlHost renderingControlHost;

		/// <summary>
		/// Set when the owner cancelled leaving edit mode; the host reads it after raising Tab.
		/// </summary>
		internal bool wasOnBeforeExitModeCancelled;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ControlContainerEditor"/>.
		/// </summary>
		public ControlContainerEditor() : this( null )
		{
		}

		/// <summary>
		/// Initializes a new <see cref="ControlContainerEditor"/> with a default owner.
		/// </summary>
		public ControlContainerEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
		}

		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// The control placed over the element while it is in edit mode.
		/// </summary>
		public Control EditingControl
		{
			get { return this.editingControl; }
			set { this.editingControl = value; }
		}

		/// <summary>
		/// The property of the editing control that takes and gives the value.
		/// </summary>
		public string EditingControlPropertyName
		{
			get { return this.editingControlPropertyName; }
			set { this.editingControlPropertyName = value; }
		}

		/// <summary>
		/// The control drawn into the elements that are not in edit mode.
		/// </summary>
		public Control RenderingControl
		{
			get { return this.renderingControl; }
			set { this.renderingControl = value; }
		}

		/// <summary>
		/// The property of the rendering control that takes the value to draw.
		/// </summary>
		public string RenderingControlPropertyName
		{
			get { return this.renderingControlPropertyName; }
			set { this.renderingControlPropertyName = value; }
		}

		/// <summary>
		/// True to give the editing control the owner's back colour, fore colour and font.
		/// </summary>
		public bool ApplyOwnerAppearanceToEditingControl
		{
			get { return this.applyOwnerAppearanceToEditingControl; }
			set { this.applyOwnerAppearanceToEditingControl = value; }
		}

		/// <summary>
		/// True to give the rendering control the owner's back colour, fore colour and font.
		/// </summary>
		public bool ApplyOwnerAppearanceToRenderingControl
		{
			get { return this.applyOwnerAppearanceToRenderingControl; }
			set { this.applyOwnerAppearanceToRenderingControl = value; }
		}

		/// <summary>
		/// Whether the click that enters edit mode is passed on to the editing control.
		/// </summary>
		public EnterEditModeMouseBehavior EnterEditModeMouseBehavior
		{
			get { return this.enterEditModeMouseBehavior; }
			set { this.enterEditModeMouseBehavior = value; }
		}

		/// <summary>
		/// True when an editing control is set.
		/// </summary>
		public override bool CanFocus
		{
			get { return null != this.editingControl; }
		}

		/// <summary>
		/// True when the editing control (or a control in it) has the focus.
		/// </summary>
		public override bool Focused
		{
			get
			{
				return this.IsInEditMode && null != this.controlContainerEditorHost && this.controlContainerEditorHost.ContainsFocus;
			}
		}

		#endregion // Public Properties

		#region Internal Properties

		/// <summary>
		/// The control that hosts the editing control over the element being edited.
		/// </summary>
		internal ControlContainerEditorHost ControlContainerEditorHost
		{
			get { return this.controlContainerEditorHost; }
		}

		/// <summary>
		/// The control that paints the rendering control for an element.
		/// </summary>
		internal RenderingControlHost RenderingControlHost
		{
			get
			{
				if ( null == this.renderingControlHost )
					this.renderingControlHost = new RenderingControlHost( );

				return this.renderingControlHost;
			}
		}

		/// <summary>
		/// True when the elements draw the rendering control rather than the text.
		/// </summary>
		internal bool ShouldRenderRenderingControl
		{
			get { return null != this.renderingControl; }
		}

		/// <summary>
		/// The value in the rendering control's value property.
		/// </summary>
		protected internal virtual object RendererValue
		{
			get { return GetControlValue( this.renderingControl, this.renderingControlPropertyName ); }
			set { SetControlValue( this.renderingControl, this.renderingControlPropertyName, value ); }
		}

		/// <summary>
		/// The value in the editing control's value property.
		/// </summary>
		protected internal virtual new object EditorValue
		{
			get { return GetControlValue( this.editingControl, this.editingControlPropertyName ); }
			set { SetControlValue( this.editingControl, this.editingControlPropertyName, value ); }
		}

		#endregion // Internal Properties

		#region GetRendererImage

		/// <summary>
		/// Draws the rendering control, holding the owner's value for the context, into a new image
		/// of the given size. Returns null without a rendering control or for an empty size.
		/// </summary>
		internal Image GetRendererImage( Size size, EmbeddableEditorOwnerBase owner, object ownerContext, ControlContainerEmbeddableUIElement element )
		{
			Control control = this.renderingControl;
			if ( null == control || size.Width <= 0 || size.Height <= 0 )
				return null;

			if ( null != owner )
			{
				this.RendererValue = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, owner, ownerContext );

				if ( this.applyOwnerAppearanceToRenderingControl && null != element )
					ApplyAppearanceToControl( element, control );
			}

			control.Size = size;

			Bitmap image = new Bitmap( size.Width, size.Height );
			control.DrawToBitmap( image, new Rectangle( Point.Empty, size ) );
			return image;
		}

		#endregion // GetRendererImage

		#region Base overrides

		/// <summary>
		/// Returns the type of element that is used by this editor.
		/// </summary>
		public override Type GetEmbeddableElementType( )
		{
			return typeof( ControlContainerEmbeddableUIElement );
		}

		/// <summary>
		/// Returns the element that will render the editor, reusing the previous one where it can.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement )
		{
			ControlContainerEmbeddableUIElement element = previousElement as ControlContainerEmbeddableUIElement;

			if ( null != element && ( element == this.ElementBeingEdited || element.Parent == parentElement ) )
			{
				element.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return element;
			}

			return new ControlContainerEmbeddableUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		/// <summary>
		/// Makes a copy of this editor with the given default owner.
		/// </summary>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			ControlContainerEditor clone = new ControlContainerEditor( defaultOwner );
			clone.InitializeFrom( this );
			return clone;
		}

		/// <summary>
		/// Copies the settings of another control container editor.
		/// </summary>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			ControlContainerEditor editor = source as ControlContainerEditor;
			if ( null != editor )
			{
				this.editingControl = editor.editingControl;
				this.editingControlPropertyName = editor.editingControlPropertyName;
				this.renderingControl = editor.renderingControl;
				this.renderingControlPropertyName = editor.renderingControlPropertyName;
				this.applyOwnerAppearanceToEditingControl = editor.applyOwnerAppearanceToEditingControl;
				this.applyOwnerAppearanceToRenderingControl = editor.applyOwnerAppearanceToRenderingControl;
				this.enterEditModeMouseBehavior = editor.enterEditModeMouseBehavior;
			}
		}

		/// <summary>
		/// Gives the focus to the editing control while in edit mode.
		/// </summary>
		public override bool Focus( )
		{
			if ( !this.IsInEditMode || null == this.editingControl )
				return false;

			return this.editingControl.Focus( );
		}

		/// <summary>
		/// The element shows the editing control, not the text box, in edit mode.
		/// </summary>
		protected internal override bool DisplaysTextBoxWhenInEditMode( EmbeddableUIElementBase element )
		{
			return false;
		}

		/// <summary>
		/// Places the editing control, holding the editor's value, over the element being edited.
		/// </summary>
		protected internal override void DisplayTextBox( )
		{
			ControlContainerEmbeddableUIElement element = this.ElementBeingEdited as ControlContainerEmbeddableUIElement;
			if ( !this.IsInEditMode || null == element || null == this.editingControl )
				return;

			Control ownerControl = element.Owner.GetControl( element.OwnerContext );
			if ( null == ownerControl )
				return;

			if ( null == this.controlContainerEditorHost )
				this.controlContainerEditorHost = new ControlContainerEditorHostWithUIPermissions( this );

			ControlContainerEditorHost host = this.controlContainerEditorHost;

			if ( host.Parent != ownerControl )
				ownerControl.Controls.Add( host );

			if ( this.editingControl.Parent != host )
				host.Controls.Add( this.editingControl );

			this.EditorValue = base.EditorValue;

			if ( this.applyOwnerAppearanceToEditingControl )
				ApplyAppearanceToControl( element, this.editingControl );

			this.RepositionTextBox( );

			this.editingControl.Visible = true;
			host.Visible = true;
			host.BringToFront( );
			this.editingControl.Focus( );
		}

		/// <summary>
		/// Sizes the host to the edit area of the element being edited, the editing control filling it.
		/// </summary>
		protected internal override void RepositionTextBox( )
		{
			ControlContainerEmbeddableUIElement element = this.ElementBeingEdited as ControlContainerEmbeddableUIElement;
			ControlContainerEditorHost host = this.controlContainerEditorHost;
			if ( !this.IsInEditMode || null == element || null == host || null == this.editingControl )
				return;

			Rectangle editArea = element.EditArea;
			host.SetBounds( editArea.X, editArea.Y, editArea.Width, editArea.Height );
			this.editingControl.SetBounds( 0, 0, editArea.Width, editArea.Height );
		}

		/// <summary>
		/// Enters edit mode as the text editors do, but the editing control, not the text box, stands over the element.
		/// </summary>
		protected override void OnBeforeEnterEditMode( ref bool cancel )
		{
			base.OnBeforeEnterEditMode( ref cancel );

			if ( !cancel && this.TextBox.Visible )
				this.TextBox.Hide( );
		}

		/// <summary>
		/// Passes the click that entered edit mode on to the editing control when the mouse behaviour asks for it
		/// (not to the text box, as the text editors do).
		/// </summary>
		protected override void OnAfterEnterEditMode( )
		{
			bool fromMouseClick = this.EnteringEditFromMouseClick;
			this.EnteringEditFromMouseClick = false;

			base.OnAfterEnterEditMode( );

			if ( fromMouseClick && null != this.controlContainerEditorHost &&
				EnterEditModeMouseBehavior.EnterEditModeAndClick == this.enterEditModeMouseBehavior )
				this.controlContainerEditorHost.SimulateLButtonDown( );
		}

		/// <summary>
		/// Takes the editing control's value as the editor's value, then leaves edit mode and hides the host.
		/// </summary>
		protected override void OnBeforeExitEditMode( ref bool cancel, bool forceExit, bool applyChanges )
		{
			if ( null != this.editingControl && this.IsInEditMode )
				base.EditorValue = this.EditorValue;

			EmbeddableUIElementBase element = this.ElementBeingEdited;

			base.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );

			this.wasOnBeforeExitModeCancelled = cancel;

			if ( cancel && !forceExit )
				return;

			ControlContainerEditorHost host = this.controlContainerEditorHost;
			if ( null != host && host.Visible )
			{
				if ( null != element && null != element.Owner )
					Infragistics.Win.Utilities.SetFocusToOwnerIfActive( element.Owner.GetControl( element.OwnerContext ), host );

				host.Visible = false;
			}
		}

		/// <summary>
		/// The value in the editing control while in edit mode, else the editor's value.
		/// </summary>
		protected override object GetEditorValue( )
		{
			if ( this.IsInEditMode && !this.IsExitingEditMode && null != this.editingControl &&
				null != this.controlContainerEditorHost && this.controlContainerEditorHost.Visible )
				return this.EditorValue;

			return base.EditorValue;
		}

		/// <summary>
		/// Sets the editor's value and puts it into the editing control.
		/// </summary>
		public override void SetEditorValueInternal( object newVal )
		{
			if ( !this.IsInEditMode )
				throw new System.ArgumentException( SR.GetString( "LE_ArgumentException_15" ) );

			base.EditorValue = newVal;
			this.EditorValue = newVal;
			this.RaiseValueChangedEvent( );
		}

		/// <summary>
		/// The text of the value in edit mode.
		/// </summary>
		protected override string GetDisplayValue( )
		{
			EmbeddableUIElementBase element = this.ElementBeingEdited;
			if ( null == element )
				return string.Empty;

			return this.DataValueToText( this.GetEditorValue( ), element.Owner, element.OwnerContext );
		}

		/// <summary>
		/// Releases the hosts.
		/// </summary>
		protected override void OnDispose( )
		{
			if ( null != this.controlContainerEditorHost )
			{
				this.controlContainerEditorHost.Controls.Clear( );
				this.controlContainerEditorHost.Dispose( );
				this.controlContainerEditorHost = null;
			}

			if ( null != this.renderingControlHost )
			{
				this.renderingControlHost.Dispose( );
				this.renderingControlHost = null;
			}

			base.OnDispose( );
		}

		#endregion // Base overrides

		#region Private Methods

		/// <summary>
		/// The value property of a control: the named one, else Value, else Text.
		/// </summary>
		private static PropertyDescriptor GetValueProperty( Control control, string propertyName )
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( control );

			if ( null != propertyName && propertyName.Length > 0 )
				return properties[ propertyName ];

			PropertyDescriptor property = properties[ "Value" ];
			return null != property ? property : properties[ "Text" ];
		}

		private static object GetControlValue( Control control, string propertyName )
		{
			if ( null == control )
				return null;

			PropertyDescriptor property = GetValueProperty( control, propertyName );
			return null != property ? property.GetValue( control ) : null;
		}

		private static void SetControlValue( Control control, string propertyName, object value )
		{
			if ( null == control )
				return;

			PropertyDescriptor property = GetValueProperty( control, propertyName );
			if ( null == property || property.IsReadOnly )
				return;

			if ( value is DBNull )
				value = null;

			if ( null != value && !property.PropertyType.IsInstanceOfType( value ) )
			{
				TypeConverter converter = property.Converter;
				if ( typeof( string ) == property.PropertyType )
					value = value.ToString( );
				else if ( null != converter && converter.CanConvertFrom( value.GetType( ) ) )
					value = converter.ConvertFrom( value );
				else
					return;
			}

			if ( null == value && property.PropertyType.IsValueType )
				return;

			property.SetValue( control, value );
		}

		/// <summary>
		/// Gives a control the back colour, fore colour and font the element resolves.
		/// </summary>
		private static void ApplyAppearanceToControl( ControlContainerEmbeddableUIElement element, Control control )
		{
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.FontName |
				AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;

			element.InitAppearanceInternal( ref appData, ref flags );

			if ( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				control.BackColor = DrawUtility.MakeOpaque( appData.BackColor );

			if ( appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				control.ForeColor = appData.ForeColor;

			Control ownerControl = null != element.Owner ? element.Owner.GetControl( element.OwnerContext ) : null;
			Font baseFont = null != ownerControl ? ownerControl.Font : control.Font;
			Font font = appData.CreateFont( baseFont );
			if ( null != font )
				control.Font = font;
		}

		#endregion // Private Methods
	}
}
