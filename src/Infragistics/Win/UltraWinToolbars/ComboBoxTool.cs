using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    [TypeConverter(typeof(ComboBoxTool.ComboBoxToolConverter))]
	[Serializable()]
	public class ComboBoxTool : TextBoxTool, ISerializable
	{
		#region Member Variables

		/// <summary>
		/// Holds values read by the deserialization constructor until Initialize copies them into
		/// the shared props. It is null again once Initialize has run.
		/// </summary>
		private ComboBoxToolExtraSharedProps serializedProps;

		internal const int DEFAULT_COMBOBOX_WIDTH = 100;
		internal const int DROPDOWN_ARROW_WIDTH = 12;

		#endregion //Member Variables

		#region Constructors

		/// <summary>
		/// Constructor (required for ISerializable).
		/// </summary>
		/// <param name="key">Value of Key property.</param>
		public ComboBoxTool(string key) : base(key)
		{
			this.SubObjectPropChanged += new PropChangeEventHandler( this.SubObjectPropChangeHandler );
		}

		#region Constructor [protected ComboBoxTool(SerializationInfo info, StreamingContext context)]

		/// <summary>
		/// Constructor (required for ISerializable).
		/// </summary>
		/// <param name="info">SerializationInfo.</param>
		/// <param name="context">StreamingContext containing the de-seraialized data.</param>
		protected ComboBoxTool(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{
			// Deserialize the stored data
			//
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			// Unknown entry names are ignored, and missing entries leave the defaults set in the
			// ComboBoxToolExtraSharedProps constructor.
			while (infoEnum.MoveNext())
			{
				SerializationEntry entry = infoEnum.Current;

				switch (entry.Name)
				{
					case "AutoComplete":

						// Fields are written directly rather than through the properties, which
						// would call VerifyCanBeModified and raise notifications on a tool that is
						// not yet initialized.
						this.SerializedProps.autoComplete = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.SerializedProps.AutoComplete);
						break;

					case "DropDownStyle":

						this.SerializedProps.dropDownStyle = (DropDownStyle)Utils.DeserializeProperty(entry, typeof(DropDownStyle), this.SerializedProps.DropDownStyle);
						break;

					case "ValueList":

						this.SerializedProps.valueList = (ValueList)Utils.DeserializeProperty(entry, typeof(ValueList), null);
						break;

					case "Value":

						this.SerializedProps.toolValue = Utils.DeserializeObjectProperty(entry);
						break;
				}
			}
		}

		
		#endregion //Constructor [protected ComboBoxTool(SerializationInfo info, StreamingContext context)]
    
    #endregion //Constructors	

		#region Base Class Overrides
        
		#region AutoComplete

        /// <summary>
		/// Returns or sets a value indicating whether automatic completion of text is enabled for this editor. When 
		/// AutoComplete is set to true, the combo edit will search its list of items for items that match the 
		/// letters typed. If a match is found, then the text in the edit will be highlighted from the end of what you 
		/// typed to the end of the full item.  Default is false.
        /// </summary>
        /// <remarks>
        /// <para class="body">This setting is shared by all instances of this tool belonging to the same toolbars manager.</para>
        /// </remarks>
		[LocalizedDescription("LD_ComboBoxTool_P_AutoComplete")]
		[LocalizedCategory("LC_Behavior")]
		public bool AutoComplete
		{
			get
			{ 
				return this.ExtraSharedProps.AutoComplete; 
			}
			set
			{
				this.ExtraSharedProps.AutoComplete = value;
			}
		}

		/// <summary>
		/// Returns true if the AutoComplete property has changed and differs from its default value. If the AutoComplete 
		/// property has a value of false then false is returned.
		/// </summary>
		/// <returns></returns>
		protected internal virtual bool ShouldSerializeAutoComplete()
		{
			// Only the root tool serializes shared settings, so they are written once per key and
			// not once per instance.
			if (this.IsRootTool)
			{
				return this.AutoComplete != this.AutoCompleteDefaultValue;
			}

			return false;
		}

		/// <summary>
		/// Resets AutoComplete back to its default value which is false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoComplete()
		{
			this.AutoComplete = this.AutoCompleteDefaultValue;
		}

		#endregion //AutoComplete

		#region DefaultSize

		/// <summary>
		/// Returns the default size of the tool. This value is used when the tool instance's Size property returns Size.Empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size DefaultSize
		{
			get
			{
				// Vertical toolbars show the tool as a button, so the button's default size
				// applies there.
				if (this.IsVertical)
					return base.DefaultSize;

				// Default width 100 and height 16 pixels.
				return new Size( DEFAULT_COMBOBOX_WIDTH, 16 );
			}
		}

		#endregion // DefaultSize

		#region DropDownStyle

        /// <summary>
		/// Returns or sets a value determining the appearance and functionality of the ComboBoxTool editor.
        /// </summary>
        /// <remarks>
		/// <p class="note"><b>Note:</b> A combo box cannot be editable for horizontal toolbars editing.</p>
		/// <para class="body">This setting is shared by all instances of this tool belonging to the same toolbars manager.</para>
        /// </remarks>
		[LocalizedDescription("LD_ComboBoxTool_P_DropDownStyle")]
		[LocalizedCategory("LC_Appearance")]
		public DropDownStyle DropDownStyle
		{
			get
			{ 
				return this.ExtraSharedProps.DropDownStyle; 
			}
			set
			{
				this.ExtraSharedProps.DropDownStyle = value;
			}
		}

		/// <summary>
		/// Returns true if the DropDownStyle property has changed and differs from its default value.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeDropDownStyle()
		{
			if (this.IsRootTool)
			{
				return this.DropDownStyle != DefaultDropDownStyle;
			}

			return false;
		}

		/// <summary>
		/// Resets DropDownStyle back to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownStyle()
		{
			this.DropDownStyle = DefaultDropDownStyle;
		}

		#endregion //DropDownStyle
		
		#region SelectedIndex

		/// <summary>
		/// Returns or sets the list index of the currently selected item.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> If the SelectedIndex property is set to a non-negative value, then the editor is set to a read-only state where
		/// no editing is allowed.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get
			{
				// Since we are now making the editor in the tool, we need to retrieve
				// the selected index from it only if the tool is in edit mode and the 
				// editor is in edit mode. Otherwise return the index from the valuelist.
				// 
				EditorWithCombo editor = this.Editor as EditorWithCombo;
				// The editor is shared across tools through the manager, so its index counts only
				// when both the editor and this tool are in edit mode.
				if ( null != editor && editor.IsInEditMode && this.IsInEditMode )
					return editor.SelectedIndex;

				int index = -1;

				// A null EditValue means no selection, so the result is -1 without asking the
				// value list.
				if ( null != this.EditValue )
				{
					// If we are getting the index when the tool is in edit mode then we should
					// be getting the current selected index from the edit context. Otherwise
					// we should be getting the selected index from the valuelist.
					// 
					index = this.EditorContext is int ? (int)this.EditorContext : ((IValueList)this.ValueList).SelectedItemIndex;
					((IValueList)this.ValueList).GetText( this.EditValue, ref index );
				}

				return index;
			}
			set
			{
				// Setting the current index is a no-op, so no change notification fires.
				if ( value != this.SelectedIndex )
				{
					// Since we are now making the editor in the tool, we need to set
					// the selected index on it only if the tool is in edit mode and the 
					// editor is in edit mode. Otherwise set it through the valuelist.
					// 
					EditorWithCombo editor = this.Editor as EditorWithCombo;
					if ( null != editor && editor.IsInEditMode && this.IsInEditMode )
					{
						editor.SelectedIndex = value;
					
						// ComboBox sets the Text property, so we need fire off proper prop change
						// notifications.
						this.NotifyPropChange( PropertyIds.SelectedIndex );
					}
					else
					{
						// Any negative value clears both the context and the value; it is not
						// checked against -1 only.
						if ( value < 0 )
						{
							this.EditorContext = null;
							this.EditValue = null;
						}
						else
						{
							// The index is kept as the context so that duplicate values in the
							// list still resolve back to this exact index in the getter.
							this.EditorContext = value;
							this.EditValue = ((IValueList)this.ValueList).GetValue( value );
						}

						// ComboBox sets the Text property, so we need fire off proper prop change
						// notifications.
						this.NotifyPropChange( PropertyIds.SelectedIndex );
					}
				}
			}
		}	
    
		/// <summary>
		/// Resets SelectedIndex back to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectedIndex()
		{
			this.SelectedIndex = -1;
		}

		#endregion //SelectedIndex

		#region SelectedItem

		/// <summary>
		/// Returns or sets currently selected item.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedItem
		{
			get
			{
				if (SelectedIndex == -1)
					return null;
				else if (SelectedIndex < this.ValueList.ValueListItems.Count)
					return this.ValueList.ValueListItems[SelectedIndex];
				return null;
			}
			set
			{
				if (value != this.SelectedItem)
				{
					if (value == null)
						this.SelectedIndex = -1;
					else
					{
						// Only ValueListItem instances that are already in this tool's list are
						// accepted. Any other value throws.
						if (!(value is ValueListItem))
							throw new ArgumentException(SR.GetString("LE_V2_Exception_116"));
						int i = this.ValueList.ValueListItems.IndexOf(value);
						if (i < 0)
							throw new ArgumentException(SR.GetString("LE_V2_Exception_117"));
						this.SelectedIndex = i;
					}
				}
			}
		}		
	
		#endregion //SelectedItem

		#region Value

		/// <summary>
		/// Returns or sets the data value associated with the tool.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the tool is in edit mode, using Value property is preferred because it directly value of the embeddable editor.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get
			{
                // Only if the editor is not null and it's valid, then return the value from
                // the editor. Otherwise return ExtraSharedProps.Value. That's how EditorBase.Value
                // works.
                // 
                if ( this.IsInEditMode && ! this.Editor.IsEnteringEditMode )
                {
					if ( this.Editor.IsValid )
						return this.Editor.Value;
					else
						return null;
                }

				return this.ExtraSharedProps.Value;
			}
			set
			{
				// This compares references, so an equal boxed value such as a new boxed 5 still
				// runs the update. SetValue then uses Object.Equals and raises the event only on a
				// real change.
				if ( this.ExtraSharedProps.Value != value )
				{
					// Since we are now making the editor in the tool, we need to retrieve
					// the text and the selected index from it only if the tool is in edit mode 
					// and the editor is in edit mode. Otherwise retrieve from the ValueList.
					// 
					if ( !this.IsInEditMode )
					{
						// Initial index 0 is passed to GetText. Only a resulting index inside the
						// item range shows the item's display text; otherwise the raw value
						// converted to a string is shown.
						int index = 0;
						string text = ((IValueList)this.ValueList).GetText( value, ref index );

						if ( index >= 0 && index < this.ValueList.ValueListItems.Count )
							this.InternalSetText( text );
						else
							this.InternalSetText( Utils.ConvertToString( value, true ) );
					}
					else
						this.Editor.Value = value;

					// Set this after calling into InternalSetText in order to make sure
					// that ToolValueChanged event doesn't get fired twice.
					this.ExtraSharedProps.SetValue( value, this );

					// Dirty the child elements so the text element will change
                    if ( null != this.SharedProps )
                    {
						// Every instance sharing these props draws the same value, so every
						// instance's element is dirtied, not only this one.
						foreach ( ToolBase toolInstance in this.SharedProps.ToolInstances )
						{
							UIElement toolInstanceUIElem = toolInstance.UIElement;
							if ( null != toolInstanceUIElem )
								toolInstanceUIElem.DirtyChildElements( );
						}
                    }
				}
			}
		}	
	
		/// <summary>
		/// Returns true if the Value property should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeValue()
		{
			if (this.IsRootTool)
				return this.ExtraSharedProps.ShouldSerializeValue();
			return false;
		}

		#endregion //Value

		#region ValueList

		/// <summary>
		/// Returns or sets the ValueList object associated with this <see cref="ComboBoxTool"/> tool.
		/// </summary>
		/// <remarks>
		/// <para class="body">This setting is shared by all instances of this tool belonging to the same toolbars manager.</para>
		/// </remarks>
		[LocalizedDescription("LD_ComboBoxTool_P_ValueList")]
		[LocalizedCategory("LC_Data")]
		public virtual ValueList ValueList
		{
			get 
			{ 
				return this.ExtraSharedProps.ValueList; 
			}
			set
			{
				this.ExtraSharedProps.ValueList = value;
			}
		}

		/// <summary>
		/// Returns true if the ValueList property has changed and differs from its default value.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeValueList()
		{
			if (this.IsRootTool)
				return this.ExtraSharedProps.ShouldSerializeValueList();
			return false;
		}

		/// <summary>
		/// Resets the ValueList property to its default value (null).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetValueList()
		{
			this.ValueList = null;
		}

		#endregion //ValueList

		#region CloneValueListItems

		/// <summary>
		/// Returns whether to clone the value list items during cloning.		
		/// </summary>
		protected internal virtual bool CloneValueListItems
		{
			get { return true; }
		}

		#endregion //CloneValueListItems

		#region AutoCompleteDefaultValue

		/// <summary>
		/// Returns default value of the AutoComplete property.
		/// </summary>
		protected internal virtual bool AutoCompleteDefaultValue
		{
			get { return false; }
		}

		#endregion //AutoCompleteDefaultValue

		#region DefaultDropDownStyle

		/// <summary>
		/// Returns the DropDownStyle default value.
		/// </summary>
		protected internal virtual DropDownStyle DefaultDropDownStyle
		{
			get { return DropDownStyle.DropDownList; }
		}

		#endregion //DefaultDropDownStyle

		#region Editor

		/// <summary>
		/// Returns an object that implements EmbeddableEditorBase for this tool.
		/// </summary>
		internal protected override EmbeddableEditorBase Editor
		{
			get
			{
				UltraToolbarsManager tbm = this.ToolbarsManager;

				if (tbm == null)
					return null;

				// A merged MDI child uses the parent manager's shared combo editor.
				if (null != tbm.MdiParentManagerInternal && tbm.IsMdiMerged)
					return tbm.MdiParentManagerInternal.ComboEditor;

				return tbm.ComboEditor;
			}
		}
		
		#endregion //Editor

		#region EditValue

		/// <summary>
		/// Value of the tool.
		/// </summary>
		internal protected override object EditValue
		{
			get { return this.Value; }
			set { this.Value = value; }
		}		
		
		#endregion //EditValue

		#region EditType
		/// <summary>
		/// typeof(object) lets the value be of any type; the value list maps it to display text.
		/// </summary>
		internal protected override System.Type EditType
		{
			get 
			{ 
				// Should return a dynamic type so any value can be supported.
				//
				return typeof(object); 
			}
		}
		#endregion //EditType

		#endregion //Base Class Overrides

		#region ISerializable interface methods

		#region SerializedProps


		private ComboBoxToolExtraSharedProps SerializedProps
		{
			get
			{
				if (this.serializedProps == null)
				{
					this.serializedProps = new ComboBoxToolExtraSharedProps(this);
				}
				return this.serializedProps;
			}
		}		
    
		#endregion //SerializedProps

		#region Reset

		/// <summary>
		/// Resets the properties of <see cref="ComboBoxTool"/> that do not have additional instances of this tool and have changed and differ from their default values.
		/// Overridden. Resets the properties of <see cref="ToolBase"/> that do not have additional instances of this tool and have changed and differ from their default values.
		/// </summary>
		public override void Reset()
		{
			// Shared settings are reset only through the root tool. Other instances reset only
			// their own properties through the base.
			if (this.IsRootTool)
			{
				this.ResetAutoComplete();
				this.ResetDropDownStyle();
				this.ResetValueList();
			}

			base.Reset();
		}
    
		#endregion //Reset

		#region GetRibbonToolUIElement
		internal protected override UIElement GetRibbonToolUIElement(
			ToolBase tool,
			UIElement parentElement,
			UIElement previousElement,
			bool drawAsActive,
			bool drawAsPressed)
		{
			return ComboBoxTool.GetToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
		}

		#region GetRibbonToolUIElementType
		internal protected override Type GetRibbonToolUIElementType()
		{
			return typeof(ComboBoxToolUIElement);
		}
		#endregion //GetRibbonToolUIElementType

		#endregion //GetRibbonToolUIElement

		#region GetToolbarUIElement

		/// <summary>
		/// Function called by Toolbar to return a ToolUIElement based on the tool.
		/// </summary>
		/// <param name="tool"></param>
		/// <param name="parentElement"></param>
		/// <param name="previousElement"></param>
		/// <param name="drawAsActive"></param>
		/// <param name="drawAsPressed"></param>
		/// <returns></returns>
		internal protected override UIElement GetToolbarUIElement(
			ToolBase tool,
			UIElement parentElement,
			UIElement previousElement,
			bool drawAsActive,
			bool drawAsPressed)
		{
			if (this.IsVertical)
				return GetToolbarButtonUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);

			UltraToolbarBase owningToolbar = this.OwningToolbarInternal;

			if (owningToolbar == null)
				throw new InvalidOperationException(SR.GetString("LE_V2_Exception_1"));

			return ComboBoxTool.GetToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
		}

		private static UIElement GetToolUIElement(
			ToolBase tool,
			UIElement parentElement,
			UIElement previousElement,
			bool drawAsActive,
			bool drawAsPressed)
		{
			ComboBoxToolUIElement elem = null;

            // An exact type check is used, so subclass elements are never reused here.
            if (null != previousElement && previousElement.GetType() == typeof(ComboBoxToolUIElement))
            {
                elem = previousElement as ComboBoxToolUIElement;
            }

            // A previous element is reused only if it has the same parent. Otherwise a new element
            // is created.
            if (elem == null || elem.Parent != parentElement)
            {
                elem = new ComboBoxToolUIElement(parentElement, tool);
            }
            else
            {
                elem.InitializeElement(tool);
            }

            return elem;
		}

		#region GetToolbarUIElementType
		internal protected override Type GetToolbarUIElementType()
		{
			if (this.IsVertical)
				return typeof(ButtonToolUIElement);

			return typeof(ComboBoxToolUIElement);
		}
		#endregion //GetToolbarUIElementType

		#endregion //GetToolbarUIElement

		#region CalculateLogicalSizeOfToolInstance

		/// <summary>
		/// Calculates the logical size of the tool instances based on the tool settings.
		/// </summary>
		/// <returns></returns>
		internal protected override Size CalculateLogicalSizeOfToolInstance()
		{
			if (this.IsVertical)
				return this.CalculateLogicalSizeOfToolInstanceAsButton();

			Size retVal = base.CalculateLogicalSizeOfToolInstance();

			// Room for the drop-down arrow, 12 pixels, scaled in touch mode. For example, a base
			// width of 80 gives 92 in normal mode.
			int arrowWidth = ComboBoxTool.DROPDOWN_ARROW_WIDTH;

			UltraToolbarsManager tbm = this.ToolbarsManager;
			if (tbm != null)
				arrowWidth = tbm.AdjustWidthForTouchMode(arrowWidth, false);

			retVal.Width += arrowWidth;			
			
			return retVal;
		}

		#endregion //CalculateLogicalSizeOfToolInstance

		#region Clone

		/// <summary>
		/// Clones this tool.
		/// </summary>
		/// <param name="cloneNewInstance">Indicates whether a call to base.Clone has already cloned InstanceProps.</param>
		/// <returns>A <see cref="ComboBoxTool"/>.</returns>
		internal protected override ToolBase Clone(bool cloneNewInstance)
		{
			ComboBoxTool cloneTool = new ComboBoxTool(this.Key);
			cloneTool.InitializeFrom(this, cloneNewInstance);

			return cloneTool;
		}

		#endregion // Clone

		#region DefaultAccessibleRole

		/// <summary>
		/// Returns the default value for the AccessibleRole property.
		/// </summary>
		protected override AccessibleRole DefaultAccessibleRole
		{
			get 
			{
				if (this.DropDownStyle == DropDownStyle.DropDownList)
					return AccessibleRole.DropList;
				return AccessibleRole.ComboBox;
			}
		}

		#endregion //DefaultAccessibleRole

		#region DefaultAction

		/// <summary>
		/// Returns a string describing the default action for the accessibility object.
		/// </summary>
		protected override string DefaultAction
		{
			get 
			{ 
				if (!this.EnabledResolved)
					return null;
				// Editor can be null when the tool has no manager. Here it is read only after
				// IsInEditMode, which short-circuits.
				if (this.IsInEditMode && this.Editor.IsDroppedDown)
					return SR.GetString("DefaultAction_Popup_Opened");
				return SR.GetString("DefaultAction_Popup_Closed"); 
			}
		}

		#endregion //DefaultAction

		#region DoDefaultAction

		/// <summary>
		/// Performs the default action for the accessibility object.
		/// </summary>
		protected override void DoDefaultAction()
		{
			if (!this.EnabledResolved)
				return;

			if (this.Editor.IsDroppedDown)
			{
				this.Editor.CloseUp();
			}
			else
			{
				// Edit mode is entered only when the tool's owner is showing, whether a visible
				// toolbar, an in-view ribbon group, an open application menu or an open menu.
				if ((this.OwnerIsToolbarInternal && this.OwningToolbarInternal.VisibleResolved)
					|| (this.OwnerIsRibbonGroup && this.OwningRibbonGroup.IsInView(this))
					|| (this.OwnerIsApplicationMenuArea && this.OwningApplicationMenuArea.ApplicationMenu.IsOpen)
					|| (this.OwnerIsMenuInternal && this.OwningMenuInternal.IsOpen))
				{
					this.IsInEditMode = true; 

					// Since the editor creation no longer happens at the tool/tool ui element level,
					// by the time EnterToolEdit is called IsInEditMode might be false.
					// 
					if ( this.IsInEditMode )
						this.Editor.DropDown();
				}
			}
		}

		#endregion //DoDefaultAction
		
		#region GetObjectData

		/// <summary>
		/// For ISerializable -- See MSDN documentation
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		/// <summary>
		/// For ISerializable -- See MSDN documentation
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (this.ShouldSerializeAutoComplete())
				Utils.SerializeProperty(info, "AutoComplete", this.AutoComplete);

			if (this.ShouldSerializeDropDownStyle())
				Utils.SerializeProperty(info, "DropDownStyle", this.DropDownStyle);

			if (this.ShouldSerializeValueList())
				Utils.SerializeProperty(info, "ValueList", this.ValueList);

			if (this.ShouldSerializeValue())
				Utils.SerializeObjectProperty(info, "Value", this.Value);
		}
	
		#endregion //GetObjectData
        
		#region Initialize

		/// <summary>
		/// Initializes the <see cref="Tool"/> instance.
		/// </summary>
		/// <param name="parentCollection">Parent <see cref="ToolsCollectionBase"/> of the tool.</param>
		internal protected override void Initialize(ToolsCollectionBase parentCollection)
		{
			base.Initialize(parentCollection);

			// Runs only after deserialization. The shared props need the parent collection, which
			// is why the serialized values could not be applied in the constructor.
			if (this.serializedProps != null)
			{
				this.ExtraSharedProps.autoComplete = this.serializedProps.autoComplete;
				this.ExtraSharedProps.dropDownStyle = this.serializedProps.dropDownStyle;
				this.ExtraSharedProps.toolValue = this.serializedProps.toolValue;

				// Only assign the serialized valuelist if there is one so that an
				// existing valuelist of the shared props is kept otherwise.
				//
				if (this.serializedProps.valueList != null)
				{
					this.ExtraSharedProps.valueList = this.serializedProps.valueList;

					// Hook the deserialized valuelist up to the prop change notification delegate.
					this.ExtraSharedProps.valueList.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Clearing the buffer makes a later Initialize call leave the shared settings
				// untouched.
				this.serializedProps = null;
			}
		}

		#endregion //Initialize

		#region InitializeFrom

		/// <summary>
		/// Initializes the <see cref="Tool"/> instance.
		/// </summary>
		/// <param name="sourceTool">The source <see cref="ToolBase"/> instance.</param>
		/// <param name="cloneNewInstance">Indicates whether a call to base.Clone has already cloned InstanceProps.</param>
		internal protected override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			// Copy properties from tool
			//
			if (! (sourceTool is ComboBoxTool))
				return;

			// If a clone new instance, don't copy shared properties.
			//
			if (! cloneNewInstance)
			{
				// The source's shared settings are copied into this tool's shared props. A clone
				// made as a new instance shares props instead, so nothing is copied.
				ComboBoxTool tool = sourceTool as ComboBoxTool;

				this.ExtraSharedProps.autoComplete = tool.ExtraSharedProps.AutoComplete;
				this.ExtraSharedProps.dropDownStyle = tool.ExtraSharedProps.DropDownStyle;
				this.ExtraSharedProps.toolValue = tool.ExtraSharedProps.toolValue;

				// The appearance is cloned so the two tools do not share one appearance object.
				this.ExtraSharedProps.ValueList.Appearance = (Infragistics.Win.AppearanceBase)tool.ValueList.Appearance.Clone();
				this.ExtraSharedProps.ValueList.DisplayStyle = tool.ValueList.DisplayStyle;
				this.ExtraSharedProps.ValueList.DrawMode = tool.ValueList.DrawMode;
				this.ExtraSharedProps.ValueList.DropDownListAlignment = tool.ValueList.DropDownListAlignment;
				this.ExtraSharedProps.ValueList.DropDownListWidth = tool.ValueList.DropDownListWidth;
				this.ExtraSharedProps.ValueList.MaxDropDownItems = tool.ValueList.MaxDropDownItems;
				this.ExtraSharedProps.ValueList.SortStyle = tool.ValueList.SortStyle;

				// Items are added and existing ones are not cleared. A target list that already
				// holds items keeps them, and the copied items follow.
				if ( this.CloneValueListItems )
				{
					foreach ( ValueListItem item in tool.ExtraSharedProps.ValueList.ValueListItems )
					{
						// Cloneable data values are copied so edits on one tool's items do not
						// affect the other. Other values are shared by reference.
						ICloneable cloneableValue = item.DataValue as ICloneable;
						if ( null != cloneableValue )
							this.ExtraSharedProps.ValueList.ValueListItems.Add( cloneableValue.Clone( ), item.DisplayText );
						else
							this.ExtraSharedProps.ValueList.ValueListItems.Add( item.DataValue, item.DisplayText );
					}
				}
			}
		}        
		#endregion //InitializeFrom

		#region MinimumSize

		/// <summary>
		/// The minimum size for the tool. This value is used when the tool instance's MinimumSize property 
		/// returns Size.Empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size MinimumSize
		{
			get
			{
				Size retVal = base.MinimumSize;

				// Horizontal only: the 12-pixel arrow is added to the base minimum. Touch scaling
				// is not applied here.
				if ( !this.IsVertical )
					retVal.Width += ComboBoxTool.DROPDOWN_ARROW_WIDTH;

				return retVal;
			}
		}
		#endregion //MinimumSize

		#region OnDispose

		/// <summary>
        /// Called by the Dispose method.
        /// </summary>        
        protected override void OnDispose()
        {
			// Detaches the handler added in the constructor so the tool is not kept alive by its
			// own event.
			this.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);

			base.OnDispose();
        }
    
		#endregion //OnDispose

		#region OnSubObjectPropChanged
        
		/// <summary>
		/// Called when an object contained within this object receives a PropertyChanged notification.
		/// </summary>
		/// <param name="propChange">An object that contains information about the nature of the change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if (propChange.Source == this)
			{
				if ( propChange.PropId is PropertyIds )
				{
					PropertyIds id = (PropertyIds)propChange.PropId;

					// Text changes are turned back into a value. The text is matched against the
					// list first, starting from the list's own SelectedIndex.
					if ( PropertyIds.Text == id )
					{
						// Since now the tool will own the editor, we need to set the text on the 
						// editor object than the tool itself. Also if the SelectedIndex of the
						// value list corresponding to the text was not -1, then update the 
						// ExtraSharedProps.Value with the item from the value list, so the Value
						// property of the valuelist would be updated.
						//
						if ( this.IsInEditMode )
						{
							string text = this.Text;
							if ( null != this.ValueList )
							{
								IValueList ivl = this.ValueList;
								int selectedIndex = this.ValueList.SelectedIndex;
								object evalue = ivl.GetValue( text, ref selectedIndex );
								// A matched item's value wins. Free text becomes the value only
								// with the DropDown style; other styles leave the editor value
								// unchanged when nothing matches.
								if ( null != evalue )
									this.Editor.Value = evalue;
								else if ( DropDownStyle.DropDown == this.DropDownStyle )
									this.Editor.Value = text;
							}
							else
							{
								this.Editor.Value = text;
							}
						}
						else
						{
							// When setting the text in non-drop down mode, we should only choose from the
							// list, so we can't allow entering arbitrary text in the value of the tool.
							//
							string text = this.Text;
							if ( null != this.ValueList )
							{
								IValueList ivl = this.ValueList;
								int selectedIndex = this.ValueList.SelectedIndex;
								object newValue = ivl.GetValue( text, ref selectedIndex );
								// This writes toolValue directly, so no ToolValueChanged event is
								// raised here.
								if ( null != newValue )
								{
									if ( null != this.ExtraSharedProps )
										this.ExtraSharedProps.toolValue = newValue;
								}
								else if ( DropDownStyle.DropDown == this.DropDownStyle )
								{
									if ( null != this.ExtraSharedProps )
										this.ExtraSharedProps.toolValue = text;
								}
								else
								{
									if ( null != this.ExtraSharedProps )
										this.ExtraSharedProps.toolValue = null;
								}
							}

                            // Only redirty the tool if it has shared props.
							if (null != this.SharedProps)
							{
								foreach ( ToolBase toolInstance in this.SharedProps.ToolInstances )
								{
									UIElement toolInstanceUIElem = toolInstance.UIElement;
									if ( null != toolInstanceUIElem )
										toolInstanceUIElem.DirtyChildElements( );
								}
							}							
						}
					}
				}
			}
			else if (propChange.Source == this.ExtraSharedProps.valueList)
			{
				NotifyPropChange(PropertyIds.ValueList, propChange);
			}
			else
				base.OnSubObjectPropChanged(propChange);
		}

		#endregion //OnSubObjectPropChanged
        
		#region OnToolbarManagerDisposing

		internal override void OnToolbarManagerDisposing()
		{
			// Dispose and unhook from the value list.
			// 
			this.ExtraSharedProps.DisposeValueList();

			base.OnToolbarManagerDisposing();
		}

		#endregion // OnToolbarManagerDisposing
		
		#region UIRoleForEditArea

		/// <summary>
		/// Returns the UIRole to be given to the UIElements used for the in-line edit area.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleForEditArea
		{
			get 
			{ 
				return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarEditAreaComboBox);
			}
		}

		#endregion //UIRoleForEditArea

		#region UIRoleOnMenus

		/// <summary>
		/// Called to get the role to use when this tool is being displayed on a menu.
		/// </summary>
		public override AppStyling.UIRole UIRoleOnMenus
		{
			get
			{
				return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemComboBox);
			}
		}

		#endregion //UIRoleOnMenus

		#region UIRoleOnRibbonGroups

		/// <summary>
		/// Called to get the role to use when this tool is being displayed on a ribbon group.
		/// </summary>
		public override AppStyling.UIRole UIRoleOnRibbonGroups
		{
			get
			{
				if (null == this.ToolbarsManagerInControl)
					return null;

				return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.RibbonGroupItemComboBox);
			}
		}

		#endregion //UIRoleOnRibbonGroups

		#region UIRoleOnToolbars

		/// <summary>
		/// Called to get the role to use when this tool is being displayed on a toolbar.
		/// </summary>
		public override AppStyling.UIRole UIRoleOnToolbars
		{
			get
			{
				return StyleUtils.GetRole(this.ToolbarsManagerInControl, this.IsVertical ? StyleUtils.Role.ToolbarItemComboBox : StyleUtils.Role.ToolbarItemComboBox);
			}
		}
		#endregion //UIRoleOnToolbars

		#region ExtraSharedPropsCount
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int ExtraSharedPropsCount { get { return base.ExtraSharedPropsCount + 1; } }
		#endregion //ExtraSharedPropsCount

		#region ExtraSharedProps
		private ComboBoxToolExtraSharedProps ExtraSharedProps
		{
			get
			{
				// The slot index is the base class's extra-props count, matching
				// ExtraSharedPropsCount being one higher, so this class owns the last slot and the
				// base keeps the ones before it.
				ComboBoxToolExtraSharedProps props =
					this.GetExtraSharedProps(base.ExtraSharedPropsCount) as ComboBoxToolExtraSharedProps;

				if (props == null)
				{
					// Prefer the root tool as owner so that VerifyCanBeModified and prop change
					// notifications use the tool that owns the shared settings, whichever instance
					// created them.
					if (this.SharedProps.RootTool != null)
						props = new ComboBoxToolExtraSharedProps(this.SharedProps.RootTool as ComboBoxTool);
					else
						props = new ComboBoxToolExtraSharedProps(this);

					this.SetExtraSharedProps(props, base.ExtraSharedPropsCount);
				}
				return props;
			}
		}
		#endregion //ExtraSharedProps
		#endregion //ISerializable interface methods

		#region ComboBoxToolConverter
		
		/// <summary>
		/// The TypeConverter for ComboxBoxTool.
		/// </summary>
		/// <seealso cref="ComboBoxTool"/>
		public class ComboBoxToolConverter : System.ComponentModel.ExpandableObjectConverter
		{
			/// <summary>
			/// Overriden. Returns whether this converter can convert the object to the specified type.
			/// </summary>
			/// <param name="context">Context</param>
			/// <param name="destinationType">Destination Type</param>
			/// <returns>True if this converter can perform the conversion.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Return true if the conversion is to an InstanceDescriptor -
				// otherwise do base processing.
				//
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;
				else
					return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given object to another type. The most common types to convert to and from are a string and an instance descriptor.
			/// </summary>
			/// <param name="context">Context</param>
			/// <param name="culture">Culture</param>
			/// <param name="value">Value</param>
			/// <param name="destinationType">Destination Type</param>
			/// <returns>An InstanceDescriptor that creates the ComboBoxTool from its key.</returns>
			public override object ConvertTo
				(
				ITypeDescriptorContext context,
				System.Globalization.CultureInfo culture,
				object value,
				Type destinationType
				)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					// Get the ComboBoxTool constructor and the ComboBoxTool instance
					// being serialized.
					//
					System.Reflection.ConstructorInfo ctor = typeof(ComboBoxTool).GetConstructor
						(new Type[] { typeof(string) });
					// The designer recreates the tool only from its Key. Other settings must be
					// serialized separately.
					ComboBoxTool tool = (ComboBoxTool)value;

					// Return an instance descriptor that creates the tool from its key.
					//
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor
						(ctor, new object [] { tool.Key }, false);
				}

				// Do base processing.
				//
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion //ComboBoxToolConverter

		#region ComboBoxToolExtraSharedProps (class)

		/// <summary>
		/// Settings shared by every instance of one tool key: auto-complete, drop-down style, the
		/// value list and the current value. It is created against the root tool, so change checks
		/// and notifications go through that tool.
		/// </summary>
		private class ComboBoxToolExtraSharedProps : SubObjectBase
		{
			#region Constructors
			internal ComboBoxToolExtraSharedProps(ComboBoxTool owningTool)
			{
				this.owningTool = owningTool;
				this.dropDownStyle = owningTool.DefaultDropDownStyle;
				this.autoComplete = this.owningTool.AutoCompleteDefaultValue;
			}
			#endregion //Constructors

			#region Base Class Overrides

			#region OnDispose

			/// <summary>
			/// Disposes off the object.
			/// </summary>
			protected override void OnDispose()
			{
				this.DisposeValueList();

				base.OnDispose();
			}

			#endregion //OnDispose	
		
			#endregion //Base Class Overrides
        
			#region Internal Methods

			internal void DisposeValueList( )
			{
				if ( null != this.valueList )
				{
					// This unhooks the shared props' own handler, not the owning tool's handler
					// that the ValueList getter and setter attach.
					this.valueList.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					this.valueList.Dispose( );
					this.valueList = null;
				}
			}

			#endregion //Internal Methods	
    
			#region Internal Properties
        
			#region AutoComplete
            
			internal bool AutoComplete
			{
				get 
				{
					return this.autoComplete;
				}
				set
				{
					if (value != this.autoComplete)
					{
						this.owningTool.VerifyCanBeModified();

						this.autoComplete = value;

						this.owningTool.CallNotifyPropChange(PropertyIds.AutoComplete);
					}
				}
			}
			#endregion //AutoComplete

			#region DropDownStyle

			internal DropDownStyle DropDownStyle
			{
				get
				{
					return this.dropDownStyle;
				}
				set
				{
					if (value != this.dropDownStyle)
					{
						this.owningTool.VerifyCanBeModified( );

						// The value is validated after VerifyCanBeModified, so a locked tool
						// reports that first even when the value is invalid.
						if (!Enum.IsDefined(typeof(DropDownStyle), value))
							throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_2"));

						this.dropDownStyle = value;

						this.owningTool.CallNotifyPropChange(PropertyIds.DropDownStyle);
					}
				}
			}

			#endregion //DropDownStyle	

			#region ValueList

			internal ValueList ValueList
			{
				get
				{
					if (this.valueList == null)
					{
						this.valueList = new ValueList( );
						// A value list created on demand is hooked to the owning tool's handler so
						// its changes reach OnSubObjectPropChanged.
						this.valueList.SubObjectPropChanged += this.owningTool.GetSubObjectPropChangeHandler( );
					}

					// To support the ability to provide an appearance object for the embeddable editor
					// w/o explicitly having to create the valuelist, we'll auto create the object and 
					// standard settings for the instance.
					//
					UltraToolbarsManager manager = this.owningTool.ToolbarsManager;

					// Appearances are linked to the manager's collection on every get, because the
					// list may have been created before the tool had a manager.
					if (this.valueList.Appearances == null && manager != null)
						this.valueList.InitAppearances(manager.Appearances);

					return this.valueList;
				}

				set
				{
					if (value != this.valueList)
					{
						this.owningTool.VerifyCanBeModified();

						// Unhook from the old list before replacing it, or the old list would keep
						// notifying this tool.
						if (this.valueList != null)
							this.valueList.SubObjectPropChanged -= this.owningTool.GetSubObjectPropChangeHandler( );

						this.valueList = value;

						if (this.valueList != null)
							this.valueList.SubObjectPropChanged += this.owningTool.GetSubObjectPropChangeHandler( );

						// To support the ability to provide an appearance object for the embeddable editor
						// w/o explicitly having to create the valuelist, we'll auto create the object and 
						// standard settings for the instance.
						//
						UltraToolbarsManager manager = this.owningTool.ToolbarsManager;

						if (this.valueList != null && this.valueList.Appearances == null && manager != null)
							this.valueList.InitAppearances(manager.Appearances);

						this.owningTool.CallNotifyPropChange( PropertyIds.ValueList );
					}
				}
			}
            
			internal protected bool ShouldSerializeValueList()
			{
				return this.valueList != null;
			}

			#endregion //ValueList

			#region Value

			internal object Value
			{
				get
				{
					return this.toolValue;
				}
			}

			#endregion //Value
        
			#endregion //Internal Properties
			#region Private Methods

			// Since we can't have the owning AccessImpl set the Value of the tool directly we need
			// an alternate way to set it.
			//
			internal void SetValue( object value, ComboBoxTool tool )
			{
				// Object.Equals treats two nulls or two equal boxed values as no change, so no
				// event is raised.
				if ( !Object.Equals( value, this.toolValue ) )
				{
					this.owningTool.VerifyCanBeModified();

					this.toolValue = value;

					// Fire the ToolValueChanged event.
					UltraToolbarsManager tbm = this.owningTool.ToolbarsManager;
					// With no manager the value is still stored, but no ToolValueChanged event is
					// raised.
					if (tbm != null)
						tbm.FireEvent(ToolbarEventIds.ToolValueChanged, new ToolEventArgs(tool));
				}
			}

			#region ShouldSerializeValue
			internal bool ShouldSerializeValue()
			{
				// A value whose runtime type is not serializable is left out without error. It is
				// then lost after a serialization round trip.
				return this.toolValue != null && this.toolValue.GetType().IsSerializable;
			}
			#endregion //ShouldSerializeValue
			#endregion //Private Methods
			#region Private Vars
			private ComboBoxTool  owningTool;
			
			#region ValueList

			internal ValueList                 valueList;

			#endregion //ValueList
            
			#region DropDownStyle

			internal DropDownStyle             dropDownStyle;

			#endregion //DropDownStyle

			#region Value

			internal object                      toolValue;

			#endregion //Value
			#region AutoComplete

			internal bool                      autoComplete;

			#endregion //AutoComplete

			#endregion //Private Vars
		}	
		
		#endregion //ComboBoxToolExtraSharedProps (class)
	}

	#region ComboBoxToolUIElement (class)
	/// <summary>
	/// Tool ui element used to display a ComboBoxTool.
	/// </summary>
	public class ComboBoxToolUIElement : TextBoxToolUIElement
	{
		#region Constructors
		/// <summary>
		/// Creates an instance of the ComboBoxToolUIElement.
		/// </summary>
		/// <param name="parent">The parent object.</param>
		/// <param name="tool">The tool this object corresponds to.</param>
		public ComboBoxToolUIElement( UIElement parent, ToolBase tool ) : base( parent, tool )
		{
		}
		#endregion //Constructors
	}
	#endregion //ComboBoxToolUIElement (class)
}
