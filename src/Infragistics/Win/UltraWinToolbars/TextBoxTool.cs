using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared.Serialization;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinToolbars
{
	#region TextBoxTool

	/// <summary>
	/// The TextBoxTool is a tool that allows the user to enter 
	/// text.
	/// </summary>
	/// <seealso cref="UltraToolbarsManager.Tools"/>
	[ Serializable, 
	TypeConverterAttribute ( typeof ( TextBoxTool.TextBoxToolConverter ) ) ]
	public class TextBoxTool : TextEditorToolBase, ISerializable
	{
		#region Private Members

		/// <summary>
		/// Holds the values read by the deserialization constructor until Initialize applies them
		/// to the shared props. It is null at all other times.
		/// </summary>
		private TextBoxToolExtraSharedProps serializedProps;

		#endregion //Private Members

		#region Constructors

		/// <summary>
		/// Initializes a new <b>TextBoxTool</b> 
		/// </summary>
		/// <param name="key">The key for the new tool</param>
		public TextBoxTool ( string key )
			: base ( key )
		{
		}

		/// <summary>
		/// Constructor used during deserialization.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected TextBoxTool( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// Values read here are staged in SerializedProps rather than the shared props.
			// Initialize copies them over later. Entry names not matched below are ignored, and a
			// missing entry leaves the staged default: Normal casing, zero length, empty strings.
			SerializationInfoEnumerator siEnumerator = info.GetEnumerator( );

			while ( siEnumerator.MoveNext( ) )
			{
				SerializationEntry entry = siEnumerator.Current;

				switch ( entry.Name )
				{
					case "CharacterCasing":
						// If it's null deserialize will handle it
						this.SerializedProps.characterCasing = (CharacterCasing)Utils.DeserializeProperty( entry, typeof( CharacterCasing ), this.SerializedProps.characterCasing );
						break;

					case "MaxLength":
						// If it's null deserialize will handle it
						this.SerializedProps.maxLength = (int)Utils.DeserializeProperty( entry, typeof( int ), this.SerializedProps.maxLength );
						break;

					case "PasswordChar":
						// If it's null deserialize will handle it
						this.SerializedProps.passwordChar = (string)Utils.DeserializeProperty( entry, typeof( string ), this.SerializedProps.passwordChar );
						break;

					case "Text":
						// If it's null deserialize will handle it
						this.SerializedProps.text = (string)Utils.DeserializeProperty( entry, typeof( string ), this.SerializedProps.text );
						break;
				}
			}
		}

		#endregion //Constructors

		#region CharacterCasing

		/// <summary>
		/// Allows you to convert the case of the characters as they are typed.
		/// </summary>
		[ LocalizedCategory ( "LC_Appearance" ), LocalizedDescription( "LD_TextBoxTool_P_CharacterCasing")]
		public CharacterCasing CharacterCasing
		{
			get
			{
				return this.ExtraSharedProps.CharacterCasing;
			}

			set
			{
				this.ExtraSharedProps.CharacterCasing = value;
			}
		}

		internal protected bool ShouldSerializeCharacterCasing()
		{
			// Only the root tool persists shared values. Copies share the same props, so writing
			// them for every instance would duplicate them. Normal is the default and is not
			// written.
			if (this.IsRootTool && this.ExtraSharedProps.CharacterCasing != CharacterCasing.Normal)
				return true;

			return false;
		}

		/// <summary>
		/// Resets <b>CharacterCasing</b> to its default value (<b>Normal</b>).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCharacterCasing()
		{
			// Goes through the public setter, so the modification check and the change
			// notification apply.
			this.CharacterCasing = CharacterCasing.Normal;
		}

		#endregion // CharacterCasing

		#region DefaultSize

		/// <summary>
		/// Overridden. Returns the <see cref="TextBoxTool"/> default size. Returns <b>Size ( 90, 16 )</b> unless the tool is displayed vertically.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override Size DefaultSize
		{
			get
			{
				// Only horizontal tools use the 90 x 16 size. Vertical tools take the base size.
				if (this.IsVertical)
					return base.DefaultSize;

				return new Size( 90, 16 );
			}
		}

		#endregion // DefaultSize

		#region MaxLength

		/// <summary>
		/// Gets/sets the maximum number of characters allowed in the TextBoxTool. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The default value is zero.
		/// </para>
		/// </remarks>
		[ LocalizedCategory ( "LC_Behavior" ), LocalizedDescription("LD_TextBoxTool_P_MaxLength")]
		public int MaxLength
		{
			get
			{
				return this.ExtraSharedProps.MaxLength;
			}

			set
			{
				this.ExtraSharedProps.MaxLength = value;
			}
		}

		internal protected bool ShouldSerializeMaxLength()
		{
			// Only positive lengths are written. Zero, the default, and negative values are not
			// persisted.
			if ( this.IsRootTool )
				return this.ExtraSharedProps.MaxLength > 0;

			return false;
		}

		/// <summary>
		/// Resets <b>MaxLength</b> to its default value (<b>0</b>).
		/// </summary>
		[ EditorBrowsable ( EditorBrowsableState.Advanced ) ]
		public void ResetMaxLength ( )
		{
			this.ExtraSharedProps.MaxLength = 0;
		}

		#endregion MaxLength

		#region PasswordChar

		/// <summary>
		/// Gets/sets a character to be displayed instead of real characters of <see cref="TextBoxTool.Text"/>.
		/// </summary>
		[ LocalizedCategory ( "LC_Data" ), LocalizedDescription("LD_TextBoxTool_P_PasswordChar")]
		[Localizable( true )]
		public string PasswordChar
		{
			get
			{
				return this.ExtraSharedProps.PasswordChar;
			}

			set
			{
				this.ExtraSharedProps.PasswordChar = value;
			}
		}

		/// <summary>
		/// Returns true if the PasswordChar differs from its default empty value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializePasswordChar( )
		{
			// Only the root tool persists the password character, and only when it is non-empty.
			if ( this.IsRootTool )
				return !ToolbarsManagerUtilities.IsNullOrEmpty( this.ExtraSharedProps.PasswordChar );

			return false;
		}

		/// <summary>
		/// Resets the PasswordChar to its default empty state.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPasswordChar( )
		{
			this.PasswordChar = String.Empty;
		}

		#endregion PasswordChar

		#region Text

		/// <summary>
		/// Gets/sets the text in the TextBoxTool.
		/// </summary>
		[ LocalizedCategory ( "LC_Data" ), LocalizedDescription("LD_TextBoxTool_P_Text")]
		[Localizable( true )]
		public string Text
		{
			// If the instance is in edit mode then we need to return the value from the editor.
			get 
			{
				// When re-entering edit mode, the value from the shared props is used.
				if ( this.IsInEditMode && ! this.Editor.IsEnteringEditMode )
				{
					string result = this.Editor.CurrentEditText;
					return null != result ? result : String.Empty;
				}
				
				return this.ExtraSharedProps.Text;
			}

			set
			{
				// Set the value of the editor if the instance is in edit mode.
				// 
				if ( this.IsInEditMode && this.Editor.CurrentEditText != value )
				{
					ComboBoxTool comboBoxTool = this as ComboBoxTool;
					// A DropDownList combo accepts only values found in its value list. An
					// unmatched value is replaced by an empty string, and that empty string is
					// what gets stored.
					if ( null != comboBoxTool && DropDownStyle.DropDownList == comboBoxTool.DropDownStyle )
					{
						int physicalIndex = -1;
						IValueList vl = comboBoxTool.ValueList;
						object newValue = vl.GetValue( value, ref physicalIndex );
						if ( -1 != physicalIndex )
							this.Editor.Value = newValue;
						else
							value = String.Empty;
					}
					else
						this.Editor.Value = value;
				}

				// The instance is passed so that ToolValueChanged reports the tool that was set.
				// Change notification and modification checks go through the owning tool of the
				// shared props.
				this.ExtraSharedProps.SetText( value, this );
			}
		}

		/// <summary>
		/// Returns true if the Text differs from its default empty value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeText()
		{
			// Only the root tool persists the text, and only when it is non-empty.
			if ( this.IsRootTool )
				return !ToolbarsManagerUtilities.IsNullOrEmpty( this.ExtraSharedProps.Text );

			return false;
		}

		/// <summary>
		/// Resets the Text to its default empty state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetText()
		{
			this.Text = String.Empty;
		}

		#endregion // Text

		#region Base class overrides

		#region Editor

		internal protected override Infragistics.Win.EmbeddableEditorBase Editor
		{
			get
			{
				// Returns null when the tool has no toolbars manager.
				UltraToolbarsManager tbm = this.ToolbarsManager;
				if ( null == tbm )
					return null;

				// When merged into an MDI parent, the parent manager's editor is used. This is the
				// editor that is actually in edit mode.
				if ( null != tbm.MdiParentManagerInternal && tbm.IsMdiMerged )
					return tbm.MdiParentManagerInternal.TextEditor;

				return tbm.TextEditor;
			}
		}

		#endregion // Editor

		#region EditValue

		internal protected override object EditValue
		{
			get
			{
				
				return this.Text;
			}
			set
			{
				// Null maps to an empty string.
				if ( null == value )
				{
					this.Text = string.Empty;
					return;
				}

				if (value is string)
				{
					this.Text = value as string;
					return;
				}
            
				// Values that are not strings are converted to text through the editor. Without an
				// editor or a toolbars manager, the text becomes empty.
				EmbeddableEditorBase editor = this.Editor;
                
				if (  editor != null && this.ToolbarsManager != null )
				{
					this.Text = editor.DataValueToText(value, this.ToolbarsManager.EmbeddableEditorOwner, this);
					return;
				}
                
				this.Text = string.Empty;
			}
		}

		#endregion // EditValue

		#region SerializedProps

		private TextBoxToolExtraSharedProps SerializedProps
		{
			get
			{
				if ( this.serializedProps == null )
					this.serializedProps = new TextBoxToolExtraSharedProps( this );

				return this.serializedProps;
			}
		}

		#endregion // SerializedProps

		#region Reset

		/// <summary>
		/// Resets the Text, MaxLength and PasswordChar properties to their defaults.
		/// </summary>
		public override void Reset()
		{
			// Shared values are reset only from the root tool, because the copies read the same
			// props.
			if ( this.IsRootTool )
			{
				this.ResetText( );
				this.ResetMaxLength( );
				this.ResetPasswordChar( );
			}
			
			base.Reset();
		}

		/// <summary>
		/// Updates the text without firing any notifications.
		/// </summary>
		/// <param name="newVal">The new text.</param>
		internal void InternalSetText( string newVal )
		{
			// Assigns the field directly. This skips VerifyCanBeModified, the change notification
			// and ToolValueChanged.
			if ( null != this.ExtraSharedProps )
				this.ExtraSharedProps.text = newVal;
		}

		#endregion // Reset

		#region AccessibleValue

		/// <summary>
		/// Overrides the ToolBase AccessibleValue property which returns the Text property.
		/// </summary>
		protected internal override string AccessibleValue
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}

		#endregion // AccessibleValue

		#region CanEditorDisplayVertical

		/// <summary>
		/// Protected override property of EditorTool base class. Returns false since the text box tool can not be
		/// displayed vertically.
		/// </summary>
		protected override bool CanEditorDisplayVertical 
		{
			get 
			{
				// The editor itself is never shown vertically. Vertical placements use a button
				// element instead.
				return false;
			}
		}

		#endregion // CanEditorDisplayVertical

		#region Clone specific

		#region Clone

		/// <summary>
		/// Returns a copy of the tool.
		/// </summary>
		/// <param name="cloneNewInstance">Indicates if a new instance of the tool should be cloned.</param>
		/// <returns>A copy of the tool.</returns>
		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			// Only the key is passed to the constructor. All other state comes from
			// InitializeFrom.
			TextBoxTool clonedInstance = new TextBoxTool( this.Key );
			clonedInstance.InitializeFrom( this, cloneNewInstance );
			return clonedInstance;
		}

		#endregion CloneTool

		#region DefaultAccessibleRole

		/// <summary>
		/// Returns <b>AccessibleRole.Text</b>.
		/// </summary>
		protected override AccessibleRole DefaultAccessibleRole
		{
			get
			{
				return AccessibleRole.Text;
			}
		}

		#endregion // DefaultAccessibleRole

		#region DefaultAction

		/// <summary>
		/// Overridden. Returns null.
		/// </summary>
		protected override string DefaultAction
		{
			get
			{
				return null;
			}
		}

		#endregion // DefaultAction

		#region GetObjectData

		/// <summary>
		/// ISerializable.GetObjectData implementation. Serializes the tool.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter) ] 
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// Each value is written only under the same root-only rule as its ShouldSerialize
			// method. The entry names must match the cases in the deserialization constructor.
			if ( this.ShouldSerializeCharacterCasing( ) )
				Utils.SerializeProperty( info, "CharacterCasing", this.CharacterCasing );

			if ( this.ShouldSerializeMaxLength( ) )
				Utils.SerializeProperty( info, "MaxLength", this.MaxLength );
			
			if ( this.ShouldSerializePasswordChar( ) )
				Utils.SerializeProperty( info, "PasswordChar", this.PasswordChar );

			if ( this.ShouldSerializeText( ) )
				Utils.SerializeProperty( info, "Text", this.Text );
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter) ] 
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Routes the interface call to the overridable method, so derived tools add their own
			// entries.
			this.GetObjectData(info, context);
		}

		#endregion // GetObjectData

		#region GetRibbonToolUIElement

		protected internal override UIElement GetRibbonToolUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			return GetToolUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
		}

		#endregion // GetRibbonToolUIElement

		#region GetRibbonToolUIElementType

		protected internal override Type GetRibbonToolUIElementType( )
		{
			return typeof( TextBoxToolUIElement );
		}

		#endregion // GetRibbonToolUIElementType

		#region GetToolbarUIElement

		protected internal override UIElement GetToolbarUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			// Vertical tools are drawn as button elements. This must stay in step with
			// GetToolbarUIElementType.
			if (this.IsVertical)
				return this.GetToolbarButtonUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);

			UltraToolbarBase toolbar = this.OwningToolbarInternal;
			// A horizontal text box element requires an owning toolbar.
			if ( toolbar == null )
				throw new InvalidOperationException( SR.GetString( "LE_V2_Exception_1" ) );

			return GetToolUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
		}

		private static UIElement GetToolUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			TextBoxToolUIElement textBoxToolElem = null;

			// The previous element is reused only if its exact type is TextBoxToolUIElement, not a
			// derived type, and it has the same parent. Otherwise a new element is created.
			if ( null != previousElement && typeof ( TextBoxToolUIElement ) == previousElement.GetType( ) )
				textBoxToolElem = previousElement as TextBoxToolUIElement;

			if ( null == textBoxToolElem || textBoxToolElem.Parent != parentElement )
				textBoxToolElem = new TextBoxToolUIElement( parentElement, tool );
			else
				textBoxToolElem.InitializeElement( tool );
			
			return textBoxToolElem;
		}

		#endregion // GetToolbarUIElement

		#region GetToolbarUIElementType

		protected internal override Type GetToolbarUIElementType( )
		{
			// Must match the element type returned by GetToolbarUIElement for the same
			// orientation.
			if (this.IsVertical)
				return typeof( ButtonToolUIElement );

			return typeof( TextBoxToolUIElement );
		}

		#endregion // GetToolbarUIElementType
		
		#region Initialize

		/// <summary>
		/// Overrides ToolBase's Initialize. This is needed in order to
		/// apply and clear out the serializedProps class.
		/// </summary>
		/// <param name="parentCollection">The collection that owns the tool.</param>
		protected internal override void Initialize( ToolsCollectionBase parentCollection )
		{
			// The staged values are copied only after base initialization. They are assigned to
			// the fields directly, so no validation, no property change notification and no
			// ToolValueChanged event occurs for restored values.
			base.Initialize( parentCollection );

			// Only if we've deserialized the tool and have non-null serialized
			// props should we do the following.
			// 
			if ( this.serializedProps != null )
			{
				// Apply the serialized values to the shared props
				this.ExtraSharedProps.characterCasing = this.serializedProps.characterCasing;
				this.ExtraSharedProps.maxLength = this.serializedProps.maxLength;
				this.ExtraSharedProps.passwordChar = this.serializedProps.passwordChar;
				this.ExtraSharedProps.text = this.serializedProps.text;

				// Cleared so that a later Initialize call does not apply the deserialized values
				// again over changes made since.
				this.serializedProps = null;
			}
		}

		#endregion // Initialize

		#region InitializeFrom

		/// <summary>
		/// Initializes the tool from another instance.
		/// </summary>
		/// <param name="sourceTool">The source tool from which we clone this instance.</param>
		/// <param name="cloneNewInstance">Indicates if a new instance of the tool should be cloned.</param>
		protected internal override void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance )
		{
			base.InitializeFrom( sourceTool, cloneNewInstance );

			if ( !( sourceTool is TextBoxTool ) )
				return;

			// The shared values are copied only when cloneNewInstance is false. Otherwise the
			// clone keeps whatever the base initialization leaves in its shared props.
			if ( cloneNewInstance == false )
			{
				this.ExtraSharedProps.characterCasing = ((TextBoxTool)sourceTool).ExtraSharedProps.CharacterCasing;
				this.ExtraSharedProps.passwordChar = ((TextBoxTool)sourceTool).ExtraSharedProps.PasswordChar;
				this.ExtraSharedProps.text = ((TextBoxTool)sourceTool).ExtraSharedProps.Text;
				this.ExtraSharedProps.maxLength = ((TextBoxTool)sourceTool).ExtraSharedProps.MaxLength;
			}
		}

		#endregion InitializeFrom

		#endregion // Clone specific

		#region MinimumEditorExtent

		/// <summary>
		/// Returns the minimum width in pixels that the tool should be when it is displayed.
		/// </summary>
		protected override int MinimumEditorExtent
		{
			get
			{
				// The minimum width in pixels used for the edit area.
				return 16;
			}
		}

		#endregion // MinimumEditorExtent

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object needs to notify its owner of a property 
		/// change.
		/// </summary>
		/// <param name="propChange">The property change information.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			base.OnSubObjectPropChanged( propChange );
		}

		#endregion // OnSubObjectPropChanged

		#region ResolveAppearance

		/// <summary>
		/// Resolves the properties.
		/// </summary>
		/// <param name="phaseInfo">The phase information.</param>
		/// <param name="appearance">The appearance being resolved.</param>
		/// <param name="requestedProps">The properties to resolve.</param>
		/// <remarks>
		/// <seealso cref="ToolBase.ResolveAppearancePhaseInfo"/>
		/// <seealso cref="ToolBase.OnResolveAppearance"/>
		/// </remarks>
		protected override void ResolveAppearancePhase ( ref ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			base.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
		}

		#endregion // ResolveAppearance

		#region UIRoleForEditArea

		/// <summary>
		/// Returns the role to use for the edit area. 
		/// </summary>
		public override UIRole UIRoleForEditArea
		{
			get
			{
				return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarEditAreaTextBox );
			}
		}

		#endregion // UIRoleForEditArea

		#region UIRoleOnMenus

		/// <summary>
		/// Returns the role to use when the tool appears on a menu.
		/// </summary>
		public override UIRole UIRoleOnMenus
		{
			get
			{
				return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemTextBox );
			}
		}

		#endregion // UIRoleOnMenus

		#region UIRoleOnRibbonGroups

		/// <summary>
		/// Returns the role to use when the tool appears on a ribbon group.
		/// </summary>
		public override UIRole UIRoleOnRibbonGroups
		{
			get
			{
				UltraToolbarsManager tbm = this.ToolbarsManagerInControl;
				// Returns null without a toolbars manager, instead of asking StyleUtils for a
				// role.
				return null == tbm ? null : StyleUtils.GetRole( tbm, StyleUtils.Role.RibbonGroupItemTextBox );
			}
		}

		#endregion // UIRoleOnRibbonGroups

		#region UIRoleOnToolbars

		/// <summary>
		/// Returns the role to use when the tool appears on a toolbar.
		/// </summary>
		public override UIRole UIRoleOnToolbars
		{
			get
			{
				UltraToolbarsManager tbm = this.ToolbarsManagerInControl;
				// Vertical and horizontal toolbar placements use different roles. This matches the
				// element type choice in GetToolbarUIElementType.
				return StyleUtils.GetRole( tbm, this.IsVertical ? StyleUtils.Role.ToolbarItemTextBox : StyleUtils.Role.ToolbarItemTextBox );
			}
		}

		#endregion // UIRoleOnToolbars

		#endregion //Base class overrides

		#region ExtraSharedProps

		/// <summary>
		/// This is a convenience property that returns the number of extra shared
		/// properties.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		protected override int ExtraSharedPropsCount
		{
			get 
			{ 
				// Reserves exactly one slot after the base class's slots for
				// TextBoxToolExtraSharedProps.
				return base.ExtraSharedPropsCount + 1;
			}
		}

		/// <summary>
		/// This property returns the extra shared properties.
		/// </summary>
		private TextBoxToolExtraSharedProps ExtraSharedProps
		{
			get 
			{ 
				// This class's shared props sit in the slot at index base.ExtraSharedPropsCount.
				// That is why ExtraSharedPropsCount adds one. Changing either index alone would
				// read or overwrite a base class slot.
				TextBoxToolExtraSharedProps extraSharedProps = 
					this.GetExtraSharedProps( base.ExtraSharedPropsCount ) as TextBoxToolExtraSharedProps;
                
				// Created lazily. When this instance is a copy of a root tool, the new props are
				// owned by the root. Verification and change notifications then go through the
				// root tool.
				if ( extraSharedProps == null )
				{
					// If we are not the root, the root's shared props should be used
					if ( this.SharedProps.RootTool != null )
						extraSharedProps = new TextBoxToolExtraSharedProps( this.SharedProps.RootTool as TextBoxTool );
					else
						extraSharedProps = new TextBoxToolExtraSharedProps( this );

					this.SetExtraSharedProps( extraSharedProps, base.ExtraSharedPropsCount );
				}

				return extraSharedProps;
			}
		}

		#endregion ExtraSharedProps

		#region TextBoxToolConverter Class

		/// <summary>
		/// Type converter for the TextBoxTool. Used by the Forms designer to convert an TextBoxTool to InstanceDescriptor and
		/// serialize the values into the InitializeComponents method declaration block.
		/// </summary>
		public class TextBoxToolConverter : ExpandableObjectConverter
		{
			/// <summary>
			///  Indicates whether this converter can convert an object to the given destination type using the context.
			/// </summary>
			/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="T:System.Type"></see> that represents the type you want to convert to.</param>
			/// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// The ConvertTo method override implementation 
			/// </summary>
			/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
			/// <param name="culture">A <see cref="T:System.Globalization.CultureInfo" /> object. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
			/// <param name="destinationType">The <see cref="T:System.Type" /> to convert the <paramref name="value" /> parameter to.</param>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					// The designer emits only new TextBoxTool(key). The other properties are
					// written separately through their ShouldSerialize methods.
					ConstructorInfo constructor = typeof(TextBoxTool).GetConstructor(new Type[] { typeof(string) });

					// Assumes the value is a TextBoxTool. Any other type makes the cast throw.
					TextBoxTool tool = (TextBoxTool)value;

					return new InstanceDescriptor(constructor, new object[] { tool.Key }, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion // TextBoxToolConverter Class

        #region TextBoxToolExtraSharedProps Class

        private class TextBoxToolExtraSharedProps : SubObjectBase
		{
			#region Private Members

			/// <summary>
			/// This is either the root tool or, when no root exists, the tool that created these
			/// props. All notifications go to this tool.
			/// </summary>
			private TextBoxTool owningTool;

			internal CharacterCasing	characterCasing;

			internal int				maxLength;
			/// <summary>
			/// Strings start empty rather than null, which matches the defaults used by the
			/// ShouldSerialize and Reset methods.
			/// </summary>
			internal string				passwordChar = string.Empty;

			internal string				text = string.Empty;

			#endregion // Private Members

			#region Constructor

			internal TextBoxToolExtraSharedProps( TextBoxTool owningTool )
			{
				this.owningTool = owningTool;
			}

			#endregion // Constructor

			#region Properties

			internal CharacterCasing CharacterCasing
			{
				get
				{
					return this.characterCasing;
				}
				set
				{
					if ( value != this.characterCasing )
					{
						this.owningTool.VerifyCanBeModified();

						// The enum check comes after VerifyCanBeModified and before assignment, so
						// an undefined value is never stored. Setting the current value returns
						// without any check.
						if ( !System.Enum.IsDefined( typeof( CharacterCasing ), value ) )
							throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString( "LE_V2_Exception_115" ) );

						this.characterCasing = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.CharacterCasing );
					}
				}
			}

			internal int MaxLength
			{
				get
				{
					return this.maxLength;
				}
				set
				{
					// There is no range check and no VerifyCanBeModified here. Any int is stored,
					// and only an actual change raises a notification.
					if ( value != this.maxLength )
					{
						this.maxLength = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.MaxLength );
					}
				}
			}

			internal string PasswordChar
			{
				get
				{
					return this.passwordChar;
				}
				set
				{
					// Throw exception if length is greater than 1.
					if ( !ToolbarsManagerUtilities.IsNullOrEmpty( value ) && value.Length > 1 )
					{
                        throw new ArgumentException(SR.GetString("LE_V2_Exception_111"));
					}

					// Plain string equality, so switching between null and empty counts as a
					// change.
					if ( this.passwordChar != value )
					{
						this.owningTool.VerifyCanBeModified( );

						this.passwordChar = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.PasswordChar );
					}
				}
			}

			internal string Text
			{
				get
				{
					return this.text;
				}
			}

			/// <summary>
			/// Nothing happens when the value is unchanged, so no notification or event is raised.
			/// The event is raised only when a toolbars manager is present.
			/// </summary>
			internal void SetText( string value, TextBoxTool tool )
			{                
				if ( this.text != value )
				{
					// Runs before the assignment, so a failure leaves the stored text unchanged.
					this.owningTool.VerifyCanBeModified( );

					this.text = value;

					this.owningTool.CallNotifyPropChange( PropertyIds.Text );

					// Fire the ToolValueChanged event.
					// 
					if ( null != this.owningTool.ToolbarsManager )
						this.owningTool.ToolbarsManager.FireEvent( ToolbarEventIds.ToolValueChanged, new ToolEventArgs( tool ) );
				}
			}
			#endregion Properties
		}

        #endregion
    }

    #endregion //TextBoxTool

    #region TextBoxToolUIElement

    /// <summary>
	/// UIElement class for the TextBoxTool
	/// </summary>
	/// <seealso cref="ButtonToolUIElement"/>
	public class TextBoxToolUIElement : EditorToolBaseUIElement
	{
		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="tool">The ToolBase instance for this tool element.</param>
		public TextBoxToolUIElement( UIElement parent, ToolBase tool )
			: base( parent, tool )
		{
		}
	}

	#endregion // TextBoxToolUIElement
}
