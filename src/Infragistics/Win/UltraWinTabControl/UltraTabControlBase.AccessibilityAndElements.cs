using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Collections;
using Infragistics.Shared;
using System.Diagnostics;
using System.ComponentModel.Design.Serialization;
using Infragistics.Win.Notifications;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.AppStyling;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Abstract base class for the <see cref="UltraTabControl"/> and the <see cref="UltraActiveTabControl"/> classes.
	/// </summary>
	public abstract partial class UltraTabControlBase : UltraControlBase, IImageListProvider, ISupportInitialize, INotificationBadgeSettingsOwner
	{
		#region Other Private Declaration

		/// <summary>
		/// Enumeration of images to be cached to improve draw performance.
		/// </summary>
		private enum CachedImageIndex
		{
			/// <summary>
			/// Ear mark in the top left for a note page (this is usually just a transparent image since the note page
			/// visual style draw the imagery separately).
			/// </summary>
			NotePageEarMarkTopLeft,
			/// <summary>
			/// Ear mark in the top right for a note page (this is usually just a transparent image since the note page
			/// visual style draw the imagery separately).
			/// </summary>
			NotePageEarMarkTopRight,
			/// <summary>
			/// Left arrow image used for the prev button
			/// </summary>
			ArrowLeft,
			/// <summary>
			/// Right arrow image used for the next button
			/// </summary>
			ArrowRight,
			/// <summary>
			/// Used as a starting point for derived controls that have additional images to cache
			/// </summary>
			NextIndex
		}

        #endregion // Other Private Declaration

		#region UltraTabControlBaseUIAutomationProviderStub class

		internal class UltraTabControlBaseUIAutomationProviderStub : UltraControlUIAProviderStub, ISelectionProvider
		{
			internal UltraTabControlBaseUIAutomationProviderStub(UltraTabControlBase ultraTabControlBase) : base(ultraTabControlBase)
			{
			}

			private UltraTabControlBase UltraTabControlBase
			{
				get { return UltraControl as UltraTabControlBase; }
			}

			#region Overrides

			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Tab;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}
					
			protected internal override System.Windows.Automation.OrientationType GetOrientation()
			{
				// Tabs on the top or bottom (Default, LeftTop, RightTop, LeftBottom, RightBottom)
				// form a horizontal row, while the TopLeft, TopRight, BottomLeft and BottomRight
				// values form a vertical strip, as this mapping shows.
				switch (this.UltraTabControlBase.TabOrientation)
				{
					case TabOrientation.Default:
					case TabOrientation.LeftTop:
					case TabOrientation.RightTop:
					case TabOrientation.LeftBottom:
					case TabOrientation.RightBottom:
						return System.Windows.Automation.OrientationType.Horizontal;
					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						return System.Windows.Automation.OrientationType.Vertical;
					default:
						return System.Windows.Automation.OrientationType.None;
				}		
			}

			#endregion Overrides

			#region GetPatternProvider

			/// <summary>
			///	<p class="body">This method is called by UIA to retrieve the specific pattern for the control. This 
			///	enables UIA to retrieve the appropriate interface for the given pattern that the control is supporting.
			///	Any unrecognized ids must be passed to the base class.</p>
			///	<seealso cref="AutomationPatternIds"/>
			/// </summary>
			///	<param name="patternId"></param>
			///	<returns></returns>
			public override object GetPatternProvider(AutomationPatternIds patternId)
			{
				// Scrolling is answered with a scroll provider built over the tab manager; every
				// other pattern goes to the base class.
				if (patternId == AutomationPatternIds.ScrollPatternId)
					return this.UIAScrollProvider;

				return base.GetPatternProvider(patternId);
			}

			#endregion GetPatternProvider

			/// <summary>
			/// <p class="body">Provider specific implementation.
			/// Gets the Tab Page instance that represents the first selectable child 
			/// in the control</p>
			/// </summary>
			/// <returns>An instance representing the desired child or null if no children exist.</returns>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
			{
				// Both first and last child come from the visible tabs collection's own automation
				// provider. With no collection, null is returned.
				IProvideUIAutomation first = this.UltraTabControlBase.VisibleTabs;
				if (null != first) 
					return first.UIAutomationProvider;

				return null;
			}

			/// <summary>
			/// <p class="body">Provider specific implementation.
			/// Gets Tab Page instance that represents the last selectable child 
			/// in the control. </p>
			/// </summary>
			/// <returns>An instance representing the desired child or null if no children exist.</returns>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
			{
				IProvideUIAutomation last = this.UltraTabControlBase.VisibleTabs;
				if (null != last) 
					return last.UIAutomationProvider;
				return null;
			}

			/// <summary>
			/// Returns the element that represents the clientPoint
			/// </summary>
			/// <param name="clientPoint">The point in client coordinates</param>
			/// <returns>An element whose UIAutomationProvider's IRawElementProviderSimple or IRawElementProviderFragment 
			/// representing the fragment at the point specified</returns>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
			{
				// A point inside a tab item or a tab item button resolves to that tab's provider;
				// any other point falls back to the base lookup.
				UIElement element = this.UltraTabControlBase.UIElement.ElementFromPoint(clientPoint);
				if (element != null)
				{
					ITabItem tabItem = null;

					TabItemUIElement tabItemElem = element.GetAncestor(typeof(TabItemUIElement)) as TabItemUIElement;
					if (tabItemElem != null)
						tabItem = tabItemElem.TabItem;

					if (tabItem == null)
					{
						TabItemButtonUIElement tbiElem = element.GetAncestor(typeof(TabItemButtonUIElement)) as TabItemButtonUIElement;
						if (tbiElem != null)
							tabItem = tbiElem.TabItem;
					}

					if (tabItem != null)
					{
						IProvideUIAutomation proivder = tabItem as IProvideUIAutomation;
						if (proivder != null)
							return proivder.UIAutomationProvider;
					}
				}

				return base.ElementProviderFromPoint (clientPoint);
			}
	
			TabManager.TabManagerScrollProvider uiaScrollProvider = null;
			
			#region UIAScrollProvider
			public TabManager.TabManagerScrollProvider UIAScrollProvider
			{
				get 
				{
					// The scroll provider is created on first request and reused after that.
					if (this.uiaScrollProvider == null)
						this.uiaScrollProvider = new TabManager.TabManagerScrollProvider(this.UltraTabControlBase.TabManager);

					return this.uiaScrollProvider;
				}
			}
			#endregion //UIAScrollProvider

			#region ISelectionProvider implementation

			bool ISelectionProvider.CanSelectMultiple
			{
				get { return false;	}
			}

			IRawElementProviderSimple[] ISelectionProvider.GetSelection()
			{
				// Only one tab can be selected, so the array holds at most one provider. With no
				// selected tab, null is returned instead of an empty array.
				if (this.UltraTabControlBase.SelectedTab != null)
				{
					List<IRawElementProviderSimple> selectedItems = new List<IRawElementProviderSimple>();
					selectedItems.Add(this.UltraTabControlBase.SelectedTab.AutomationProviderStub.Provider);
					return selectedItems.ToArray();
				}
				return null;
				
			}

			bool ISelectionProvider.IsSelectionRequired
			{
				// Selection is reported as required, which matches single-tab selection.
				get { return true; }
			}

			#endregion //ISelectionProvider implementation


		}

		#endregion // UltraTabControlBaseUIAutomationProviderStub class

		#region TabControlBaseAccessibleObject

		/// <summary>
		/// AccessibleObject associated with tab control classes
		/// </summary>
		protected partial class TabControlBaseAccessibleObject : UltraControlAccessibleObject
		{
			#region TabControlBaseAccessibleObject Properties

			/// <summary>
			/// Returns the associated tab control
			/// </summary>
			public UltraTabControlBase TabControlBase { get { return this.tabControlBase; } }

			#endregion TabControlBaseAccessibleObject Properties

			#region TabControlBaseAccessibleObject Overrides

			/// <summary>
			/// Returns the number of accessible children
			/// </summary>
			/// <returns>Number of children</returns>
			public override int GetChildCount()
			{
				// accessible object count is the number of visible tabs plus the base
				int cbAccessibleObjectCount =  TabControlBase.VisibleTabs.Count + base.GetChildCount();

				// include a virtual accessible object for each scroll bar
				Infragistics.Win.UltraWinTabs.ScrollButtonTypes scrollButtonTypes = this.tabControlBase.TabManager.ScrollButtonTypesResolved;
				if(scrollButtonTypes != ScrollButtonTypes.None)
					cbAccessibleObjectCount++;		// only one virtual object for both next and prev

				// include a virtual accessible object for the close button
				Infragistics.Win.UltraWinTabs.TabCloseButtonLocation closeButtonLocation = this.TabControlBase.CloseButtonLocationResolved;
				if (closeButtonLocation == UltraWinTabs.TabCloseButtonLocation.HeaderArea)
					cbAccessibleObjectCount++;

				return cbAccessibleObjectCount;
			}

			/// <summary>
			/// Returns object that currently has the input focus
			/// </summary>
			/// <returns>An object implementing IAccessible</returns>
			public override AccessibleObject GetFocused()
			{
				if (this.tabControlBase.Focused)
				{
					// return the active tab if the control has focus
					Debug.Assert(TabControlBase.ActiveTab != null);

					return TabControlBase.ActiveTab.AccessibilityObject;
				}

				// the control doesn't have the focus
				return null;
			}

			/// <summary>
			/// Returns the currently selected object
			/// </summary>
			/// <returns>An object implementing IAccessible</returns>
			public override AccessibleObject GetSelected()
			{
				if (TabControlBase.SelectedTab != null)
					return TabControlBase.SelectedTab.AccessibilityObject;

				return null;
			}

			/// <summary>
			/// Returns an AccessibleObject at a given point
			/// </summary>
			/// <param name="x">Horizontal coordinate in screen coordinates</param>
			/// <param name="y">Vertical coordinate in screen coordinates</param>
			/// <returns>Accessible object (either child or self)</returns>
			public override AccessibleObject HitTest(int x, int y)
			{
				AccessibleObject accessibleObject = base.HitTest(x, y);

				// check whether the passed in object is something other than a child of 'this'
				if (accessibleObject != this)
					return accessibleObject;

				// not a child of 'this', the point must be in the client area so get the element associated
				// with that position
				UIElement elemBase = this.tabControlBase.UIElement;
				if (null == elemBase)
					return null;		// something is wrong so return null

				return elemBase.HitTest(x, y);
			}

			/// <summary>
			/// Locates an accessible object based on a navigation request
			/// </summary>
			/// <param name="navdir">Navigation specifier</param>
			/// <returns>Accessible object</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				return base.Navigate(navdir);
			}
			#endregion TabControlBaseAccessibleObject Overrides

			#region TabControlBaseAccessibleObject Properties

			/// <summary>
			/// Returns the accessible role
			/// </summary>
			public override AccessibleRole Role
			{
				get 
				{ 
					// if the app gave us a role, return it
					if (this.tabControlBase.AccessibleRole != AccessibleRole.Default)
						return base.Role;
					
					// tab controls should use the PageTabList role.
					//
					return AccessibleRole.PageTabList;
				}
			}

			/// <summary>
			/// Returns the state of the object
			/// </summary>
			public override AccessibleStates State
			{
				get 
				{ 
					AccessibleStates states = AccessibleStates.None;

					// check the basic states
					if (this.tabControlBase.Enabled == false)
						states |= AccessibleStates.Unavailable;
					else if (this.tabControlBase.Visible)
					{
						states |= AccessibleStates.Focusable;

						// check whether this control has the focus
						if (this.tabControlBase.Focused)
							states |= AccessibleStates.Focused;
					}
					else
						states |= AccessibleStates.Invisible;

					if (this.Bounds.IsEmpty)
						states |= AccessibleStates.Offscreen;

					return states;
				}
			}
			#endregion TabControlBaseAccessibleObject Properties
		}
		#endregion //TabControlBaseAccessibleObject
	}

	#region UltraTabControlKeyActionMapping Class

	/// <summary>
	/// Defines a mapping between <see cref="System.Windows.Forms.Keys"/> and <see cref="UltraTabControlAction"/>.
	/// </summary>
	public class UltraTabControlKeyActionMapping : KeyActionMappingBase
	{
		/// <summary>
		/// Creates a new instance of the <see cref="UltraTabControlKeyActionMapping"/> instance.
		/// </summary>
		/// <param name="keyCode"><see cref="System.Windows.Forms.Keys">Key</see> that triggers an action</param>
		/// <param name="actionCode"><see cref="UltraTabControlAction"></see> to be triggered.</param>
		/// <param name="statesDisallowed"><see cref="UltraTabControlStates"/> in which the action will _not_ be triggered.</param>
		/// <param name="statesRequired"><see cref="UltraTabControlStates"/> in which the action <b>will</b> be triggered.</param>
		/// <param name="specialKeysDisallowed">Special keys that are disallowed.</param>
		/// <param name="specialKeysRequired">Special keys that are required.</param>
		public UltraTabControlKeyActionMapping( Keys keyCode, UltraTabControlAction actionCode, UltraTabControlStates statesDisallowed,
										UltraTabControlStates statesRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired )
									:base( keyCode, actionCode, (long)statesDisallowed, (long)statesRequired, specialKeysDisallowed, specialKeysRequired )
		{
		}

		/// <summary>
		/// Gets/sets an <see cref="UltraTabControlAction">UltraTabControlAction</see> that will be performed whenever the
		/// <see cref="KeyCode">KeyCode</see> and all other restrictions are met.
		/// </summary>
		public UltraTabControlAction ActionCode { get { return (UltraTabControlAction)base.ActionCode ;} set{ if( !Enum.IsDefined( typeof( UltraTabControlAction ), value ) ) throw new ArgumentException( SR.GetString( "LE_V2_Exception_12" ) ) ; base.ActionCode = value ;} }

		/// <summary>
		/// Gets/sets the <see cref="UltraTabControlStates">UltraTabControlState(s)</see> that must <b>not</b> be in effect for the 
		/// <see cref="ActionCode"/> to be triggered.
		/// </summary>
		public UltraTabControlStates StateDisallowed { get { return (UltraTabControlStates)base.StateDisallowed ;} set{ base.StateDisallowed = (long)value ;} }

		/// <summary>
		/// Gets/sets the <see cref="UltraTabControlStates">UltraTabControlState(s)</see> that must be in effect for the 
		/// <see cref="ActionCode"/> to be triggered.
		/// </summary>
		public UltraTabControlStates StateRequired { get { return (UltraTabControlStates)base.StateRequired ;} set{ base.StateRequired = (long)value ;} }
	}

	#endregion // UltraTabControlKeyActionMapping Class

	#region UltraTabControlKeyActionMappingsCollection Class

	/// <summary>
	/// Collection class that is used to hold onto the key action mappings of the tab control.
	/// </summary>
	public class UltraTabControlKeyActionMappingsCollection : KeyActionMappingsBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraTabControlKeyActionMappingsCollection"></see> class.
		/// </summary>
		public UltraTabControlKeyActionMappingsCollection() : base( 30 ){}

		/// <summary>
		/// Loads the default key action mappings.
		/// </summary>
		override public void LoadDefaultMappings()
		{
			UltraTabControlKeyActionMapping[] featureMappings = new UltraTabControlKeyActionMapping[]
				{
					// Navigation
					//
					new UltraTabControlKeyActionMapping( Keys.Up,UltraTabControlAction.NavigateUp, 0, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),
					new UltraTabControlKeyActionMapping( Keys.Down,UltraTabControlAction.NavigateDown, 0, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),
					new UltraTabControlKeyActionMapping( Keys.Left,UltraTabControlAction.NavigateLeft, 0, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),
					new UltraTabControlKeyActionMapping( Keys.Right,UltraTabControlAction.NavigateRight, 0, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),

					new UltraTabControlKeyActionMapping( Keys.Home,UltraTabControlAction.NavigateToFirstTab, 0, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),
					new UltraTabControlKeyActionMapping( Keys.End,UltraTabControlAction.NavigateToLastTab, 0, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),
					new UltraTabControlKeyActionMapping( Keys.Prior,UltraTabControlAction.NavigatePageUp, 0, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),
					new UltraTabControlKeyActionMapping( Keys.Next,UltraTabControlAction.NavigatePageDown, 0, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),

					// Selecting
					//
					new UltraTabControlKeyActionMapping( Keys.Space,UltraTabControlAction.SelectActiveTab, UltraTabControlStates.ActiveTabIsSelected, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),
					new UltraTabControlKeyActionMapping( Keys.Return,UltraTabControlAction.SelectActiveTab, UltraTabControlStates.ActiveTabIsSelected, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, 0 ),

					new UltraTabControlKeyActionMapping( Keys.Tab,UltraTabControlAction.NavigateNextTab, UltraTabControlStates.WizardStyle, UltraTabControlStates.TabsDisplayed, SpecialKeys.AltShift, SpecialKeys.Ctrl ),
					new UltraTabControlKeyActionMapping( Keys.Tab,UltraTabControlAction.NavigatePreviousTab, UltraTabControlStates.WizardStyle, UltraTabControlStates.TabsDisplayed, SpecialKeys.Alt, SpecialKeys.ShiftCtrl ),

					// Close active tab
					new UltraTabControlKeyActionMapping( Keys.W, UltraTabControlAction.CloseActiveTab, 0, UltraTabControlStates.TabsDisplayed | UltraTabControlStates.ActiveTabCanBeClosed, SpecialKeys.AltShift, SpecialKeys.Ctrl),

				};

			for ( int i = 0; i < featureMappings.Length; i++ )
				this.Add( featureMappings[i] );

			return;
		}

		/// <summary>
		/// Abstract factory method to be overridden by derived classes that allow for the creation of a
		/// <see cref="ActionStateMappingsCollection">hash table collection</see> of <b>UltraTabControlActions</b>
		/// that map to <b>UltraTabControlStates</b> in which the action is not available.
		/// </summary>
		/// <returns>An <see cref="ActionStateMappingsCollection">hash table collection</see> that maps
		/// <b>UltraTabControlActions</b> to <b>UltraTabControlStates</b>.</returns>
		override protected ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			ActionStateMapping[] stateMappings = new ActionStateMapping[] 
				{
					// default handling is fine for these actions, so we need to add them to
					// remove the UltraGridState.AllCanBeActive that they are getting from 
					// the base version
					new ActionStateMapping( UltraTabControlAction.ActivateFirstTab,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.ActivateLastTab,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.ActivateNextTab,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.ActivatePreviousTab,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.ActivateTabNextPage,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.ActivateTabNextRow,  0 , (long)UltraTabControlStates.SingleRowTabDisplay ), 
					new ActionStateMapping( UltraTabControlAction.ActivateTabPreviousPage,  0 , 0), 
					new ActionStateMapping( UltraTabControlAction.ActivateTabPreviousRow,  0 , (long)UltraTabControlStates.SingleRowTabDisplay ), 
					new ActionStateMapping( UltraTabControlAction.NavigateDown,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigateLeft,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigateNextRow,  0 , (long)UltraTabControlStates.SingleRowTabDisplay ), 
					new ActionStateMapping( UltraTabControlAction.NavigateNextTab,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigatePageDown,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigatePageUp,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigatePreviousRow,  0 , (long)UltraTabControlStates.SingleRowTabDisplay ), 
					new ActionStateMapping( UltraTabControlAction.NavigatePreviousTab,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigateRight,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigateToFirstTab,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigateToLastTab,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.NavigateUp,  0 , 0 ), 
					new ActionStateMapping( UltraTabControlAction.SelectActiveTab, 0, 0 ),
 					new ActionStateMapping( UltraTabControlAction.SelectFirstTab,  0, 0 ),
 					new ActionStateMapping( UltraTabControlAction.SelectLastTab,  0, 0 ),
 					new ActionStateMapping( UltraTabControlAction.SelectNextTab,  0, 0 ),
 					new ActionStateMapping( UltraTabControlAction.SelectPreviousTab,  0, 0),
 					new ActionStateMapping( UltraTabControlAction.SelectTabNextPage,  0, 0 ),
 					new ActionStateMapping( UltraTabControlAction.SelectTabNextRow,  0, (long)UltraTabControlStates.SingleRowTabDisplay ),
 					new ActionStateMapping( UltraTabControlAction.SelectTabPreviousPage,  0, 0 ),
 					new ActionStateMapping( UltraTabControlAction.SelectTabPreviousRow,  0, (long)UltraTabControlStates.SingleRowTabDisplay ),

					new ActionStateMapping( UltraTabControlAction.CloseActiveTab,  0, (long)UltraTabControlStates.NoTabCanBeClosed ),
					};
				
			return new ActionStateMappingsCollection( stateMappings );  
		}

		/// <summary>
		/// Gets/sets an <see cref="UltraTabControlKeyActionMapping">UltraTabControlKeyActionMapping</see> instance at the specified index.
		/// </summary>
		public UltraTabControlKeyActionMapping this[ int index ]
		{
			get
			{
				// Mappings load on first access, so every accessor checks them before touching the
				// list.
				this.VerifyMappingsAreLoaded();

				return (UltraTabControlKeyActionMapping)this.GetItem( index );
			}

			set
			{
				this.VerifyMappingsAreLoaded();

				this.List[ index ] = value;
			}

		}

		/// <summary>
		/// Returns a <see cref="UltraTabControlKeyActionMappingEnumerator">UltraTabControlKeyActionMappingEnumerator</see> instance suitable
		/// for enumerating the elements of the collection.
		/// </summary>
		/// <returns>An enumerator suitable for enumerating this collection.</returns>
		public UltraTabControlKeyActionMappingEnumerator GetEnumerator()
		{
			this.VerifyMappingsAreLoaded();

			return new UltraTabControlKeyActionMappingEnumerator( this );
		}

		/// <summary>
		/// Determines whether an action is allowed given the current state of the UltraTabControl.
		/// </summary>
		/// <param name="actionCode">An <see cref="UltraTabControlAction"/> instance for the action to be check.</param>
		/// <param name="currentState">An <see cref="UltraTabControlStates"/> instance indicating the current state of the UltraTabControl.</param>
		/// <returns>True if the action is allowed.</returns>
		/// <seealso cref="KeyActionMappingsBase.IsActionAllowed(System.Enum,long)"/>
		public bool IsActionAllowed(UltraTabControlAction actionCode, UltraTabControlStates currentState)
		{
			// The state is narrowed to int before being passed to the base overload, so state
			// flags above the 32-bit range are lost.
			return this.IsActionAllowed(actionCode, (int)currentState);
		}
		/// <summary>
		/// Copies the <see cref="UltraTabControlKeyActionMapping"/> elements to an existing one-dimensional System.Array, starting at the index specified in arrayIndex.
		/// </summary>
		/// <param name="array">The one-dimensional System.Array that is the destination of the elements copied from <see cref="KeyActionMappingsBase"/>. The System.Array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array where copying begins.</param>
		/// <exception cref="System.ArgumentNullException">array is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">arrayIndex is less than zero.</exception>
		/// <exception cref="System.ArgumentException"> -or- The number of elements in <see cref="KeyActionMappingsBase"/> plus indexIs greater than the available space from arrayIndex to the end of the array.</exception>
		public void CopyTo(UltraTabControlKeyActionMapping[] array, int index)
		{
			VerifyMappingsAreLoaded();
			base.CopyTo(array, index);
		}

		/// <summary>
		/// A type-safe enumerator for <see cref="UltraTabControlKeyActionMappingsCollection"/>'s elements.
		/// </summary>
		public class UltraTabControlKeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Creates the <b>UltraTabControlKeyActionMappingEnumerator</b> for an <see cref="UltraTabControlKeyActionMappingsCollection">UltraTabControlKeyActionMappingsCollection</see>.
			/// </summary>
			/// <param name="mappings">The <b>UltraTabControlKeyActionMappingsCollection</b> for which to get the enumerator.</param>
			public UltraTabControlKeyActionMappingEnumerator( UltraTabControlKeyActionMappingsCollection mappings ) : base( mappings ){ }

			/// <summary>
			/// Returns the current <see cref="UltraTabControlKeyActionMapping">UltraTabControlKeyActionMapping</see> in the associated <see cref="UltraTabControlKeyActionMappingsCollection">UltraTabControlKeyActionMappingsCollection</see>.
			/// </summary>
			public UltraTabControlKeyActionMapping Current
			{
				get
				{
					return (UltraTabControlKeyActionMapping)((IEnumerator)this).Current;
				}
			}
		}
	}

	#endregion // UltraTabControlKeyActionMappingsCollection Class

	#region UltraTabControlUIElement Class

	/// <summary>
	/// Main UI element for the control.
	/// </summary>
	public class UltraTabControlUIElement : ControlUIElementBase
	{
		private UltraTabControlBase tabControl = null;

		private NotePageEarMarkUIElement leftEarMarkUIElement = null;
		private NotePageEarMarkUIElement rightEarMarkUIElement = null;
		private WizardNavigationUIElement wizardUIElement = null;
		private TabPageNumberUIElement pageNumberElement = null;

		// overridden elements protected by the TabManager
		private UIElement tabAreaUIElement = null;
		private TabPageAreaUIElement tabPageAreaUIElement = null;
        
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tabControl">TabControl for which this UIElement is created.</param>
		public UltraTabControlUIElement (UltraTabControlBase tabControl) :
			base (tabControl, tabControl, true)
		{
			this.tabControl = tabControl;
		}

		#region BorderStyle

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// NotePage draws a raised border and VisualStudio2005 a solid one; every other
				// style draws no border.
				if (this.tabControl.StyleResolved == UltraTabControlStyle.NotePage)
					return UIElementBorderStyle.Raised;
				if (this.tabControl.StyleResolved == UltraTabControlStyle.VisualStudio2005)
					return UIElementBorderStyle.Solid;

				return UIElementBorderStyle.None;
			}
		}

		#endregion // BorderStyle

		/// <summary>
		///	Returns the state or state mask representing the current state of the control.
		/// </summary>
		protected override long CurrentState
		{
			get
			{
				return (long)this.tabControl.CurrentState;
			}
		}

		#region DrawBackColor

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// If there is a tab area element, it will draw
			// the background color.
			//
			UIElement element = this.GetDescendant(typeof(TabPageAreaUIElement)) as TabPageAreaUIElement;

			if (element == null)
				base.DrawBackColor (ref drawParams);
		}

		#endregion //DrawBackColor

		#region DrawImageBackground

		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// If there is a tab page area element, it will draw
			// the background image.
			//
			UIElement element = this.GetDescendant(typeof(TabPageAreaUIElement)) as TabPageAreaUIElement;

			if (element == null)
				base.DrawImageBackground (ref drawParams);
		}

		#endregion //DrawImageBackground

		/// <summary>
		/// Sets up the element's appearance.
		/// </summary>
		/// <param name="appearance">The appearance object to set.</param>
		/// <param name="requestedProps">A bit field containing properties required for resolution.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// make sure the control is not in the process of being disposed
			if (!(this.tabControl.Disposing ||
				this.tabControl.IsDisposed) )
			{
				// use the native implementation to resolve the props
				requestedProps &= (~AppearancePropFlags.AllRender);
				requestedProps &= ~AppearancePropFlags.Image;
				this.tabControl.ResolveClientAreaAppearance( ref appearance, ref requestedProps );
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#region KeyActionMappings

		/// <summary>
		/// Returns the _UltraTabControlKeyActionMappings_ instance used to map keystrokes to actions. Never returns null.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get { return this.tabControl.KeyActionMappings; }
		}
		#endregion // KeyActionMappings

		#region OnPreMouseDown

		/// <summary>
		/// Handles the mouse button being clicked.
		/// </summary>
		/// <param name="msgInfo">Information about the mouse message.</param>
		/// <returns>True to cancel any further message processing.</returns>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			UIElement element = ElementFromPoint(new Point(msgInfo.X, msgInfo.Y));
			// A right-button press never takes focus or cancels the message.
			if (element != null && msgInfo.Buttons != MouseButtons.Right)
			{
				UltraTab tab = element.GetContext(typeof(UltraTab), true) as UltraTab;

				// Make sure we have the focus
				//
				if (tab != null &&
					this.tabControl.Enabled &&
					!this.tabControl.Focused)
				{
					// we should set focus only if we're allowed to
					if (false == this.tabControl.InternalSetFocus())
						return true;

					// If the mouse down didn't set focus, then cancel the mouse down to 
					// allow subsequent processing to cause the control to zorder.
					// In design mode the mouse down is not cancelled.
					//
					if (false == this.tabControl.ContainsFocus && false == this.tabControl.IsDesignMode)
						return true;
				}
			}

			return false;
		}
		#endregion // OnPreMouseDown

		#region PerformKeyAction

		/// <summary>
		/// Performs a specified action.
		/// </summary>
		/// <param name="actionCode">The <see cref="UltraTabControlAction">action</see> to perform.</param>
		/// <param name="shiftKeyDown">Indicates whether the shift key is down.</param>
		/// <param name="ctlKeyDown">Indicates whether the ctl key is down.</param>
		/// <returns>True if the action succeeded, false otherwise.</returns>
		protected override bool PerformKeyAction(System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			// The shift and control flags are ignored; the action code alone decides what the
			// control does.
			return this.tabControl.PerformAction((UltraTabControlAction)actionCode);
		}

		#endregion // PerformKeyAction

		#region PositionChildElements

		/// <summary>
		/// Initializes child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// No layout while the control is disposing or disposed, because the lazily created
			// child elements would be rebuilt against a dead control.
			if (this.tabControl.IsDisposed || this.tabControl.Disposing)
				return;

			// Child elements are rebuilt on every layout, so each branch below adds only what the
			// current style and design mode call for.
			this.ChildElements.Clear();

			UltraTab selectedTab = this.tabControl.SelectedTab;

			// The the client rect of the element which has some borders subtracted
			// from it - we need to subtract some additional
			// space for stuff drawn by the ultra tab control itself 
			Rectangle rect = this.RectInsideBorders;
			Rectangle childRect = rect;					

			switch( this.tabControl.StyleResolved )
			{
				case UltraTabControlStyle.NotePage:
					if (this.tabControl.IsDesignMode)
					{
						// Design-time wizard strip: 84 pixels of navigation plus two ear-mark
						// widths, 15 high, pinned to the top-right corner. With a 16-pixel ear
						// mark that is 84 + 32 = 116 wide.
						childRect.Width = 84 + ( 2 * TabControl.NotePageEarMarkTopRight.Size.Width );
						childRect.Height = 15;
						childRect.Y = rect.Y;
						childRect.X = rect.Right - childRect.Width;

						this.WizardUIElement.Rect = childRect;
						this.ChildElements.Add( this.WizardUIElement );
					}
					// The note page style adds the design-time wizard strip here; the page area
					// and tab header elements are laid out below.
					break;
				
				case UltraTabControlStyle.VisualStudio2005:
				case UltraTabControlStyle.VisualStudio2003:
					if (this.tabControl.IsDesignMode)
					{
						childRect.Width = 84;
						childRect.Height = 15;
						childRect.Y = rect.Y;
						childRect.X = rect.Right - childRect.Width;

						this.PageNumberElement.Rect = childRect;
						this.ChildElements.Add( this.PageNumberElement );
					}

					// ear marks
					if (this.tabControl.Tabs.Count > 0)
					{
						if (this.tabControl.SelectedTab != null || this.tabControl.IsDesignMode)
						{
							// don't bother drawing at the far left if the selected tab is the first tab
							if (this.tabControl.SelectedTab != null && (this.tabControl.IsDesignMode && this.tabControl is UltraTabControl || this.tabControl.SelectedTab != this.tabControl.VisibleTabs.FirstSelectableTab))
							{
								childRect = rect;
								childRect.Size = TabControl.NotePageEarMarkTopLeft.Size;

								//Adjusting the Size by the current touch Scale
								childRect.Size = AdjustForTouchMode(childRect.Size);

								LeftEarMarkUIElement.Rect = childRect;
								this.ChildElements.Add( LeftEarMarkUIElement );
							}
						}

						// don't bother drawing at the far right if the selected tab is the last tab
						if (this.tabControl.SelectedTab == null || this.tabControl.SelectedTab != this.tabControl.VisibleTabs.LastSelectableTab)
						{

						// childRect may still hold the left ear-mark or page-number rectangle, so
						// size, Y and X are all reset here.
						childRect.Size = TabControl.NotePageEarMarkTopRight.Size;

						//Adjusting the Size by the current touch Scale
						childRect.Size = AdjustForTouchMode(childRect.Size);

						childRect.Y = rect.Y;
						childRect.X = rect.Right - childRect.Width;
						if (this.tabControl.IsDesignMode)
						{
							// In design mode the page number strip occupies the rightmost 84
							// pixels at the top, so the right ear mark is shifted 86 pixels left
							// to sit beside it with a 2-pixel gap.
							childRect.Offset(-86,0);
						}
						RightEarMarkUIElement.Rect = childRect;
						this.ChildElements.Add( RightEarMarkUIElement );
					}
					}
					// The Visual Studio styles add ear marks and the design-time page number
					// here; the page area and tab header are laid out below.
					break;
			}

			// set the rect of the tab header area to the same width as its
			// contained scroll button area element
			Rectangle tabHeaderRect = this.tabControl.TabHeaderAreaRect;
			Rectangle childPageRect = rect;

			// adjust the rect of the client area if the tabs are visible
			// Make sure they are actually visible. They may not be.
			//
			if (tabControl.Tabs.VisibleTabsCount > 0)
			{
				// set the point at which the child page area element should be
				// positioned
				UIElementBorderWidths borderWidths = this.TabPageAreaUIElement.GetBorderWidths(this.TabPageAreaUIElement.BorderStyle, System.Windows.Forms.Border3DSide.Top);
				int border = borderWidths.Top;

				switch(this.tabControl.TabOrientation)
				{
					case TabOrientation.Default:
					case TabOrientation.LeftTop:
					case TabOrientation.RightTop:
						// Tabs on top: the page area is shortened by the header height and moved
						// down by the same amount, less the page area's top border width so the
						// header overlaps that border. A 24-pixel header with a 1-pixel border
						// moves the page down 23 pixels.
						childPageRect.Height -= (tabHeaderRect.Height - border);
						childPageRect.Y += (tabHeaderRect.Height - border);
						break;
					case TabOrientation.LeftBottom:
					case TabOrientation.RightBottom:
						// Tabs along the bottom: only the height shrinks, since the header sits
						// below the page area.
						childPageRect.Height -= (tabHeaderRect.Height - border);
						break;
					case TabOrientation.TopLeft:
					case TabOrientation.BottomLeft:
						// Tabs on the left: the page area is narrowed by the header width less the
						// border and shifted right by the same amount.
						childPageRect.Width -= (tabHeaderRect.Width - border);
						childPageRect.X += (tabHeaderRect.Width - border);
						break;
					case TabOrientation.TopRight:
					case TabOrientation.BottomRight:
						// Tabs on the right: only the width shrinks, since the header sits to the
						// right of the page area.
						childPageRect.Width -= (tabHeaderRect.Width - border);
						break;
				}
			}

			// The page area is added before the tab header area, so the header is the later child
			// element.
			this.TabPageAreaUIElement.Rect = childPageRect;
			this.ChildElements.Add( this.TabPageAreaUIElement );		

			// create and set the rect of the tab header area element
			this.TabAreaUIElement.Rect = tabHeaderRect;
			this.ChildElements.Add( this.TabAreaUIElement );		
		}

		#endregion // PositionChildElements

		#region RightToLeft
		
		/// <summary>
		/// Returns whether the control is right to left.
		/// </summary>
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get { return this.Control.RightToLeft; }
		}
		#endregion //RightToLeft
        
		#region UIRole

		/// <summary>
		/// Returns the <see cref="UIRole"/> for the element.
		/// </summary>
		public override UIRole UIRole 
		{
			get{ return StyleUtils.GetMainRole(this.TabControl); }
		}
		#endregion // UIRole

		#region TabControl

		/// <summary>
		/// Returns the ultra tab control that the element is associated with.
		/// </summary>
		public UltraTabControlBase TabControl { get { return this.tabControl; } }
		#endregion // TabControl

		#region LeftEarMarkUIElement

		private NotePageEarMarkUIElement LeftEarMarkUIElement
		{
			get
			{
				// Child elements are created on first use and recreated if they have been
				// disposed; the same pattern applies to each child element property below.
				if (leftEarMarkUIElement == null || leftEarMarkUIElement.Disposed)
				    leftEarMarkUIElement = new NotePageEarMarkUIElement (this, this.tabControl, true);

				// In right-to-left layouts the left and right ear-mark images are swapped, so each
				// element draws the mirror of its corner.
				if (!this.RightToLeftResolved)
					leftEarMarkUIElement.Image = this.tabControl.NotePageEarMarkTopLeft;
				else
					leftEarMarkUIElement.Image = this.tabControl.NotePageEarMarkTopRight;
				
				return leftEarMarkUIElement;
			}
		}
		#endregion //LeftEarMarkUIElement

		#region RightEarMarkUIElement

		private NotePageEarMarkUIElement RightEarMarkUIElement
		{
			get
			{
				if (rightEarMarkUIElement == null || rightEarMarkUIElement.Disposed)
				    rightEarMarkUIElement = new NotePageEarMarkUIElement (this, tabControl, false);

				if (!this.RightToLeftResolved)
					rightEarMarkUIElement.Image = this.tabControl.NotePageEarMarkTopRight;
				else
					rightEarMarkUIElement.Image = this.tabControl.NotePageEarMarkTopLeft;

				return rightEarMarkUIElement;
			}
		}
		#endregion //RightEarMarkUIElement

		#region TabAreaUIElement

		private UIElement TabAreaUIElement
		{
			get
			{				
				if ( this.tabAreaUIElement == null || this.tabAreaUIElement.Disposed )
				    this.tabAreaUIElement = this.tabControl.TabManager.CreateTabAreaUIElement (this);

				return this.tabAreaUIElement;
			}
		}
		#endregion //TabAreaUIElement

		#region TabPageAreaUIElement

		private TabPageAreaUIElement TabPageAreaUIElement
		{
			get
			{
				if (this.tabPageAreaUIElement == null || tabPageAreaUIElement.Disposed)
				    this.tabPageAreaUIElement = new TabPageAreaUIElement (this, this.tabControl);

				return this.tabPageAreaUIElement;
			}
		}
		#endregion //TabPageAreaUIElement

		#region PageNumberElement

		private TabPageNumberUIElement PageNumberElement
		{
			get
			{
				if (this.pageNumberElement == null || this.pageNumberElement.Disposed)
				    this.pageNumberElement = new TabPageNumberUIElement (this, this.tabControl);

				return this.pageNumberElement;
			}
		}
		#endregion //PageNumberElement

		#region WizardUIElement

		private WizardNavigationUIElement WizardUIElement
		{
			get
			{
				if (this.wizardUIElement == null || this.wizardUIElement.Disposed)
				    this.wizardUIElement = new WizardNavigationUIElement (this, this.tabControl);

				return this.wizardUIElement;
			}
		}
		#endregion //WizardUIElement
	}

	#endregion // UltraTabControlUIElement Class
}
