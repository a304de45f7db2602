#region Using directives
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win;

using System.Windows.Forms;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Touch;
#endregion Using directives

namespace Infragistics.Win.UltraWinEditors
{
    #region EmbeddableEditorButtonBase Class

    /// <summary>
    /// This abstract class provides the infrastructure necessary to support the automatic 
    /// addition/removal of editor buttons on the editor and its associated <see cref="ValueList"/>.
    /// <seealso cref="EmbeddableEditorBase"/>
    /// </summary>
    public abstract class EmbeddableEditorButtonBase : EmbeddableEditorBase
    {
        #region Members

        private EditorButtonsCollection buttonsLeft;
        private EditorButtonsCollection buttonsRight;

        private EditorButtonEventHandler editorButtonClick;

        private EditorButtonEventHandler afterEditorButtonCloseUp;

        private BeforeEditorButtonDropDownEventHandler beforeEditorButtonDropDown;

        private SpinButtonClickEventHandler editorSpinButtonClick;

        private InitializeCheckStateEventHandler initializeEditorButtonCheckState;
        private BeforeCheckStateChangedEventHandler beforeEditorButtonCheckStateChanged;

        private EditorButtonEventHandler afterEditorButtonCheckStateChanged;

        private EditorButtonEventHandler editorButtonAdded;

        /// <summary>
        /// Starts at int.MinValue so the counter runs the full int range before it wraps. Only
        /// equality with a cached copy matters, never the size of the value.
        /// </summary>
        private int editorButtonVersion = unchecked(int.MinValue);
        #endregion Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddableEditorButtonBase"/> class with default owner.
        /// </summary>
        protected EmbeddableEditorButtonBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddableEditorButtonBase"/> class with specified owner.
        /// </summary>
        /// <param name="defaultOwner">The <see cref="EmbeddableEditorOwnerBase"/> object that owns the editor object.</param>
        protected EmbeddableEditorButtonBase(EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner)
        {
        }

        #endregion Constructors

        #region ButtonsLeft

