namespace Infragistics.Win.UltraWinEditors
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Reflection;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;
	using System.Security.Permissions;
	
	/// <summary>
	/// Class that defines a drop down button without using the ValueList object.
	/// </summary>
	public class DropDownEditorButton : DropDownEditorButtonBase, IDropDownResizeHandleOwner
	{
		private Control		control				= null;

		private bool isDroppedDown;
		private static Dictionary<Control, DropDownEditorButton> dropDownTable = null;

		// This requires the button to be associated with an editor element
		private EmbeddableUIElementBase editorElement = null;

		private bool autoFocus = true;

		private DropDownResizeHandleStyle dropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.Default;

		private AppearanceHolder dropdownResizeHandleAppearanceHolder = null;

		// Preferred drop down size
		private Size preferredDropDownSize = Size.Empty;


		/// <summary>
		/// Creates a new instance of the DropDownEditorButton class.
		/// </summary>
		public DropDownEditorButton()
		{
		}

		/// <summary>
		/// Creates a new instance of the DropDownEditorButton class with the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		public DropDownEditorButton(string key) : base(key)
		{
		}

		/// <summary>
		/// Gets/Sets the control to drop-down. If AutoPosition is true, this control will be sized and positioned
		/// automatically. Otherwise its the caller's responsibility to position and size the control.
		/// </summary>
		[DefaultValue(null)]
		[LocalizedDescription("LD_DropDownEditorButton_P_Control")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(DropDownEditorButton.DropDownEditorButtonControlConverter))]
		public Control Control
		{
			get
			{ 
				return this.control;
			}
			set
			{
				if (this.control == value)
					return;

				// The DropDownManager keeps the control that is shown, so it cannot be swapped
				// while the popup is open.
				if (this.isDroppedDown)
					throw new InvalidOperationException("The 'Control' property cannot be changed while the control is dropped down.");

				this.control = value;

				// A newly assigned control is hidden so it shows only inside the popup and not on
				// its parent form.
				DropDownEditorButton.HideControl(this.Control);

				this.NotifyPropChange(EditorButtonPropertyId.Control);
			}
		}

		/// <summary>
		/// Gets/Sets the IsDroppedDown property . If true, the display area of the dropdown control is filled with the dropdown.
		/// If false, the control will be dropped down but the display area is not filled.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool IsDroppedDown
		{
			get { return this.isDroppedDown ? true : false; }
		}

		/// <summary>
		/// Gets or sets a value determining whether the editor's control will be given the input 
		/// focus after it is dropped down.
		/// </summary>
		[ DefaultValue( true ) ]
		public bool AutoFocus
		{
			get
			{
				return this.autoFocus;
			}
			set
			{
				this.autoFocus = value;

			}
		}

		#region DropDownResizeHandle


		/// <summary>
		/// Without an element or owner, the resize handle uses the default display style.
		/// </summary>
		EmbeddableElementDisplayStyle IDropDownResizeHandleOwner.DisplayStyle 
		{
			get
			{
				if ( null != this.editorElement && null != this.editorElement.Owner )
					return this.editorElement.Owner.GetDisplayStyle( this.editorElement.OwnerContext );

				return EmbeddableElementDisplayStyle.Default;
			}
		}


		/// <summary>
		/// Returns or sets a value which determines how the resize handle appears below the popup.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <b>DropDownResizeHandleStyle</b> property determines whether the resizing handle appears below the popup and
		/// if it does, what it looks like. Resizing handle for the popup can used for conveniently resizing the popup to the 
		/// desired size. The default value for <b>DropDownResizeHandleStyle</b> property is Default.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_DropDownEditorButton_P_DropDownResizeHandleStyle")]
		[LocalizedCategory("LC_Behavior")]
		public DropDownResizeHandleStyle DropDownResizeHandleStyle
		{
			get
			{
				return this.dropDownResizeHandleStyle;
			}
            set
			{
				if ( this.dropDownResizeHandleStyle != value )
				{
					// Undefined numeric enum values are rejected before they are stored.
					if ( ! Enum.IsDefined( typeof( DropDownResizeHandleStyle ), value ) )
						throw new InvalidEnumArgumentException( "DropDownResizeHandleStyle", (int)value, typeof( DropDownResizeHandleStyle ) );

					this.dropDownResizeHandleStyle = value;
				
					this.NotifyPropChange( EditorButtonPropertyId.DropDownResizeHandleStyle);
				}
			}
		}

		/// <summary>
		/// Resets <b>DropDownResizeHandleStyle</b> back to its default setting, Default.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDropDownResizeHandleStyle( )
		{
			this.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.Default;
		}

		/// <summary>
		/// Returns true if one of the <b>DropDownResizeHandle</b> properties should be serialized.
		/// </summary>
		/// <returns>True if DropDownResizeHandle properties are non-default and should be serialized.</returns>
		protected bool ShouldSerializeDropDownResizeHandleStyle( )
		{
			return this.dropDownResizeHandleStyle != Infragistics.Win.DropDownResizeHandleStyle.Default;
		}

		/// <summary>
		/// Indicates the resized grip that is displayed at the bottom right corner of the dropdown.
		/// </summary>
		[ Browsable( false ) ]
		[LocalizedDescription("LD_DropDownEditorButton_P_DropDownResizeHandleStyleResolved")]
		[LocalizedCategory("LC_Behavior")]
		public DropDownResizeHandleStyle DropDownResizeHandleStyleResolved 
		{
			get
			{
				return DropDownManager.GetResolvedDropDownHandleStyle( this.DropDownResizeHandleStyle );
			}
		}

		#region DropDownResizeHandleAppearance

		/// <summary>
		/// Determines the appearance of the drop-down resizing handle.
		/// </summary>
		[LocalizedDescription("LD_UltraDropDownBase_P_DropDownResizeHandleAppearance")]
		[LocalizedCategory("LC_DropDownResizeHandleAppearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase DropDownResizeHandleAppearance
		{
			get
			{
				if (this.dropdownResizeHandleAppearanceHolder == null)
				{
					this.dropdownResizeHandleAppearanceHolder = new AppearanceHolder();
					// The holder is created on first access and forwards changes to this button.
					// OnDispose removes this handler.
					this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.dropdownResizeHandleAppearanceHolder.Appearance;
			}

			set
			{
				if (this.dropdownResizeHandleAppearanceHolder == null)
				{
					this.dropdownResizeHandleAppearanceHolder = new AppearanceHolder();
					this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				this.dropdownResizeHandleAppearanceHolder.Appearance = value;
				this.NotifyPropChange(EditorButtonPropertyId.DropDownResizeHandleAppearance, null);
			}
		}

		/// <summary>
		/// Called to reset the appearance to its default values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDropDownResizeHandleAppearance()
		{
			if (this.HasDropdownResizeHandleAppearance)
			{
				this.dropdownResizeHandleAppearanceHolder.Reset();
				this.NotifyPropChange(EditorButtonPropertyId.DropDownResizeHandleAppearance);
			}
		}

		/// <summary>
		/// Returns true if one of the appearance properties should be serialized.
		/// </summary>
		/// <returns>True if appearance properties are non-default and should be serialized.</returns>
		protected bool ShouldSerializeDropDownResizeHandleAppearance()
		{
			if (this.HasDropdownResizeHandleAppearance)
				return this.dropdownResizeHandleAppearanceHolder.ShouldSerialize();
			else
				return false;
		}

		/// <summary>
		/// This indicates if an object derived from Appearance exists.
		/// </summary>
		[ Browsable( false ) ]
		public bool HasDropdownResizeHandleAppearance
		{
			get
			{
				return this.dropdownResizeHandleAppearanceHolder == null ? false : this.dropdownResizeHandleAppearanceHolder.HasAppearance;
			}
		}

		#endregion // DropDownResizeHandleAppearance

		/// <summary>
		/// The preferred size of the dropdown when the button is dropped down. This is useful if the user
		/// has the dropdown resize handle and drags it to resize the dropdown. Setting the 
		/// <b>PreferredDropDownSize</b> lets you specify the preferred dropdown size. This value is specified
		/// in pixels. <b>PreferredDropDownSize</b> defaults to empty (Size.Empty) size.
		/// </summary>
		public Size PreferredDropDownSize 
		{
			get 
			{ 
				return this.preferredDropDownSize;
			}
			set
			{
				// The public setter treats the value as an unzoomed size and scales it down
				// through GetScaledSize before storing. It also resizes an open dropdown. The
				// interface setter below stores its value unchanged and does not resize, so sizes
				// coming from the resize handle are kept as given.
				Size tmpSize = ((IDropDownResizeHandleOwner)this).GetScaledSize( value, true );
				this.SetPreferedDropDownSize( tmpSize, true );
			}
		}
		
		/// <summary>
		/// Resets the <b>PreferredDropDownSize</b> property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPreferredDropDownSize( ) 
		{
			this.PreferredDropDownSize = Size.Empty;
		}

		/// <summary>
		/// Returns a value indicating whether the specified property should be serialized.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializePreferredDropDownSize( ) 
		{
			return this.preferredDropDownSize != Size.Empty;
		}

		/// <summary>
		/// Gets or sets the <b>PreferredDropDownSize</b> for the control that is dropped down ( such as a grid and a calendar object).
		/// </summary>
		Size IDropDownResizeHandleOwner.PreferredDropDownSize 
		{
			get 
			{ 
				return this.PreferredDropDownSize;
			}
			set
			{
				this.SetPreferedDropDownSize( value, false );
			}
		}

		private void SetPreferedDropDownSize( Size value, bool refreshIfDroppedDown ) 
		{
			if ( this.preferredDropDownSize != value ) 
			{
				this.preferredDropDownSize = value;

				this.NotifyPropChange( ValueListPropIds.PreferredDropDownSize );

				if ( refreshIfDroppedDown )
					this.RefreshDropDownSize( );
			}
		}

		#endregion // DropDownResizeHandle

		/// <summary>
		/// Creates a clone copy of this object.
		/// </summary>
		/// <returns>A new DropDownEditorButton that is a copy of the original.</returns>
		public override object Clone()
		{
			DropDownEditorButton clone = new DropDownEditorButton();

			clone.InitializeFrom( this );

			return clone;
		}

		/// <summary>
		/// Initializes this instance with the settings of the specified button.
		/// </summary>
		/// <param name="button">The source button whose properties are to be copied.</param>
		protected internal override void InitializeFrom( EditorButtonBase button)
		{
			// Let the base class do its work first.
			base.InitializeFrom( button );

			DropDownEditorButton buttonBase = button as DropDownEditorButton;

			if ( null == buttonBase )
				return;

			// The same control instance is shared with the source button and is not copied.
			this.control		= buttonBase.control;

			this.dropDownResizeHandleStyle = buttonBase.DropDownResizeHandleStyle; 

			// Copy from holders
			if (buttonBase.HasDropdownResizeHandleAppearance)
			{
				// Reading the property creates the holder and hooks its change event, so the
				// holder exists for the copy on the next line.
				AppearanceBase appearance = this.DropDownResizeHandleAppearance;
				this.dropdownResizeHandleAppearanceHolder.InitializeFrom(buttonBase.dropdownResizeHandleAppearanceHolder);
			}
			else
				this.ResetDropDownResizeHandleAppearance();
		}

		/// <summary>
		/// Creates an instance descriptor.
		/// </summary>
		/// <param name="context">TypeDescriptor context.</param>				
		/// <returns>An instance descriptor.</returns>
		protected override InstanceDescriptor CreateInstanceDescriptor(ITypeDescriptorContext context)
		{			
			Type type = typeof(DropDownEditorButton);
			// A button with a non-empty key is rebuilt by the designer through the key
			// constructor, so the key survives serialization.
			if( this.Key != null && this.Key.Length > 0 )
			{
				return new InstanceDescriptor( type.GetConstructor( new Type[]{typeof(string)} ), new object[]{this.Key}, false );
			}

			return new InstanceDescriptor( type.GetConstructor( new Type[]{}), new object[]{}, false );
		}

		/// <summary>
		/// Closes the dropdown list.
		/// </summary>
		public override void CloseUp()
		{
			if (!this.isDroppedDown)
				return;

			// The flag is cleared before the manager closes the popup, so a nested CloseUp call
			// made while closing returns at the first check.
			this.isDroppedDown = false;

			if (this.Editor != null)
			{
				EmbeddableUIElementBase elem;

				if (null == this.editorElement)
					elem = this.Editor.ElementBeingEdited;
				else
					elem = this.editorElement;

				if (elem != null)
				{
					// The popup is registered against the owner control, so closing goes through
					// that control, not through the dropped-down control.
					Control ownerControl = elem.Owner.GetControl(elem.OwnerContext);
					DropDownManager.CloseDropDown(ownerControl);
				}
			}

			// The element is cleared after closing so a later DropDown resolves the element being
			// edited at that moment.
			this.editorElement = null;
		}

		internal void InitEditorElement(EmbeddableUIElementBase editorElement)
		{
			this.editorElement = editorElement;
		}


		/// <summary>
		/// Drops down the list.
		/// </summary>
		public override void DropDown()
		{
			if (this.isDroppedDown)
				return;

			// Does nothing without an editor or a control to show.
			if (this.Editor == null || this.Control == null)
				return;

			EmbeddableUIElementBase editorElement = this.GetEditorElement();

			// in edit mode
			if (!this.Editor.IsInEditMode)
			{
				if (editorElement == null || !editorElement.Owner.AlwaysRaiseEditorButtonEvents(editorElement.OwnerContext))
					throw new InvalidOperationException("The associated editor must be in edit mode to be dropped down.");
			}

			if (editorElement != null)
			{
				Control control = this.GetOwnerControl(editorElement);
				Rectangle elementRect = editorElement.Rect;

				Rectangle rect = control.RectangleToScreen(elementRect);

				// which side do we align to?
				bool alignRight = this.RightAlignDropDownResolved;

				Point point;

				if (alignRight)
					point = new Point(rect.Right, rect.Bottom);
				else
					point = new Point( rect.Left, rect.Bottom );

				BeforeEditorButtonDropDownEventArgs e = new BeforeEditorButtonDropDownEventArgs(this, editorElement.Owner, editorElement.OwnerContext, point);
				this.OnBeforeDropDown(e);

				if (e.Cancel)
					return;

				// Check the editor again after the event is fired because it's possible it
				// could be set to null in the event.
				if (this.Editor == null || (this.Editor.ElementBeingEdited != editorElement &&
					!editorElement.Owner.AlwaysRaiseEditorButtonEvents(editorElement.OwnerContext)))
					return;

				IntPtr handle;

				// MonthCalendar needs its handle created before the drop down is shown.
				if ( this.control is MonthCalendar )
					handle = this.control.Handle;

				// The popup opens below the edited element's screen rectangle, anchored at
				// e.Location, so a BeforeDropDown handler can move it. ClearExisting closes any
				// other open dropdown first. Clicks inside the element's rectangle do not trigger
				// the automatic close-up.
				DropDownManagerParameters parameters = 
					new DropDownManagerParameters(control,
												  this.Control, 
												  null, 
												  new EventHandler( this.OnCloseUp ), 
												  rect, 
												  this.Control.Size, 
												  e.Location,
												  alignRight);
				parameters.ClearExisting = true; 
				parameters.AutoCloseUp = true;
				parameters.IgnoreClicksInExclusionArea = true; 
				parameters.DropDownPosition = DropDownPosition.BelowExclusionRect;

				parameters.EatMouseMessageOnAutoCloseup = true;
				
				parameters.DropDownResizeHandleOwner = this;
				
				parameters.BeforeCloseUpHandler = new EventHandler( this.OnBeforeCloseUp ); 

				DropDownManager.DropDown(parameters);

				// The flag comes from the DropDownManager's own state rather than being assumed
				// true, because DropDown may decline to show the popup. The control is registered
				// and focused only when the popup really opened.
				this.isDroppedDown = ( this.Control == null ) ? false : DropDownManager.IsDroppedDown( control );

				if (this.isDroppedDown)
				{
					DropDownEditorButton.AddToDropDownList(this, this.control);
	         
					if ( this.autoFocus )
					{
						this.Control.Focus();
					} 
				}
			}
		}
		

		/// <summary>
		/// Raised by the DropDownManager whether the popup was closed by CloseUp or closed itself
		/// automatically. This is where the control is removed from the shared table.
		/// </summary>
		private void OnCloseUp( object sender, EventArgs e )
		{
			this.isDroppedDown = false;
			DropDownEditorButton.RemoveFromDropDownList(this, this.control);

			EmbeddableUIElementBase elem;

			// OnBeforeCloseUp has usually cleared editorElement by now, so the element being
			// edited is used when the editor is still in edit mode. Otherwise the event args carry
			// a null owner and context.
			if (null == this.editorElement && Editor != null && Editor.IsInEditMode)
				elem = Editor.ElementBeingEdited;
			else
				elem = this.editorElement;

			this.OnAfterCloseUp(new EditorButtonEventArgs(this,
				elem != null ? elem.Owner : null,
				elem != null ? elem.OwnerContext : null));
		}

		/// <summary>
		/// Dictionary.Add throws if the control is already a key, so one control can be registered
		/// by only one open button at a time.
		/// </summary>
		private static void AddToDropDownList(DropDownEditorButton button, Control droppedDownControl)
		{
			DropDownList.Add(droppedDownControl, button);
		}

		private static void RemoveFromDropDownList(DropDownEditorButton button, Control droppedDownControl)
		{
			DropDownList.Remove(droppedDownControl);
		}

		/// <summary>
		/// A static table shared by every button, created on first use. It maps each currently
		/// dropped-down control to the button that opened it.
		/// </summary>
		private static Dictionary<Control, DropDownEditorButton> DropDownList
		{
			get
			{
				if (DropDownEditorButton.dropDownTable == null)
					DropDownEditorButton.dropDownTable = new Dictionary<Control, DropDownEditorButton>(4);

				return DropDownEditorButton.dropDownTable;
			}
		}

		/// <summary>
		/// Returns the dropdown editor using a specified Control object.
		/// </summary>
		/// <param name="control">The control associated with the DropDownEditorButton object.</param>
		/// <returns>A reference to the DropDownEditorButton object or null if the specified button was not found.</returns>
		public static DropDownEditorButton FromControl(Control control)
		{
			// Checks the field first so that a lookup never creates the table. A control nested
			// inside a dropped-down control also finds its button.
			if (DropDownEditorButton.dropDownTable != null && DropDownEditorButton.DropDownList.Count > 0)
			{
				ICollection<Control> buttons = DropDownEditorButton.dropDownTable.Keys;

				foreach (Control ctrl in buttons)
				{
					if (control == ctrl || DropDownManager.IsChildControl(ctrl, control))
						return DropDownEditorButton.DropDownList[ctrl];
				}
			}

			return null;
		}

		/// <summary>
		/// Visible is set through TypeDescriptor so any designer-supplied Visible property is used
		/// in place of the control's own. Direct assignment is used only if no such property
		/// exists.
		/// </summary>
		private static void HideControl(Control control)
		{
			if (control != null)
			{
				PropertyDescriptor visibleProp = TypeDescriptor.GetProperties(control)["Visible"];

				if (visibleProp != null)
					visibleProp.SetValue(control, false);
				else
					control.Visible = false;
			}
		}

		#region OnDispose

		/// <summary>
		/// Called when this object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Unhooks the holder's change event and drops the holder before the base class
			// disposes.
			if (this.dropdownResizeHandleAppearanceHolder != null)
			{
				this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.dropdownResizeHandleAppearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion //OnDispose

		#region IDropDownResizeHandleOwner Interface Members

		/// <summary>
		/// With no element to resolve against, only the button's own appearance is merged.
		/// Otherwise the order is the application style role when it comes first, then the button's
		/// appearance, then the style role when it comes last. Earlier merges take priority, so
		/// this order sets which source wins.
		/// </summary>
		void IDropDownResizeHandleOwner.ResolveDropDownResizeHandleAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags appearancePropFlags ) 
		{
			EmbeddableUIElementBase elem = this.editorElement != null ? this.editorElement :
				this.Editor != null ? this.Editor.ElementBeingEdited : null;

			if (null == elem)
			{
				if (this.HasDropdownResizeHandleAppearance)
					this.DropDownResizeHandleAppearance.MergeData(ref appearanceData, ref appearancePropFlags);

				return;
			}

			ResolutionOrderInfo resolutionOrder;
			UIRole role = StyleUtilities.GetRole(elem, "DropDownEditorButtonDropDownResizeHandle", out resolutionOrder);

			if ((null != role) && resolutionOrder.UseStyleBefore)
				role.ResolveAppearance(ref appearanceData, ref appearancePropFlags, RoleState.Normal);

			if (this.HasDropdownResizeHandleAppearance &&
				resolutionOrder.UseControlInfo)
				this.DropDownResizeHandleAppearance.MergeData(ref appearanceData, ref appearancePropFlags);

			if ((null != role) && resolutionOrder.UseStyleAfter)
				role.ResolveAppearance(ref appearanceData, ref appearancePropFlags, RoleState.Normal);
		}

		void IDropDownResizeHandleOwner.FireBeforeDropDownResizeStart( ) 
		{
			this.OnBeforeDropDownResizeStart( EventArgs.Empty );
		}

		/// <summary>
		/// Called right before the user moves the mouse to resize the dropdown.
		/// </summary>
		/// <param name="e">Empty EventArgs object.</param>
		protected virtual void OnBeforeDropDownResizeStart( EventArgs e ) 
		{
			if ( null != this.BeforeDropDownResizeStart )
			{
				this.BeforeDropDownResizeStart( this, e );
			}
		}

		void IDropDownResizeHandleOwner.FireAfterDropDownResize( ) 
		{
			this.OnAfterDropDownResize( EventArgs.Empty );
		}

		/// <summary>
		/// Called right after the user changes dropdown's size by dragging the drop down resize handle.
		/// </summary>
		/// <param name="e">Empty EventArgs object.</param>
		protected virtual void OnAfterDropDownResize( EventArgs e ) 
		{
			if ( null != this.AfterDropDownResize )
			{
				this.AfterDropDownResize( this, e );
			}
		}

		#endregion // IDropDownResizeHandleOwner Interface Members

		#region IDropDownResizeHandleOwner Interface Members

		/// <summary>
		/// Removes the resize handle height before zooming and adds it back afterwards, so only the
		/// content area is zoomed and the grip keeps its fixed pixel height. Example: 200x150 with
		/// a 10 pixel grip and a zoom that halves values gives 100x(140/2 + 10) = 100x80. Without
		/// an editor, or when the owner is not an UltraControlBase, the size is returned unchanged.
		/// </summary>
		Size IDropDownResizeHandleOwner.GetScaledSize( Size originalSize, bool scaleDown )
		{
			if ( null == this.Editor )
				return originalSize;

			UltraControlBase ctl = this.GetOwnerControl( ) as UltraControlBase;
			if ( null == ctl )
				return originalSize;

			Size resultSize = originalSize;

			Control ownerControl = this.GetOwnerControl( );
			int resizeHandleHeight = DropDownManager.GetDropdownResizeHandleHeight( ownerControl );

			// This test and the one below must match, or the grip height would be taken off
			// without being added back, or added without being taken off.
			if (this.DropDownResizeHandleStyleResolved != Infragistics.Win.DropDownResizeHandleStyle.None)
				resultSize.Height -= resizeHandleHeight;

			resultSize.Width  = Infragistics.Win.Utilities.GetZoomedValue(resultSize.Width, ctl.ZoomFactor, scaleDown);
			resultSize.Height = Infragistics.Win.Utilities.GetZoomedValue(resultSize.Height, ctl.ZoomFactor, scaleDown);

			if (this.DropDownResizeHandleStyleResolved != Infragistics.Win.DropDownResizeHandleStyle.None)
				resultSize.Height += resizeHandleHeight;
			
			return resultSize;
		}
		
		#endregion // IDropDownResizeHandleOwner Interface Members

		#region Utils

		/// <summary>
		/// The stored element wins over the element being edited. Callers must make sure Editor is
		/// not null first.
		/// </summary>
		private EmbeddableUIElementBase GetEditorElement( )
		{
			EmbeddableUIElementBase editorElement = this.editorElement == null ? this.Editor.ElementBeingEdited : this.editorElement; 

			return editorElement;
		}

		private Control GetOwnerControl( )
		{
			EmbeddableUIElementBase element = this.GetEditorElement( ); 
					
			if ( null == element )
				return null;
					
			return this.GetOwnerControl( element );
		}

		/// <summary>
		/// Returns null for a control that is disposed or being disposed, so callers must check for
		/// null.
		/// </summary>
		private Control GetOwnerControl( EmbeddableUIElementBase editorElement )
		{
			Control control = editorElement.Owner.GetControl(editorElement.OwnerContext);

			if ( control.IsDisposed || control.Disposing)
				return null;

			return control;
		}

		private bool RightAlignDropDownResolved 
		{
			get
			{
				bool alignRight;

				if (this.RightAlignDropDown == DefaultableBoolean.False)
					alignRight	= false;
				else if (this.RightAlignDropDown == DefaultableBoolean.True)
					alignRight	= true;
				else
				{
					EmbeddableEditorButtonBase embeddableButton = this.Editor as EmbeddableEditorButtonBase; 

					if (embeddableButton != null)
						alignRight	= embeddableButton.ButtonsRightInternal.Contains(this);
					else
						alignRight	= true;
				}

				return alignRight;
			}
		}
	
		private void RefreshDropDownSize( ) 
		{
			if ( ! this.IsDroppedDown )
				return;
			
			if ( null == this.Editor || null == this.Control )
				return;
			
			Control control = this.GetOwnerControl( ); 
			
			if ( null == control )
				return;

			bool alignRight = this.RightAlignDropDownResolved;

			Rectangle elementRect = this.GetEditorElement( ).Rect;
			Rectangle rect = control.RectangleToScreen( elementRect );

			Point point = alignRight 
				? new Point( rect.Right, rect.Bottom )
				: new Point( rect.Left, rect.Bottom );

			// The open popup is repositioned from the current element rectangle using the
			// preferred size, and CalculateDropRect keeps it below the element.
			Rectangle dropDownRect = new Rectangle( point, this.PreferredDropDownSize );

			DropDownRepositionInfo repositionInfo= new DropDownRepositionInfo( );
			Rectangle properRect = DropDownManager.CalculateDropRect( rect, dropDownRect, control, 
				alignRight, DropDownPosition.BelowExclusionRect, repositionInfo ); 

			DropDownManager.ResetDropDownPositionAndSize( control, properRect, rect );
		}

		#endregion // Utils

		#region Events


		/// <summary>
		/// Event fired right before the dropdown resizing logic. This event can be used to
		/// size any auto created dropdown which gets created right before the dropdown. 
		/// </summary>
		public event EventHandler BeforeDropDownResizeStart;

		/// <summary>
		/// Event fired after the dropdown size is changed by the user by dragging the resize handle.
		/// </summary>
		public event EventHandler AfterDropDownResize;

		/// <summary>
		/// Runs before OnCloseUp and drops the stored element, so OnCloseUp falls back to the
		/// editor's current element.
		/// </summary>
		private void OnBeforeCloseUp(object sender, System.EventArgs e)
		{
			this.editorElement = null;
		}

		#endregion // Events

		/// <summary>
		/// Type converter used for Control propery.
		/// </summary>
		public class DropDownEditorButtonControlConverter : ReferenceConverter
		{
			/// <summary>
			/// Initializes a new instance of the DropDownEditorButtonControlConverter class 
			/// </summary>
			public DropDownEditorButtonControlConverter( System.Type type ) : base( type ) {}

			/// <summary>
			/// Overridden. Indicates whether the type of the converter can convert the specified value object to the properties type. 
			/// </summary>
			/// <param name="context"></param>
			/// <param name="value"></param>
			/// <returns></returns>
			protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
			{
				if ( null == value )
					return true;

				Control valueAsControl = value as Control;
				// Null clears the property. Anything that is not a Control, and any Form, is
				// rejected.
				if ( null == valueAsControl || valueAsControl is Form )
					// Forms are not allowed as the dropdown control.
					return false;

				// Because we don't want to create circular references (mostly for serialization),
				// we should not allow the selection of the control if it is currently selected.
                if ( null == context ) return false;
				// A component that is currently selected in the designer is rejected, which
				// prevents a reference back to the object being edited. Without a context nothing
				// is allowed except null.
				ISelectionService selSvc = context.GetService( typeof( ISelectionService ) ) as ISelectionService;
				if ( null != selSvc )
				{
					foreach ( object selected in selSvc.GetSelectedComponents( ) )
					{
						if ( selected == value )
							return false;
					}
				}

				return true; 
			}

		}
	}
}
