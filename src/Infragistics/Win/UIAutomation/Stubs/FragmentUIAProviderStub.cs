/*
 * Forms the base for objects that answer UI Automation queries for one element of a fragment tree.
 * Actual provider calls go through a proxy that Provider creates on first use. Subclasses supply
 * the control type, bounds, parent, enabled and focus state, and optionally an ordered list of
 * child stubs. First-child, last-child and sibling navigation are derived from that list.
 * Delegating stubs are never returned themselves; their own children take their place.
 * GetPropertyValue maps each property id to a resolved override, an explicitly set Name, HelpText
 * or LocalizedControlType, or a pattern interface the stub itself implements. Automation ids,
 * runtime ids, custom properties, the proxy and the marshalling control are all computed on first
 * use and cached.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;              // Control
using Infragistics.Win.UIAutomation.Proxies;
using InterfaceType = System.Type;

namespace Infragistics.Win.UIAutomation.Stubs
{
	public abstract class FragmentUIAProviderStub
    {
		/// <summary>
		/// Stays null until GetRuntimeId first runs on a non-root stub, and then holds the same
		/// array for the stub's lifetime.
		/// </summary>
		private int[]							runtimeId						= null;

        /// <summary>
        /// Filled by the Provider getter on first access and never replaced, so one stub maps to
        /// exactly one proxy.
        /// </summary>
        private IRawElementProviderFragment     provider;
        /// <summary>
        /// Cache behind MarshallingControl. It is fetched again from GetMarshallingControl while it
        /// is null or disposed.
        /// </summary>
        private Control                         marshallingControl;

        private const int                       ProviderOptionUseComThreading   = 0x20;

        /// <summary>
        /// Holds this stub's own part of the automation id. It is filled by GetAutomationId and
        /// reset by ClearCachedAutomationId.
        /// </summary>
        private string                          automationId;
        /// <summary>
        /// Explicitly set values. While a field is null, the matching GetDefault method supplies
        /// the value; an empty string counts as set.
        /// </summary>
        private string                          name;
        private string                          helpText;
        private string                          localizedControlType;

		/// <summary>
		/// Created lazily by the CustomProperties property and reused for every ItemStatus query.
		/// </summary>
		private CustomProperties				customProperties;

		/// <summary>
		/// Always non-null once constructed, because the constructor rejects null.
		/// </summary>
		private object							context;

        /// <summary>
        /// Supplies the ControlTypePropertyId value and, by default, the localized control type.
        /// </summary>
        public abstract ControlType             GetControlType      ();

        protected abstract bool                 GetIsEnabled                ();
        protected abstract bool                 GetIsKeyboardFocusable      ();
        /// <summary>
        /// Called by MarshallingControl when its cache is empty or disposed, and directly by the
        /// root's hit testing.
        /// </summary>
        protected abstract Control              GetMarshallingControl       ();

        /// <summary>
        /// Feeds GetParentStub, which drives sibling navigation and the prefixing of automation
        /// ids.
        /// </summary>
        public  abstract IRawElementProviderFragment GetParent       ();
        public  abstract Rectangle              GetBoundingRectangle        ();
        public  abstract IRawElementProviderFragmentRoot GetFragmentRoot     ();
        
        protected FragmentUIAProviderStub(object context)
		{
			// A null context throws ArgumentNullException, so Context never returns null.
			if (null == context)
			{
				throw new ArgumentNullException("context");
			}
			this.context = context;
		}

		public void ClearCachedAutomationId()
		{
            // The next GetAutomationId call rebuilds the id from CreateAutomationId. Use this when
            // the data the id derives from has changed.
            this.automationId = null;
		}

        protected virtual string CreateAutomationId()
        {
            // A null or empty result leaves the automation id null, and no parent prefix is added.
            return null;
        }

        protected virtual string GetAcceleratorKey()
        {
            return null;
        }

        protected virtual string GetAccessKey()
        {
            return null;
        }

        protected virtual string GetAutomationId()
        {
            // The stub's own part is built once and cached. The parent prefix is added on every
            // call and never cached, so a change in the parent's id still shows up here.
            if (this.automationId == null)
            {
                // Delegating stubs wrap their id as "[id] " so it reads as a prefix on their
                // children's ids.
                string prefixFormatter = this.IsDelegatingProvider ? "[{0}] " : "{0}";

                string localAutomationId = this.CreateAutomationId();
                if (!string.IsNullOrEmpty(localAutomationId))
                    this.automationId = string.Format(prefixFormatter, localAutomationId);
            }

            // Only a non-null own id gets a prefix. A child without its own id stays null, even
            // under a delegating parent.
            if (null != this.automationId)
            {
                FragmentUIAProviderStub parentStub = this.GetParentStub();
                // This recurses up through delegating ancestors. For example, if delegating parent
                // P caches "[Grid] " and the child's CreateAutomationId returns "Cell1", the child
                // reports "[Grid] Cell1". If P's parent is also delegating with "[Form] ", the
                // result is "[Form] [Grid] Cell1".
                if (null != parentStub && parentStub.IsDelegatingProvider)
                    return string.Format("{0}{1}", parentStub.GetAutomationId(), this.automationId);
            }

            return this.automationId;
        }

        protected internal virtual string GetClassName()
        {
            return null;
        }

        protected internal virtual bool GetClickablePointInScreenCoords( out System.Windows.Point point )
        {
            // Returning false makes ClickablePointPropertyId return null; the (-1, -1) point is
            // never reported.
            point = new System.Windows.Point( -1, -1 );

            return false;
        }

        protected internal virtual string GetDefaultLocalizedControlType()
        {
            // Uses the localized name carried by the subclass's ControlType and applies when
            // LocalizedControlType is null.
            return this.GetControlType().LocalizedControlType;
        }

        protected internal virtual string GetDefaultName()
        {
            // Applies when Name is null. GetPropertyValue then reports an empty name after
            // stripping mnemonics.
            return string.Empty;
        }

        protected virtual string GetDefaultHelpText()
        {
            return null;
        }

        protected virtual bool GetHasKeyboardFocus()
        {
            return false;
        }

        private string GetHelpTextResolved()
        {
            // An explicitly set HelpText wins, even when empty; only null falls back to
            // GetDefaultHelpText.
            if ( this.helpText != null )
                return this.helpText;
            else
                return this.GetDefaultHelpText();
        }

        protected virtual bool GetIsOffscreen( out bool isOffScreen )
        {
            // The return value tells whether the offscreen state is known. With false,
            // GetPropertyValue answers IsOffscreen with null and the out value is ignored.
            isOffScreen = false;
            return false;
        }

        public virtual bool GetIsPassword()
        {
            return false;
        }

        private string GetItemStatus()
        {
			// Subclasses get a chance to update the shared CustomProperties instance before each
			// read, so ItemStatus always reflects current values.
			this.RefreshCustomProperties(this.CustomProperties);

            return this.CustomProperties.TokenizedString;
        }

        private string GetLocalizedControlTypeResolved()
        {
            if ( this.localizedControlType != null )
                return this.localizedControlType;
            else
                return this.GetDefaultLocalizedControlType();
        }

        private string GetNameResolved()
        {
            if ( this.name != null )
                return this.name;
            else
                return this.GetDefaultName();
        }

        protected virtual string GetObjectIdentifier()
        {
            // The default identifier is the stub's runtime type name. It is used only when
            // CustomProperties is first created, so later changes have no effect.
            return this.GetType().ToString();
        }

        /// <summary>
        /// Should return an ordered list of child Provider instances. 
        /// </summary>
        /// <remarks>
        /// <para class="body">If the list contains a null items that's just skipped during this.FirstChild or this.LastChild processing.</para>
        /// <para class="body">Override this method to return an ordered (wrt to default navigation capability) list of child stub instances and the default implementation of 
        /// <see cref="FragmentUIAProviderStub.GetFirstChild"/> and <see cref="FragmentUIAProviderStub.GetLastChild"/> items will take it from there.</para>
        /// </remarks>
        /// <returns></returns>
        protected virtual List<FragmentUIAProviderStub> GetOrderedChildStubList()
        {
            // Null means no children: GetFirstChild, GetLastChild and NavigateChildren then all
            // return null. Null entries inside a returned list are skipped.
            return null;
        }

        protected internal virtual OrientationType GetOrientation()
        {
            // Answers OrientationPropertyId; None unless a subclass overrides it.
            return OrientationType.None;
        }

        /// <summary>
        /// Cast IRawElementProviderFragment to FragmentUIAProviderStub.
		/// </summary>
		/// <returns>The <see cref="FragmentUIAProviderStub"/> instance represented by our parent <see cref="FragmentUIAProviderProxy"/>.</returns>
		/// <remarks>
		/// <para class="note"><b>Note:</b> If null is returned this is the root stub of a fragment tree which is disconnected from realtime content.</para>
		/// </remarks>
        protected internal virtual FragmentUIAProviderStub GetParentStub()
        {
            IRawElementProviderFragment parentProvider = this.GetParent();

            // Maps the parent provider back to its stub through Utilities.GetStub. A null result
            // means this stub is treated as a root, so sibling moves return null and no
            // automation-id prefix is added.
            FragmentUIAProviderStub parentStub = Utilities.GetStub( parentProvider );

            return parentStub;
        }

		/// <summary>
		/// Solicits the window handle and parent window handle to use in conjunction with the <see cref="AutomationInteropProvider.HostProviderFromHandle"/> method.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The default implementation is to return <see cref="IntPtr.Zero"/>.
		/// </para>
		/// </remarks>
		/// <seealso cref="FragmentRootUIAProviderStub"/>
		/// <seealso cref="AutomationInteropProvider.HostProviderFromHandle"/>
		protected virtual IntPtr GetWindowHandle()
		{
			// Zero makes GetHostRawElementProvider return null. The root stub overrides this with
			// its control's handle.
			return IntPtr.Zero;
		}

        /// <summary>
        /// Solicits the sibling that follows or precedes the specified child stub.
        /// </summary>
        /// <param name="childStub"></param>
        /// <param name="forward"></param>
        /// <returns></returns>
        public virtual IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
        {
            // The list is rebuilt on every call. It must keep the same order between calls, or
            // forward and backward moves will disagree.
            List<FragmentUIAProviderStub> childStubList = this.GetOrderedChildStubList();

            if (null != childStubList)
            {
                // IndexOf matches by equality and takes the first occurrence. A stub missing from
                // its parent's list has no siblings.
                int index = childStubList.IndexOf(childStub);

                if (index < 0)
                {
                    return null;
                }

                // Example: list [A, null, D, E] with D delegating. Moving forward from A skips the
                // null and returns D's first child. If D has no children, it goes on to E.
                if (forward)
                {
                    // look for the next not-null item
                    for (int i = index + 1; i < childStubList.Count; ++i)
                    {
                        FragmentUIAProviderStub nextChildStub = childStubList[i];
                        if (nextChildStub != null)
                        {
                            if (nextChildStub.IsDelegatingProvider)
                            {
                                // A delegating sibling is replaced by its first child, so the
                                // delegating stub itself never appears as a sibling.
                                var delegatedNext = nextChildStub.Provider.Navigate(NavigateDirection.FirstChild);
                                if (null == delegatedNext)
                                    continue;

                                return delegatedNext;
                            }
                            else
                                return nextChildStub.Provider;
                        }
                    }
                }
                else
                {
                    // look for the previous not-null item
                    for (int i = index - 1; i >= 0; --i )
                    {
                        FragmentUIAProviderStub previousChildStub = childStubList[i];
                        if (previousChildStub != null)
                        {
                            if (previousChildStub.IsDelegatingProvider)
                            {
                                // This mirrors the forward case: a delegating predecessor is
                                // replaced by its last child, and a childless one is skipped.
                                var delegatedPrev = previousChildStub.Provider.Navigate(NavigateDirection.LastChild);
                                if (null == delegatedPrev)
                                    continue;

                                return delegatedPrev;
                            }
                            else
                                return previousChildStub.Provider;
                        }
                    }
                }
            }

            return null;
        }

        private object QueryPatternProperty(AutomationPatternIds patternId, AutomationPropertyIds propertyId)
        {
			// Each case fetches the pattern interface from GetPatternProvider and reads the one
			// member that matches propertyId. An unsupported pattern, or a property id not handled
			// in its case, falls through to the final null.
			switch( patternId )
            {
				case AutomationPatternIds.SelectionPatternId:
				{
					// By default GetPatternProvider returns this stub only when its type
					// implements the interface, so the as-cast yields null otherwise.
					ISelectionProvider selectionProvider = this.GetPatternProvider( patternId ) as ISelectionProvider;

					if ( selectionProvider != null )
					{
						switch ( propertyId )
						{
							case AutomationPropertyIds.SelectionPatternSelectionPropertyId:
								// The selection is returned as the provider array the interface
								// produces, not converted.
								return selectionProvider.GetSelection();

							case AutomationPropertyIds.SelectionPatternCanSelectMultiplePropertyId:
								return selectionProvider.CanSelectMultiple;

							case AutomationPropertyIds.SelectionPatternIsSelectionRequiredPropertyId:
								return selectionProvider.IsSelectionRequired;
						}
					}

					break;
				}

				case AutomationPatternIds.ValuePatternId:
				{
					IValueProvider valueProvider = this.GetPatternProvider( patternId ) as IValueProvider;

					if (valueProvider != null)
					{
						switch (propertyId)
						{
							case AutomationPropertyIds.ValuePatternValuePropertyId:
								return valueProvider.Value;

							case AutomationPropertyIds.ValuePatternIsReadOnlyPropertyId:
								return valueProvider.IsReadOnly;
						}
					}
					break;
				}

				case AutomationPatternIds.RangeValuePatternId:
				{
					IRangeValueProvider rangeValueProvider = this.GetPatternProvider( patternId ) as IRangeValueProvider;

					if (rangeValueProvider != null)
					{
						switch (propertyId)
						{
							case AutomationPropertyIds.RangeValuePatternValuePropertyId:
								return rangeValueProvider.Value;

							case AutomationPropertyIds.RangeValuePatternIsReadOnlyPropertyId:
								return rangeValueProvider.IsReadOnly;

							case AutomationPropertyIds.RangeValuePatternMinimumPropertyId:
								return rangeValueProvider.Minimum;

							case AutomationPropertyIds.RangeValuePatternMaximumPropertyId:
								return rangeValueProvider.Maximum;

							case AutomationPropertyIds.RangeValuePatternLargeChangePropertyId:
								return rangeValueProvider.LargeChange;

							case AutomationPropertyIds.RangeValuePatternSmallChangePropertyId:
								return rangeValueProvider.SmallChange;
						}
					}
					break;
				}

				case AutomationPatternIds.ScrollPatternId:
				{
					IScrollProvider scrollProvider = this.GetPatternProvider( patternId ) as IScrollProvider;

					if ( scrollProvider != null)
					{
						switch (propertyId)
						{
							case AutomationPropertyIds.ScrollPatternHorizontalScrollPercentPropertyId:
								return scrollProvider.HorizontalScrollPercent;

							case AutomationPropertyIds.ScrollPatternHorizontalViewSizePropertyId:
								return scrollProvider.HorizontalViewSize;

							case AutomationPropertyIds.ScrollPatternVerticalScrollPercentPropertyId:
								return scrollProvider.VerticalScrollPercent;

							case AutomationPropertyIds.ScrollPatternVerticalViewSizePropertyId:
								return scrollProvider.VerticalViewSize;

							case AutomationPropertyIds.ScrollPatternHorizontallyScrollablePropertyId:
								return scrollProvider.HorizontallyScrollable;

							case AutomationPropertyIds.ScrollPatternVerticallyScrollablePropertyId:
								return scrollProvider.VerticallyScrollable;
						}
					}

					break;
				}

				case AutomationPatternIds.ExpandCollapsePatternId:
				{
					IExpandCollapseProvider expandCollapseProvider = this.GetPatternProvider( patternId ) as IExpandCollapseProvider;

					// This pattern exposes a single property, so the id check replaces an inner
					// switch.
					if ( expandCollapseProvider != null && propertyId == AutomationPropertyIds.ExpandCollapsePatternExpandCollapseStatePropertyId )
					{
						return expandCollapseProvider.ExpandCollapseState;
					}
					break;
				}

				case AutomationPatternIds.GridPatternId:
				{
					IGridProvider gridProvider = this.GetPatternProvider( patternId ) as IGridProvider;

					if ( null != gridProvider ) 
					{
						switch ( propertyId )
						{
							case AutomationPropertyIds.GridPatternRowCountPropertyId:
								return gridProvider.RowCount;
							case AutomationPropertyIds.GridPatternColumnCountPropertyId:
								return gridProvider.ColumnCount;
						}
					}

					break;
				}

				case AutomationPatternIds.GridItemPatternId:
				{
					IGridItemProvider gridItemProvider = this.GetPatternProvider( patternId ) as IGridItemProvider;

					if (null != gridItemProvider)
					{
						switch ( propertyId )
						{
							case AutomationPropertyIds.GridItemPatternRowPropertyId:
								return gridItemProvider.Row;

							case AutomationPropertyIds.GridItemPatternColumnPropertyId:
								return gridItemProvider.Column;

							case AutomationPropertyIds.GridItemPatternRowSpanPropertyId:
								return gridItemProvider.RowSpan;

							case AutomationPropertyIds.GridItemPatternColumnSpanPropertyId:
								return gridItemProvider.ColumnSpan;

							case AutomationPropertyIds.GridItemPatternContainingGridPropertyId:
								// The containing grid is returned as the provider object the
								// interface supplies.
								return gridItemProvider.ContainingGrid;
						}
					}

					break;
				}

				case AutomationPatternIds.MultipleViewPatternId:
				{
					IMultipleViewProvider multipleViewProvider = this.GetPatternProvider( patternId ) as IMultipleViewProvider;

					if ( multipleViewProvider != null )
					{
						switch ( propertyId )
						{
							case AutomationPropertyIds.MultipleViewPatternCurrentViewPropertyId:
								return multipleViewProvider.CurrentView;

							case AutomationPropertyIds.MultipleViewPatternSupportedViewsPropertyId:
								// The supported views are returned as the array GetSupportedViews
								// gives.
								return multipleViewProvider.GetSupportedViews();
						}
					}
					break;
				}

				case AutomationPatternIds.WindowPatternId:
				{
					IWindowProvider windowProvider = this.GetPatternProvider( patternId ) as IWindowProvider;

					if ( null != windowProvider )
					{
						switch ( propertyId )
						{
							case AutomationPropertyIds.WindowPatternMaximizablePropertyId:
								return windowProvider.Maximizable;
							case AutomationPropertyIds.WindowPatternMinimizablePropertyId:
								return windowProvider.Minimizable;
							case AutomationPropertyIds.WindowPatternWindowVisualStatePropertyId:
								return windowProvider.VisualState;
							case AutomationPropertyIds.WindowPatternWindowInteractionStatePropertyId:
								return windowProvider.InteractionState;
							case AutomationPropertyIds.WindowPatternIsModalPropertyId:
								return windowProvider.IsModal;
							case AutomationPropertyIds.WindowPatternIsTopmostPropertyId:
								return windowProvider.IsTopmost;
						}
					}

					break;
				}

				case AutomationPatternIds.SelectionItemPatternId:
				{
					ISelectionItemProvider selectionItemProvider = this.GetPatternProvider( patternId ) as ISelectionItemProvider;

					if ( selectionItemProvider != null )
					{
						switch ( propertyId )
						{
							case AutomationPropertyIds.SelectionItemPatternIsSelectedPropertyId:
								return selectionItemProvider.IsSelected;

							case AutomationPropertyIds.SelectionItemPatternSelectionContainerPropertyId:
								return selectionItemProvider.SelectionContainer;
						}
					}

					break;
				}

				case AutomationPatternIds.DockPatternId:
				{
					IDockProvider dockProvider = this.GetPatternProvider( patternId ) as IDockProvider;

					// DockPosition is the only property read for this pattern.
					if ( dockProvider != null && propertyId == AutomationPropertyIds.DockPatternDockPositionPropertyId )
					{
						return dockProvider.DockPosition;
					}
					break;
				}

				case AutomationPatternIds.TablePatternId:
				{
					ITableProvider tableProvider = this.GetPatternProvider( patternId ) as ITableProvider;

					if ( tableProvider != null )
					{
						switch( propertyId )
						{
							case AutomationPropertyIds.TablePatternRowHeadersPropertyId:
								return tableProvider.GetRowHeaders();

							case AutomationPropertyIds.TablePatternColumnHeadersPropertyId:
								return tableProvider.GetColumnHeaders();
						}
					}
					break;
				}

				case AutomationPatternIds.TableItemPatternId:
				{
					ITableItemProvider tableItemProvider = this.GetPatternProvider( patternId ) as ITableItemProvider;

					if ( tableItemProvider != null )
					{
						switch( propertyId )
						{
							case AutomationPropertyIds.TableItemPatternRowHeaderItemsPropertyId:
								return tableItemProvider.GetRowHeaderItems();

							case AutomationPropertyIds.TableItemPatternColumnHeaderItemsPropertyId:
								return tableItemProvider.GetColumnHeaderItems();
						}
					}
					break;
				}

				case AutomationPatternIds.TogglePatternId:
				{
					IToggleProvider toggleProvider = this.GetPatternProvider( patternId ) as IToggleProvider;

					// ToggleState is the only property read for this pattern.
					if ( toggleProvider != null && propertyId == AutomationPropertyIds.TogglePatternToggleStatePropertyId )
					{
						return toggleProvider.ToggleState;
					}
					break;
				}

				case AutomationPatternIds.TransformPatternId:
				{
					ITransformProvider transformProvider = this.GetPatternProvider( patternId ) as ITransformProvider;

					if ( transformProvider != null)
					{
						switch (propertyId)
						{
							case AutomationPropertyIds.TransformPatternCanMovePropertyId:
								return transformProvider.CanMove;

							case AutomationPropertyIds.TransformPatternCanResizePropertyId:
								return transformProvider.CanResize;

							case AutomationPropertyIds.TransformPatternCanRotatePropertyId:
								return transformProvider.CanRotate;
						}
					}

					break;
				}
            }

            // Null tells the caller the property is not supported by this stub.
            return null;
        }
        
        // Raises a regular UIA event.
        //
        public virtual void RaiseUIAutomationEvent( AutomationEventIds automationEventId )
        {
			// Raises the event through Utilities with this stub's proxy as the source; reading
			// Provider creates the proxy if needed.
			Utilities.RaiseUIAutomationEvent( automationEventId, this.Provider );
        }

		public virtual void RaiseUIAutomationPropertyChangedEvent(AutomationPropertyIds propertyId, object oldValue, object newValue)
		{
			// The old and new values are passed as given; nothing here compares them.
			Utilities.RaiseAutomationPropertyChangedEvent( this.Provider, propertyId, oldValue, newValue );
		}

		/// <summary>
		/// This is called before every ItemStatus read. The default leaves the properties
		/// unchanged.
		/// </summary>
		protected virtual void RefreshCustomProperties(CustomProperties customProperties)
		{
		}

		private CustomProperties CustomProperties
		{
			get
			{
				// Created once, from the object identifier and a flag telling whether this stub is
				// a fragment root.
				if (null == this.customProperties)
				{
                    this.customProperties = new CustomProperties( this.GetObjectIdentifier(), this is FragmentRootUIAProviderStub );
				}
				return this.customProperties;
			}
		}

		internal Control MarshallingControl
        {
            get
            {
                // Querying again after disposal picks up a replacement control rather than
                // returning a dead one.
                if (this.marshallingControl == null || this.marshallingControl.IsDisposed)
                    this.marshallingControl = this.GetMarshallingControl();

                return this.marshallingControl;
            }
        }

		/// <summary>
		/// Gets the object as defined in the constructor.
		/// </summary>
		/// <remarks>
		/// <para class="body">Not used by this class but may be useful to subclasses.</para>
		/// </remarks>
		/// <seealso cref="FragmentUIAProviderStub(object)"/>
		public object Context
		{
			// This returns the object passed to the constructor, which is never null.
			get { return this.context; }
		}

        public string HelpText
        {
            // This returns only the explicitly set text; the fallback to GetDefaultHelpText
            // happens in GetPropertyValue.
            get { return this.helpText;  }
            set { this.helpText = value; }
        }

        /// <summary>
        /// Answer true if this stub provides a fallback provider.
        /// </summary>
        public virtual bool IsDelegatingProvider
        {
            // True hides this stub from navigation: parents substitute its children for it, and
            // its automation id becomes a bracketed prefix for its children's ids.
            get { return false; }
        }

        public string LocalizedControlType
        {
            // Set to null to go back to the control type's localized name.
            get { return this.localizedControlType;  }
            set { this.localizedControlType = value; }
        }
        
        public string Name
        {
            // Set to null to go back to GetDefaultName. Mnemonics are stripped only when the value
            // is reported, not when stored.
            get { return this.name;  }
            set { this.name = value; }
        }

        public IRawElementProviderFragment Provider
        {
            get 
            {
                // Created on first access through the virtual CreateProviderInstance, so
                // subclasses choose the proxy type.
                if ( this.provider == null )
                    this.provider = this.CreateProviderInstance();

                return this.provider;
            }
        }

        protected virtual IRawElementProviderFragment CreateProviderInstance()
        {
            // The root stub overrides this to create a root proxy instead.
            return new FragmentUIAProviderProxy( this );
        }

		protected virtual bool GetIsContentElement()
		{
			// Reported as IsContentElementPropertyId; true unless overridden.
			return true;
		}

		protected virtual bool GetIsControlElement()
		{
			// Reported as IsControlElementPropertyId; true unless overridden.
			return true;
		}

		/// <summary>
		/// Solicits AP pattern provider 
		/// </summary>
		/// <param name="patternId">The <see cref="AutomationPatternIds"/> member value of the supported interface.</param>
		/// <returns>If the instance supports the <see cref="AutomationPatternIds"/> in question the method returns the instance itself otherwise it returns null.</returns>
		/// <seealso cref="AutomationPatternIds"/>
        internal object GetPatternProvider( int patternId )
        {
            // Ids that are not members of AutomationPatternIds return null rather than being cast
            // to an undefined enum value.
            if ( !Enum.IsDefined(typeof(AutomationPatternIds), patternId) )
                return null;

            return this.GetPatternProvider( (AutomationPatternIds)patternId );
        }

		/// <summary>
		/// Solicits AP pattern provider 
		/// </summary>
		/// <param name="patternId">The <see cref="AutomationPatternIds"/> value of the supported interface.</param>
		/// <returns>If the instance supports the <see cref="AutomationPatternIds"/> in question the method returns the instance itself otherwise it returns null.</returns>
		/// <seealso cref="AutomationPatternIds"/>
		public virtual object GetPatternProvider( AutomationPatternIds patternId )
		{
			// Utilities.GetInterfaceType maps the id to a provider interface. For example, a
			// subclass that implements IValueProvider returns itself for ValuePatternId.
			InterfaceType interfaceType = Utilities.GetInterfaceType( patternId );

			// A null interface type, or one the stub's type does not implement, gives null.
			if ( null != interfaceType && interfaceType.IsAssignableFrom( this.GetType() ) )
				return this;

			return null;
		}

		/// <summary>
		/// Solicits AP property value
		/// </summary>
		/// <param name="propertyId">The <see cref="AutomationPropertyIds"/> value as defined by the automation peer.</param>
		/// <returns>The value of the property.</returns>
		/// <seealso cref="AutomationPropertyIds"/>
        public object GetPropertyValue( AutomationPropertyIds propertyId)
        {
			// Any property id not listed here, and any listed case that breaks out, returns null.
			switch ( propertyId )
            {
                case AutomationPropertyIds.ControlTypePropertyId:
                    return this.GetControlType().Id;

                case AutomationPropertyIds.LocalizedControlTypePropertyId:
                    return this.GetLocalizedControlTypeResolved();

                case AutomationPropertyIds.NamePropertyId:
                    // Mnemonic markers are stripped from the resolved name before it is reported.
                    return Infragistics.Win.Utilities.StripMnemonics( this.GetNameResolved() );

                case AutomationPropertyIds.AcceleratorKeyPropertyId:
                    return this.GetAcceleratorKey();

                case AutomationPropertyIds.AccessKeyPropertyId:
                    return this.GetAccessKey();

                case AutomationPropertyIds.HasKeyboardFocusPropertyId:
                    return this.GetHasKeyboardFocus();

                case AutomationPropertyIds.IsKeyboardFocusablePropertyId:
                    return this.GetIsKeyboardFocusable();

                case AutomationPropertyIds.IsEnabledPropertyId:
                    return this.GetIsEnabled();

                case AutomationPropertyIds.AutomationIdPropertyId:
                    return this.GetAutomationId();

                case AutomationPropertyIds.ClassNamePropertyId:
                    return this.GetClassName();

                case AutomationPropertyIds.HelpTextPropertyId:
                    return this.GetHelpTextResolved();

                case AutomationPropertyIds.ClickablePointPropertyId:
                    {
                        System.Windows.Point clickablePoint;
                        // Returns the point only when the override reports one; otherwise the case
                        // breaks and returns null.
                        bool hasClickablePoint = GetClickablePointInScreenCoords( out clickablePoint );

                        if ( hasClickablePoint )
                            return clickablePoint;
                    }
                    break;

                case AutomationPropertyIds.IsControlElementPropertyId:
                    return this.GetIsControlElement();

                case AutomationPropertyIds.IsContentElementPropertyId:
                    return this.GetIsContentElement();

                case AutomationPropertyIds.IsPasswordPropertyId:
                    return GetIsPassword();

                case AutomationPropertyIds.IsOffscreenPropertyId:
                    {
                        bool isOffScreen;
                        // Returns a value only when the override says the state is known;
                        // otherwise null.
                        bool knownOffscreenEvaluation = GetIsOffscreen(out isOffScreen);

                        if ( knownOffscreenEvaluation )
                            return isOffScreen;
                    }
                    break;

                case AutomationPropertyIds.OrientationPropertyId:
                    return GetOrientation();

                case AutomationPropertyIds.FrameworkIdPropertyId:
                    // A constant framework id for every stub.
                    return "WinForm";

                case AutomationPropertyIds.ItemStatusPropertyId:
                    return this.GetItemStatus();
                        
                case AutomationPropertyIds.ValuePatternValuePropertyId:
                case AutomationPropertyIds.ValuePatternIsReadOnlyPropertyId:
                    // Pattern properties are grouped by pattern, and QueryPatternProperty reads
                    // them from the matching interface.
                    return QueryPatternProperty(AutomationPatternIds.ValuePatternId, propertyId);
                
                case AutomationPropertyIds.RangeValuePatternValuePropertyId:
                case AutomationPropertyIds.RangeValuePatternIsReadOnlyPropertyId:
                case AutomationPropertyIds.RangeValuePatternMinimumPropertyId:
                case AutomationPropertyIds.RangeValuePatternMaximumPropertyId:
                case AutomationPropertyIds.RangeValuePatternLargeChangePropertyId:
                case AutomationPropertyIds.RangeValuePatternSmallChangePropertyId:
                    return QueryPatternProperty(AutomationPatternIds.RangeValuePatternId, propertyId);

                case AutomationPropertyIds.ScrollPatternHorizontalScrollPercentPropertyId:
                case AutomationPropertyIds.ScrollPatternHorizontalViewSizePropertyId:
                case AutomationPropertyIds.ScrollPatternVerticalScrollPercentPropertyId:
                case AutomationPropertyIds.ScrollPatternVerticalViewSizePropertyId:
                case AutomationPropertyIds.ScrollPatternHorizontallyScrollablePropertyId:
                case AutomationPropertyIds.ScrollPatternVerticallyScrollablePropertyId:
                    return QueryPatternProperty(AutomationPatternIds.ScrollPatternId, propertyId);

                case AutomationPropertyIds.SelectionPatternSelectionPropertyId:
                case AutomationPropertyIds.SelectionPatternCanSelectMultiplePropertyId:
                case AutomationPropertyIds.SelectionPatternIsSelectionRequiredPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.SelectionPatternId, propertyId);

                case AutomationPropertyIds.GridPatternRowCountPropertyId:
                case AutomationPropertyIds.GridPatternColumnCountPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.GridPatternId, propertyId);
                
                case AutomationPropertyIds.GridItemPatternRowPropertyId:
                case AutomationPropertyIds.GridItemPatternColumnPropertyId:
                case AutomationPropertyIds.GridItemPatternRowSpanPropertyId:
                case AutomationPropertyIds.GridItemPatternColumnSpanPropertyId:
                case AutomationPropertyIds.GridItemPatternContainingGridPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.GridItemPatternId, propertyId);
                
                case AutomationPropertyIds.DockPatternDockPositionPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.DockPatternId, propertyId);
                
                case AutomationPropertyIds.ExpandCollapsePatternExpandCollapseStatePropertyId:
                    return QueryPatternProperty(AutomationPatternIds.ExpandCollapsePatternId, propertyId);
                
                case AutomationPropertyIds.MultipleViewPatternCurrentViewPropertyId:
                case AutomationPropertyIds.MultipleViewPatternSupportedViewsPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.MultipleViewPatternId, propertyId);
                    
                case AutomationPropertyIds.WindowPatternMaximizablePropertyId:
                case AutomationPropertyIds.WindowPatternMinimizablePropertyId:
                case AutomationPropertyIds.WindowPatternWindowVisualStatePropertyId:
                case AutomationPropertyIds.WindowPatternWindowInteractionStatePropertyId:
                case AutomationPropertyIds.WindowPatternIsModalPropertyId:
                case AutomationPropertyIds.WindowPatternIsTopmostPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.WindowPatternId, propertyId);

                case AutomationPropertyIds.SelectionItemPatternIsSelectedPropertyId:
                case AutomationPropertyIds.SelectionItemPatternSelectionContainerPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.SelectionItemPatternId, propertyId);

                case AutomationPropertyIds.TablePatternRowHeadersPropertyId:
                case AutomationPropertyIds.TablePatternColumnHeadersPropertyId:
                case AutomationPropertyIds.TablePatternRowOrColumnMajorPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.TablePatternId, propertyId);
                
                case AutomationPropertyIds.TableItemPatternRowHeaderItemsPropertyId:
                case AutomationPropertyIds.TableItemPatternColumnHeaderItemsPropertyId:
                    return QueryPatternProperty(AutomationPatternIds.TableItemPatternId, propertyId);
                
                case AutomationPropertyIds.TogglePatternToggleStatePropertyId:
                    return QueryPatternProperty(AutomationPatternIds.TogglePatternId, propertyId);

                case AutomationPropertyIds.TransformPatternCanMovePropertyId:
                case AutomationPropertyIds.TransformPatternCanResizePropertyId:
                case AutomationPropertyIds.TransformPatternCanRotatePropertyId:
                    return QueryPatternProperty(AutomationPatternIds.TransformPatternId, propertyId);
            }

            return null;
        }

        public IRawElementProviderSimple GetHostRawElementProvider()
        {
			// A host provider is looked up only for a nonzero window handle, which by default only
			// the root stub supplies.
			IntPtr window = this.GetWindowHandle();

			if (window != IntPtr.Zero)
			{
				IRawElementProviderSimple host = AutomationInteropProvider.HostProviderFromHandle( window );

				return host;
			}

			return null;
        }

        internal ProviderOptions GetProviderOptions()
        {
            // Options are the same for every stub: server-side provider with COM threading.
            return  ProviderOptions.ServerSideProvider | 
                    ProviderOptions.UseComThreading;
        }

		/// <summary>
		/// Solicits the first child stub.
		/// </summary>
		/// <returns>The child or null if no children.</returns>
		/// <remarks>
		/// <para class="body">
		/// Clients should override the <see cref="FragmentUIAProviderStub.GetOrderedChildStubList"/> method and return an ordered list of child stubs instead of overriding GetFirstChild or GetLastChild.  This just makes the job a lot easier.
		/// </para>
		/// <para class="body">
		/// If the list of child stubs contains and null items they are not considered.
		/// </para>
		/// </remarks>
		/// <seealso cref="FragmentUIAProviderStub.GetOrderedChildStubList"/>
		/// <seealso cref="FragmentUIAProviderStub.GetLastChild"/>
		public virtual IRawElementProviderFragment GetFirstChild()
        {
            // The list is asked for anew on each call, and it shares its skipping rules with
            // GetLastChild and NavigateChildren.
            List<FragmentUIAProviderStub> childStubList = this.GetOrderedChildStubList();

            if (null != childStubList)
            {
                for (int i = 0; i < childStubList.Count; ++i)
                {
                    FragmentUIAProviderStub childStub = childStubList[i];
                    if (childStub != null)
                    {
                        if (childStub.IsDelegatingProvider)
                        {
                            // Example: list [null, D, E] where delegating D has children x and y.
                            // The null is skipped, and D is replaced by x. If D has no children, E
                            // is returned.
                            var nextChild = childStub.Provider.Navigate(NavigateDirection.FirstChild);
                            if ( null == nextChild )
                                continue;

                            return nextChild;
                        }
                        else
                            return childStub.Provider;
                    }
                }
            }

            return null;
        }

		/// <summary>
		/// Solicits the last child stub.
		/// </summary>
		/// <returns>The last child stub.</returns>
		/// <remarks>
		/// <para class="body">
		/// Clients should override the <see cref="FragmentUIAProviderStub.GetOrderedChildStubList"/> method and return an ordered list of child stubs instead of overriding GetFirstChild or GetLastChild.  This just makes the job a lot easier.
		/// </para>
		/// <para class="body">
		/// If the list of child stubs contains and null items they are not considered.
		/// </para>
		/// </remarks>
		/// <seealso cref="FragmentUIAProviderStub.GetOrderedChildStubList"/>
		/// <seealso cref="FragmentUIAProviderStub.GetFirstChild"/>
		public virtual IRawElementProviderFragment GetLastChild()
        {
            List<FragmentUIAProviderStub> childStubList = this.GetOrderedChildStubList();

            if (null != childStubList)
            {
                // Scans from the end. For the list [null, D, E], this returns E; with E removed,
                // it returns D's last child.
                for ( int i = childStubList.Count - 1; i >= 0; --i )
                {
                    FragmentUIAProviderStub childStub = childStubList[i];
                    if (childStub != null)
                    {
                        if (childStub.IsDelegatingProvider)
                        {
                            var nextChild = childStub.Provider.Navigate(NavigateDirection.LastChild);
                            if (null == nextChild)
                                continue;

                            return nextChild;
                        }
                        else
                            return childStub.Provider;
                    }
                }
            }

            return null;
        }

		/// <summary>
		/// Solicits the next sibling.
		/// </summary>
		/// <returns>The next sibling.</returns>
		public IRawElementProviderFragment GetNextSibling()
        {
            // Only the parent can place this stub among its siblings, so the move goes through the
            // parent's NavigateChildren. Without a parent stub, there is no sibling.
            FragmentUIAProviderStub parentRawProvider = this.GetParentStub();
            if ( parentRawProvider != null )
                return parentRawProvider.NavigateChildren( this, true );

            return null;
        }

		/// <summary>
		/// Solicits the previous sibling.
		/// </summary>
		/// <returns>The previous sibling.</returns>
		public IRawElementProviderFragment GetPreviousSibling()
        {
            // Same as GetNextSibling, but scanning backward in the parent's list.
            FragmentUIAProviderStub parentRawProvider = this.GetParentStub();
            if ( parentRawProvider != null )
                return parentRawProvider.NavigateChildren( this, false );

            return null;
        }

		/// <summary>
		/// Solicits the runtime id, if any.
		/// </summary>
		/// <returns>The runtime id of the object or null if not determined.</returns>
		internal int[] GetRuntimeId()
		{
			// A root stub never gets a runtime id, and nothing is cached for it.
			if (this is FragmentRootUIAProviderStub)
			{
				// The root does not serve a runtime id.
				//
				return null;
			}
			else
			{
				if ( null == this.runtimeId )
				{
					// Built once and cached, so repeated calls return the same array. It combines
					// the fixed prefix with a value from Utilities.GenerateNextRuntimeId.
					this.runtimeId = new int[] { 3/*RUNTIMEID_PREFIX*/, Utilities.GenerateNextRuntimeId() };
				}

				return this.runtimeId;
			}
		}

        internal Rect GetBoundingRect()
        {
            // The Rectangle from GetBoundingRectangle is converted to a Rect through Utilities.
            return Utilities.RectFromRectangle( this.GetBoundingRectangle() );
        }

        public virtual IRawElementProviderFragment [] GetEmbeddedFragmentRoots()
        {
            // Null by default; a subclass that hosts other fragment roots returns them here.
            return null;
        }

        public virtual void SetFocus()
        {
        }

        public IRawElementProviderFragment Navigate(NavigateDirection direction)
        {
			// Stays null for any direction not handled below.
			IRawElementProviderFragment nextProvider = null;

			// First computes the raw target, then adjusts it so that delegating proxies are never
			// returned.
			switch(direction)
            {
                case NavigateDirection.Parent:
					nextProvider = this.GetParent();
                    break;

                case NavigateDirection.NextSibling:
					nextProvider = this.GetNextSibling();
                    break;

				case NavigateDirection.PreviousSibling:
					nextProvider = this.GetPreviousSibling();
                    break;

				case NavigateDirection.FirstChild:
					nextProvider = this.GetFirstChild();
                    break;

				case NavigateDirection.LastChild:
					nextProvider = this.GetLastChild();
                    break;
            }

			FragmentUIAProviderProxy nextProxy = nextProvider as FragmentUIAProviderProxy;
			
            // Sibling moves skip delegating stubs on both sides: they leave through a delegating
            // parent and enter a delegating sibling.
            if ( (direction == NavigateDirection.PreviousSibling || direction == NavigateDirection.NextSibling) )
            {
            	if ( null == nextProxy )
				{
					// When no sibling proxy is found, the move continues from a delegating parent,
					// if there is one.
					FragmentUIAProviderStub parentStub = this.GetParentStub();
					// With no sibling found, the move continues from the delegating parent.
					// Example: c is the last child of delegating D. NextSibling from c finds
					// nothing, so D.Navigate(NextSibling) returns D's next sibling.
					if ( null != parentStub && parentStub.IsDelegatingProvider )
						return parentStub.Navigate(direction);
				}
				else if ( nextProxy.IsDelegatingProvider )
				{
					// A delegating sibling is entered instead of returned: moving forward lands on
					// its first child, moving backward on its last.
					return nextProxy.Navigate( direction == NavigateDirection.NextSibling ? NavigateDirection.FirstChild : NavigateDirection.LastChild );
				}
            }
			else
			{
				// For Parent and child moves, a delegating target is skipped by repeating the same
				// direction on it. Parent goes one level higher, and FirstChild descends into it.
				if ( null != nextProxy && nextProxy.IsDelegatingProvider )
					return nextProvider.Navigate(direction);

				return nextProvider;
			}


			// Reached by sibling moves that need no adjustment, or whose result is a
			// non-delegating proxy or null.
			return nextProvider;
        }
    }
}
