/*
 * Maps tool types to stable integer indexes, and supplies the UI element that draws one toolbar
 * tool and handles mouse input for it. ToolTypeID keeps one shared list that is built on first use
 * and seeded with fifteen standard tool types in a fixed order. A lookup by type or by type name
 * returns the matching entry, or else appends a new entry whose index is its list position.
 * ToolUIElement wraps one ToolBase and takes its borders, appearance, role and badge from that
 * tool. On mouse enter, click and leave, it sets or clears the manager's active tool.
 */
using System;

using Infragistics.Shared;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.ComponentModel;
using Infragistics.Win;
using System.Windows.Forms;
using ControlCollection = System.Windows.Forms.Control.ControlCollection;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolTypeID

	/// <summary>
	/// Each instance starts from either a Type or a type-name string. A name-only entry gets its
	/// Type filled in later, when a matching type is looked up.
	/// </summary>
	internal sealed class ToolTypeID
	{
		#region Private Variables

		/// <summary>
		/// An entry's index always equals its position in this list, because new entries are
		/// created with the current Count as their index.
		/// </summary>
		private static System.Collections.Generic.List<ToolTypeID> toolTypes;

		/// <summary>
		/// When set, this name takes precedence over the Type in ToString.
		/// </summary>
		private string typeAsString;
		private System.Type type;
		private int index;

		#endregion // Private Variables

		#region Constructors

		private ToolTypeID( System.Type type, int index ) 
		{
			this.type = type;
			this.index = index;
		}

		private ToolTypeID( string typeAsString, int index ) 
		{
			this.typeAsString = typeAsString;
			this.index = index;
		}

		#endregion Constructors

		#region StaticMethods

		/// <summary>
		/// Compares the name with ToString of each entry, so it matches name-only entries and also
		/// type-backed entries whose type name is equal. A name with no match is appended; for
		/// example, the first unknown name gets index 15.
		/// </summary>
		internal static ToolTypeID GetToolTypeIDFromString( string typeAsString )
		{
			// The search and the append run under one lock, including the lazy build of the list.
			// This keeps two threads from adding duplicate entries for the same name.
			lock ( typeof( ToolTypeID ) )
			{
				for ( int i = 0; i < ToolTypes.Count; i++ )
				{
					if ( typeAsString.Equals( ToolTypes[ i ].ToString( ) ) )
						return ToolTypes[ i ];
				}

				ToolTypeID newID = new ToolTypeID( typeAsString, ToolTypes.Count ); 
				ToolTypes.Add( newID );
				return newID;
			}
		}

		/// <summary>
		/// A null type returns null. The first pass looks for the exact Type reference and also
		/// notes whether any name-only entries exist. Only when such entries exist does a second
		/// pass compare type names. The first name match adopts the Type, so it keeps the index
		/// that was handed out earlier for that name.
		/// </summary>
		internal static ToolTypeID GetToolTypeIDFromType( System.Type type )
		{
			if ( type == null )
				return null;
			
			bool examineType = false;

			lock ( typeof( ToolTypeID ) )
			{
				for ( int i = 0; i < ToolTypes.Count; i++ )
				{
					ToolTypeID toolType = ToolTypes[ i ];

					if ( toolType.Type == type )
						return toolType;

					if ( toolType.Type == null )
						examineType = true;
				}

				string typeAsString = null;
				if ( examineType )
				{
					typeAsString = type.ToString( );

					for ( int i = 0; i < ToolTypes.Count; i++ )
					{
						ToolTypeID toolType = ToolTypes[ i ];

						if ( toolType.Type == null && typeAsString.Equals( toolType.ToString( ) ) )
						{
							toolType.InternalSetType( type );
							return toolType;
						}
					}
				}

				ToolTypeID newID = new ToolTypeID( type, ToolTypes.Count );
			
				// typeAsString is non-null only when the second pass ran without a match. Storing
				// it saves ToString from computing the name again.
				if ( null != typeAsString )
					newID.InternalSetTypeAsString( typeAsString );

				ToolTypes.Add( newID );
				return newID;
			}
		}

		#endregion StaticMethods

		#region Properties

		/// <summary>
		/// The list is created on first access. The standard types get indexes 0 through 14
		/// (ButtonTool is 0 and ProgressBarTool is 14), so the index of each standard type depends
		/// on this order staying fixed.
		/// </summary>
		private static System.Collections.Generic.List<ToolTypeID> ToolTypes
		{
			get 
			{ 
				if ( toolTypes == null )
				{
					toolTypes = new System.Collections.Generic.List<ToolTypeID>( 20 );

					// The order of adding the standard tool types determines their indexes.
					//
					int i = 0;
					toolTypes.Add( new ToolTypeID( typeof( ButtonTool ),					i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( ComboBoxTool ),					i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( ControlContainerTool ),			i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( FontListTool ),					i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( LabelTool ),						i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( ListTool ),						i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( MdiWindowListTool ),				i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( PopupColorPickerTool   ),		i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( PopupControlContainerTool ),		i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( PopupMenuTool ),					i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( StateButtonTool ),				i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( TextBoxTool ),					i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( TaskPaneTool ),					i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( MaskedEditTool ),				i++ ) );
					toolTypes.Add( new ToolTypeID( typeof( ProgressBarTool ),				i++ ) );
				}

				return toolTypes; 
			}
		}

		internal int Index
		{
			get 
			{
				return index;
			}
		}

		internal System.Type Type
		{
			get 
			{
				return type;
			}
		}

		#endregion Properties

		#region Methods

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		internal void InternalSetType( System.Type type )
		{
			this.type = type;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		internal void InternalSetTypeAsString( string typeAsString )
		{
			this.typeAsString = typeAsString;
		}

		/// <summary>
		/// Returns the stored name when there is one, and otherwise the name of the Type.
		/// </summary>
		public override string ToString()
		{
			if ( null != typeAsString )
				return typeAsString;
			return this.type.ToString();
		}

		#endregion // Methods
	}

	#endregion // ToolTypeID

	#region ToolUIElement

	/// <summary>
	/// Represents the user interface for all tools that appear on <see cref="UltraToolbar"/>s.
	/// </summary>
	public class ToolUIElement : UIElement
	{
		#region Private Variables

		private ToolBase tool;

		#endregion Private Variables

		#region Constructor

		internal ToolUIElement(UIElement parent, ToolBase tool) : base(parent)
		{
			this.InitializeElement(tool);
		}

		#endregion Constructor

		#region Base Class Overrides

		#region BorderStyle

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			// Returns Default without a manager. When the tool draws as active and ActiveBorders
			// allows it, returns RaisedSoft for the Office2000 style and Solid for any other
			// style. Otherwise returns None.
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if (null == manager)
					return UIElementBorderStyle.Default;

				if ( this.Tool.DrawAsActive && this.ActiveBorders )
				{
					if ( ToolbarStyle.Office2000 == manager.StyleResolved )
						return UIElementBorderStyle.RaisedSoft;
					else
						return UIElementBorderStyle.Solid;
				}
				else
					return UIElementBorderStyle.None;
			}
		}

		#endregion //BorderStyle

		#region InitAppearance

		/// <summary>
		/// This method is called to initialize the appearance of the element.
		/// </summary>
		/// <param name="appearance">The appearance data to initialize.</param>
		/// <param name="requestedProps">The appearance properties still to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Passes the tool's active and pressed states so that the tool can resolve hot-tracked
			// and pressed appearances.
			this.tool.ResolveAppearance( ref appearance, ref requestedProps, this.tool.DrawAsActive, this.tool.IsPressed );
		}

		#endregion // InitAppearance

		#region OnClick

		/// <summary>
		/// Called when the element is clicked.
		/// </summary>
		protected internal override void OnClick()
		{
			base.OnClick();

			// While customizing, a click goes no further than the base handling.
			if ( null != ToolbarsManager && !ToolbarsManager.Customizing )
			{
				// The click count is incremented before activation is attempted, so it grows even
				// when activation is refused.
				this.tool.IncrementClickCount( );

				if ( ToolbarsManager.ActiveTool != this.tool )
					ToolbarsManager.InternalSetActiveTool( this.tool, true, true, true );

				// Checked again because InternalSetActiveTool may not make this tool active;
				// OnToolClick fires only when activation succeeded.
				if ( ToolbarsManager.ActiveTool == this.tool )
					this.tool.OnToolClick( );
			}
		}

		#endregion //OnClick

		#region OnDoubleClick

		/// <summary>
		/// Called when the left button of the mouse is double clicked over the element
		/// </summary>
		/// <param name="adjustableArea">True if the mouse is over the adjustable part of the element.</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			// A double click is handled as one more single click, so the click count and
			// OnToolClick both run again.
			OnClick();
		}

		#endregion //OnDoubleClick

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			if ( null == this.ToolbarsManager )
				return;

			if ( !ToolbarsManager.Customizing )
			{
				// Hovering activates the tool, except while the toolbars are being customized.
				ToolbarsManager.InternalSetActiveTool( this.tool, true, false );
			}
		}

		#endregion //OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
			// Cleared before any early return, so the forced active look ends even without a
			// manager or while customizing.
			this.tool.ForceDrawAsActive = false;

			UltraToolbarsManager mgr = this.ToolbarsManager;
			if ( null == mgr || mgr.Customizing || null != mgr.ToolBeingEdited )
				return;

			// The UnderlyingTool comparison also covers the case where the manager's active tool
			// is the tool this one stands for.
			if ( mgr.ActiveTool == this.tool || mgr.ActiveTool == this.tool.UnderlyingTool )
				this.tool.DeactivateToolUnlessOwnerHasCapture();
		}

		#endregion //OnMouseLeave	

		#region UIRole
		/// <summary>
		/// Gets the UIRole of the ToolUIElement object
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
				if ( this.Tool != null )
				{
					if ( this.Tool.OwnerIsRibbonGroup )
						return this.Tool.UIRoleOnRibbonGroups;
					else
						return this.Tool.UIRoleOnToolbars;
				}

				return null;
			}
		}
		#endregion // UIRole

		#region NotificationBadgeProvider
		/// <summary>
		/// Returns the provider of the notification badge for the element.
		/// </summary>
		protected override Infragistics.Win.Notifications.INotificationBadgeProvider NotificationBadgeProvider
		{
			get
			{
				return this.tool;
			}
		}
		#endregion //NotificationBadgeProvider

		#endregion //Base Class Overrides

		#region Properties

		#region Tool

		/// <summary>
		/// Returns the tool for the element.
		/// </summary>
		public ToolBase Tool
		{
			get
			{
				return this.tool;
			}
		}

		#endregion //Tool

		#region ToolbarsManager


		/// <summary>
		/// Returns the associated <b>UltraToolbarsManager</b> instance.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.tool.ToolbarsManager;
			}
		}

		#endregion //ToolbarsManager

		#region ActiveBorders

		/// <summary>
		/// Borders show only for the active tool, and only when no tool is being edited. If a
		/// toolbar holds capture, the tool must be on that toolbar or on a popup toolbar. If a
		/// ribbon group holds capture, the tool must be in that group. Each capture check returns a
		/// result, so later checks are reached only when the earlier holders are null.
		/// </summary>
		internal protected virtual bool ActiveBorders
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if (null == manager)
					return false;

				if ( manager.ToolBeingEdited != null )
					return false;

				// if the tool is not the active one then no borders
				//
				if ( manager.ActiveTool != this.tool )
					return false;

				if ( null != manager.ToolbarWithCapture )
				{
					if ( this.tool.OwnerIsToolbarInternal &&
						this.tool.OwningToolbarInternal == manager.ToolbarWithCapture )
						return true;

					if ( this.tool.OwnerIsToolbarInternal &&
						ToolbarType.Popup == this.tool.OwningToolbarInternal.ToolbarType )
						return true;

					return false;
				}

				if ( null != manager.RibbonGroupWithCapture )
				{
					if ( this.tool.OwnerIsRibbonGroup && 
						this.tool.OwningRibbonGroup == manager.RibbonGroupWithCapture )
						return true;

					return false;
				}

				// When a tool owner holds capture, the tool gets borders only if it lies within
				// that owner. When no capture holder exists at all, the result is true.
				if ( null != manager.ToolOwnerWithCapture && this.tool.IsWithinOwner( manager.ToolOwnerWithCapture ) )
					return true;

				return null == manager.ToolOwnerWithCapture;
			}
		}

		#endregion //ActiveBorders

		#endregion //Properties

		#region InitTool

		internal void InitializeElement(ToolBase tool)
		{
			// The tool becomes the element's primary context as well as its stored tool, so both
			// refer to the same object.
			this.PrimaryContext = tool;

			this.tool = tool;
		}

		#endregion //InitTool
	}

	#endregion Tool UIElement
}
