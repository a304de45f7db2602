using System;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;
using System.Security.Permissions;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{

	/// <summary>
	/// Base class for tools that derive from <see cref="EditorToolBase"/> and
	/// contain an editor that is an instance of <see cref="TextBoxBase"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">Tools derived from <b>TextEditorToolBase</b> include the <see cref="TextBoxTool"/> and
	/// <see cref="CheckBoxTool"/></para>
	/// </remarks>
	/// <seealso cref="EditorToolBase"/>
	[ Serializable() ]
	public abstract class TextEditorToolBase : EditorToolBase
	{
		// serialize this object
		private TextEditorToolBaseExtraSharedProps serializedProps = null;

		internal const int DEFAULT_TEXTBOX_WIDTH = 90;
		internal const int MINIMUM_TEXTBOX_WIDTH = 16;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TextEditorToolBase"/>.
		/// </summary>
		/// <param name="key">The <b>Key</b> of this tool.</param>
		protected TextEditorToolBase(string key) : base( key )
		{
		}
		#endregion //Constructor	

		#region Deserialization constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TextEditorToolBase"/> class
		/// with serialized data.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> object that contains the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected TextEditorToolBase( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
			// During deserialization the tool is not yet in a collection, so there is no root tool
			// or shared property slot to write into. Values are parked in SerializedProps and
			// moved into the shared props by Initialize.
			SerializationInfoEnumerator e = info.GetEnumerator();

			while ( e.MoveNext() )
			{
				SerializationEntry entry = e.Current;
				switch ( entry.Name )
				{
					case "EditAppearance":
						// A missing or null entry leaves the holder null, which HasEditAppearance
						// treats as no edit appearance allocated.
						this.SerializedProps.editAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, 
							typeof( AppearanceHolder ), null ) ;
						break;
					case "Locked":
						// The current value is passed as the fallback, so an unreadable entry
						// keeps the default of false rather than throwing.
						this.SerializedProps.locked = (bool)Utils.DeserializeProperty( entry,	typeof( bool ), 
							this.SerializedProps.locked );
						break;
					case "VerticalDisplayStyle":
						// Entries not matched here belong to the base class and are skipped; an
						// absent entry keeps ShowAsButton.
						this.SerializedProps.verticalDisplayStyle = (VerticalDisplayStyle)Utils.DeserializeProperty( entry, 
							typeof( VerticalDisplayStyle ), this.SerializedProps.verticalDisplayStyle );
						break;
				}
			}
		}

		#endregion //Deserialization constructor	
    
		#region Properties

		#region EditAppearance

		/// <summary>
		/// Indicates the combination of property values to use for the text editor portion associated with the tool.
		/// </summary>
		/// <exception cref="ArgumentException">Appearance not found in collection.</exception>
		/// <seealso cref="HasEditAppearance"/> 
		/// <seealso cref="Appearance"/> 
		/// <seealso cref="ResetEditAppearance"/>
		/// <seealso cref="ButtonToolAppearances"/>
		[LocalizedDescription("LD_TextBoxTool_P_EditAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase EditAppearance
		{
			get
			{
				return this.ExtraSharedProps.EditAppearance;
			}
			set
			{
				this.ExtraSharedProps.EditAppearance = value;
			}
		}

		/// <summary>
		/// Indicates if an underlying appearance has been allocated for the EditAppearance
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Use this property to avoid the creation of an appearance object when one hasn't already been created.
		/// This is useful in situations where you want to check to see if any properties have been set without
		/// forcing the creation of an appearance.</para>
		/// </remarks> 
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasEditAppearance
		{
			get
			{
				return this.ExtraSharedProps.HasEditAppearance;
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="EditAppearance"/> property should be persisted. This method is called 
		/// by the  Visual Studio .NET Windows Forms designer to determine whether to persist 
		/// an <see cref="EditAppearance"/> property. This method will return true if 
		/// the <see cref="HasAppearance"/> property is true and any of the appearance properties 
		/// in the <see cref="AppearanceBase"/>  should be persisted. 
		/// </summary> 
		/// <returns>Returns true if the appearance should be persisted.</returns>
		protected bool ShouldSerializeEditAppearance()
		{
			// Only the root tool persists shared settings; other instances hold the same props
			// object, and writing them there too would store the values more than once.
			if ( this.IsRootTool )
				return this.ExtraSharedProps.ShouldSerializeEditAppearance();

			return false;
		}

		/// <summary>
		/// Resets the EditAppearance to it's default values by releasing the underlying 
		/// appearance object. This method will also result in the Appearance property returning false 
		/// from HasEditAppearance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditAppearance()
		{
			this.ExtraSharedProps.ResetEditAppearance();			
		}

		#endregion //EditAppearance

		#region Locked

		/// <summary>
		/// Indicates whether the user can modify the contents of the text editor 
		/// portion of the associated tool. (Applies to TextBoxTool only)
		/// </summary>
		/// <remarks>
		/// <p class="body">When this property is set to <b>false</b>, the text editor allows keyboard input
		/// by the user. If set to <b>true</b>, the user cannot edit the text in the editor. 
		/// This property only affects the <see cref="TextBoxTool"/> because the 
		/// <see cref="ButtonTool"/> and <see cref="CheckBoxTool"/> Tools do 
		/// not derive from this class.</p> 
		/// </remarks>
		[LocalizedDescription("LD_TextBoxTool_P_Locked")]
		[LocalizedCategory("LC_Behavior")]
		public bool Locked
		{
			get
			{
				return this.ExtraSharedProps.Locked;
			}
			set
			{
				this.ExtraSharedProps.Locked = value;
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="Locked"/> property should be persisted. This method is called 
		/// by the  Visual Studio .NET Windows Forms designer to determine whether to persist 
		/// a <see cref="Locked"/> property. This method will return true if 
		/// the <see cref="Locked"/> property has been set to a value other than the default.  
		/// </summary> 
		/// <returns>Returns true if the property was set and should be persisted.</returns>
		protected bool ShouldSerializeLocked()
		{
			// Non-root instances return false because the value lives in props shared with the
			// root.
			if ( this.IsRootTool )
				return this.ExtraSharedProps.Locked != false;

			return false;
		}

		/// <summary>
		/// Resets the <see cref="Locked"/> property to its default value of false.
		/// </summary> 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLocked()
		{
			this.Locked = false;
		}

		#endregion //Locked
		
		#region SelectionLength

		/// <summary>
		/// Gets or sets a value indicating the number of characters selected in the text editor.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines the number of characters selected in the text editor. Use the SelectionLength property 
		/// in conjunction with the <see cref="SelectionStart"/> property to select a given string of characters in the 
		/// text editor.
		/// <p class="note">If you want to get the value of the selected characters only, use the <see cref="SelectedText"/> 
		/// property.</p>  
		/// </p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionLength
		{
			get{ return this.Editor.SelectionLength; }
			set
			{
				// Setting the current value is skipped so no change notification is raised.
				if ( value != this.Editor.SelectionLength )
				{
					this.Editor.SelectionLength = value;
					this.NotifyPropChange( PropertyIds.SelectionLength );
				}
			}
		}

		#endregion //SelectionLength

		#region SelectionStart

		/// <summary>
		/// Gets or sets the starting point of text selected in the text editor. 
		/// </summary>
		/// <remarks>
		/// <p class="body">If there is no selected text in the text editor, this property indicates the position where the next text entered will appear.</p>
		/// <p class="note">If you want to get the value of the selected characters only, use the <see cref="SelectedText"/> 
		/// property.</p>  
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionStart
		{
			get
			{
				return this.Editor.SelectionStart;
			}
			set
			{
				if ( value != this.Editor.SelectionStart )
				{
					this.Editor.SelectionStart = value;
					this.NotifyPropChange( PropertyIds.SelectionStart );
				}
			}
		}

		#endregion //SelectionStart

		#region SelectedText

		/// <summary>
		/// Gets or sets a value indicating the currently selected text in the text editor portion of the associated tool. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to determine what text is selected in the text editor portion of the associated tool. if no text is selected this
		/// property will return an empty string ("").  Setting this property to a string value will replace the currently selected text in the 
		/// text editor with the new string. If no text is currently selected in the text editor the new text will be inserted at the current insertion point.</p> 
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedText
		{
			get
			{
				return this.Editor.SelectedText; 
			}
			set
			{
				// Assigning an equal string does nothing; a differing one replaces the selection,
				// or inserts at the caret when nothing is selected.
				if ( this.Editor.SelectedText != value)
				{
					this.Editor.SelectedText = value;
					this.NotifyPropChange( PropertyIds.SelectedText );
				}
			}
		}

		#endregion //SelectedText

		#region VerticalDisplayStyle

		/// <summary>
		/// Indicates how a checkbox, textbox or button tool is displayed on vertical toolbars.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// For <see cref="ButtonTool"/>s, the same rules that apply to vertical toolbars apply to the way in which
		/// ButtonTools are displayed on vertical toolbars. Normally, ButtonTools will be represented using a simple
		/// button in either a vertical or horizontal layout. However, in Explorer Bar toolbars, ButtonTools are
		/// exposed using a number of different element types including Buttons (Normal and Special), as well as editors 
		/// that can be rendered as a check box, textbox, or combobox. For ButtonTools 
		/// specified this property will govern how they are displayed in an explorer bar.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_TextBoxTool_P_VerticalDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public VerticalDisplayStyle VerticalDisplayStyle
		{
			get
			{
				return this.ExtraSharedProps.VerticalDisplayStyle;
			}
			set
			{
				this.ExtraSharedProps.VerticalDisplayStyle = value;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="VerticalDisplayStyle"/> should be serialized.
		/// </summary>
		/// <returns>Returns true if the property was set and should be persisted.</returns>
		protected internal bool ShouldSerializeVerticalDisplayStyle()
		{
			// ShowAsButton is the default, so only other values are persisted, and only from the
			// root tool.
			if ( this.IsRootTool && this.ExtraSharedProps.VerticalDisplayStyle != VerticalDisplayStyle.ShowAsButton )
				return true;

			return false;
		}

		/// <summary>
		/// Resets the <see cref="VerticalDisplayStyle"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVerticalDisplayStyle()
		{
			this.VerticalDisplayStyle = VerticalDisplayStyle.ShowAsButton;
		}

		#endregion //VerticalDisplayStyle

		#region Serialized Props

		/// <summary>
		/// Created lazily and only used between deserialization and Initialize; it is null again
		/// after Initialize has consumed it.
		/// </summary>
		private TextEditorToolBaseExtraSharedProps SerializedProps
		{
			get
			{
				if ( this.serializedProps == null )
					this.serializedProps = new TextEditorToolBaseExtraSharedProps( this );

				return this.serializedProps;
			}
		}

		#endregion //Serialized Props

		#region ExtraSharedProps

		private TextEditorToolBaseExtraSharedProps ExtraSharedProps
		{
			get
			{
				// The slot index is the base class's count, so this type takes the slot just past
				// its ancestors' slots, matching the plus one in ExtraSharedPropsCount. A subclass
				// adding its own slot must use this class's count, not the base's.
				TextEditorToolBaseExtraSharedProps props = this.GetExtraSharedProps( base.ExtraSharedPropsCount ) as TextEditorToolBaseExtraSharedProps;

				if ( props == null )
				{
					// Instances of the same tool share one props object owned by the root tool, so
					// a setting made through any instance is seen by all of them. Without a root,
					// this tool owns the props itself.
					if ( this.SharedProps.RootTool != null )
						props = new TextEditorToolBaseExtraSharedProps( this.SharedProps.RootTool as TextEditorToolBase );
					else
						props = new TextEditorToolBaseExtraSharedProps( this );

					// Changes inside the shared props are forwarded to this instance's handler so
					// that this instance raises its own property change notifications.
					props.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

					this.SetExtraSharedProps( props, base.ExtraSharedPropsCount );
				}

				return props;
			}
		}

		#endregion //ExtraSharedProps

		#endregion //Properties

		#region Methods

		#region Reset

		/// <summary>
		/// Resets all properties whose values are not the default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method resets all properties to the default values. For the purpose of this method, the 
		/// <b>Visibility</b> property and the <b>Enabled</b> property.</p>
		/// </remarks>
		public override void Reset()
		{
			// Shared settings are reset only from the root, since resetting them through any
			// instance would change every instance of the tool.
			if ( this.IsRootTool )
			{
				this.ResetEditAppearance();
				this.ResetLocked();
				this.ResetVerticalDisplayStyle();
			}

			base.Reset();
		}
		#endregion //Reset

		#endregion //Methods

		#region Overrides

		#region CanEditorDisplayVertical

		/// <summary>
		/// Returns true if the editor portion of the tool can be displayed vertically..
		/// </summary>
		protected override bool CanEditorDisplayVertical
		{
			get
			{
				// The text editor is never drawn on a vertical toolbar; DefaultTextHAlign relies
				// on this to center the caption instead.
				return false;
			}
		}
		#endregion //CanEditorDisplayVertical

		#region DefaultAccessibleRole

		/// <summary>
		/// Returns the default AccessibleRole for the tool. 
		/// </summary>
		protected override AccessibleRole DefaultAccessibleRole
		{
			get
			{
				return AccessibleRole.Text;
			}
		}
		#endregion //DefaultAccessibleRole

		#region DefaultAction

		/// <summary>
		/// Returns the default Action for the tool. Can return null.
		/// </summary>
		protected override string DefaultAction
		{
			get
			{
				return null;
			}
		}
		#endregion //DefaultAction

		#region DefaultImage

		/// <summary>
		/// Returns the default image. This is used when the tool is displayed on a toolbar 
		/// that is vertically oriented and the tool's VerticalDisplayStyle is set to 
		/// TextOnlyInViewInMenu
		/// </summary>
		/// <remarks>
		/// <p class="body">Some Infragistics products prior to version 6.2 displayed the <see cref="ToolBase.Image"/> 
		/// property for a <see cref="TextBoxTool"/> if it was set. Starting with version 6.2 this will no longer 
		/// happen. The <see cref="TextBoxTool"/> image will only be displayed if one of the following is true: <br/>
		/// 1) the tool is displayed horizontally <br/>
		/// 2) the tool is displayed vertically and the <see cref="EditorToolBase.DisplayStyle"/> property is set 
		/// to <see cref="DisplayStyle.ImageOnly"/>. In this case the DisplayStyle is overriding the <see cref="ToolBase.AssignedImageTransparencyType"/>
		/// property.</p>
		/// </remarks>
		protected internal override Image DefaultImage
		{
			get
			{
				// On a vertical toolbar the editor is not shown (CanEditorDisplayVertical is
				// false), so a bitmap from the manager stands in for it. With no manager yet there
				// is nothing to fall back on and null is returned.
				if ( this.IsVertical )
				{
					UltraToolbarsManager manager = this.ToolbarsManager;

					if ( null == manager )
						return null;

					return manager.GetDefaultVerticalTextboxToolBitmap();
				}
				
				return base.DefaultImage;
			}
		}
		#endregion //DefaultImage

		#region DefaultSize

		/// <summary>
		/// Returns the default size for the tool if the <see cref="ToolBase.Size"/> property was not set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size DefaultSize
		{
			get
			{
				if ( this.IsVertical )
					return base.DefaultSize;

				// A horizontal tool defaults to 90 wide; the minimum text box width of 16 is also
				// used here as the default height, giving 90 x 16.
				return new Size( DEFAULT_TEXTBOX_WIDTH, MINIMUM_TEXTBOX_WIDTH );
			}
		}
		#endregion //DefaultSize

		#region DefaultTextHAlign

        /// <summary>
		/// Returns the default <see cref="HAlign"/> for the <see cref="ToolBase.PreferredTextHAlign"/> property 
		/// - not applicable if <see cref="ToolBase.VerticalTextAlignment"/> property returns true.
		/// </summary>
		protected internal override HAlign DefaultTextHAlign
		{
			get
			{
				// Center the text since the editor isn't going to be displayed.
				//
				if ( this.IsVertical && !this.CanEditorDisplayVertical )
					return HAlign.Center;

				return HAlign.Left;
			}
		}
		#endregion //DefaultTextHAlign

		#region GetObjectData

		/// <summary>
		/// Implements ISerializable interface
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Add base class state
			//
			base.GetObjectData( info, context );

			// Tranform this object's state into the SerializationInfo.
			//
			if ( this.ShouldSerializeEditAppearance() )
				Utils.SerializeProperty( info, "EditAppearance", this.ExtraSharedProps.editAppearanceHolder );

			if ( this.ShouldSerializeLocked() )
				Utils.SerializeProperty( info, "Locked", this.Locked );

			if ( this.ShouldSerializeVerticalDisplayStyle() )
				Utils.SerializeProperty( info, "VerticalDisplayStyle", this.VerticalDisplayStyle );
		}

		#endregion //GetObjectData

		#region Initialize

		/// <summary>
		/// Performs initialization of inner objects.
		/// </summary>
		/// <param name="parentCollection">The owning tools collection.</param>
		protected internal override void Initialize( ToolsCollectionBase parentCollection )
		{
			base.Initialize( parentCollection );

			// SerializedProps
			//
			if ( this.serializedProps != null )
			{
				this.ExtraSharedProps.editAppearanceHolder = this.serializedProps.editAppearanceHolder;
				// Only the holder, the flag and the style are copied across; the temporary object
				// was built around this tool rather than the root, so once its values are moved it
				// is dropped and later reads go through the shared ExtraSharedProps.
				this.ExtraSharedProps.locked = this.serializedProps.locked;
				this.ExtraSharedProps.verticalDisplayStyle = this.serializedProps.verticalDisplayStyle;

				// Hook up the events to the collections.
				//
				if ( this.ExtraSharedProps.editAppearanceHolder != null )
					this.ExtraSharedProps.editAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

				this.serializedProps = null;
			}

			// Runs even when nothing was deserialized, so a holder created before the tool was
			// added to a manager is still tied to the manager's Appearances collection once one
			// exists.
			if ( this.ToolbarsManager != null && this.ExtraSharedProps.editAppearanceHolder != null )
				this.ExtraSharedProps.editAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
		}
		#endregion //Initialize

		#region InitializeFrom
		/// <summary>
		/// Initializes a tool from another tool of the same type. Copies all of the source tool's property settings to this instance.
		/// </summary>
		/// <param name="sourceTool">The ToolBase whose property settings are copied to this instance.</param>
		/// <param name="cloneNewInstance">If true, this method creates a new instance of the source tool.</param>
		protected internal override void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance )
		{
			base.InitializeFrom( sourceTool, cloneNewInstance );

			TextEditorToolBase tool = sourceTool as TextEditorToolBase;

			if ( tool == null )
				return;

			// When cloneNewInstance is true the new tool shares the source's root props, so
			// copying would be redundant. Otherwise the appearance holder is cloned, not shared,
			// so later edits to one tool do not change the other.
			if ( !cloneNewInstance )
			{
				if ( tool.ExtraSharedProps.editAppearanceHolder != null )
					this.ExtraSharedProps.editAppearanceHolder = tool.ExtraSharedProps.editAppearanceHolder.Clone();
				// The fields are written directly, skipping VerifyCanBeModified and change
				// notification that the property setters would perform.
				this.ExtraSharedProps.locked = tool.ExtraSharedProps.Locked;
				this.ExtraSharedProps.verticalDisplayStyle = tool.ExtraSharedProps.VerticalDisplayStyle;
			} 
		}
		#endregion //InitializeFrom

		#region IsVisibleOnVerticalToolbars
		/// <summary>
		/// Returns a boolean value indicating whether the tool is visible on toolbars with a vertical orientation. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// <i>ButtonToolBase</i> derived tools are not actually visible on vertical toolbars. This is because they are represented
		/// by<i>ButtonTool</i> instances instead when displayed on a vertically oriented toolbar. 
		/// </p>
		/// </remarks>
		protected internal override bool IsVisibleOnVerticalToolbars
		{
			get
			{
				// Every value other than Hide, including the ShowAsButton default, keeps the tool
				// visible on vertical toolbars.
				return this.ExtraSharedProps.VerticalDisplayStyle != VerticalDisplayStyle.Hide;
			}
		}
		#endregion // IsVisibleOnVerticalToolbars

		#region MinimumEditorExtent

		/// <summary>
		/// Returns the minimum size available for this tool's editor.
		/// </summary>
		protected override int MinimumEditorExtent
		{
			get
			{
				return TextEditorToolBase.MINIMUM_TEXTBOX_WIDTH;
			}
		}
		#endregion //MinimumEditorExtent

		#region OnDispose

		/// <summary>
		/// Called before the tool is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// The handler is detached and the holder unlinked from the appearances collection so
			// the disposed tool is no longer reached through the holder's events. The holder
			// belongs to the shared props, so other instances of the same tool lose it as well.
			if ( this.ExtraSharedProps.editAppearanceHolder != null )
			{
				this.ExtraSharedProps.editAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.ExtraSharedProps.editAppearanceHolder.Collection = null;
				this.ExtraSharedProps.editAppearanceHolder = null;
			}

			base.OnDispose();
		}
		#endregion //OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a change is made to the properties of an embeddable sub object 
		/// that is exposed by this object.
		/// </summary>
		/// <param name="propChange">Information about the change that occurred.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// check for the root appearance change - this is not an appearance provider
			if ( this.HasEditAppearance && propChange.Source == this.ExtraSharedProps.editAppearanceHolder.RootAppearance )
			{
				NotifyPropChange( PropertyIds.EditAppearance, propChange );
				return;
			}

			base.OnSubObjectPropChanged( propChange );
		}
		#endregion //OnSubObjectPropChanged

		#region ResolveAppearancePhase

		/// <summary>
		/// Called to resolve an appearance via a specific phase.
		/// </summary>
		/// <param name="phaseInfo">Provides information about the phase being executed and the resolution order being requested.</param> 
		/// <param name="appearance">The <see cref="AppearanceData"/> instance whose properties should be overridden.</param> 
		/// <param name="requestedProps">A flag value indicating which properties are actually being requested.</param> 
		protected override void ResolveAppearancePhase( ref ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolutionOrderInfo order = phaseInfo.ResolutionOrder;

			// See comment in the EditorToolbase.Appearance property for more info about when and how the appearance is resolved.
			//
			if ( ToolBase.AppearanceResolutionPhase.Tool == phaseInfo.Phase &&
				 !this.IsVertical && phaseInfo.EditArea )
			{
				if ( order.UseControlInfo && this.HasEditAppearance )
					this.EditAppearance.MergeData( ref appearance, ref requestedProps );

				// We've applied the edit appearance above so remove the back color property. We still want the 
				// back color to bleed through such as to apply it in combo buttons or when the tool is active or
				// in the model.
				// 
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			// Be sure to notify base class so that the Appearance property is applied
			// for TextBox and Checkbox tools
			//
			base.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
		}
		#endregion //ResolveAppearancePhase

		#region ExtraSharedPropsCount

		/// <summary>
		/// Returns the number of extra shared property objects used by this tool.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int ExtraSharedPropsCount
		{
			get
			{
				// Reserves one extra slot past the base class's slots for this class's shared
				// props.
				return base.ExtraSharedPropsCount + 1;
			}
		}
		#endregion //ExtraSharedPropsCount

		#endregion //Overrides

		#region Nested Types

		#region Nested Type : TextEditorToolBaseExtraSharedProps

		/// <summary>
		/// Holds the settings shared by every instance of one tool. owningTool is the root tool
		/// when one exists, so notifications and modification checks go through the root.
		/// </summary>
		private class TextEditorToolBaseExtraSharedProps : SubObjectBase
		{
			#region Members
			
			private TextEditorToolBase owningTool;
			internal AppearanceHolder	editAppearanceHolder = null;
			internal bool				locked = false;
			internal VerticalDisplayStyle verticalDisplayStyle = VerticalDisplayStyle.ShowAsButton;

			#endregion Members

			#region Constructors

			internal TextEditorToolBaseExtraSharedProps( TextEditorToolBase owningTool )
			{
				this.owningTool = owningTool;
			}

			#endregion Constructors

			#region Properties

			#region EditAppearance

			internal AppearanceBase EditAppearance
			{
				get
				{
					// Reading EditAppearance allocates a holder on first access; use
					// HasEditAppearance to test without allocating.
					if ( null == this.editAppearanceHolder )
					{
						this.editAppearanceHolder = new AppearanceHolder();

						// hook up the holders events
						//
						this.editAppearanceHolder.SubObjectPropChanged +=  new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					// The collection is set on every read because the tool may join a toolbars
					// manager after the holder was made.
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.editAppearanceHolder, 
						this.owningTool.ToolbarsManager );

					return this.editAppearanceHolder.Appearance;
				}
				set
				{
					// The assignment goes ahead when there is no holder, the holder has no
					// appearance, or the value differs; setting the same value a second time
					// raises no notification.
					if ( null == this.editAppearanceHolder ||
						false == this.editAppearanceHolder.HasAppearance ||
						value != this.editAppearanceHolder.Appearance )
					{
						if ( null == this.editAppearanceHolder )
						{
							this.editAppearanceHolder = new AppearanceHolder();

							// hook up the holders events
							//
							this.editAppearanceHolder.SubObjectPropChanged +=  new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
						}

						ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.editAppearanceHolder, 
							this.owningTool.ToolbarsManager );
						
						this.editAppearanceHolder.Appearance = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.EditAppearance );
					}
				}
			}

			/// <summary>
			/// Indicates if an underlying appearance has been allocated for the EditAppearance
			/// </summary>
			/// <remarks>
			/// <para class="body">
			/// Use this property to avoid the creation of an appearance object when one hasn't already been created.
			/// This is useful in situations where you want to check to see if any properties have been set without
			/// forcing the creation of an appearance.</para>
			/// </remarks>
			internal bool HasEditAppearance
			{
				get
				{
					return null != this.editAppearanceHolder && this.editAppearanceHolder.HasAppearance;

				}
			}

			/// <summary>
			/// Indicates whether the editor appearance should be persisted. This method is called by the
			/// Visual Studio .NET Windows Forms designer to determine whether to persist an editor
			/// appearance property. This method will return true if the appearance has been allocated
			/// and any of the appearance properties are not in their default value; otherwise false.
			/// </summary>
			/// <returns>Returns true if the appearance should be persisted.</returns>
			internal bool ShouldSerializeEditAppearance()
			{
				if ( this.HasEditAppearance )
					return this.editAppearanceHolder.ShouldSerialize();

				return false;
			}

			/// <summary>
			/// Resets the editor appearance to its default values by releasing the underlying 
			/// appearance. This method will also result in the Appearance property returning false 
			/// from <see cref="HasEditAppearance"/>.
			/// </summary>
			internal void ResetEditAppearance()
			{
				// With no appearance allocated there is nothing to release, so no change is
				// reported.
				if ( this.HasEditAppearance )
				{
					this.editAppearanceHolder.Reset();

					this.owningTool.CallNotifyPropChange( PropertyIds.EditAppearance );
				}
			}

			#endregion // Appearance

			#region Locked

			internal bool Locked
			{
				get{ return this.locked; }
				set
				{
					if ( value != this.locked )
					{
						// The check runs only when the value actually changes, so setting the
						// current value never throws.
						this.owningTool.VerifyCanBeModified();

						this.locked = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.Locked );
					}
				}
			}
			#endregion //Locked

			#region VerticalDisplayStyle

			internal VerticalDisplayStyle VerticalDisplayStyle
			{
				get{ return this.verticalDisplayStyle; }
				set
				{
					if ( value != this.verticalDisplayStyle )
					{
						this.owningTool.VerifyCanBeModified();

						// Undefined values are refused before being stored; VerifyCanBeModified
						// runs first, so that check wins when both would fail.
						if ( !Enum.IsDefined( typeof( VerticalDisplayStyle ), value ) )
						{
							throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString( "LE_V2_Exception_51" ) );
						}

						this.verticalDisplayStyle = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.VerticalDisplayStyle );
					}
				}
			}
			#endregion //VerticalDisplayStyle

			#endregion Properties

			#region Methods
			
            #region OnSubObjectPropChanged
            /// <summary>
			/// Called when a change is made to the properties of an embeddable sub object 
			/// that is exposed by this object.
			/// </summary>
			/// <param name="propChange">Information about the change that occurred.</param>
			protected override void OnSubObjectPropChanged( PropChangeInfo propChange	)
			{
				// owningTool is set only by the constructor, so this guards just a null passed in
				// there.
				if ( null != this.owningTool )
					this.owningTool.OnSubObjectPropChanged( propChange	);
			}
			#endregion //OnSubObjectPropChanged

			#endregion Methods

		}		
		#endregion // TextEditorToolBaseExtraSharedProps

		#endregion //Nested Types
	}
}