        /// <summary>
        /// Returns a collection of buttons that will be displayed on the left of the editor.
        /// </summary>
        /// <remarks>
        /// <p class="body">The '+' and '-' <see cref="SpinEditorButton"/> will increment/decrement the cell value based
        /// on the Increment/Decrement settings defined the column&gt;Editor&gt;SpinButton properties. These can also
        /// be defined providing a custom SpinEditorButtonEventHandlers for the '<see cref="EmbeddableEditorBase.EditorSpinButtonClick"/>' event. By default,
        /// pressing the &lt;<b>CTRL</b>&gt; button will double the interval Incremented/Decremented.</p>
        /// </remarks>
        [LocalizedDescription("LD_EmbeddableEditorButtonBase_P_ButtonsLeft")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EditorButtonsCollection ButtonsLeft
        {
            get
            {
                if (this.buttonsLeft == null)
                {
                    // Created lazily on first access. The handlers are attached only here, at
                    // creation, so every button added later is wired to the editor. Reading this
                    // property therefore allocates; use HasButtonsLeft to test without creating
                    // it.
                    this.buttonsLeft = new EditorButtonsCollection();

                    this.buttonsLeft.CollectionClearing += new EventHandler(this.OnEditorButtonCollectionClearing);

                    this.buttonsLeft.ItemRemoved += new EditorButtonEventHandler(this.OnEditorButtonItemRemoved);
                    this.buttonsLeft.ItemAdded += new EditorButtonEventHandler(this.OnEditorButtonItemAdded);

                    this.buttonsLeft.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.buttonsLeft;
            }
        }

        /// <summary>
        /// Returns true if the left button collection contains any buttons and needs to be serialized.
        /// </summary>
        /// <returns>True if serialization is required, otherwise false.</returns>
        protected virtual bool ShouldSerializeButtonsLeft()
        {
            // Reads the field rather than the property so the check never creates an empty
            // collection as a side effect.
            return (this.buttonsLeft != null && this.buttonsLeft.Count > 0);
        }

        /// <summary>
        /// Indicates whether any buttons have been added to the left of the editor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasButtonsLeft
        {
            get
            {
                return this.ShouldSerializeButtonsLeft();
            }
        }

        /// <summary>
        /// Clears the buttons displayed on the left of the editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonsLeft()
        {
            if (this.buttonsLeft != null)
                this.buttonsLeft.Clear();
        }

        /// <summary>
        /// Goes through the internal accessor, which subclasses may override to show a collection
        /// other than ButtonsLeft.
        /// </summary>
        internal virtual bool HasButtonsLeftForDisplay
        {
            get
            {
                return this.ButtonsLeftInternal != null && this.ButtonsLeftInternal.Count > 0;
            }
        }

        #endregion ButtonsLeft

        #region ButtonsRight

        /// <summary>
        /// Returns a collection of buttons that will be displayed on the right of the editor.
        /// </summary>
        /// <remarks>
        /// <p class="body">The '+' and '-' <see cref="SpinEditorButton"/> will increment/decrement the cell value based
        /// on the Increment/Decrement settings defined the column&gt;Editor&gt;SpinButton properties. These can also
        /// be defined providing a custom SpinEditorButtonEventHandlers for the '<see cref="EmbeddableEditorBase.EditorSpinButtonClick"/>' event. By default,
        /// pressing the &lt;<b>CTRL</b>&gt; button will double the interval Incremented/Decremented.</p>
        /// </remarks>
        [LocalizedDescription("LD_EmbeddableEditorButtonBase_P_ButtonsRight")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EditorButtonsCollection ButtonsRight
        {
            get
            {
                if (this.buttonsRight == null)
                {
                    // Created lazily on first access, like ButtonsLeft. The handlers are attached
                    // only here, so every button added later is forwarded to the editor.
                    this.buttonsRight = new EditorButtonsCollection();

                    this.buttonsRight.CollectionClearing += new EventHandler(this.OnEditorButtonCollectionClearing);

                    this.buttonsRight.ItemRemoved += new EditorButtonEventHandler(this.OnEditorButtonItemRemoved);
                    this.buttonsRight.ItemAdded += new EditorButtonEventHandler(this.OnEditorButtonItemAdded);

                    this.buttonsRight.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.buttonsRight;
            }
        }

        /// <summary>
        /// Returns true if the right button collection contains any buttons and needs to be serialized.
        /// </summary>
        /// <returns>True if serialization is required, otherwise false.</returns>
        protected virtual bool ShouldSerializeButtonsRight()
        {
            return (this.buttonsRight != null && this.buttonsRight.Count > 0);
        }

        /// <summary>
        /// Indicates whether any buttons have been added to the right of the editor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasButtonsRight
        {
            get
            {
                return this.ShouldSerializeButtonsRight();
            }
        }

        /// <summary>
        /// Clears the buttons displayed on the right of the editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonsRight()
        {
            if (this.buttonsRight != null)
                this.buttonsRight.Clear();
        }

        /// <summary>
        /// Goes through the internal accessor, which subclasses may override to show a collection
        /// other than ButtonsRight.
        /// </summary>
        internal virtual bool HasButtonsRightForDisplay
        {
            get
            {
                return this.ButtonsRightInternal != null && this.ButtonsRightInternal.Count > 0;
            }
        }

        #endregion ButtonsRight

        #region EditorButtonVersion

        internal int EditorButtonVersion
        {
            get
            {
                return this.editorButtonVersion;
            }
        }

        #endregion // EditorButtonVersion

        #region ButtonsRightInternal

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        internal virtual EditorButtonsCollection ButtonsRightInternal
        {
            get
            {
                return this.ButtonsRight;
            }
        }

        #endregion ButtonsRightInternal

        #region ButtonsLeftInternal

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        internal virtual EditorButtonsCollection ButtonsLeftInternal
        {
            get
            {
                return this.ButtonsLeft;
            }
        }

        #endregion ButtonsLeftInternal

        #region OnEditorButtonCollectionClearing

        /// <summary>
        /// Called when a ButtonCollection has attempted to clear its contents.
        /// </summary>
        /// <param name="sender">The collection that is about to be cleared.</param>
        /// <param name="e"></param>
        private void OnEditorButtonCollectionClearing(object sender, EventArgs e)
        {
            // The clear notification comes before the items are gone, so each button can still be
            // unhooked here. Without this the editor keeps its handlers on buttons that are no
            // longer in the collection. A sender that is not an EditorButtonsCollection gives null
            // here and the loop throws.
            EditorButtonsCollection collection = sender as EditorButtonsCollection;

            // Go through all the buttons being cleared and call RemoveFromEditor.
            // otherwise references to the removed buttons are held by this editor
            // and ad all methods that act on these buttons will throw.
            //
            foreach (EditorButtonBase button in collection)
            {
                this.EditorButtonRemoved(button);
            }

            // Bumped after every button is unhooked, so accessibility readers rebuild against the
            // emptied collection.
            this.BumpEditorButtonVersion();

            // Clear the cached calculations that are based on the UI and dirty all the child UIElements.
            //
            if (null != this.ElementBeingEdited)
                this.ElementBeingEdited.DirtyChildElements(true);
        }

        #endregion // OnEditorButtonCollectionClearing

        #region EditorButtonRemoved

        /// <summary>
        /// Undoes everything OnEditorButtonItemAdded wires up. Each type test must match its
        /// counterpart there, or a removed button keeps raising events into this editor. The checks
        /// are independent because one button can be several of these types.
        /// </summary>
        internal void EditorButtonRemoved(EditorButtonBase editorButton)
        {
            // Clear and disconnect the button and make it so it can't no longer talk to us.
            //
            editorButton.InitializeEditor(null);

            // Clear its connects from this editor object.
            //
            if (editorButton is EditorButton)
            {
                ((EditorButton)editorButton).Click -= new EditorButtonEventHandler(this.internalEditorButtonClick);
            }

            if (editorButton is DropDownEditorButtonBase)
            {
                ((DropDownEditorButtonBase)editorButton).BeforeDropDown -= new BeforeEditorButtonDropDownEventHandler(this.internalEditorButtonDropDown);
                ((DropDownEditorButtonBase)editorButton).AfterCloseUp -= new EditorButtonEventHandler(this.internalEditorButtonAfterCloseUp);
            }

            if (editorButton is SpinEditorButton)
            {
                ((SpinEditorButton)editorButton).SpinButtonClick -= new SpinButtonClickEventHandler(this.internalEditorButtonSpinClick);
            }

            if (editorButton is StateEditorButton)
            {
                ((StateEditorButton)editorButton).InitializeCheckState -= new InitializeCheckStateEventHandler(this.internalInitEditorButtonCheckState);
                ((StateEditorButton)editorButton).BeforeCheckStateChanged -= new BeforeCheckStateChangedEventHandler(this.internalBeforeCheckStateChanged);
                ((StateEditorButton)editorButton).AfterCheckStateChanged -= new EditorButtonEventHandler(this.internalAfterCheckStateChanged);
            }
        }

        #endregion EditorButtonRemoved

        #region OnEditorButtonItemRemoved

        /// <summary>
        /// Called when an EditorButton has been removed.
        /// </summary>
        /// <param name="sender">The EditorButtonBase that has been removed.</param>
        /// <param name="e"></param>
        private void OnEditorButtonItemRemoved(object sender, EditorButtonEventArgs e)
        {
            this.EditorButtonRemoved(e.Button);

            // Unhook before bumping the version, so a rebuild never sees a button that is still
            // wired to the editor.
            this.BumpEditorButtonVersion();

            // Clear the cached calculations that are based on the UI and dirty all the child UIElements.
            //
            if (null != this.ElementBeingEdited)
                this.ElementBeingEdited.DirtyChildElements(true);

        }

        #endregion OnEditorButtonItemRemoved

        #region OnEditorButtonItemAdded

        /// <summary>
        /// Called for each button added to either side. The button learns its editor, its events
        /// are forwarded to this editor's events, EditorButtonAdded is raised, and the version is
        /// bumped so cached layout and accessibility data are rebuilt.
        /// </summary>
        internal void OnEditorButtonItemAdded(object sender, EditorButtonEventArgs e)
        {
            e.Button.InitializeEditor(this);

            if (e.Button is EditorButton)
            {
                ((EditorButton)e.Button).Click += new EditorButtonEventHandler(this.internalEditorButtonClick);
            }

            if (e.Button is DropDownEditorButtonBase)
            {
                ((DropDownEditorButtonBase)e.Button).BeforeDropDown += new BeforeEditorButtonDropDownEventHandler(this.internalEditorButtonDropDown);
                ((DropDownEditorButtonBase)e.Button).AfterCloseUp += new EditorButtonEventHandler(this.internalEditorButtonAfterCloseUp);
            }

            if (e.Button is SpinEditorButton)
            {
                ((SpinEditorButton)e.Button).SpinButtonClick += new SpinButtonClickEventHandler(this.internalEditorButtonSpinClick);
            }

            if (e.Button is StateEditorButton)
            {
                ((StateEditorButton)e.Button).InitializeCheckState += new InitializeCheckStateEventHandler(this.internalInitEditorButtonCheckState);
                ((StateEditorButton)e.Button).BeforeCheckStateChanged += new BeforeCheckStateChangedEventHandler(this.internalBeforeCheckStateChanged);
                ((StateEditorButton)e.Button).AfterCheckStateChanged += new EditorButtonEventHandler(this.internalAfterCheckStateChanged);
            }

            // Raised after the forwarding handlers are attached, so a subscriber that acts on the
            // new button already gets its events routed through this editor.
            this.OnEditorButtonAdded(new EditorButtonEventArgs(e.Button, null));

            this.BumpEditorButtonVersion();

            // Clear the cached calculations that are based on the UI and dirty all the child UIElements.
            //
            if (null != this.ElementBeingEdited)
                this.ElementBeingEdited.DirtyChildElements(true);
        }

        #endregion OnEditorButtonItemAdded

        #region CalculateButtonExtent

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "Breaking this method will cause more confusion.")]
        internal protected int CalculateButtonExtent(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            bool hasButtonsLeft = this.HasButtonsLeftForDisplay;
            bool hasButtonsRight = this.HasButtonsRightForDisplay;

            // Returns before creating the EditorButtonInfo when there is nothing to measure.
            if (!hasButtonsLeft && !hasButtonsRight)
                return 0;

            int extent = 0;

            // One info object is shared by both sides and is disposed after measuring.
            using (EditorButtonInfo buttonInfo = new EditorButtonInfo(owner, ownerContext))
            {
                if (hasButtonsLeft)
                    extent += CalculateButtonExtentHelper(buttonInfo, this.ButtonsLeftInternal);

                if (hasButtonsRight)
                    extent += CalculateButtonExtentHelper(buttonInfo, this.ButtonsRightInternal);
            }

            return extent;
        }

        private static int CalculateButtonExtentHelper(EditorButtonInfo buttonInfo, EditorButtonsCollection buttons)
        {
            int extent = 0;

            foreach (EditorButtonBase button in buttons)
            {
                // Hidden buttons take no space and are not measured.
                if (button.Visible)
                {
                    // The preferred size must be cached before WidthResolved is read, since the
                    // width is resolved from that cache.
                    button.CachePreferredSize(buttonInfo);
                    extent += button.WidthResolved;
                }
            }

            return extent;
        }

        #endregion CalculateButtonExtent

        #region InitializeFrom

        /// <summary>
        /// Synchronizes this EditorButton instance to the specified EditorBase object.
        /// </summary>
        /// <param name="source">The EditorButton object to copy the settings from.</param>
        protected override void InitializeFrom(EmbeddableEditorBase source)
        {
            EmbeddableEditorButtonBase sourceEditor = source as EmbeddableEditorButtonBase;

            if (null != sourceEditor)
            {
                // Copies when either side has buttons, so a target with buttons is emptied to
                // match a source that has none. Reading ButtonsLeft on both sides may create empty
                // collections.
                if (sourceEditor.HasButtonsLeft || this.HasButtonsLeft)
                    this.ButtonsLeft.InitializeFrom(sourceEditor.ButtonsLeft);

                if (sourceEditor.HasButtonsRight || this.HasButtonsRight)
                    this.ButtonsRight.InitializeFrom(sourceEditor.ButtonsRight);
            }

            // The buttons are copied before the base settings are copied.
            base.InitializeFrom(source);
        }

        #endregion InitializeFrom

        #region OnDispose

        /// <summary>
        /// Called when the object is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Dispose of the button objects. Resolves issue where UltraCombo does not
            // unhook the disposed button from the editor.
            // Calling Dispose on the editor buttons collection will cause it to 
            // Clear its items thus triggering the appropriate code in the ItemRemoved
            // event handler.
            // 
            if (null != this.buttonsLeft)
            {
                // Unhooked before Dispose so the clear that Dispose triggers does not raise
                // property changes through this editor while it is being torn down.
                this.buttonsLeft.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                // Disposing the collection clears it, which runs the clearing handler and unhooks
                // every button from this editor.
                this.buttonsLeft.Dispose();
                // Nulling the field means a later read of ButtonsLeft would create a new, empty
                // collection with fresh handlers.
                this.buttonsLeft = null;
            }

            if (null != this.buttonsRight)
            {
                this.buttonsRight.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.buttonsRight.Dispose();
                this.buttonsRight = null;
            }

            base.OnDispose();
        }

        #endregion OnDispose

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a property has changed on an object maintained by this object.
        /// </summary>
        /// <param name="propChange">PropChangeInfo that identifies what changed and on what object.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Reference comparison tells which side changed, so the notification carries the
            // matching property id. Changes from other sources only go to the base.
            if (propChange.Source == this.buttonsLeft)
                this.NotifyPropChange(EditorButtonPropertyId.ButtonsLeft, propChange);
            else if (propChange.Source == this.buttonsRight)
                this.NotifyPropChange(EditorButtonPropertyId.ButtonsRight, propChange);

            // Propagate the notifications in the base class too as newer code relies
            // on this to function properly. Like NotifyParent property motifications
            // from embeddable editor get propagated to embeddable editor owner through
            // this method.
            // 
            base.OnSubObjectPropChanged(propChange);
        }

