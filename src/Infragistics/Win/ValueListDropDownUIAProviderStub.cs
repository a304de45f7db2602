using System;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Win.UIAutomation.Stubs;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// Provides UI automation support for the ValueListDropDown class.
    /// </summary>
    internal class ValueListDropDownUIAProviderStub : UltraControlBase.UltraControlUIAProviderStub
    {
        /// <summary>
        /// Created on first use by the ValueListStub property and then reused, so every call
        /// returns the same child provider.
        /// </summary>
        private ValueListUIAProviderStub valueListStub;

        internal ValueListDropDownUIAProviderStub(ValueListDropDown context)
            : base(context)
        {            
        }

        #region Properties

        private ValueListDropDown ValueListDropDown
        {
            get
            {
                return this.Context as ValueListDropDown;
            }
        }

        /// <summary>
        /// The list stub is created lazily because the drop down's ValueList is only read when
        /// automation first asks for a child.
        /// </summary>
        private ValueListUIAProviderStub ValueListStub
        {
            get
            {
                if (this.valueListStub == null)
                    this.valueListStub = new ValueListUIAProviderStub(this.ValueListDropDown.ValueList, this);

                return this.valueListStub;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a ControlType value that identifies the control type of the element.
        /// </summary>
        public override ControlType GetControlType()
        {
            // The drop down reports itself as a pane, and its single child is the list provider
            // that holds the items.
            return ControlType.Pane;
        }

        /// <summary>
        /// Returns the first child in the Automation tree.
        /// </summary>
        public override IRawElementProviderFragment GetFirstChild()
        {   
            // The list is the only child, so the first and last child are the same provider.
            return this.ValueListStub.Provider;
        }

        /// <summary>
        /// Returns the last child in the Automation tree.
        /// </summary>
        public override IRawElementProviderFragment GetLastChild()
        {
            return this.ValueListStub.Provider;
        }

        /// <summary>
        /// Retrieves the fragment root element that is currently hosted in the provider, if the provider is a host.
        /// </summary>
        public override IRawElementProviderFragment ElementProviderFromPoint(System.Drawing.Point clientPoint)
        {
            // Hit testing goes through the list stub, which maps the point to the item element
            // under it.
            return this.ValueListStub.ElementProviderFromPoint(clientPoint);
        }

        #endregion Methods

        #region ValueListUIAProviderStub

        /// <summary>
        /// Provides UI automation support for the ValueList class.
        /// </summary>
        public class ValueListUIAProviderStub : ValueList.ValueListBaseUIAProviderStub
        {
            /// <summary>
            /// Initializes a new instance of the ValueListUIAProviderStub class.
            /// </summary>
            public ValueListUIAProviderStub(ValueList valueList, FragmentUIAProviderStub parent)
                : base(valueList, parent)
            {                
            }

            #region ValueListDropDownItemUIAProviderStub

            /// <summary>
            /// Provides UI automation support for the ValueListItem class.
            /// </summary>
            protected class ValueListDropDownItemUIAProviderStub : 
                ValueList.ValueListBaseUIAProviderStub.ValueListItemUIAProviderStub,
                IScrollItemProvider,
                ISelectionItemProvider
            {
                #region Constructor

                /// <summary>
                /// Initializes a new instance of the ValueListItemUIAProviderStub class.
                /// </summary>
                internal ValueListDropDownItemUIAProviderStub(ValueListDropDownUIAProviderStub.ValueListUIAProviderStub parent, int index)
                    : base(parent, index)
                {
                }

                #endregion Constructor

                #region Methods

				/// <summary>
				/// Gets the screen coordinates of the UIElement.
				/// </summary>
				/// <returns>An empty Rectangle if the item is not currently being displayed in the drop-down.</returns>
                public override Rectangle GetBoundingRectangle()
                {
					// try to find the underlying uielement for this item
                    UIElement uiElement = this.ValueListStub.GetChildUIElement(this);
                    
                    // A null element means the item is scrolled out of view or the drop down is
                    // closed, so no screen rectangle exists.
                    if (uiElement != null)
                    {                        
                        Control control = uiElement.Control;

                        // RectangleToScreen needs a live window handle, so a disposed or disposing
                        // control falls through to an empty rectangle.
                        if (null != control && false == control.IsDisposed && false == control.Disposing)                        
                            // return the screen coordiantes of the uielement
                            return control.RectangleToScreen(uiElement.Rect);
                    }

                    return Rectangle.Empty;
                }

                #endregion Methods

                #region Properties

                /// <summary>
                /// Returns the ValueListItem associated with this stub.
                /// </summary>
                internal ValueListItem Item
                {
                    get
                    {
                        // Index is the position in ValueListItems, so the item tracks whatever
                        // sits at that position now, not a fixed item.
                        return ((ValueList)this.ValueList).ValueListItems[Index];
                    }
                }

                #endregion Properties

                #region ValueListDropDownItemUIAProviderStub Private Properties
 
                private ValueListDropDownUIAProviderStub.ValueListUIAProviderStub ValueListStub
                {
                    get
                    {
                        // Null if the parent stub is of another type, and then
                        // GetBoundingRectangle will throw.
                        return this.GetParentStub() as ValueListDropDownUIAProviderStub.ValueListUIAProviderStub;
                    }
                }
                #endregion //ValueListDropDownItemUIAProviderStub Private Properties

                #region IScrollItemProvider Members

                void IScrollItemProvider.ScrollIntoView()
                {
                    ValueList valueList = (ValueList)this.ValueList;
                    // Scrolling is only asked for while the list is dropped down; otherwise the
                    // call does nothing.
                    if ( valueList.HasDropDown && valueList.DropDown.IsDroppedDown )
                        valueList.DropDown.BringItemIntoView(this.Index, ValueListDropDownAction.SelectFirstItem);
                }

                #endregion

                #region ISelectionItemProvider Members

                /// <summary>
                /// The list holds one selected index, so adding to the selection replaces the
                /// current one, the same as Select.
                /// </summary>
                void ISelectionItemProvider.AddToSelection()
                {
                    ((ValueList)this.ValueList).SetSelectedIndex(Index);
                }

                bool ISelectionItemProvider.IsSelected
                {
                    // Compares against the list stub's SelectedIndex, not the highlighted item, so
                    // hover does not count as selected.
                    get { return this.ValueListStub.SelectedIndex == Index; }
                }

                /// <summary>
                /// Clears the whole selection, whichever item it was on.
                /// </summary>
                void ISelectionItemProvider.RemoveFromSelection()
                {
                    ((ValueList)this.ValueList).SelectedItem = null;
                }

                void ISelectionItemProvider.Select()
                {
                    ((ValueList)this.ValueList).SetSelectedIndex(Index);
                }

                /// <summary>
                /// The selection container is the parent in the automation tree, which is the list
                /// provider.
                /// </summary>
                IRawElementProviderSimple ISelectionItemProvider.SelectionContainer
                {
                    get { return this.Navigate(NavigateDirection.Parent); }
                }

                #endregion // ISelectionItemProvider Members
            }

            #endregion ValueListDropDownItemUIAProviderStub

            #region Methods

            /// <summary>
            /// Function used to create the item stub.
            /// </summary>
            /// <param name="index">Index of the item.</param>
            /// <returns>ValueListItemStub instance.</returns>
            protected override ValueListItemUIAProviderStub CreateValueListItemStub(int index)
            {
                // Item stubs created here use the drop down's UI elements for bounds, scrolling
                // and selection.
                return new ValueListDropDownItemUIAProviderStub(this, index);
            }     

            /// <summary>
            /// Returns a value indicating whether the drop down is enabled.
            /// </summary>
            /// <returns>Returns true if the drop down is enabled.</returns>
            protected override bool GetIsEnabled()
            {
                // Its the drop down thats enabled not the list.
                //
                return this.ValueListDropDown.Enabled;
            }

            /// <summary>
            /// Gets the root fragment of the tree this fragment belongs to.
            /// </summary>
            /// <returns>The root fragment.</returns>
            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                // Delegates upward so the whole drop down shares one fragment root.
                return GetParentStub().GetFragmentRoot();
            }


            #endregion //Methods
         
            #region Private Properties

			private UIElement UIElement
			{
				get { return this.ValueListDropDown.UIElement; }
			}

			/// <summary>
			/// Throws a NullReferenceException if the parent stub is not a
			/// ValueListDropDownUIAProviderStub.
			/// </summary>
			private ValueListDropDown ValueListDropDown
			{
				get { return (this.GetParentStub() as ValueListDropDownUIAProviderStub).ValueListDropDown; }
			}

			#endregion //Private Properties

			#region Methods

			/// <summary>
			/// Retrieves the fragment root element that is currently hosted in the provider, if the provider is a host.
			/// </summary>
			/// <returns>Returns the element within the list at the specified point.</returns>
            public IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
            {
                // Returns null when the point lies outside every element, and then no provider is
                // returned.
                UIElement uiElement = this.UIElement.ElementFromPoint(clientPoint);

                if (null != uiElement)
                {
                    IRawElementProviderFragment elementProvider = this.GetChildProviderFromUIElement( uiElement );
                    return elementProvider;
                }
                
                return null;
            }

            private IRawElementProviderFragment GetChildProviderFromUIElement(UIElement element)
            {
                // The hit element may be a child such as the text, image or check box, so the
                // search walks up to the item element.
                ValueListItemUIElement valueListItemUIElement = element.GetAncestor(typeof(ValueListItemUIElement)) as ValueListItemUIElement;

                if (null != valueListItemUIElement)
                {
                    ValueList valueList = valueListItemUIElement.ValueList;

                    if (null != valueList && null != valueList.ValueListItems)
                    {
                        // IndexOf returns -1 if the item is no longer in the list, and that index
                        // is passed to GetItem unchanged.
                        int index = valueList.ValueListItems.IndexOf(valueListItemUIElement.ValueListItem);

                        return this.GetItem(index);
                    }
                }

                return null;
            }

            /// <summary>
            /// Returns the UIElement that corresponds to the child stub.
            /// </summary>
            protected UIElement GetChildUIElement(FragmentUIAProviderStub child)
            {
                // Only drop-down item stubs have an Item to match; any other child yields null.
                ValueListDropDownItemUIAProviderStub itemStub = child as ValueListDropDownItemUIAProviderStub;

                if (itemStub != null)
                {
                    UIElement element = this.UIElement;

                    // Returns null when the item is not displayed, because only visible items have
                    // elements.
                    if (element != null)
                        return element.GetDescendant(typeof(ValueListItemUIElement), itemStub.Item) as ValueListItemUIElement;
                }

                return null;
            }

            #endregion Methods
        }

        #endregion ValueListUIAProviderStub
    }
}
