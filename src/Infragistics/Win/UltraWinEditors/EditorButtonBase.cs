using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinEditors
{


	/// <summary>
	/// Base class for buttons which display within an embeddable editor.
	/// </summary>
    [TypeConverter(typeof(EditorButtonBase.EditorButtonBaseConverter))]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public abstract class EditorButtonBase : KeyedSubObjectBase, ICloneable
	{
		#region Member variables

		private AppearanceHolder appearanceHolder;
		private AppearancesCollection appearances;
		private EmbeddableEditorBase editor;
		private const int WidthDefault = 0;

		private bool enabled = true;
		private bool visible = true;
		private int width;
		private Size preferredSize;

		private string accessibleName;
		private string accessibleDescription;


		#endregion // Member variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="EditorButtonBase"/>.
		/// </summary>
		protected EditorButtonBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="EditorButtonBase"/> with the specified key.
		/// </summary>
		/// <param name="key">A unique identifier for the instance that can be used to locate it e.g. in the collection.</param>
		protected EditorButtonBase(string key)
			: base(key)
		{
		}

		#endregion // Constructor

		#region Abstract Members

		/// <summary>
		/// Creates the UI Automation provider stub for this button.
		/// </summary>
		public abstract EditorButtonBaseUIAProviderStub CreateUIAutomationProvider(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot);

		/// <summary>
		/// Returns the type of the element that represents the button.
		/// </summary>
		protected internal abstract Type UIElementType
		{
			get;
		}

		/// <summary>
		/// Returns the accessible role of the button.
		/// </summary>
		protected abstract AccessibleRole AccessibleRole
		{
			get;
		}

		/// <summary>
		/// Creates the element that represents the button.
		/// </summary>
		protected internal abstract UIElement CreateUIElement(UIElement previousElement, UIElement parentElement);

		/// <summary>
		/// Creates the instance descriptor used to serialize the button.
		/// </summary>
		protected abstract InstanceDescriptor CreateInstanceDescriptor(ITypeDescriptorContext context);

		#endregion // Abstract Members

		#region Props

		#region Public Props

		

		#region Appearance

		/// <summary>
		/// Returns or sets an <see cref="Infragistics.Win.AppearanceBase"/> instance which contains the visual attributes of the <see cref="EditorButtonBase"/>.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_EditorButtonBase_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					// The holder is created lazily on first access. The change handler is hooked
					// at once so that edits made to the returned appearance are reported through
					// OnSubObjectPropChanged.
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The collection is reassigned on every read so the holder always resolves against
				// the current Appearances value. Without this, a collection swapped in after the
				// holder was created would not be used.
				this.appearanceHolder.Collection = this.appearances;

				return this.appearanceHolder.Appearance;
			}

			set
			{
				// The body runs when there is no holder yet, when the holder has no appearance, or
				// when the value differs. The inner check below then decides whether anything
				// really changed.
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// Make sure the owner is set, otherwise collection assigned to the appearance
					// wont be correct.
					//
					this.appearanceHolder.Collection = this.appearances;

					// Notification is sent only when the assigned appearance is different. Setting
					// the same instance again is silent.
					if (this.appearanceHolder.Appearance != value)
					{
						this.appearanceHolder.Appearance = value;

						this.NotifyPropChange( EditorButtonPropertyId.Appearance );
					}
				}
			}
		}

        /// <summary>
        /// Indicates if the <see cref="Appearance"/> property has been set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasAppearance
        {
            get
            {
                if (this.appearanceHolder != null)
                    return this.appearanceHolder.HasAppearance;

                return false;
            }
        }

		/// <summary>
		/// Returns a value indicating whether the <see cref="Appearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the Appearance is non-default and should be persisted.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAppearance()
		{
			// ShouldSerialize is consulted only when an appearance exists. HasAppearance also
			// covers the case where appearanceHolder is still null.
			if ( this.HasAppearance )
				return this.appearanceHolder.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the <see cref="Appearance"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearance( )
		{
			// The reset and the notification happen only when an appearance was set, so resetting
			// an untouched button raises no change event.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );

				this.NotifyPropChange( EditorButtonPropertyId.Appearance );
			}
		}
		#endregion // Appearance

		/// <summary>
		/// Indicates the collection of appearances that are available for display.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppearancesCollection Appearances
		{
			get
			{
				return this.appearances;
			}
			set
			{
				if (value != this.appearances)
				{
					this.appearances = value;
					// The new collection is pushed down to the holder before listeners are
					// notified. That way anyone reacting to the change sees the appearance
					// resolving against the new collection.
					this.InitializeAppearances();

					this.NotifyPropChange( EditorButtonPropertyId.Appearances );
				}
			}
		}

        #region Editor
        /// <summary>
        /// Returns a reference to the <see cref="EmbeddableEditorBase"/> object associated with this button.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EmbeddableEditorBase Editor
        {
            get
            {
                return this.editor;
            }
        }
        #endregion // Editor

		#region Enabled

		/// <summary>
		/// Determines whether button accepts user input and responds to events.
		/// </summary>
		/// <value>
		/// <list type="table">
		///		<listheader>
		///			<term>Value</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>true</term>
		///			<description>The button accepts user input and responds to events.</description>
		///		</item>
		///		<item>
		///			<term>false</term>
		///			<description>The button does not accept user interaction and will not respond to any user events such as mouse clicks, hovering, etc.</description>
		///		</item>
		///	</list>   
		/// </value>
		[DefaultValue(true)]
        [LocalizedDescription("LD_EditorButtonBase_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
        public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				if (this.enabled != value)
				{
					this.enabled = value;

					this.NotifyPropChange( EditorButtonPropertyId.Enabled );
				}
			}
		}

		#endregion // Enabled

		#region Visible

		/// <summary>
		/// Determines whether button is displayed.
		/// </summary>
		/// <value>
		/// <list type="table">
		///		<listheader>
		///			<term>Value</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>true</term>
		///			<description>Button is displayed.</description>
		///		</item>
		///		<item>
		///			<term>false</term>
		///			<description>Button is hidden and not displayed.</description>
		///		</item>
		///	</list>   
		/// </value>
		[DefaultValue(true)]
        [LocalizedDescription("LD_EditorButtonBase_P_Visible")]
		[LocalizedCategory("LC_Behavior")]
        public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				if (this.visible != value)
				{
					this.visible = value;

					this.NotifyPropChange( EditorButtonPropertyId.Visible );
				}
			}
		}

		#endregion // Visible

		#region Width

		/// <summary>
		/// Width of the button element in pixels.
		/// </summary>
		/// <remarks>
		/// <p class="body">Determines the width of the button element. If you specify a value of 0 for width, the button element will automatically size itself to fit the image or text, inlcuding its padding, borders and any margins.</p>
		/// </remarks>
		[DefaultValue(EditorButtonBase.WidthDefault)]
        [LocalizedDescription("LD_EditorButtonBase_P_Width")]
		[LocalizedCategory("LC_Appearance")]
        public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				if (this.width != value)
				{
					// Negative widths are rejected. Zero is allowed and means the button sizes
					// itself to its content, as WidthResolved shows. A value equal to the current
					// width returns early, before this check runs.
					if (value < 0)
					{
						throw new ArgumentOutOfRangeException("value", value,
							"The 'Width' property must be at least 0.");
					}
					else
					{
						this.width = value;

						this.NotifyPropChange(EditorButtonPropertyId.Width);
					}
				}
			}
		}

        /// <summary>
        /// The value of the <see cref="Width"/> property if it is greater than 
        /// zero; otherwise the width required by the button as specified by its
        /// content such as size of the image, etc.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int WidthResolved
        {
            get
            {
                // This returns an explicit width greater than zero as it is. Otherwise it falls
                // back to the cached preferred width. For example, Width 0 with a cached preferred
                // size of 18x20 resolves to 18, while Width 30 resolves to 30. The fallback is
                // zero until CachePreferredSize has run.
                if (this.width > 0)
                    return this.width;

                return this.preferredSize.Width; 
            }
        }

		#endregion // Width

		#region AccessibleName

		/// <summary>
		/// Determines the name that will be exposed to accessibility aids.
		/// </summary>
		[DefaultValue(null)]
        [LocalizedDescription("LD_EditorButtonBase_P_AccessibleName")]
		[LocalizedCategory("LC_Accessibility")]
        [Localizable(true)]
        public string AccessibleName
		{
			get
			{
				return this.accessibleName;
			}
			set
			{
				// String.Compare accepts null on either side, so clearing the name to null, or
				// setting it from null, is compared without throwing. Notification fires only on
				// an actual change.
				if (String.Compare(value, this.accessibleName) != 0)
				{
					this.accessibleName = value;
					this.NotifyPropChange(EditorButtonPropertyId.AccessibleName);
				}
			}
		}

		#endregion // AccessibleName

		#region AccessibleDescription

		/// <summary>
		/// Determines the description that will be exposed to accesibility aids.
		/// </summary>
		[DefaultValue(null)]
        [LocalizedDescription("LD_EditorButtonBase_P_AccessibleDescription")]
		[LocalizedCategory("LC_Accessibility")]
        [Localizable(true)]
        public string AccessibleDescription
		{
			get
			{
				return this.accessibleDescription;
			}
			set
			{
				// Same change test as AccessibleName: a null-tolerant comparison with notification
				// only on a real change.
				if (String.Compare(value, this.accessibleDescription) != 0)
				{
					this.accessibleDescription = value;
					this.NotifyPropChange(EditorButtonPropertyId.AccessibleDescription);
				}
			}
		}

		#endregion // AccessibleDescription          

		#endregion // Public Props

		#region Internal Props

		internal Size PreferredSize
		{
			get { return this.preferredSize; }
		}

		#endregion //Internal Props

		#endregion // Props

		#region Methods

		#region Public Methods

		#region Clone

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
		/// <returns>An EditorButton.</returns>
		public abstract object Clone();

		#endregion // Clone

		#region GetRole

		/// <summary>
		/// Returns the role used to style the button for the specified owner.
		/// </summary>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>The role, or null if there is no owner.</returns>
		public virtual UIRole GetRole(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			// With no owner there is nothing to resolve a style role against, so null is returned
			// instead of calling StyleUtilities.
			if (owner == null)
				return null;

			return StyleUtilities.GetRole(owner, ownerContext, this.UIRoleName);
		}

		#endregion // GetRole

		#endregion // Public Methods
		#region Internal Methods

		/// <summary>
		/// Gets the default action from the accessibility object
		/// </summary>
		/// <param name="button"></param>
		/// <returns></returns>
		protected virtual string GetDefaultAction(AccessibleObject button)
		{
			return null;
		}

		/// <summary>
		/// Performs the default action for the accessibility object.
		/// </summary>
		/// <param name="button"></param>
		protected virtual void DoDefaultAction(AccessibleObject button)
		{
		}

		/// <summary>
		/// Performs the default action requested through UI Automation.
		/// </summary>
		/// <param name="button">The provider stub of the button.</param>
		/// <param name="parent">The provider stub of the editor.</param>
		protected virtual void DoDefaultAction(EditorButtonBaseUIAProviderStub button, EmbeddableEditorBase.EmbeddableEditorUIAProviderStub parent)
		{
		}

		/// <summary>
		/// Creates the accessibility object for the button.
		/// </summary>
		/// <param name="parent">The accessibility object of the editor.</param>
		/// <returns>The accessibility object for the button.</returns>
		protected internal virtual AccessibleObject CreateAccessibilityInstance(EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent)
		{
			// The wrapper's AccessibleObject is returned, not the wrapper itself. The wrapper
			// keeps only a weak reference to the button.
			return new EditorButtonBaseAccessibleObject(parent, this).AccessibleObject;
		}

        /// <summary>
        /// Returns a unique character string to represent the ui-role of the element if the display role is not explicitly specified
        /// </summary>
        protected internal virtual string UIRoleName
        {
            get { return "EditorButton"; }
        }

		#endregion // Internal Methods
		#region Protected methods

		#region OnDispose

		/// <summary>
		/// Invoked when the caller has called Dispose and all 
		/// the child objects should be cleaned up.
		/// </summary>
		protected override void OnDispose()
		{
			if (this.appearanceHolder != null)
			{
				// The handler is detached before the holder is dropped, so a disposed button no
				// longer receives change events from an appearance that may still be referenced
				// elsewhere.
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder = null;
			}

			this.appearances = null;

			// always call base class's OnDispose
			base.OnDispose();
		}

		#endregion // OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Invoked when the <see cref="Infragistics.Shared.KeyedSubObjectBase.SubObjectPropChanged"/> event of the <see cref="ISubObject"/> is raised and notification is not being suppressed.
		/// </summary>
		/// <param name="propChange">Object that describes the change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Only changes coming from this button's own root appearance are re-raised as an
			// Appearance change. All changes are still passed on to the base class afterwards.
			if ( this.HasAppearance && propChange.Source == this.appearanceHolder.RootAppearance )
				this.NotifyPropChange( EditorButtonPropertyId.Appearance, propChange );

			base.OnSubObjectPropChanged( propChange );
		}

		#endregion // OnSubObjectPropChanged

		#region IsInputKey
		/// <summary>
		/// Indicates whether the scan code represents an input key that the editor wants to process.
		/// </summary>
		/// <param name="keyData">Holds key char info.</param>
		/// <returns>True if the editor wants to flag this key up for processing.</returns>
        protected internal virtual bool IsInputKey(Keys keyData)
		{
			return false;
		}

		#endregion // IsInputKey

        #region ProcessKeyDown
        /// <summary>
        /// Invoked when a key has been pressed down.
        /// </summary>
        /// <param name="e">The event data</param>
        protected internal virtual void ProcessKeyDown(KeyEventArgs e)
        {

        }
        #endregion //ProcessKeyDown

        #region ProcessKeyUp
        /// <summary>
        /// Invoked when a key has been released.
        /// </summary>
        /// <param name="e">The event data</param>
        internal virtual protected void ProcessKeyUp(KeyEventArgs e)
        {
        }
        #endregion //ProcessKeyUp
        #region InitializeAppearances

		/// <summary>
		/// Initializes the collection reference on the underlying members.
		/// </summary>
        protected virtual void InitializeAppearances()
		{
			if (this.appearanceHolder != null)
				this.appearanceHolder.Collection = this.Appearances;
		}

		#endregion // InitializeAppearances
        #region InitializeFrom

        /// <summary>
        /// Clones a instance of <see cref="EditorButtonBase"/> to this instance.
        /// </summary>
        /// <param name="button">Command to clone to this instance.</param>
        protected internal virtual void InitializeFrom(EditorButtonBase button)
        {
            if (button == null)
                return;

			// Only hold onto the appearance if the original has an appearance.
			//
			if ( button.HasAppearance )
			{
				// Reading Appearance here creates appearanceHolder if it does not exist yet and
				// assigns its collection. That guarantees the holder is non-null before
				// InitializeFrom is called on it on the next line.
				AppearanceBase temp = this.Appearance;

				// This copies the appearance state from the source button's holder into this
				// button's holder. It runs only when the source actually has an appearance, so a
				// button with no appearance is never given an empty one.
				this.appearanceHolder.InitializeFrom( button.appearanceHolder );
			}
			else
				this.ResetAppearance();

			// The appearances collection reference is shared with the source, not copied. Both
			// buttons then resolve named appearances against the same collection.
			this.appearances = button.appearances;

			// These fields are assigned directly rather than through their properties, so no
			// property change notification is raised for them while copying.
			this.enabled = button.enabled;
			this.tagValue = button.tagValue;
			this.visible = button.visible;
			this.width = button.width;
			this.Key = button.Key;
			this.tagValue = button.tagValue;
			this.accessibleName = button.accessibleName;
			this.accessibleDescription = button.accessibleDescription;
        }
        #endregion // InitializeFrom

        #region InitializeEditor
        /// <summary>
        /// Sets the <see cref="Editor"/> reference
        /// </summary>
        /// <param name="editor"></param>
        protected internal virtual void InitializeEditor(EmbeddableEditorBase editor)
        {
            this.editor = editor;
        }
        #endregion // InitializeEditor

		#region ToString

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>String representation of this instance.</returns>
		public override string ToString()
		{
			// The type name is returned rather than the key, so two buttons of the same type
			// display identically.
			return this.GetType().Name;
		}

		#endregion ToString
		#region CachePreferredSize

        protected internal void CachePreferredSize(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
            // The button info is disposed as soon as the size has been calculated. The computed
            // size is kept in preferredSize, which WidthResolved and PreferredSize read later.
            using (EditorButtonInfo buttonInfo = new EditorButtonInfo(owner, ownerContext))
            {
                this.CachePreferredSize(buttonInfo);
            }
        }

        internal void CachePreferredSize(EditorButtonInfo buttonInfo)
        {
            // The cached size stays as it is until this is called again. Callers must recalculate
            // it after anything that changes the content size.
            this.preferredSize = this.CalculatePreferredSize(buttonInfo);
        }

        /// <summary>
        /// Calculates the preferred element size.
        /// </summary>
        /// <param name="buttonInfo"></param>
        /// <returns>Preferred element size.</returns>
        protected abstract Size CalculatePreferredSize( EditorButtonInfo buttonInfo );

        #endregion // CachePreferredSize

		#region UIAutomation

        /// <summary>
        /// This is the UI Automation provider for a spin button. It exposes up to six child items,
        /// one for each SpinButtonItem. Child stubs are created lazily and hidden when the button's
        /// SpinButtonType does not include them.
        /// </summary>
        internal class SpinEditorButtonUIAProviderStub : EditorButtonBaseUIAProviderStub
        {
            /// <summary>
            /// This must match the number of slots used by ConvertIndexToSpinButtonItem and
            /// ConvertSpinButtonItemToIndex, which are 0 to 5.
            /// </summary>
            private const int ButtonCount = 6;

            private SpinButtonItemUIAProviderStub[] buttons;

            public SpinEditorButtonUIAProviderStub(EditorButtonBase button, FragmentUIAProviderStub parent,
               FragmentRootUIAProviderStub fragmentRoot)
               : base(button, parent, fragmentRoot)
            {
            }

            protected internal override FragmentUIAProviderStub GetChildProviderFromUIElement(UIElement element)
            {
                // if the element for the up or down spin button child is requested, return the stub for
                // that child instead
                EditorButtonSpinScrollButtonUIElement scrollButton = element.GetAncestor(typeof(EditorButtonSpinScrollButtonUIElement)) as EditorButtonSpinScrollButtonUIElement;

                if (scrollButton != null)
                {
                    SpinButtonItem item = GetSpinButtonItem(scrollButton.Direction, scrollButton.SpinButtonType);

                    return this.GetButton(item);
                }

                // all other cases defer to base class
                return base.GetChildProviderFromUIElement(element);
            }

            #region IRawElementProviderFragment Members

            public override IRawElementProviderFragment GetFirstChild()
            {
                // FirstChild is resolved through PerformChildNavigation so that unsupported items
                // are skipped.
                SpinButtonItemUIAProviderStub stub = this.PerformChildNavigation(null, AccessibleNavigation.FirstChild);

                if (stub != null)
                    return stub.Provider;

                return null;
            }

            public override IRawElementProviderFragment GetLastChild()
            {
                SpinButtonItemUIAProviderStub stub = this.PerformChildNavigation(null, AccessibleNavigation.LastChild);

                if (stub != null)
                    return stub.Provider;

                return null;
            }

            #endregion

            /// <summary>
            /// The child item stubs have no UI element of their own, so this provider reports
            /// itself as delegating.
            /// </summary>
            public override bool IsDelegatingProvider
            {
                get
                {
                    // supports child navigation but child providers dont have element info so delegate to tool tip element
                    return true;
                }
            }

            public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                // Forward navigation maps to Next and backward to Previous. A child that is not a
                // spin item stub becomes null, and that makes navigation return null.
                AccessibleNavigation navDir = forward
                    ? AccessibleNavigation.Next
                    : AccessibleNavigation.Previous;

                SpinButtonItemUIAProviderStub stub = this.PerformChildNavigation(childStub as SpinButtonItemUIAProviderStub, navDir);

                if (stub != null)
                    return stub.Provider;

                return null;
            }

            internal SpinEditorButton SpinButton
            {
                get { return this.Button as SpinEditorButton; }
            }

            public void DoDefaultAction(SpinButtonItem spinButtonItem)
            {
                SpinEditorButton spinButton = this.SpinButton;

                // This does nothing when the button is not a SpinEditorButton, for example after
                // the weak reference to it has been collected.
                if (spinButton == null)
                    return;

                spinButton.DoDefaultAction(this.EditorStub, spinButtonItem);
            }

            private SpinButtonItemUIAProviderStub GetButton(int index)
            {
                // The slot array is allocated on first use. Each slot is filled only when its stub
                // is first requested, and the same stub is returned afterwards so automation
                // clients see a stable object.
                if (this.buttons == null)
                    this.buttons = new SpinButtonItemUIAProviderStub[ButtonCount];

                // Indexes at or beyond ButtonCount return null. Negative indexes are not checked
                // here; the shown callers only pass values from 0 to ButtonCount - 1.
                if (index >= this.buttons.Length)
                    return null;

                if (this.buttons[index] == null)
                {
                    SpinButtonItem item = ConvertIndexToSpinButtonItem(index);
                    this.buttons[index] = new SpinButtonItemUIAProviderStub(
                        item, this,
                        Infragistics.Win.UIAutomation.Utilities.GetStub(this.EditorStub.GetFragmentRoot()) as FragmentRootUIAProviderStub);
                }

                return this.buttons[index];
            }

            internal SpinButtonItemUIAProviderStub GetButton(SpinButtonItem item)
            {
                int index = ConvertSpinButtonItemToIndex(item);

                return this.GetButton(index);
            }

            internal UIElement GetSpinItemElement(SpinButtonItem item)
            {
                // This returns null when the button is not currently represented by a
                // SpinButtonUIElement, such as before layout or when the button is hidden.
                SpinButtonUIElement buttonElem = this.UIElement as SpinButtonUIElement;

                if (buttonElem == null)
                    return null;

                UIElementsCollection childElements = buttonElem.ChildElements;

                foreach (UIElement elem in childElements)
                {
                    SpinScrollButtonUIElement scrollButtonElem = elem as SpinScrollButtonUIElement;

                    if (scrollButtonElem != null)
                    {
                        // determine which scroll button this is and return the stub based on that
                        SpinButtonItem thisItem = GetSpinButtonItem(scrollButtonElem.Direction, scrollButtonElem.SpinButtonType);

                        // if its the requested stub, return it
                        if (item == thisItem)
                            return elem;
                    }
                }

                return null;
            }

            /// <summary>
            /// Left and Down count as the backward direction. Any other direction counts as
            /// forward. A type other than FirstOrLast or NextOrPreviousPage is treated as the
            /// item-by-item pair. For example, Down with NextOrPreviousPage gives PreviousPage, and
            /// Up with no matching type gives NextItem.
            /// </summary>
            internal static SpinButtonItem GetSpinButtonItem(ScrollButton direction, SpinButtonTypes buttonType)
            {
                switch (buttonType)
                {
                    case SpinButtonTypes.FirstOrLast:
                        {
                            if (direction == ScrollButton.Left || direction == ScrollButton.Down)
                                return SpinButtonItem.First;
                            else
                                return SpinButtonItem.Last;
                        }
                    case SpinButtonTypes.NextOrPreviousPage:
                        {
                            if (direction == ScrollButton.Left || direction == ScrollButton.Down)
                                return SpinButtonItem.PreviousPage;
                            else
                                return SpinButtonItem.NextPage;
                        }
                }

                if (direction == ScrollButton.Left || direction == ScrollButton.Down)
                    return SpinButtonItem.PreviousItem;

                return SpinButtonItem.NextItem;
            }

            /// <summary>
            /// The slots are ordered First, PreviousPage, PreviousItem, NextItem, NextPage, Last,
            /// from 0 to 5, so index order matches visual order from backward to forward. This
            /// method and ConvertIndexToSpinButtonItem must remain exact inverses. Unknown values
            /// fall back to PreviousItem at slot 2.
            /// </summary>
            private static int ConvertSpinButtonItemToIndex(SpinButtonItem item)
            {
                switch (item)
                {
                    case SpinButtonItem.PreviousItem:
                        return 2;
                    case SpinButtonItem.NextItem:
                        return 3;

                    case SpinButtonItem.PreviousPage:
                        return 1;
                    case SpinButtonItem.NextPage:
                        return 4;

                    case SpinButtonItem.First:
                        return 0;
                    case SpinButtonItem.Last:
                        return 5;

                    default:
                        return 2;
                }
            }

            /// <summary>
            /// This is the inverse of ConvertSpinButtonItemToIndex. Indexes outside 0 to 5 fall
            /// back to PreviousItem.
            /// </summary>
            private static SpinButtonItem ConvertIndexToSpinButtonItem(int index)
            {
                switch (index)
                {
                    case 0:
                        return SpinButtonItem.First;
                    case 1:
                        return SpinButtonItem.PreviousPage;
                    case 2:
                        return SpinButtonItem.PreviousItem;
                    case 3:
                        return SpinButtonItem.NextItem;
                    case 4:
                        return SpinButtonItem.NextPage;
                    case 5:
                        return SpinButtonItem.Last;

                    default:
                        return SpinButtonItem.PreviousItem;
                }
            }

            /// <summary>
            /// An item is supported only when every flag bit of its pair is present in the button's
            /// SpinButtonType. Both items of a pair are therefore always shown or hidden together.
            /// </summary>
            private bool IsSpinButtonItemSupported(SpinButtonItem spinButtonItem)
            {
                switch (spinButtonItem)
                {
                    case SpinButtonItem.PreviousItem:
                    case SpinButtonItem.NextItem:
                        return (this.SpinButton.SpinButtonType & SpinButtonTypes.NextOrPreviousItem) == SpinButtonTypes.NextOrPreviousItem;

                    case SpinButtonItem.PreviousPage:
                    case SpinButtonItem.NextPage:
                        return (this.SpinButton.SpinButtonType & SpinButtonTypes.NextOrPreviousPage) == SpinButtonTypes.NextOrPreviousPage;

                    case SpinButtonItem.First:
                    case SpinButtonItem.Last:
                        return (this.SpinButton.SpinButtonType & SpinButtonTypes.FirstOrLast) == SpinButtonTypes.FirstOrLast;
                }

                return false;
            }
            /// <summary>
            /// Next and Previous step from the child's slot and skip unsupported items. A null
            /// child yields null. FirstChild and LastChild start at the outer slots and move inward
            /// until a supported item is found.
            /// </summary>
            internal SpinButtonItemUIAProviderStub PerformChildNavigation(SpinButtonItemUIAProviderStub child, AccessibleNavigation direction)
            {
                // return the element one less/more than the specified child ignoring non-visible items
                switch (direction)
                {
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                        {
                            if (child != null)
                                return this.GetNextValidChild(ConvertSpinButtonItemToIndex(child.Id), direction == AccessibleNavigation.Next);

                            break;
                        }
                    case AccessibleNavigation.FirstChild:
                        {
                            if (this.IsSpinButtonItemSupported(SpinButtonItem.First))
                                return this.GetButton(0);

                            // If First is unsupported, the search continues forward from slot 0.
                            // It starts at slot 1 because GetNextValidChild steps before it tests.
                            return this.GetNextValidChild(0, true);
                        }
                    case AccessibleNavigation.LastChild:
                        {
                            if (this.IsSpinButtonItemSupported(SpinButtonItem.Last))
                                return this.GetButton(ButtonCount - 1);

                            // This mirrors FirstChild, searching backward from slot 4 when Last is
                            // unsupported.
                            return this.GetNextValidChild(ButtonCount - 1, false);
                        }
                }

                return null;
            }

            /// <summary>
            /// The starting index is stepped before it is tested, so the item at the passed index
            /// is never returned. For example, with only the item pair enabled, a forward search
            /// from 0 tests 1 (PreviousPage, unsupported) and then returns slot 2. When the search
            /// leaves the range 0 to 5, null is returned.
            /// </summary>
            private SpinButtonItemUIAProviderStub GetNextValidChild(int index, bool forward)
            {
                int inc = forward ? 1 : -1;

                index += inc;

                while (index >= 0 && index < ButtonCount)
                {
                    SpinButtonItem item = ConvertIndexToSpinButtonItem(index);

                    if (this.IsSpinButtonItemSupported(item))
                        return this.GetButton(index);

                    index += inc;
                }

                return null;
            }

            internal class SpinButtonItemUIAProviderStub : EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildUIAProviderStub, IInvokeProvider
            {
                private SpinButtonItem item;

                public SpinButtonItemUIAProviderStub(SpinButtonItem item, FragmentUIAProviderStub parent,
                   FragmentRootUIAProviderStub fragmentRoot)
                   : base(item, parent, fragmentRoot)
                {
                    this.item = item;
                }

                protected override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildType ChildType
                {
                    get { return EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildType.SpinButtonItem; }
                }

                protected override string CreateAutomationId()
                {
                    // The automation id is the enum name of the item, which is unique among the
                    // six children.
                    return this.item.ToString();
                }

                public override System.Drawing.Rectangle GetBoundingRectangle()
                {
                    // The rectangle comes from the current element, which is looked up every time.
                    // If no element exists or the control is disposed or being disposed,
                    // Rectangle.Empty is returned.
                    UIElement elem = this.ParentSpinButtonStub.GetSpinItemElement(this.item);

                    if (elem != null)
                    {
                        Control control = elem.Control;

                        if (control != null &&
                            !control.IsDisposed &&
                            !control.Disposing)
                        {
                            return control.RectangleToScreen(elem.Rect);
                        }
                    }

                    return Rectangle.Empty;
                }

                public override ControlType GetControlType()
                {
                    return ControlType.Button;
                }

                protected internal override string GetDefaultName()
                {
                    // Items get localized names. Any other value falls back to the base default
                    // name.
                    switch (item)
                    {
                        case SpinButtonItem.PreviousItem:
                            return SR.GetString("AccessibleActionSpinPreviousItem");
                        case SpinButtonItem.NextItem:
                            return SR.GetString("AccessibleActionSpinNextItem");
                        case SpinButtonItem.PreviousPage:
                            return SR.GetString("AccessibleActionSpinPreviousPage");
                        case SpinButtonItem.NextPage:
                            return SR.GetString("AccessibleActionSpinNextPage");
                        case SpinButtonItem.First:
                            return SR.GetString("AccessibleActionSpinFirst");
                        case SpinButtonItem.Last:
                            return SR.GetString("AccessibleActionSpinLast");
                    }

                    return base.GetDefaultName();
                }

                protected override bool GetIsKeyboardFocusable()
                {
                    return true;
                }

                protected override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub EditorStub
                {
                    get { return this.ParentSpinButtonStub.EditorStub; }
                }

                internal SpinButtonItem Id
                {
                    get { return this.item; }
                }

                internal SpinEditorButtonUIAProviderStub ParentSpinButtonStub
                {
                    get { return this.GetParentStub() as SpinEditorButtonUIAProviderStub; }
                }

                #region IInvokeProvider Members

                public void DoDefaultAction()
                {
                    // Invoking an item is routed through the parent spin stub, which carries out
                    // the action on the SpinEditorButton.
                    this.ParentSpinButtonStub.DoDefaultAction(this.item);
                }

                void IInvokeProvider.Invoke()
                {
                    this.DoDefaultAction();
                }

                #endregion
            }
        }

		#endregion // UIAutomation
		#endregion // Protected methods

		#endregion // Methods

		#region Nested Classes

		#region EditorButtonBaseAccessibleObject

		/// <summary>
		/// Accessibility object for <see cref="EditorButtonBase"/> derived objects
		/// </summary>
		protected internal class EditorButtonBaseAccessibleObject : EmbeddableEditorBase.EmbeddableEditorAccessibleObject.EditorChildAccessibleObject
		{
			#region Member Variables

			/// <summary>
			/// The button is held weakly so that the accessible object does not keep a removed or
			/// disposed button alive. Button can return null once it has been collected.
			/// </summary>
			private WeakReference btnReference;

			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Initializes a new <see cref="EditorButtonBaseAccessibleObject"/> instance.
			/// </summary>
			public EditorButtonBaseAccessibleObject(EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent, EditorButtonBase button)
				: base(parent)
			{
				this.btnReference = new WeakReference(button);
			}

			#endregion // Constructor

			#region Base Class Overrides

			#region Role

			/// <summary>
			/// Returns the accessible role of the button.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return this.Button.AccessibleRole;
				}
			}

			#endregion // Role

			#region State

			/// <summary>
			/// Returns the state of the button.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					EditorButtonBase button = this.Button;

					// A collected button is reported only as unavailable, and no other state is
					// computed.
					if (button == null)
						return state | AccessibleStates.Unavailable;

					if (!button.Visible)
						state |= AccessibleStates.Invisible;
					else
					{
						UIElement element = this.UIElement;

						// A visible button with no element, or with an empty element rectangle, is
						// reported as invisible because nothing is actually on screen.
						if (element == null || element.Rect.IsEmpty)
							state |= AccessibleStates.Invisible;
						else
						{
							if (element is ButtonUIElementBase)
							{
								ButtonUIElementBase buttonElement = element as ButtonUIElementBase;

								// Pressed takes priority over hot-tracked, so at most one of the
								// two is reported.
								if (buttonElement.IsMouseDownAndOver)
									state |= AccessibleStates.Pressed;
								else if (buttonElement.IsMouseOver)
									state |= AccessibleStates.HotTracked;

								// Checked and mixed states are reported only for toggle-type
								// button elements.
								if (buttonElement.ButtonType == UIElementButtonType.Toggle)
								{
									if (buttonElement.CheckState == CheckState.Checked)
										state |= AccessibleStates.Checked;
									else if (buttonElement.CheckState == CheckState.Indeterminate)
										state |= AccessibleStates.Mixed;
								}
							}
						}
					}

					// A disabled button is unavailable no matter what its parent says. An enabled
					// one inherits read-only and unavailable from the editor's accessible object.
					if (!button.Enabled)
						state |= AccessibleStates.Unavailable;
					else
					{
						AccessibleStates parentState = this.Parent.State;

						// Set the read only state based on the parent since the cell 
						// itself does not hold the state.
						if ((parentState & AccessibleStates.ReadOnly) != 0)
							state |= AccessibleStates.ReadOnly;

						// If the cell is disabled, set the state as unavailable.
						if ((parentState & AccessibleStates.Unavailable) != 0)
							state |= AccessibleStates.Unavailable;
					}

					return state;
				}
			}

			#endregion // State

			#region Name

			/// <summary>
			/// Gets or sets the name of the accessibility object.
			/// </summary>
			/// <value>Returns the name of the accessibility object, or null if no name has been set.</value>
			public override string Name
			{
				get
				{
					string name = base.Name;

					// A name set directly on the accessible object wins. Otherwise the button's
					// AccessibleName is used, which may itself be null.
					if (name == null)
						name = this.Button.AccessibleName;

					return name;
				}
				set
				{
					base.Name = value;
				}
			}

			#endregion // Name

			#region DefaultAction

			/// <summary>
			/// Gets a description of what happens when accessible navigation selects the object.
			/// </summary>
			/// <value>Returns a string that describes what happens when the navigation selects the accessible object, or null if there is no default action.</value>
			/// <remarks>
			/// <p class="body">
			/// <see cref="DefaultAction"/> returns a string value that describes the action that occurs when navigation performs a <see cref="AccessibleObject.DoDefaultAction"/>.</p>
			/// <p class="body">
			/// When an accessible object is selected, it performs the action that the user would expect to occur when they double-click the object. For example, the default action of a button is to "Press". Exposing the name of the default action allows accessibility aids to provide the user with context about the effect of performing the action.</p>
			/// </remarks>
			public override string DefaultAction
			{
				get
				{
					return this.Button.GetDefaultAction(this.AccessibleObject);
				}
			}

            /// <summary>
            /// Performs the object's default action.
            /// </summary>
            /// <remarks>
            /// <p class="body">Navigation calls <see cref="DoDefaultAction"/> when it selects an accessible object to determines the appropriate action to perform on the object.</p>
            /// <p class="body">For example, the action for a button and a column header is to "Press", and the action for a node in a tree-view control is to "Expand".</p>
            /// </remarks>
            public override void DoDefaultAction()
            {
                this.Button.DoDefaultAction(this.AccessibleObject);
            }  

			#endregion // DefaultAction

			#region CanPerformDefaultAction
	

			/// <summary>
			/// Returns a boolean indicating whether or not the accessibility
			/// object has a default action that can be executed.
			/// </summary>
			protected override bool CanPerformDefaultAction
			{
				get
				{
					EditorButtonBase button = this.Button;

					// If the button is disabled we don't want to supply a default action
					//
					if (button == null || !button.Enabled)
						return false;

					return base.CanPerformDefaultAction;
				}
			}
			#endregion // CanPerformDefaultAction

			#endregion // Base Class Overrides

			#region Properties

			#region Private/Internal

			/// <summary>
			/// Returns the associated <see cref="EditorButtonBase"/>.
			/// </summary>
			protected internal EditorButtonBase Button
			{
				get
				{
					return Utilities.GetWeakReferenceTarget(this.btnReference) as EditorButtonBase;
				}
			}

			/// <summary>
			/// Buttons are compared by reference through the weak reference, so this is false once
			/// the button has been collected, unless null is passed.
			/// </summary>
			internal bool IsSameButton(EditorButtonBase button)
			{
				return this.Button == button;
			}

			#endregion // Private/Internal

			#endregion // Properties
		}

		#endregion // EditorButtonBaseAccessibleObject
		#endregion // Nested Classes
		#region EditorButtonBaseUIAProviderStub
		/// <summary>
		/// This is the base UI Automation provider for one editor button. Its parent stub is
		/// expected to be an EditorButtonsCollectionUIAProviderStub, which supplies the editor
		/// stub.
		/// </summary>
		public abstract class EditorButtonBaseUIAProviderStub : EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildUIAProviderStub
        {
            /// <summary>
            /// The associated <see cref="EditorButtonBase"/> (may be null)
            /// </summary>
            private WeakReference btnReference;

            public EditorButtonBaseUIAProviderStub(EditorButtonBase button, FragmentUIAProviderStub parent,
               FragmentRootUIAProviderStub fragmentRoot)
				: base(button, parent, fragmentRoot)
            {
                // The button is held weakly here as well, so the provider does not extend the
                // button's lifetime.
                this.btnReference = new WeakReference(button);
            }

            protected internal EditorButtonBase Button
            {
                get { return Utilities.GetWeakReferenceTarget(this.btnReference) as EditorButtonBase; }
            }

			internal EmbeddableEditorButtonBase Editor { get { return this.Button.Editor as EmbeddableEditorButtonBase; } }

            internal int Index
            {
                get
                {
                    EditorButtonBase button = this.Button;
                    // This is the button's position in its primary collection. It is used as the
                    // automation id fallback when the button has no key.
                    return button.PrimaryCollection.IndexOf(button);
                }
            }

            /// <summary>
            /// By default every element under the button maps to this stub. Subclasses with child
            /// items, such as the spin button, override this.
            /// </summary>
            protected internal virtual FragmentUIAProviderStub GetChildProviderFromUIElement(UIElement element)
            {
                return this;
            }

            protected override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildType ChildType
            {
                get { return EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.EditorChildType.EditorButton; }
            }

            protected override string CreateAutomationId()
            {
                EditorButtonBase button = this.Button;

                // Id examples: a button with key "Clear" gives "Key : Clear", and a keyless third
                // button gives "Index : 2".
                string id = button.Key;

                string text = "Key";

                if (string.IsNullOrEmpty(id))
                {
                    text = "Index";
                    id = this.Index.ToString();
                }

                return string.Format("{0} : {1}", text, id);
            }

            protected override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub EditorStub
            {
                // This casts the parent stub and then dereferences it, so the parent must be an
                // EditorButtonsCollectionUIAProviderStub.
                get { return (this.GetParentStub() as EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub).GetEditorStub(); }
            }

			#region GetControlType

			public override ControlType GetControlType()
            {
                return ControlType.Button;
            }
			#endregion // GetControlType

            protected override bool GetIsEnabled()
            {
                return this.Button.Enabled;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }
        }

		#endregion // EditorButtonBaseUIAProviderStub
		#region EditorButtonUIAProviderStub
		public class EditorButtonUIAProviderStub : EditorButtonBaseUIAProviderStub, IInvokeProvider
        {
			public EditorButtonUIAProviderStub(EditorButtonBase button, FragmentUIAProviderStub parent,
               FragmentRootUIAProviderStub fragmentRoot)
				: base(button, parent, fragmentRoot)
            {
            }

			#region IInvokeProvider Members

			void IInvokeProvider.Invoke()
            {
                // Invoke goes through the UI Automation overload of DoDefaultAction. In the base
                // class that overload does nothing, so the behaviour depends on the button
                // subclass.
                this.Button.DoDefaultAction(this, this.EditorStub);
            }

			#endregion
        }

		#endregion // EditorButtonUIAProviderStub
		#region StateEditorButtonUIAProviderStub
		public class StateEditorButtonUIAProviderStub : EditorButtonUIAProviderStub, IToggleProvider
        {
			public StateEditorButtonUIAProviderStub(EditorButtonBase button, FragmentUIAProviderStub parent,
               FragmentRootUIAProviderStub fragmentRoot)
				: base(button, parent, fragmentRoot)
            {
            }

			#region IToggleProvider Members

            void IToggleProvider.Toggle()
            {
                // Toggling reuses the default action, so the button subclass decides how the check
                // state advances.
                this.Button.DoDefaultAction(this, this.EditorStub);
            }

			ToggleState IToggleProvider.ToggleState
            {
                get
                {
                    StateEditorButton button = this.Button as StateEditorButton;

                    // Unchecked maps to Off and Checked maps to On. Every other check state is
                    // reported as Indeterminate.
                    switch (button.CheckState)
                    {
                        case CheckState.Unchecked:
                            return ToggleState.Off;

                        case CheckState.Checked:
                            return ToggleState.On;
                    }

                    return ToggleState.Indeterminate;
                }
            }

			#endregion
        }

		#endregion // StateEditorButtonUIAProviderStub
		#region DropDownEditorButtonUIAProviderStub
		public class DropDownEditorButtonUIAProviderStub : EditorButtonUIAProviderStub, IExpandCollapseProvider
        {

            public DropDownEditorButtonUIAProviderStub(EditorButtonBase button, FragmentUIAProviderStub parent,
               FragmentRootUIAProviderStub fragmentRoot)
				: base(button, parent, fragmentRoot)
            {
            }

			#region IExpandCollapseProvider Members

            void IExpandCollapseProvider.Collapse()
            {
                DropDownEditorButtonBase button = this.Button as DropDownEditorButtonBase;

                // Collapse and Expand call the button's own CloseUp and DropDown, so the same
                // events run as when the user clicks it.
                button.CloseUp();
            }

            void IExpandCollapseProvider.Expand()
            {
                DropDownEditorButtonBase button = this.Button as DropDownEditorButtonBase;

                button.DropDown();
            }

            ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
            {
                get
                {
                    DropDownEditorButtonBase button = this.Button as DropDownEditorButtonBase;

                    // The state is read live from the button and reports only Expanded or
                    // Collapsed.
                    return button.IsDroppedDown
                        ? ExpandCollapseState.Expanded
                        : ExpandCollapseState.Collapsed;
                }
            }

			#endregion
        }

		#endregion // DropDownEditorButtonUIAProviderStub

		#region EditorButtonBaseConverter

		/// <summary>
		/// Type converter for EditorButtonBase. Provides serialization specific to <see cref="EditorButtonBase"/>.
		/// </summary>
		public class EditorButtonBaseConverter : ExpandableObjectConverter
        {
            #region CanConvertTo
            /// <summary>
            /// Overridden. Can convert <see cref="EditorButtonBase"/> to an InstanceDescriptor object.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
            /// <param name="destinationType">A Type that represents the type you want this to convert to.</param>
            /// <returns>True if the object can convert to an InstanceDescriptor, otherwise calls the base class's <see cref="System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)"/>.</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Claiming InstanceDescriptor support lets the designer serialize buttons as
                // constructor calls.
                if (destinationType == typeof(InstanceDescriptor))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }
            #endregion

            #region ConvertTo

            /// <summary>
            /// Overridden. Converts the value parameter to the specified destinationType.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
            /// <param name="culture">The CultureInfo to use.</param>
            /// <param name="value">The object to convert.</param>
            /// <param name="destinationType">The Type to convert the value paremter to.</param>
            /// <returns>The converted object, if it can be converted to an InstanceDescriptor. Otherwise, returns the value of the base class's <see cref="System.ComponentModel.TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)"/>.</returns>
            /// <exception cref="System.ArgumentNullException">destinationType was null</exception>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null)
                {
                    throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_0"));
                }

                if (destinationType == typeof(InstanceDescriptor) &&
                    value is EditorButtonBase)
                {
                    // The descriptor comes from the concrete button type. If it returns null,
                    // conversion falls back to the base converter.
                    InstanceDescriptor id = ((EditorButtonBase)value).CreateInstanceDescriptor(context);

                    if (id != null)
                        return id;
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            #endregion
        }

		#endregion
	}
}