        #endregion OnSubObjectPropChanged

        #region Editor Button Event Methods

		#region internalInitEditorButtonCheckState

		private void internalInitEditorButtonCheckState(object sender, InitializeCheckStateEventArgs e)
		{
			this.OnInitializeEditorButtonCheckState(e);
		}

		#endregion // internalInitEditorButtonCheckState

		#region internalEditorButtonClick

		private void internalEditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			this.OnEditorButtonClick(e);
		}

		#endregion // internalEditorButtonClick

		#region internalEditorButtonDropDown

		private void internalEditorButtonDropDown(object sender, BeforeEditorButtonDropDownEventArgs e)
		{
			this.OnBeforeEditorButtonDropDown(e);
		}

		#endregion // internalEditorButtonDropDown

		#region internalEditorButtonAfterCloseUp

		private void internalEditorButtonAfterCloseUp(object sender, EditorButtonEventArgs e)
		{
			this.OnAfterEditorButtonCloseUp(e);
		}

		#endregion // internalEditorButtonAfterCloseUp

		#region internalEditorButtonSpinClick

		private void internalEditorButtonSpinClick(object sender, SpinButtonClickEventArgs e)
		{
			this.OnEditorSpinButtonClick(e);
		}

		#endregion // internalEditorButtonSpinClick

