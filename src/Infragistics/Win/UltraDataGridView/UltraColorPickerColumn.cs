using System;
using Infragistics.Win;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// A column with an associated UltraColorPickerEditor.
	/// </summary>
	[ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraColorPicker.png")]
	public class UltraColorPickerColumn : UltraTextDropDownEditorColumnBase
	{

		#region Private Members

		/// <summary>
		/// Kept in fields while not editing; pushed into the editor once editing starts.
		/// </summary>
		private bool allowEmpty = true;
        /// <summary>
        /// SystemColors.Control is the documented default for DefaultColor.
        /// </summary>
        private Color defaultColorValue = SystemColors.Control;

		private static readonly object EVENT_AFTERCLOSEUP = new object( );
		private static readonly object EVENT_AFTERDROPDOWN = new object( );
		private static readonly object EVENT_BEFOREDROPDOWN = new object( );

		#endregion Private Members

		#region Constructor.

		/// <summary>
		/// Initializes a new <see cref="UltraColorPickerColumn"/>
		/// </summary>
		public UltraColorPickerColumn( )
		{
		}

		/// <summary>
		/// Initializes a new <see cref="UltraColorPickerColumn"/>
		/// </summary>
		/// <param name="container"></param>
		public UltraColorPickerColumn( IContainer container ) : base( container )
		{
		}

		#endregion Constructor.

		#region Overriden Methods.

		/// <summary>
		/// Creates an editor instance.
		/// </summary>
		/// <returns></returns>
		protected override EmbeddableEditorBase CreateEditor( )
		{
			return new ColorPickerEditor( this.Owner );
		}

		/// <summary>
		/// Initializes the editor instance.
		/// </summary>
		protected override void InitializeEditor( )
		{
			base.InitializeEditor( );
			// AfterEnterEditMode is hooked here but not removed in Dispose, unlike the other
			// three.
			this.Editor.AfterEnterEditMode += new EventHandler( Editor_AfterEnterEditMode );
			this.Editor.AfterCloseUp += new EventHandler( Editor_AfterCloseUp );
			this.Editor.AfterDropDown += new EventHandler( Editor_AfterDropDown );
			this.Editor.BeforeDropDown += new CancelEventHandler( Editor_BeforeDropDown );

		}

		/// <summary>
		/// Creates column owner.
		/// </summary>
		/// <returns></returns>
		protected override UltraColumnBase.ColumnOwner CreateOwner( )
		{
			return new UltraColorPickerColumn.ColumnOwner( this );
		}

		/// <summary>
		/// Releases resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			this.Editor.AfterCloseUp -= new EventHandler( Editor_AfterCloseUp );
			this.Editor.AfterDropDown -= new EventHandler( Editor_AfterDropDown );
			this.Editor.BeforeDropDown -= new CancelEventHandler( Editor_BeforeDropDown );
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initialize object from another column.
		/// </summary>
		/// <param name="source"></param>
		protected override void InitializeFrom( UltraColumnBase source )
		{
			base.InitializeFrom( source );
			UltraColorPickerColumn pickerColumn = source as UltraColorPickerColumn;
			if ( pickerColumn == null )
				return;

			// Fields are copied directly, skipping the setters' edit-mode check and repaint.
			this.allowEmpty = pickerColumn.allowEmpty;
			this.defaultColorValue = pickerColumn.defaultColorValue;
		}

		#endregion Overriden Methods.

		#region Properties.

		#region Private Properties.

		#region ColorPickerEditor.
		private ColorPickerEditor ColorPickerEditor
		{
			get
			{
				return this.Editor as ColorPickerEditor;
			}
		} 
		#endregion

		#endregion Private Properties.

		#region Public Properties.

		#region AllowEmpty.
		/// <summary>
		/// Returns or sets a boolean value indicating whether the color picker buttons for
		/// empty will be visible or not.
		/// </summary>
		[LocalizedDescription( "LD_UltraColorPickerColumn_P_AllowEmpty" )]
		[LocalizedCategory( "LC_Behavior" )]
		public bool AllowEmpty
		{
			get
			{
				// Outside edit mode the stored field is the live value; inside it the editor's
				// copy is, which the setter keeps equal to the field.
				if ( ColorPickerEditor.IsInEditMode == false )
					return this.allowEmpty;

				return this.ColorPickerEditor.AllowEmpty;
			}

			set
			{
				// A value set during editing goes to the field and to the editor, so it is kept
				// after the edit ends.
				this.allowEmpty = value;
				if ( this.ColorPickerEditor.IsInEditMode )
					this.ColorPickerEditor.AllowEmpty = value;

				this.SafeDirtyChildElements( );

			}
		}
		#endregion AllowEmpty.

		#region CustomColors.
		/// <summary>
		/// An array of custom colors with predefined colors.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public CustomColor[] CustomColors
		{
			get
			{
				return this.ColorPickerEditor.CustomColors;
			}

			set
			{
				this.ColorPickerEditor.CustomColors = value;
			}
		}
		#endregion CustomColors.

		#region DefaultColor.
		/// <summary>
		/// Gets or sets the default color of the color picker. The default is 
		/// SystemColors.Control.
		/// </summary>
		[LocalizedDescription( "LD_UltraColorPickerColumn_P_DefaultColor" )]
		[LocalizedCategory( "LC_Behavior" )]
		public Color DefaultColor
		{
			get
			{
				if ( ColorPickerEditor.IsInEditMode == false )
					return this.defaultColorValue;

				return ColorPickerEditor.DefaultColor;
			}

			set
			{
				this.defaultColorValue = value;
				if ( this.ColorPickerEditor.IsInEditMode )
					this.ColorPickerEditor.DefaultColor = value;

				this.SafeDirtyChildElements( );
			}
		}
		#endregion DefaultColor.

		#endregion Public Properties.

		#endregion
		


		#region Editor events.
		private void Editor_AfterEnterEditMode( object sender, EventArgs e )
		{
			// Each new edit session applies the column's stored settings to the shared editor.
			ColorPickerEditor.AllowEmpty = this.allowEmpty;
			ColorPickerEditor.DefaultColor = this.defaultColorValue;
		}

		private void Editor_AfterCloseUp( object sender, EventArgs e )
		{
			this.OnAfterCloseUp( e );
		}

		private void Editor_AfterDropDown( object sender, EventArgs e )
		{
			this.OnAfterDropDown( e );
		}

		private void Editor_BeforeDropDown( object sender, CancelEventArgs e )
		{
			this.OnBeforeDropDown( e );
		} 
		#endregion

		#region Events

		#region AfterDropDown
		/// <summary>
		/// Occurs after the drop-down portion of the control is displayed.
		/// </summary>
		[LocalizedDescription( "LD_UltraColorPickerColumn_E_AfterDropDown" )]
		public event EventHandler AfterDropDown
		{
			add
			{
				this.Events.AddHandler( EVENT_AFTERDROPDOWN, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_AFTERDROPDOWN, value );
			}
		}
		#endregion AfterDropDown

		#region AfterCloseUp
		/// <summary>
		/// Occurs after the drop-down portion of the control is closed.
		/// </summary>
		[LocalizedDescription( "LD_UltraColorPickerColumn_E_AfterCloseUp" )]
		public event EventHandler AfterCloseUp
		{
			add
			{
				this.Events.AddHandler( EVENT_AFTERCLOSEUP, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_AFTERCLOSEUP, value );
			}
		}
		#endregion AfterCloseUp

		#region BeforeDropDown
		/// <summary>
		/// Occurs before the drop-down portion of the control is displayed.
		/// </summary>
		[LocalizedDescription( "LD_UltraColorPickerColumn_E_BeforeDropDown" )]
		public event CancelEventHandler BeforeDropDown
		{
			add
			{
				this.Events.AddHandler( EVENT_BEFOREDROPDOWN, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_BEFOREDROPDOWN, value );
			}
		}
		#endregion BeforeDropDown

		#region Protected event handlers

		/// <summary>
		/// Raises the AfterCloseUp event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterCloseUp( EventArgs e )
		{
			EventHandler eh = (EventHandler)Events[EVENT_AFTERCLOSEUP];
			if ( eh != null )
				eh( this, e );
		}

		/// <summary>
		/// Raises the AfterDropDown event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterDropDown( EventArgs e )
		{
			EventHandler eh = (EventHandler)Events[EVENT_AFTERDROPDOWN];
			if ( eh != null )
				eh( this, e );
		}

		/// <summary>
		/// Raises the BeforeDropDown event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBeforeDropDown( EventArgs e )
		{
			CancelEventHandler eh = (CancelEventHandler)Events[EVENT_BEFOREDROPDOWN];
			if ( eh != null )
				eh( this, e as CancelEventArgs ?? new CancelEventArgs( ) );
		} 
		#endregion

		#endregion Events

		#region ColumnOwner

		/// <summary>
		/// Column owner class for a color picker column
		/// </summary>
		protected class ColumnOwner : UltraTextDropDownEditorColumnBase.ColumnOwner
		{
			#region Constructor
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="column"></param>
			public ColumnOwner( UltraColorPickerColumn column ) : base( column )
			{
			}
			#endregion Constructor
		}

		
		#endregion
	}
}