		#region internalCheckStateChanged

		private void internalBeforeCheckStateChanged(object sender, BeforeCheckStateChangedEventArgs e)
		{
			this.OnBeforeEditorButtonCheckStateChanged(e);
		}

		#endregion // internalCheckStateChanged
        
		#region internalAfterCheckStateChanged

		private void internalAfterCheckStateChanged(object sender, EditorButtonEventArgs e)
		{
			this.OnAfterEditorButtonCheckStateChanged(e);
		}

		#endregion // internalAfterCheckStateChanged
        
		#endregion // Editor Button Event Methods

        #region BumpEditorButtonVersion

        /// <summary>
        /// Every add, remove or clear moves this counter, and readers compare it for equality only.
        /// On reaching int.MaxValue it wraps back to int.MinValue instead of overflowing, so the
        /// value never throws in a checked context.
        /// </summary>
        private void BumpEditorButtonVersion()
        {
            if (int.MaxValue == this.editorButtonVersion)
                this.editorButtonVersion = unchecked(int.MinValue);
            else
                this.editorButtonVersion++;
        }

        #endregion // BumpEditorButtonVersion

        #region Events

        /// <summary>
        /// This event is triggered immediately after a custom editor button has been clicked.
        /// </summary>
        public event EditorButtonEventHandler EditorButtonClick
        {
            // Assigning the first handler directly and combining later ones gives the same result
            // as Delegate.Combine with a null list. The remove path skips Delegate.Remove when
            // nothing is subscribed.
            add
            {
                if (this.editorButtonClick == null)
                    this.editorButtonClick = value;
                else
                    this.editorButtonClick = (EditorButtonEventHandler)Delegate.Combine(this.editorButtonClick, value);
            }
            remove
            {
                if (this.editorButtonClick != null)
                    this.editorButtonClick = (EditorButtonEventHandler)Delegate.Remove(this.editorButtonClick, value);
            }
        }

		/// <summary>
		/// This event is triggered after the EditorButton's SpinButtonClick event has been triggered.
		/// </summary>
        public event SpinButtonClickEventHandler EditorSpinButtonClick
        {
            add
            {
                if (this.editorSpinButtonClick == null)
                    this.editorSpinButtonClick = value;
                else
                    this.editorSpinButtonClick = (SpinButtonClickEventHandler)Delegate.Combine(this.editorSpinButtonClick, value);
            }
            remove
            {
                if (this.editorSpinButtonClick != null)
                    this.editorSpinButtonClick = (SpinButtonClickEventHandler)Delegate.Remove(this.editorSpinButtonClick, value);
            }
        }

        /// <summary>
        /// This event is triggered immediately after the editing area of a dropdown editor button becomes hidden.
        /// </summary>
        public event EditorButtonEventHandler AfterEditorButtonCloseUp
        {
            add
            {
                if (this.afterEditorButtonCloseUp == null)
                    this.afterEditorButtonCloseUp = value;
                else
                    this.afterEditorButtonCloseUp = (EditorButtonEventHandler)Delegate.Combine(this.afterEditorButtonCloseUp, value);
            }
            remove
            {
                if (this.afterEditorButtonCloseUp != null)
                    this.afterEditorButtonCloseUp = (EditorButtonEventHandler)Delegate.Remove(this.afterEditorButtonCloseUp, value);
            }
        }

        /// <summary>
        /// This event is triggered just before the editing area of a dropdown button becomes visible.
        /// </summary>
        public event BeforeEditorButtonDropDownEventHandler BeforeEditorButtonDropDown
        {
            add
            {
                if (this.beforeEditorButtonDropDown == null)
                    this.beforeEditorButtonDropDown = value;
                else
                    this.beforeEditorButtonDropDown = (BeforeEditorButtonDropDownEventHandler)Delegate.Combine(this.beforeEditorButtonDropDown, value);
            }
            remove
            {
                if (this.beforeEditorButtonDropDown != null)
                    this.beforeEditorButtonDropDown = (BeforeEditorButtonDropDownEventHandler)Delegate.Remove(this.beforeEditorButtonDropDown, value);
            }
        }

		/// <summary>
		/// This event is triggered when the UI Element needs to determine the checked state of the EditorButton.
		/// </summary>
		public event InitializeCheckStateEventHandler InitializeEditorButtonCheckState
		{
			add
			{
				if (this.initializeEditorButtonCheckState == null)
					this.initializeEditorButtonCheckState = value;
				else
					this.initializeEditorButtonCheckState = (InitializeCheckStateEventHandler)Delegate.Combine(this.initializeEditorButtonCheckState, value);
			}
			remove
			{
				if (this.initializeEditorButtonCheckState != null)
					this.initializeEditorButtonCheckState = (InitializeCheckStateEventHandler)Delegate.Remove(this.initializeEditorButtonCheckState, value);
			}
		}

		/// <summary>
		/// This event is triggered before the Check State for an EditorButton as been changed.
		/// </summary>
		public event BeforeCheckStateChangedEventHandler BeforeEditorButtonCheckStateChanged
		{
			add
			{
				if (this.beforeEditorButtonCheckStateChanged == null)
					this.beforeEditorButtonCheckStateChanged = value;
				else
					this.beforeEditorButtonCheckStateChanged = (BeforeCheckStateChangedEventHandler)Delegate.Combine(this.beforeEditorButtonCheckStateChanged, value);
			}
			remove
			{
				if (this.beforeEditorButtonCheckStateChanged != null)
					this.beforeEditorButtonCheckStateChanged = (BeforeCheckStateChangedEventHandler)Delegate.Remove(this.beforeEditorButtonCheckStateChanged, value);
			}
		}
        
		/// <summary>
		/// This event is triggered after the EditorButton's CheckState as been changed.
		/// </summary>
		public event EditorButtonEventHandler AfterEditorButtonCheckStateChanged
		{
			add
			{
				if (this.afterEditorButtonCheckStateChanged == null)
					this.afterEditorButtonCheckStateChanged = value;
				else
					this.afterEditorButtonCheckStateChanged = (EditorButtonEventHandler)Delegate.Combine(this.afterEditorButtonCheckStateChanged, value);
			}
			remove
			{
				if (this.afterEditorButtonCheckStateChanged != null)
					this.afterEditorButtonCheckStateChanged = (EditorButtonEventHandler)Delegate.Remove(this.afterEditorButtonCheckStateChanged, value);
			}
		}

        /// <summary>
        /// This event is triggered after an editor button has been added to the editor.
        /// </summary>
        public event EditorButtonEventHandler EditorButtonAdded
        {
            add
            {
                if (this.editorButtonAdded == null)
                    this.editorButtonAdded = value;
                else
                    this.editorButtonAdded = (EditorButtonEventHandler)Delegate.Combine(this.editorButtonAdded, value);
            }
            remove
            {
                if (this.editorButtonAdded != null)
                    this.editorButtonAdded = (EditorButtonEventHandler)Delegate.Remove(this.editorButtonAdded, value);
            }
        }
		#endregion

		#region EditorButton Event Methods

		#region OnBeforeEditorButtonCheckStateChanged
		
		/// <summary>
		/// This event is triggered before the Check State for an EditorButton as been changed.
		/// </summary>
		/// <param name="e">A BeforeCheckStateChangedEventArgs object that contains the event data.</param>
		protected virtual void OnBeforeEditorButtonCheckStateChanged(BeforeCheckStateChangedEventArgs e)
		{
			if (beforeEditorButtonCheckStateChanged != null)
				this.beforeEditorButtonCheckStateChanged(this, e);
		}

		#endregion // OnBeforeEditorButtonCheckStateChanged
        
		#region OnAfterEditorButtonCheckStateChanged
		
		/// <summary>
		/// This event is triggered after the EditorButton's CheckState as been changed.
		/// </summary>
		/// <param name="e">An EditorButtonEventArgs object that contains the event data.</param>
		protected virtual void OnAfterEditorButtonCheckStateChanged(EditorButtonEventArgs e)
		{
			if (afterEditorButtonCheckStateChanged != null)
				this.afterEditorButtonCheckStateChanged(this, e);
		}

		#endregion // OnAfterEditorButtonCheckStateChanged

		#region OnEditorButtonClick

		/// <summary>
		/// This event is triggered immediately after a custom editor button has been clicked.
		/// </summary>
		/// <param name="e">An EditorButtonEventArgs object that contains the event data.</param>
		protected virtual void OnEditorButtonClick(EditorButtonEventArgs e)
		{
			if (this.editorButtonClick != null)
				this.editorButtonClick(this, e);
		}

		#endregion // OnEditorButtonClick

		#region OnInitializeEditorButtonCheckState

		/// <summary>
		/// This event is triggered when the UI Element needs to determine the checked state of the EditorButton.
		/// </summary>
		/// <param name="e">An InitializeCheckStateEventArgs object that contains the event data.</param>
		protected virtual void OnInitializeEditorButtonCheckState(InitializeCheckStateEventArgs e)
		{
			if (this.initializeEditorButtonCheckState != null)
				this.initializeEditorButtonCheckState(this, e);
		}

		#endregion // OnInitializeEditorButtonCheckState

		#region OnEditorSpinButtonClick

		/// <summary>
		/// This event is triggered when a SpinEditorButton has been clicked.
		/// </summary>
		/// <param name="e">A SpinButtonClickEventArgs object that contains the event data.</param>
		protected virtual void OnEditorSpinButtonClick(SpinButtonClickEventArgs e)
		{
			if (this.editorSpinButtonClick != null)
				this.editorSpinButtonClick(this, e);
		}

		#endregion // OnEditorSpinButtonClick

		#region OnBeforeEditorButtonDropDown

		/// <summary>
		/// This event is triggered just before the editing area of a dropdown button becomes visible.
		/// </summary>
		/// <param name="e">A BeforeEditorButtonDropDownEventArgs object that contains the event data.</param>
		protected virtual void OnBeforeEditorButtonDropDown(BeforeEditorButtonDropDownEventArgs e)
		{
			if (this.beforeEditorButtonDropDown != null)
				this.beforeEditorButtonDropDown(this, e);
		}

		#endregion // OnBeforeEditorButtonDropDown

		#region OnAfterEditorButtonCloseUp

		/// <summary>
		/// This event is triggered immediately after the editing area of a dropdown editor button becomes hidden.
		/// </summary>
		/// <param name="e">An EditorButtonEventArgs object that contains the event data.</param>
		protected virtual void OnAfterEditorButtonCloseUp(EditorButtonEventArgs e)
		{
			if (this.afterEditorButtonCloseUp != null)
				this.afterEditorButtonCloseUp(this, e);
		}

        internal virtual void OnEditorButtonAdded(EditorButtonEventArgs e)
        {
            if (this.editorButtonAdded != null)
                this.editorButtonAdded(this, e);
        }
		#endregion // OnAfterEditorButtonCloseUp

		#endregion // EditorButton Event Methods

        #region Accessibility

        public override AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // The returned wrapper lists this editor's buttons as accessible children, left ones
            // first.
            return new EditorWithButtonsAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
        }

        #region EmbeddableEditorButtonBaseUIAProviderStub

        public abstract class EmbeddableEditorButtonBaseUIAProviderStub : EmbeddableEditorBase.EmbeddableEditorUIAProviderStub
        {
            private EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub buttonsLeftStub;
            private EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub buttonsRightStub;

            internal EmbeddableEditorButtonBaseUIAProviderStub(UIAutomation.Stubs.FragmentUIAProviderStub parent, UIAutomation.Stubs.FragmentRootUIAProviderStub fragmentRoot,
                EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext)
                : base(parent, fragmentRoot, editor, editorOwner, editorOwnerContext)
            { }

            protected override UIAutomation.Stubs.FragmentUIAProviderStub GetChildProviderFromUIElement(UIElement element)
            {
                EditorButtonBase button = element.GetContext(typeof(EditorButtonBase)) as EditorButtonBase;

                if (button != null)
                {
                    // Assumes the stub's editor is an EmbeddableEditorButtonBase. Any other editor
                    // gives null here and the next line throws.
                    EmbeddableEditorButtonBase editor = this.Editor as EmbeddableEditorButtonBase;
                    bool isRight = false;

                    int index = -1;
                    // Searches the left side first. The right side is searched only when the
                    // button is not found on the left, and isRight records which side's stub to
                    // use.
                    if (editor.HasButtonsLeftForDisplay)
                        index = editor.ButtonsLeftInternal.IndexOf(button);
                    if (index < 0 && editor.HasButtonsRightForDisplay)
                    {
                        index = editor.ButtonsRightInternal.IndexOf(button);
                        if (index >= 0)
                            isRight = true;
                    }

                    // A button context that belongs to neither collection falls through to the
                    // base lookup.
                    if (index >= 0)
                    {
                        EditorButtonBase.EditorButtonBaseUIAProviderStub buttonStub = isRight ? this.ButtonsRight.GetEditorButton(index)
                            : this.ButtonsLeft.GetEditorButton(index);

                        if (buttonStub != null)
                            return buttonStub.GetChildProviderFromUIElement(element);
                        // The button is known but has no stub, so the base lookup is not tried.
                        return null;
                    }
                }

                return base.GetChildProviderFromUIElement(element);
            }

            protected internal override UIElement GetChildUIElement(UIAutomation.Stubs.FragmentUIAProviderStub child)
            {
                if (child is EditorButtonBase.EditorButtonBaseUIAProviderStub)
                {
                    EditorButtonBase.EditorButtonBaseUIAProviderStub button = child as EditorButtonBase.EditorButtonBaseUIAProviderStub;

                    EditorButtonBase buttonComponent = button.Button;
                    UIElement element = this.UIElement;

                    // Finds the button's own element under this editor's element. Returns null
                    // while the editor has no element.
                    return element != null ? element.GetDescendant(buttonComponent.UIElementType, buttonComponent) : null;
                }

                return base.GetChildUIElement(child);
            }

            protected EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub ButtonsLeft
            {
                get
                {
                    // Stubs are created once per provider and reused on later calls.
                    if (this.buttonsLeftStub == null)
                        this.buttonsLeftStub = new EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub(EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub.ButtonCollection.Left,
                            this, this.FragmentRootStub);

                    return this.buttonsLeftStub;
                }
            }

            protected EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub ButtonsRight
            {
                get
                {
                    if (this.buttonsRightStub == null)
                        this.buttonsRightStub = new EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub(EditorButtonsCollection.EditorButtonsCollectionUIAProviderStub.ButtonCollection.Right,
                            this, this.FragmentRootStub);

                    return this.buttonsRightStub;
                }
            }
        }

        #endregion // EmbeddableEditorButtonBaseUIAProviderStub

        #region EditorWithButtonsAccessibleObject

        protected class EditorWithButtonsAccessibleObject : EmbeddableEditorBase.EmbeddableEditorAccessibleObject
        {
            private AccessibleObject[] buttons;
            /// <summary>
            /// Starts at int.MaxValue while the editor's counter starts at int.MinValue, so the
            /// first lookup always differs and builds the array. After a full wrap of the editor's
            /// counter the two could match without a rebuild having happened.
            /// </summary>
            private int editorButtonVersion = int.MaxValue;

            public EditorWithButtonsAccessibleObject(AccessibleObject parent, EmbeddableEditorButtonBase editor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, editor, owner, ownerContext)
            { }

            private int ButtonCount
            {
                get
                {
                    return this.ButtonLeftCount + this.ButtonRightCount;
                }
            }

            protected int ButtonLeftCount
            {
                get
                {
                    EmbeddableEditorButtonBase editor = this.Editor as EmbeddableEditorButtonBase;
                    return editor.HasButtonsLeftForDisplay ? editor.ButtonsLeftInternal.Count : 0;
                }
            }

            protected int ButtonRightCount
            {
                get
                {
                    EmbeddableEditorButtonBase editor = this.Editor as EmbeddableEditorButtonBase;
                    return editor.HasButtonsRightForDisplay ? editor.ButtonsRightInternal.Count : 0;
                }
            }

            protected AccessibleObject GetEditorButtonLeft(int index)
            {
                return this.GetEditorButton(index);
            }

            protected AccessibleObject GetEditorButtonRight(int index)
            {
                // Right buttons sit after all left buttons in the combined array. With 2 left
                // buttons, right index 0 maps to slot 2.
                return this.GetEditorButton(this.ButtonLeftCount + index);
            }

            private AccessibleObject GetEditorButton(int index)
            {
                // Rebuilds the cached button array only when the editor's button version differs
                // from the one seen last, so adding, removing or clearing buttons in code is
                // picked up on the next lookup without any explicit notification to this object.
                EmbeddableEditorButtonBase cleanAction = this.Editor as EmbeddableEditorButtonBase;
                if (cleanAction == null) return null;

                // Check against the version of the editor button collection instead of simply
                // having this flag to see if we ever built the buttons array. Originally this was
                // done to handle the scenario where a button is added or removed but then the
                // editor buttons can also be changed via code as well. Which we handled by
                // building the buttons on demand.
                // 
                if (cleanAction.EditorButtonVersion != this.editorButtonVersion)
                {
                    this.editorButtonVersion = cleanAction.EditorButtonVersion;
                    this.buttons = null;

                    int count = this.ButtonCount;

                    if (count > 0)
                    {
                        // The array holds left buttons first, then right buttons, so a right-side
                        // index is offset by ButtonLeftCount. GetEditorButtonRight depends on this
                        // order.
                        this.buttons = new AccessibleObject[count];
                        int i = 0;

                        if (cleanAction.HasButtonsLeftForDisplay)
                            for (int j = 0; j < cleanAction.ButtonsLeftInternal.Count; j++)
                                this.buttons[i++] = cleanAction.ButtonsLeftInternal[j].CreateAccessibilityInstance(this);

                        if (cleanAction.HasButtonsRightForDisplay)
                            for (int j = 0; j < cleanAction.ButtonsRightInternal.Count; j++)
                                this.buttons[i++] = cleanAction.ButtonsRightInternal[j].CreateAccessibilityInstance(this);
                    }
                    else
                        this.buttons = null;
                }

                if (this.buttons == null)
                    return null;

                // A negative index is not guarded here and would throw from the array access. Only
                // indexes at or past the end return null.
                if (index >= this.buttons.Length)
                    return null;

                return this.buttons[index];
            }

            protected internal override UIElement GetChildUIElement(AccessibleObjectWrapper child)
            {
                if (child is EditorButtonBase.EditorButtonBaseAccessibleObject)
                {
                    EditorButtonBase.EditorButtonBaseAccessibleObject button = child as EditorButtonBase.EditorButtonBaseAccessibleObject;

                    EditorButtonBase buttonComponent = button.Button;
                    UIElement element = this.UIElement;

                    // Returns null while the editor has no UI element.
                    return element != null ? element.GetDescendant(buttonComponent.UIElementType, buttonComponent) : null;
                }

                return base.GetChildUIElement(child);
            }
        }

        #endregion // EditorWithButtonsAccessibleObject 

        #endregion // Accessibility

        #region GetMinimumHeight

        /// <summary>
        /// True touch resizing will be performed for this editor if related metric is enabled for editor owner (it has no effect on the display style setting).
        /// </summary>
        public int GetMinimumTouchFriendlyHeight(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Returns 0 when touch metrics are off, so the caller keeps its usual height.
            bool touchMetricsEnabled = this.AreTouchMetricsEnabled(owner, ownerContext);
            if (!touchMetricsEnabled)
                return 0;

            Control container = owner.GetControl(ownerContext);
            // The optimal touch size for the container sets the lower bound. Each button's
            // preferred height can raise it. For example, a touch height of 32 and a 36-high
            // button give 36.
            Size touchSize = TouchUtilities.GetTouchElementSize(container, TouchElementSizes.Optimal);
            int height = touchSize.Height;

            // Hidden buttons are measured too, unlike in CalculateButtonExtent.
            foreach (EditorButtonBase button in this.ButtonsLeftInternal)
            {
                button.CachePreferredSize(owner, ownerContext);
                height = Math.Max(height, button.PreferredSize.Height);
            }

            foreach (EditorButtonBase button in this.ButtonsRightInternal)
            {
                button.CachePreferredSize(owner, ownerContext);
                height = Math.Max(height, button.PreferredSize.Height);
            }

            return height;
        }
        #endregion //GetMinimumHeight

        #region HasAnySpinButtons
        protected virtual bool HasAnySpinButtons()
        {
            // The right side is checked first. The result is the same in either order; this only
            // decides which side can return early.
            if (this.HasAnySpinButtons(this.ButtonsRightInternal))
                return true;
            if (this.HasAnySpinButtons(this.ButtonsLeftInternal))
                return true;
            return false;
        }

        private bool HasAnySpinButtons(EditorButtonsCollection editorButtonsCollection)
        {
            foreach (EditorButtonBase button in editorButtonsCollection)
            {
                // Only visible spin buttons count.
                if (button as SpinEditorButton != null && button.Visible)
                    return true;
            }

            return false;

        }
        #endregion //HasAnySpinButtons
    }

    #endregion EmbeddableEditorButtonBase Class
}
