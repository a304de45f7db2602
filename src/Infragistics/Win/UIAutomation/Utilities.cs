/*
 * Translates the library's own ids for automation events, patterns and properties into the UI
 * Automation framework's identifier objects and provider interface types. It also raises events
 * and property changes through AutomationInteropProvider. The two raise methods return early when
 * no client is listening, and they drop any id for which a mapping switch returns null.
 * VerifyAutomationCache runs every mapping once per process; both WM_GETOBJECT window hooks call
 * it before handing a provider back. Process-wide static state lives here too: a runtime id
 * counter, a lazily built table of identifier names, and the flag that VerifyAutomationCache sets.
 */
using System;
using System.Collections.Generic;


using SysDrawing				= System.Drawing;
using SysWin					= System.Windows;

using WinForms					= System.Windows.Forms;
using SysWinAutomation			= System.Windows.Automation;
using SysWinAutomationProvider	= System.Windows.Automation.Provider;
using SysComponentModel			= System.ComponentModel;
using System.Reflection;


namespace Infragistics.Win.UIAutomation
{
	/// <summary>
	/// Holds static helpers shared by the proxies, stubs and window hooks. For example, the proxy's
	/// BoundingRectangle goes through RectFromRectangle, and both WM_GETOBJECT handlers call
	/// VerifyAutomationCache.
	/// </summary>
	public static class Utilities
	{
		#region Private Methods

		#region GetAutomationEvent

		/// <summary>
		/// Maps an event id to the framework's AutomationEvent object. The result is passed both to
		/// RaiseAutomationEvent and to the event args that RaiseUIAutomationEvent builds.
		/// </summary>
		internal static SysWinAutomation.AutomationEvent GetAutomationEvent( AutomationEventIds automationEventId )
		{
			// StructureChangedEventId shares its value with StructureChanged, so it lands on that
			// case as well.
			switch ( automationEventId )
			{
				// The first nine ids map to the element-wide events on
				// AutomationElementIdentifiers. PropertyChanged maps to
				// AutomationPropertyChangedEvent, whose field name differs from the id.
				case AutomationEventIds.ToolTipOpened:
					return SysWinAutomation.AutomationElementIdentifiers.ToolTipOpenedEvent;
				case AutomationEventIds.ToolTipClosed:
					return SysWinAutomation.AutomationElementIdentifiers.ToolTipClosedEvent;
				case AutomationEventIds.StructureChanged:
					return SysWinAutomation.AutomationElementIdentifiers.StructureChangedEvent;
				case AutomationEventIds.MenuOpened:
					return SysWinAutomation.AutomationElementIdentifiers.MenuOpenedEvent;
				case AutomationEventIds.PropertyChanged:
					return SysWinAutomation.AutomationElementIdentifiers.AutomationPropertyChangedEvent;
				case AutomationEventIds.AutomationFocusChanged:
					return SysWinAutomation.AutomationElementIdentifiers.AutomationFocusChangedEvent;
				case AutomationEventIds.AsyncContentLoaded:
					return SysWinAutomation.AutomationElementIdentifiers.AsyncContentLoadedEvent;
				case AutomationEventIds.MenuClosed:
					return SysWinAutomation.AutomationElementIdentifiers.MenuClosedEvent;
				case AutomationEventIds.LayoutInvalidated:
					return SysWinAutomation.AutomationElementIdentifiers.LayoutInvalidatedEvent;
				case AutomationEventIds.Invoked:
					// From Invoked onward, each event comes from the identifier class of the
					// pattern that raises it.
					return SysWinAutomation.InvokePatternIdentifiers.InvokedEvent;
				case AutomationEventIds.ElementAddedToSelection:
					return SysWinAutomation.SelectionItemPatternIdentifiers.ElementAddedToSelectionEvent;
				case AutomationEventIds.ElementRemovedFromSelection:
					return SysWinAutomation.SelectionItemPatternIdentifiers.ElementRemovedFromSelectionEvent;
				case AutomationEventIds.ElementSelected:
					return SysWinAutomation.SelectionItemPatternIdentifiers.ElementSelectedEvent;
				case AutomationEventIds.Invalidated:
					// Invalidated is the selection pattern's event, not the element-wide
					// LayoutInvalidated above.
					return SysWinAutomation.SelectionPatternIdentifiers.InvalidatedEvent;
				case AutomationEventIds.TextSelectionChanged:
					return SysWinAutomation.TextPatternIdentifiers.TextSelectionChangedEvent;
				case AutomationEventIds.TextChanged:
					return SysWinAutomation.TextPatternIdentifiers.TextChangedEvent;
				case AutomationEventIds.WindowOpened:
					return SysWinAutomation.WindowPatternIdentifiers.WindowOpenedEvent;
				case AutomationEventIds.WindowClosed:
					return SysWinAutomation.WindowPatternIdentifiers.WindowClosedEvent;
				case AutomationEventIds.InputReachedTarget:
					// The three input events belong to the synchronized input pattern.
					return SysWinAutomation.SynchronizedInputPatternIdentifiers.InputReachedTargetEvent;
				case AutomationEventIds.InputReachedOtherElement:
					return SysWinAutomation.SynchronizedInputPatternIdentifiers.InputReachedOtherElementEvent;
				case AutomationEventIds.InputDiscarded:
					return SysWinAutomation.SynchronizedInputPatternIdentifiers.InputDiscardedEvent;
				// Null means the id has no framework counterpart. RaiseUIAutomationEvent treats
				// null as a reason to raise nothing.
				default:
					return null;
			}
		}

		#endregion //GetAutomationEvent

		#region GetAutomationPattern

		/// <summary>
		/// Maps a pattern id to the framework's AutomationPattern, and returns null for an id that
		/// has no case. GetInterfaceType has the same cases and gives the provider interface type
		/// for each pattern.
		/// </summary>
		internal static SysWinAutomation.AutomationPattern GetAutomationPattern( AutomationPatternIds automationPatternId )
		{
			switch ( automationPatternId )
			{
				// Each case reads the static Pattern field of the pattern's identifier class. For
				// example, ValuePattern gives ValuePatternIdentifiers.Pattern.
				case AutomationPatternIds.InvokePattern:
					return SysWinAutomation.InvokePatternIdentifiers.Pattern;
				case AutomationPatternIds.SelectionPattern:
					return SysWinAutomation.SelectionPatternIdentifiers.Pattern;
				case AutomationPatternIds.ValuePattern:
					return SysWinAutomation.ValuePatternIdentifiers.Pattern;
				case AutomationPatternIds.RangeValuePattern:
					return SysWinAutomation.RangeValuePatternIdentifiers.Pattern;
				case AutomationPatternIds.ScrollPattern:
					return SysWinAutomation.ScrollPatternIdentifiers.Pattern;
				case AutomationPatternIds.ExpandCollapsePattern:
					return SysWinAutomation.ExpandCollapsePatternIdentifiers.Pattern;
				case AutomationPatternIds.GridPattern:
					return SysWinAutomation.GridPatternIdentifiers.Pattern;
				case AutomationPatternIds.GridItemPattern:
					return SysWinAutomation.GridItemPatternIdentifiers.Pattern;
				case AutomationPatternIds.MultipleViewPattern:
					return SysWinAutomation.MultipleViewPatternIdentifiers.Pattern;
				case AutomationPatternIds.WindowPattern:
					return SysWinAutomation.WindowPatternIdentifiers.Pattern;
				case AutomationPatternIds.SelectionItemPattern:
					return SysWinAutomation.SelectionItemPatternIdentifiers.Pattern;
				case AutomationPatternIds.DockPattern:
					return SysWinAutomation.DockPatternIdentifiers.Pattern;
				case AutomationPatternIds.TablePattern:
					return SysWinAutomation.TablePatternIdentifiers.Pattern;
				case AutomationPatternIds.TableItemPattern:
					return SysWinAutomation.TableItemPatternIdentifiers.Pattern;
				case AutomationPatternIds.TextPattern:
					return SysWinAutomation.TextPatternIdentifiers.Pattern;
				case AutomationPatternIds.TogglePattern:
					return SysWinAutomation.TogglePatternIdentifiers.Pattern;
				case AutomationPatternIds.TransformPattern:
					return SysWinAutomation.TransformPatternIdentifiers.Pattern;
				case AutomationPatternIds.ScrollItemPattern:
					return SysWinAutomation.ScrollItemPatternIdentifiers.Pattern;
				case AutomationPatternIds.ItemContainerPattern:
					return SysWinAutomation.ItemContainerPatternIdentifiers.Pattern;
				case AutomationPatternIds.VirtualizedItemPattern:
					return SysWinAutomation.VirtualizedItemPatternIdentifiers.Pattern;
				case AutomationPatternIds.SynchronizedInputPattern:
					return SysWinAutomation.SynchronizedInputPatternIdentifiers.Pattern;
				default:
					return null;
			}
		}

		#endregion //GetAutomationPattern

		#region GetAutomationProperty

		/// <summary>
		/// Maps a property id to the framework's AutomationProperty. General element properties,
		/// including every Is...PatternAvailable flag, come from AutomationElementIdentifiers.
		/// Pattern-specific properties come from the identifier class of their pattern.
		/// </summary>
		internal static SysWinAutomation.AutomationProperty GetAutomationProperty( AutomationPropertyIds automationPropertyId )
		{
			switch ( automationPropertyId )
			{
				// From RuntimeId through IsWindowPatternAvailable, each field name is the id name
				// plus "Property". For example, HelpText gives
				// AutomationElementIdentifiers.HelpTextProperty.
				case AutomationPropertyIds.RuntimeId:
					return SysWinAutomation.AutomationElementIdentifiers.RuntimeIdProperty;
				case AutomationPropertyIds.BoundingRectangle:
					return SysWinAutomation.AutomationElementIdentifiers.BoundingRectangleProperty;
				case AutomationPropertyIds.ProcessId:
					return SysWinAutomation.AutomationElementIdentifiers.ProcessIdProperty;
				case AutomationPropertyIds.ControlType:
					return SysWinAutomation.AutomationElementIdentifiers.ControlTypeProperty;
				case AutomationPropertyIds.LocalizedControlType:
					return SysWinAutomation.AutomationElementIdentifiers.LocalizedControlTypeProperty;
				case AutomationPropertyIds.Name:
					return SysWinAutomation.AutomationElementIdentifiers.NameProperty;
				case AutomationPropertyIds.AcceleratorKey:
					return SysWinAutomation.AutomationElementIdentifiers.AcceleratorKeyProperty;
				case AutomationPropertyIds.AccessKey:
					return SysWinAutomation.AutomationElementIdentifiers.AccessKeyProperty;
				case AutomationPropertyIds.HasKeyboardFocus:
					return SysWinAutomation.AutomationElementIdentifiers.HasKeyboardFocusProperty;
				case AutomationPropertyIds.IsKeyboardFocusable:
					return SysWinAutomation.AutomationElementIdentifiers.IsKeyboardFocusableProperty;
				case AutomationPropertyIds.IsEnabled:
					return SysWinAutomation.AutomationElementIdentifiers.IsEnabledProperty;
				case AutomationPropertyIds.AutomationId:
					return SysWinAutomation.AutomationElementIdentifiers.AutomationIdProperty;
				case AutomationPropertyIds.ClassName:
					return SysWinAutomation.AutomationElementIdentifiers.ClassNameProperty;
				case AutomationPropertyIds.HelpText:
					return SysWinAutomation.AutomationElementIdentifiers.HelpTextProperty;
				case AutomationPropertyIds.ClickablePoint:
					return SysWinAutomation.AutomationElementIdentifiers.ClickablePointProperty;
				case AutomationPropertyIds.Culture:
					return SysWinAutomation.AutomationElementIdentifiers.CultureProperty;
				case AutomationPropertyIds.IsControlElement:
					return SysWinAutomation.AutomationElementIdentifiers.IsControlElementProperty;
				case AutomationPropertyIds.IsContentElement:
					return SysWinAutomation.AutomationElementIdentifiers.IsContentElementProperty;
				case AutomationPropertyIds.LabeledBy:
					return SysWinAutomation.AutomationElementIdentifiers.LabeledByProperty;
				case AutomationPropertyIds.IsPassword:
					return SysWinAutomation.AutomationElementIdentifiers.IsPasswordProperty;
				case AutomationPropertyIds.NativeWindowHandle:
					return SysWinAutomation.AutomationElementIdentifiers.NativeWindowHandleProperty;
				case AutomationPropertyIds.ItemType:
					return SysWinAutomation.AutomationElementIdentifiers.ItemTypeProperty;
				case AutomationPropertyIds.IsOffscreen:
					return SysWinAutomation.AutomationElementIdentifiers.IsOffscreenProperty;
				case AutomationPropertyIds.Orientation:
					return SysWinAutomation.AutomationElementIdentifiers.OrientationProperty;
				case AutomationPropertyIds.FrameworkId:
					return SysWinAutomation.AutomationElementIdentifiers.FrameworkIdProperty;
				case AutomationPropertyIds.IsRequiredForForm:
					return SysWinAutomation.AutomationElementIdentifiers.IsRequiredForFormProperty;
				case AutomationPropertyIds.ItemStatus:
					return SysWinAutomation.AutomationElementIdentifiers.ItemStatusProperty;
				case AutomationPropertyIds.IsDockPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsDockPatternAvailableProperty;
				case AutomationPropertyIds.IsExpandCollapsePatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsExpandCollapsePatternAvailableProperty;
				case AutomationPropertyIds.IsGridItemPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsGridItemPatternAvailableProperty;
				case AutomationPropertyIds.IsGridPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsGridPatternAvailableProperty;
				case AutomationPropertyIds.IsInvokePatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsInvokePatternAvailableProperty;
				case AutomationPropertyIds.IsMultipleViewPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsMultipleViewPatternAvailableProperty;
				case AutomationPropertyIds.IsRangeValuePatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsRangeValuePatternAvailableProperty;
				case AutomationPropertyIds.IsScrollPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsScrollPatternAvailableProperty;
				case AutomationPropertyIds.IsScrollItemPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsScrollItemPatternAvailableProperty;
				case AutomationPropertyIds.IsSelectionItemPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsSelectionItemPatternAvailableProperty;
				case AutomationPropertyIds.IsSelectionPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsSelectionPatternAvailableProperty;
				case AutomationPropertyIds.IsTablePatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsTablePatternAvailableProperty;
				case AutomationPropertyIds.IsTableItemPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsTableItemPatternAvailableProperty;
				case AutomationPropertyIds.IsTextPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsTextPatternAvailableProperty;
				case AutomationPropertyIds.IsTogglePatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsTogglePatternAvailableProperty;
				case AutomationPropertyIds.IsTransformPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsTransformPatternAvailableProperty;
				case AutomationPropertyIds.IsValuePatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsValuePatternAvailableProperty;
				case AutomationPropertyIds.IsWindowPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsWindowPatternAvailableProperty;
				// Value and IsReadOnly belong to the value pattern. The Range-prefixed ids map to
				// the range value pattern's identifiers of the same name.
				case AutomationPropertyIds.Value:
					return SysWinAutomation.ValuePatternIdentifiers.ValueProperty;
				case AutomationPropertyIds.IsReadOnly:
					return SysWinAutomation.ValuePatternIdentifiers.IsReadOnlyProperty;
				case AutomationPropertyIds.RangeValue:
					return SysWinAutomation.RangeValuePatternIdentifiers.ValueProperty;
				case AutomationPropertyIds.RangeIsReadOnly:
					return SysWinAutomation.RangeValuePatternIdentifiers.IsReadOnlyProperty;
				case AutomationPropertyIds.RangeMinimum:
					return SysWinAutomation.RangeValuePatternIdentifiers.MinimumProperty;
				case AutomationPropertyIds.RangeMaximum:
					return SysWinAutomation.RangeValuePatternIdentifiers.MaximumProperty;
				case AutomationPropertyIds.LargeChange:
					return SysWinAutomation.RangeValuePatternIdentifiers.LargeChangeProperty;
				case AutomationPropertyIds.SmallChange:
					return SysWinAutomation.RangeValuePatternIdentifiers.SmallChangeProperty;
				// The Scroll-prefixed ids drop the prefix on ScrollPatternIdentifiers. For
				// example, ScrollHorizontalScrollPercent gives HorizontalScrollPercentProperty.
				case AutomationPropertyIds.ScrollHorizontalScrollPercent:
					return SysWinAutomation.ScrollPatternIdentifiers.HorizontalScrollPercentProperty;
				case AutomationPropertyIds.ScrollHorizontalViewSize:
					return SysWinAutomation.ScrollPatternIdentifiers.HorizontalViewSizeProperty;
				case AutomationPropertyIds.ScrollVerticalScrollPercent:
					return SysWinAutomation.ScrollPatternIdentifiers.VerticalScrollPercentProperty;
				case AutomationPropertyIds.ScrollVerticalViewSize:
					return SysWinAutomation.ScrollPatternIdentifiers.VerticalViewSizeProperty;
				case AutomationPropertyIds.ScrollHorizontallyScrollable:
					return SysWinAutomation.ScrollPatternIdentifiers.HorizontallyScrollableProperty;
				case AutomationPropertyIds.ScrollVerticallyScrollable:
					return SysWinAutomation.ScrollPatternIdentifiers.VerticallyScrollableProperty;
				case AutomationPropertyIds.Selection:
					return SysWinAutomation.SelectionPatternIdentifiers.SelectionProperty;
				case AutomationPropertyIds.CanSelectMultiple:
					return SysWinAutomation.SelectionPatternIdentifiers.CanSelectMultipleProperty;
				case AutomationPropertyIds.IsSelectionRequired:
					return SysWinAutomation.SelectionPatternIdentifiers.IsSelectionRequiredProperty;
				// The Grid and GridItem prefixes are dropped the same way. For example,
				// GridItemRowSpan gives GridItemPatternIdentifiers.RowSpanProperty.
				case AutomationPropertyIds.GridRowCount:
					return SysWinAutomation.GridPatternIdentifiers.RowCountProperty;
				case AutomationPropertyIds.GridColumnCount:
					return SysWinAutomation.GridPatternIdentifiers.ColumnCountProperty;
				case AutomationPropertyIds.GridItemRow:
					return SysWinAutomation.GridItemPatternIdentifiers.RowProperty;
				case AutomationPropertyIds.GridItemColumn:
					return SysWinAutomation.GridItemPatternIdentifiers.ColumnProperty;
				case AutomationPropertyIds.GridItemRowSpan:
					return SysWinAutomation.GridItemPatternIdentifiers.RowSpanProperty;
				case AutomationPropertyIds.GridItemColumnSpan:
					return SysWinAutomation.GridItemPatternIdentifiers.ColumnSpanProperty;
				case AutomationPropertyIds.GridItemContainingGrid:
					return SysWinAutomation.GridItemPatternIdentifiers.ContainingGridProperty;
				// DockPosition and ExpandCollapseState keep their whole names. For example,
				// DockPosition gives DockPatternIdentifiers.DockPositionProperty.
				case AutomationPropertyIds.DockPosition:
					return SysWinAutomation.DockPatternIdentifiers.DockPositionProperty;
				case AutomationPropertyIds.ExpandCollapseState:
					return SysWinAutomation.ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty;
				// The MultipleView prefix is dropped, so MultipleViewCurrentView gives
				// CurrentViewProperty.
				case AutomationPropertyIds.MultipleViewCurrentView:
					return SysWinAutomation.MultipleViewPatternIdentifiers.CurrentViewProperty;
				case AutomationPropertyIds.MultipleViewSupportedViews:
					return SysWinAutomation.MultipleViewPatternIdentifiers.SupportedViewsProperty;
				// The Window prefix is dropped once, so WindowWindowVisualState gives
				// WindowPatternIdentifiers.WindowVisualStateProperty.
				case AutomationPropertyIds.WindowCanMaximize:
					return SysWinAutomation.WindowPatternIdentifiers.CanMaximizeProperty;
				case AutomationPropertyIds.WindowCanMinimize:
					return SysWinAutomation.WindowPatternIdentifiers.CanMinimizeProperty;
				case AutomationPropertyIds.WindowWindowVisualState:
					return SysWinAutomation.WindowPatternIdentifiers.WindowVisualStateProperty;
				case AutomationPropertyIds.WindowWindowInteractionState:
					return SysWinAutomation.WindowPatternIdentifiers.WindowInteractionStateProperty;
				case AutomationPropertyIds.WindowIsModal:
					return SysWinAutomation.WindowPatternIdentifiers.IsModalProperty;
				case AutomationPropertyIds.WindowIsTopmost:
					return SysWinAutomation.WindowPatternIdentifiers.IsTopmostProperty;
				// The SelectionItem, Table and TableItem prefixes are dropped the same way. For
				// example, TableItemRowHeaderItems gives
				// TableItemPatternIdentifiers.RowHeaderItemsProperty.
				case AutomationPropertyIds.SelectionItemIsSelected:
					return SysWinAutomation.SelectionItemPatternIdentifiers.IsSelectedProperty;
				case AutomationPropertyIds.SelectionItemSelectionContainer:
					return SysWinAutomation.SelectionItemPatternIdentifiers.SelectionContainerProperty;
				case AutomationPropertyIds.TableRowHeaders:
					return SysWinAutomation.TablePatternIdentifiers.RowHeadersProperty;
				case AutomationPropertyIds.TableColumnHeaders:
					return SysWinAutomation.TablePatternIdentifiers.ColumnHeadersProperty;
				case AutomationPropertyIds.TableRowOrColumnMajor:
					return SysWinAutomation.TablePatternIdentifiers.RowOrColumnMajorProperty;
				case AutomationPropertyIds.TableItemRowHeaderItems:
					return SysWinAutomation.TableItemPatternIdentifiers.RowHeaderItemsProperty;
				case AutomationPropertyIds.TableItemColumnHeaderItems:
					return SysWinAutomation.TableItemPatternIdentifiers.ColumnHeaderItemsProperty;
				// ToggleState keeps its name. CanMove, CanResize and CanRotate have no prefix and
				// come from TransformPatternIdentifiers.
				case AutomationPropertyIds.ToggleState:
					return SysWinAutomation.TogglePatternIdentifiers.ToggleStateProperty;
				case AutomationPropertyIds.CanMove:
					return SysWinAutomation.TransformPatternIdentifiers.CanMoveProperty;
				case AutomationPropertyIds.CanResize:
					return SysWinAutomation.TransformPatternIdentifiers.CanResizeProperty;
				case AutomationPropertyIds.CanRotate:
					return SysWinAutomation.TransformPatternIdentifiers.CanRotateProperty;
				// These three availability flags are listed after the pattern properties, but like
				// the other flags they come from AutomationElementIdentifiers.
				case AutomationPropertyIds.IsItemContainerPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsItemContainerPatternAvailableProperty;
				case AutomationPropertyIds.IsVirtualizedItemPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsVirtualizedItemPatternAvailableProperty;
				case AutomationPropertyIds.IsSynchronizedInputPatternAvailable:
					return SysWinAutomation.AutomationElementIdentifiers.IsSynchronizedInputPatternAvailableProperty;
				// Null for unmapped ids. RaiseAutomationPropertyChangedEvent then raises nothing.
				default:
					return null;
			}
		}

		#endregion //GetAutomationProperty

		#region GetExpectedType

		/// <summary>
		/// Gives the CLR type expected for a property's value. It returns null for the ids in the
		/// first group and for any id with no case.
		/// </summary>
		private static Type GetExpectedType( AutomationPropertyIds automationPropertyId )
		{
			switch ( automationPropertyId )
			{
				// These ids deliberately return null, the same as an unknown id.
				case AutomationPropertyIds.RuntimeId:
				case AutomationPropertyIds.ProcessId:
				case AutomationPropertyIds.Culture:
				case AutomationPropertyIds.LabeledBy:
				case AutomationPropertyIds.NativeWindowHandle:
				case AutomationPropertyIds.ScrollHorizontalViewSize:
				case AutomationPropertyIds.ScrollVerticalViewSize:
				case AutomationPropertyIds.ScrollHorizontallyScrollable:
				case AutomationPropertyIds.ScrollVerticallyScrollable:
				case AutomationPropertyIds.Selection:
				case AutomationPropertyIds.CanSelectMultiple:
				case AutomationPropertyIds.IsSelectionRequired:
				case AutomationPropertyIds.GridRowCount:
				case AutomationPropertyIds.GridColumnCount:
				case AutomationPropertyIds.GridItemRow:
				case AutomationPropertyIds.GridItemColumn:
				case AutomationPropertyIds.GridItemRowSpan:
				case AutomationPropertyIds.GridItemColumnSpan:
				case AutomationPropertyIds.GridItemContainingGrid:
				case AutomationPropertyIds.DockPosition:
				case AutomationPropertyIds.ExpandCollapseState:
				case AutomationPropertyIds.MultipleViewCurrentView:
				case AutomationPropertyIds.MultipleViewSupportedViews:
				case AutomationPropertyIds.WindowCanMaximize:
				case AutomationPropertyIds.WindowCanMinimize:
				case AutomationPropertyIds.WindowWindowVisualState:
				case AutomationPropertyIds.WindowWindowInteractionState:
				case AutomationPropertyIds.WindowIsModal:
				case AutomationPropertyIds.WindowIsTopmost:
				case AutomationPropertyIds.SelectionItemSelectionContainer:
				case AutomationPropertyIds.TableRowHeaders:
				case AutomationPropertyIds.TableColumnHeaders:
				case AutomationPropertyIds.TableRowOrColumnMajor:
				case AutomationPropertyIds.TableItemRowHeaderItems:
				case AutomationPropertyIds.TableItemColumnHeaderItems:
				case AutomationPropertyIds.CanMove:
				case AutomationPropertyIds.CanResize:
				case AutomationPropertyIds.CanRotate:
					return null;

				// BoundingRectangle is the WPF Rect type, the same type RectFromRectangle
				// produces.
				case AutomationPropertyIds.BoundingRectangle:
					return typeof ( SysWin.Rect );
				// ControlType values are framework ControlType objects, such as the
				// ControlType.Edit that the editor control stub reports.
				case AutomationPropertyIds.ControlType:
					return typeof ( SysWinAutomation.ControlType );
				// Every id from here down to Value carries text.
				case AutomationPropertyIds.LocalizedControlType:
				case AutomationPropertyIds.Name:
				case AutomationPropertyIds.AcceleratorKey:
				case AutomationPropertyIds.AccessKey:
				case AutomationPropertyIds.AutomationId:
				case AutomationPropertyIds.ClassName:
				case AutomationPropertyIds.HelpText:
				case AutomationPropertyIds.ItemType:
				case AutomationPropertyIds.FrameworkId:
				case AutomationPropertyIds.ItemStatus:
				// Value is the string Value of the value pattern. RangeValue, listed with the
				// doubles below, is the numeric one.
				case AutomationPropertyIds.Value:
					return typeof ( string );
				// Every focus, enabled, element-kind, read-only, selected and pattern-availability
				// flag in this group is a bool.
				case AutomationPropertyIds.HasKeyboardFocus:
				case AutomationPropertyIds.IsKeyboardFocusable:
				case AutomationPropertyIds.IsEnabled:
				case AutomationPropertyIds.IsControlElement:
				case AutomationPropertyIds.IsContentElement:
				case AutomationPropertyIds.IsPassword:
				case AutomationPropertyIds.IsOffscreen:
				case AutomationPropertyIds.IsRequiredForForm:
				case AutomationPropertyIds.IsDockPatternAvailable:
				case AutomationPropertyIds.IsExpandCollapsePatternAvailable:
				case AutomationPropertyIds.IsGridItemPatternAvailable:
				case AutomationPropertyIds.IsGridPatternAvailable:
				case AutomationPropertyIds.IsInvokePatternAvailable:
				case AutomationPropertyIds.IsMultipleViewPatternAvailable:
				case AutomationPropertyIds.IsRangeValuePatternAvailable:
				case AutomationPropertyIds.IsScrollPatternAvailable:
				case AutomationPropertyIds.IsScrollItemPatternAvailable:
				case AutomationPropertyIds.IsSelectionItemPatternAvailable:
				case AutomationPropertyIds.IsSelectionPatternAvailable:
				case AutomationPropertyIds.IsTablePatternAvailable:
				case AutomationPropertyIds.IsTableItemPatternAvailable:
				case AutomationPropertyIds.IsTextPatternAvailable:
				case AutomationPropertyIds.IsTogglePatternAvailable:
				case AutomationPropertyIds.IsTransformPatternAvailable:
				case AutomationPropertyIds.IsValuePatternAvailable:
				case AutomationPropertyIds.IsWindowPatternAvailable:
				case AutomationPropertyIds.IsReadOnly:
				case AutomationPropertyIds.RangeIsReadOnly:
				case AutomationPropertyIds.SelectionItemIsSelected:
				case AutomationPropertyIds.IsItemContainerPatternAvailable:
				case AutomationPropertyIds.IsVirtualizedItemPatternAvailable:
				case AutomationPropertyIds.IsSynchronizedInputPatternAvailable:
					return typeof ( bool );
				case AutomationPropertyIds.ClickablePoint:
					// ClickablePoint is a WPF Point, not a System.Drawing point.
					return typeof ( SysWin.Point );
				case AutomationPropertyIds.Orientation:
					// Orientation is the framework's OrientationType enum.
					return typeof ( SysWinAutomation.OrientationType );
				// Range values and scroll percents are doubles. The scroll view sizes above fall
				// into the null group instead.
				case AutomationPropertyIds.RangeValue:
				case AutomationPropertyIds.RangeMinimum:
				case AutomationPropertyIds.RangeMaximum:
				case AutomationPropertyIds.LargeChange:
				case AutomationPropertyIds.SmallChange:
				case AutomationPropertyIds.ScrollHorizontalScrollPercent:
				case AutomationPropertyIds.ScrollVerticalScrollPercent:
					return typeof ( double );
				// ToggleState is the framework enum that ConvertCheckStateToToggleState returns.
				case AutomationPropertyIds.ToggleState:
					return typeof ( SysWinAutomation.ToggleState );
				default:
					return null;
			}
		}

		#endregion //GetExpectedType

		#region GetInterfaceType

		/// <summary>
		/// Gives the provider interface type for a pattern id. For example, ValuePattern gives
		/// IValueProvider. An id with no case breaks out of the switch and gets null.
		/// </summary>
		internal static Type GetInterfaceType( AutomationPatternIds patternId )
		{
			// The cases follow GetAutomationPattern in the same order, so each listed pattern id
			// maps to both its AutomationPattern and its provider interface.
			switch ( patternId )
			{
				case AutomationPatternIds.InvokePattern:
					return typeof ( SysWinAutomationProvider.IInvokeProvider );
				case AutomationPatternIds.SelectionPattern:
					return typeof ( SysWinAutomationProvider.ISelectionProvider );
				case AutomationPatternIds.ValuePattern:
					return typeof ( SysWinAutomationProvider.IValueProvider );
				case AutomationPatternIds.RangeValuePattern:
					return typeof ( SysWinAutomationProvider.IRangeValueProvider );
				case AutomationPatternIds.ScrollPattern:
					return typeof ( SysWinAutomationProvider.IScrollProvider );
				case AutomationPatternIds.ExpandCollapsePattern:
					return typeof ( SysWinAutomationProvider.IExpandCollapseProvider );
				case AutomationPatternIds.GridPattern:
					return typeof ( SysWinAutomationProvider.IGridProvider );
				case AutomationPatternIds.GridItemPattern:
					return typeof ( SysWinAutomationProvider.IGridItemProvider );
				case AutomationPatternIds.MultipleViewPattern:
					return typeof ( SysWinAutomationProvider.IMultipleViewProvider );
				case AutomationPatternIds.WindowPattern:
					return typeof ( SysWinAutomationProvider.IWindowProvider );
				case AutomationPatternIds.SelectionItemPattern:
					return typeof ( SysWinAutomationProvider.ISelectionItemProvider );
				case AutomationPatternIds.DockPattern:
					return typeof ( SysWinAutomationProvider.IDockProvider );
				case AutomationPatternIds.TablePattern:
					return typeof ( SysWinAutomationProvider.ITableProvider );
				case AutomationPatternIds.TableItemPattern:
					return typeof ( SysWinAutomationProvider.ITableItemProvider );
				case AutomationPatternIds.TextPattern:
					return typeof ( SysWinAutomationProvider.ITextProvider );
				case AutomationPatternIds.TogglePattern:
					return typeof ( SysWinAutomationProvider.IToggleProvider );
				case AutomationPatternIds.TransformPattern:
					return typeof ( SysWinAutomationProvider.ITransformProvider );
				case AutomationPatternIds.ScrollItemPattern:
					return typeof ( SysWinAutomationProvider.IScrollItemProvider );
				case AutomationPatternIds.ItemContainerPattern:
					return typeof ( SysWinAutomationProvider.IItemContainerProvider );
				case AutomationPatternIds.VirtualizedItemPattern:
					return typeof ( SysWinAutomationProvider.IVirtualizedItemProvider );
				case AutomationPatternIds.SynchronizedInputPattern:
					return typeof ( SysWinAutomationProvider.ISynchronizedInputProvider );
				default:
					break;
			}

			return null;
		}

		#endregion //GetInterfaceType

		#region GetPropertyName

		/// <summary>
		/// Looks a numeric id up in the name table, which the first call builds by reflection. An
		/// id defined on AutomationElementIdentifiers returns its field name; for example, the id
		/// behind NameProperty gives "NameProperty". Any other id, including pattern property ids,
		/// gives the fixed text below.
		/// </summary>
		internal static string GetPropertyName( int propertyId )
		{
			string name;

			// On a miss, TryGetValue leaves name null, so the method falls through to the fixed
			// text.
			if ( Utilities.AutomationElementIdentifierIds.TryGetValue( propertyId, out name ) )
				return name;

			return "Unknown property id";
		} 
		#endregion //GetPropertyName

		#region RectFromRectangle

		/// <summary>
		/// Converts a System.Drawing rectangle to the WPF Rect that the proxy's BoundingRectangle
		/// returns. For example, (10, 20, 30, 40) becomes a Rect at x 10, y 20 with width 30 and
		/// height 40.
		/// </summary>
		internal static SysWin.Rect RectFromRectangle( SysDrawing.Rectangle rectangle )
		{
			// Rectangle.IsEmpty is true only when X, Y, Width and Height are all zero. That case
			// maps to Rect.Empty, which has infinite coordinates and negative infinite size rather
			// than a zero-size rect at the origin. A zero-width rectangle away from the origin is
			// not IsEmpty, so it comes through as an ordinary zero-width Rect.
			if ( rectangle.IsEmpty )
				return SysWin.Rect.Empty;

			// The Rect constructor throws ArgumentException for a negative width or height, so a
			// rectangle such as (0, 0, -5, 10) does not convert.
			return new SysWin.Rect( rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height );
		}

		#endregion //RectFromRectangle

		#endregion //Private Methods

		#region Internal Methods

		#region GenerateNextRuntimeId
		/// <summary>
		/// Returns the next id from a process-wide counter: 1, then 2, then 3 and so on. After
		/// int.MaxValue has been handed out, the counter resets to 0 and the next id is 1 again.
		/// Ids therefore stay positive but can repeat after that many calls.
		/// </summary>
		internal static int GenerateNextRuntimeId()
		{
			// Resetting before the increment keeps the ++ from overflowing into int.MinValue.
			if ( Utilities.currentRuntimeIdCounter == int.MaxValue )
				Utilities.currentRuntimeIdCounter = 0;

			// For example, with the counter at 41 this makes it 42; 42 is returned and stays
			// stored as the last id handed out.
			Utilities.currentRuntimeIdCounter++;
			return Utilities.currentRuntimeIdCounter;
		} 
		#endregion //GenerateNextRuntimeId
		#endregion //Internal Methods

		#region Public Methods

		#region VerifyAutomationCache

		/// <summary>
		/// Hidden from editor member lists but still public. On its first call it runs every
		/// mapping method on every defined id and discards the results. Reading those static
		/// identifier fields makes the runtime initialize each identifier class before a provider
		/// is handed to a client. Every later call is only a flag check.
		/// </summary>
		[SysComponentModel.EditorBrowsable( SysComponentModel.EditorBrowsableState.Never )]
		public static void VerifyAutomationCache()
		{
			// The cache only has to be verified once.
			if ( automationCacheVerified )
				return;

			// The flag is set before the loops, so if a lookup throws part way through, later
			// calls still return at once and do not try again.
			automationCacheVerified = true;


			// Enum.GetValues yields every defined member, including any that a mapping method does
			// not handle; those simply return null here.
			AutomationPropertyIds[] automationPropertyIds = (AutomationPropertyIds [])Enum.GetValues( typeof ( AutomationPropertyIds ) );
			foreach ( AutomationPropertyIds propertyId in automationPropertyIds )
			{
				// The result is discarded; the call is made only for the static field reads it
				// performs.
				GetAutomationProperty( propertyId );
			}

			// Events, then patterns, are handled the same way, and no loop depends on the result
			// of another.
			AutomationEventIds[] automationEventIds = (AutomationEventIds [])Enum.GetValues( typeof ( AutomationEventIds ) );
			foreach ( AutomationEventIds eventId in automationEventIds )
			{
				GetAutomationEvent( eventId );
			}

			AutomationPatternIds[] automationPatternIds = (AutomationPatternIds [])Enum.GetValues( typeof ( AutomationPatternIds ) );
			foreach ( AutomationPatternIds patternId in automationPatternIds )
			{
				GetAutomationPattern( patternId );
			}
		} 
		#endregion //VerifyAutomationCache

		#region ConvertCheckStateToToggleState

		/// <summary>
		/// Maps a WinForms check state to an automation toggle state: Checked gives On and
		/// Unchecked gives Off. Indeterminate, and any value outside the enum such as
		/// (CheckState)7, fall to the default and give Indeterminate.
		/// </summary>
		public static SysWinAutomation.ToggleState ConvertCheckStateToToggleState( WinForms.CheckState checkState )
		{
			switch ( checkState )
			{
				case WinForms.CheckState.Checked:
					return SysWinAutomation.ToggleState.On;
				case WinForms.CheckState.Unchecked:
					return SysWinAutomation.ToggleState.Off;
				default:
					return SysWinAutomation.ToggleState.Indeterminate;
			}
		} 
		#endregion //ConvertCheckStateToToggleState

		#region GetFragmentRootFromUIElement

		/// <summary>
		/// Finds the fragment root for the control a UI element belongs to. It returns null when
		/// that control is null, does not implement IProvideUIAutomation, or has a provider that is
		/// not a fragment root. A null element throws NullReferenceException on the first line.
		/// </summary>
		public static SysWinAutomationProvider.IRawElementProviderFragmentRoot GetFragmentRootFromUIElement( UIElement element )
		{
			// Only the element's control is consulted; the element itself is never asked for a
			// provider.
			IProvideUIAutomation uiAuto = element.Control as IProvideUIAutomation;
			if ( uiAuto == null )
				return null;

			SysWinAutomationProvider.IRawElementProviderFragmentRoot root = uiAuto.UIAutomationProvider
				as SysWinAutomationProvider.IRawElementProviderFragmentRoot;
			if ( root == null )
				return null;

			return root;
		} 
		#endregion //GetFragmentRootFromUIElement

		#region GetMarshallingControl

		/// <summary>
		/// Returns the control onto whose thread a proxy marshals its calls, the same one
		/// FragmentUIAProviderProxy.Invoke uses. It returns null for a null provider, for one that
		/// is not this library's proxy, or when the stub's MarshallingControl is null.
		/// </summary>
		[SysComponentModel.EditorBrowsable( SysComponentModel.EditorBrowsableState.Advanced )]
		public static WinForms.Control GetMarshallingControl( SysWinAutomationProvider.IRawElementProviderFragment proxy )
		{
			// FragmentRootUIAProviderProxy derives from FragmentUIAProviderProxy, so root proxies
			// pass this cast too.
			Infragistics.Win.UIAutomation.Proxies.FragmentUIAProviderProxy proxyObj = proxy as Infragistics.Win.UIAutomation.Proxies.FragmentUIAProviderProxy;
			if ( proxyObj == null )
				return null;

			return proxyObj.Stub.MarshallingControl;
		} 
		#endregion //GetMarshallingControl

		#region GetStub

		/// <summary>
		/// Unwraps one of this library's proxies to the stub that answers its calls, or returns
		/// null for any other provider. The stub is returned directly, so calling it skips the
		/// thread marshalling the proxy performs.
		/// </summary>
		[SysComponentModel.EditorBrowsable( SysComponentModel.EditorBrowsableState.Advanced )]
		public static Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub GetStub( SysWinAutomationProvider.IRawElementProviderFragment proxy )
		{
			// For a root proxy this gives the FragmentRootUIAProviderStub it was built on, typed
			// as the base stub.
			Infragistics.Win.UIAutomation.Proxies.FragmentUIAProviderProxy proxyObj = proxy as Infragistics.Win.UIAutomation.Proxies.FragmentUIAProviderProxy;
			if ( proxyObj == null )
				return null;

			return proxyObj.Stub;
		} 
		#endregion //GetStub

		#region RaiseUIAutomationEvent

		/// <summary>
		/// Raises a UI Automation event for the provider, but only when clients are listening and
		/// the id maps to a framework event. AsyncContentLoaded is always reported as completed at
		/// 100 percent. WindowClosed carries the provider's runtime id, read here, so a null
		/// provider throws for that event.
		/// </summary>
		public static void RaiseUIAutomationEvent( AutomationEventIds automationEventId, SysWinAutomationProvider.IRawElementProviderFragment provider )
		{
			// Checking ClientsAreListening first avoids looking up the event and building args
			// when nobody would receive them.
			if ( SysWinAutomationProvider.AutomationInteropProvider.ClientsAreListening == false )
				return;

			// An id that hits GetAutomationEvent's default case stops at the null check below,
			// with nothing raised.
			SysWinAutomation.AutomationEvent autoEvent = Utilities.GetAutomationEvent( automationEventId );
			if ( autoEvent == null )
				return;

			// The event args carry the same AutomationEvent that is passed to
			// RaiseAutomationEvent. Both must refer to the same event.
			SysWinAutomation.AutomationEventArgs args;
			if ( automationEventId == AutomationEventIds.AsyncContentLoaded )
				args = new SysWinAutomation.AsyncContentLoadedEventArgs( SysWinAutomation.AsyncContentLoadedState.Completed, 100.0 );
			else if ( automationEventId == AutomationEventIds.WindowClosed )
				args = new SysWinAutomation.WindowClosedEventArgs( provider.GetRuntimeId() );
			else
				args = new SysWinAutomation.AutomationEventArgs( autoEvent );

			// For example, Invoked raises InvokePatternIdentifiers.InvokedEvent with plain
			// AutomationEventArgs built on that same event.
			SysWinAutomationProvider.AutomationInteropProvider.RaiseAutomationEvent( autoEvent, provider, args );
		} 
		#endregion //RaiseUIAutomationEvent

		#region RaiseAutomationPropertyChangedEvent

		/// <summary>
		/// Raises a property-changed event carrying the given old and new values as they are.
		/// Nothing is raised when no client is listening or the id has no framework property. For
		/// example, Name with old value "a" and new value "b" builds args on
		/// AutomationElementIdentifiers.NameProperty that carry both strings.
		/// </summary>
		public static void RaiseAutomationPropertyChangedEvent(
			SysWinAutomationProvider.IRawElementProviderFragment provider,
			AutomationPropertyIds automationPropertyId,
			object oldValue,
			object newValue
			)
		{
			// Returns before any lookup when no client is listening, so the call costs little when
			// accessibility tools are off.
			if ( SysWinAutomationProvider.AutomationInteropProvider.ClientsAreListening == false )
				return;

			Type expectedType = Utilities.GetExpectedType( automationPropertyId );

			SysWinAutomation.AutomationProperty autoProp = Utilities.GetAutomationProperty( automationPropertyId );
			// Ids with no framework property are dropped without raising anything.
			if ( autoProp == null )
				return;

			SysWinAutomation.AutomationPropertyChangedEventArgs args = new SysWinAutomation.AutomationPropertyChangedEventArgs( autoProp, oldValue, newValue );

			// The provider is passed to the framework as the source of the change.
			SysWinAutomationProvider.AutomationInteropProvider.RaiseAutomationPropertyChangedEvent( provider, args );
		}
		#endregion //RaiseAutomationPropertyChangedEvent

		#endregion //Public Methods
		#region Properties

		#region Private Properties

		#region AutomationElementIdentifierIds
		/// <summary>
		/// Builds a table on first read that maps each AutomationIdentifier's numeric Id to the
		/// name of the public static field holding it on AutomationElementIdentifiers.
		/// GetPropertyName is the reader. Every later read returns the same dictionary.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, string> AutomationElementIdentifierIds
		{
			get
			{
				if ( automationElementIdentifierIds == null )
				{
					// The field is assigned before the table is filled, so a later read never
					// rebuilds it, whatever the fill does.
					automationElementIdentifierIds = new Dictionary<int, string>();

					Type apiType = typeof ( SysWinAutomation.AutomationElementIdentifiers );
					// Only AutomationElementIdentifiers is scanned. Ids that live on pattern
					// classes, such as ValuePatternIdentifiers.ValueProperty, are therefore not in
					// the table.
					FieldInfo[] identifierIdFields = typeof( SysWinAutomation.AutomationElementIdentifiers ).GetFields( BindingFlags.Static | BindingFlags.Public );
					foreach ( FieldInfo identifierIdField in identifierIdFields )
					{
						// Only fields whose type is AutomationIdentifier or derives from it are
						// kept. The class holds events as well as properties, so both kinds end up
						// in the table.
						if ( typeof ( SysWinAutomation.AutomationIdentifier ).IsAssignableFrom( identifierIdField.FieldType ) )
						{
							// GetValue with a null target reads the static field, since no
							// instance is needed.
							SysWinAutomation.AutomationIdentifier automationElementIdentifierId = identifierIdField.GetValue( null ) as SysWinAutomation.AutomationIdentifier;
							// Dictionary.Add throws if two fields share the same Id. If that
							// happens, the field is left holding a partly filled table and later
							// reads return it as it stands.
							automationElementIdentifierIds.Add( automationElementIdentifierId.Id, identifierIdField.Name );
						}
					}
				}

				return automationElementIdentifierIds;
			}
		} 
		#endregion //AutomationElementIdentifierIds

		#endregion //Private Properties

		#endregion //Properties

		#region Members and classes

		#region Fields

		/// <summary>
		/// Filled on first use by AutomationElementIdentifierIds. Null until then.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, string> automationElementIdentifierIds;
		/// <summary>
		/// Last runtime id handed out. It starts at 0, so the first id is 1.
		/// </summary>
		private static int currentRuntimeIdCounter;
		/// <summary>
		/// Set once by VerifyAutomationCache and never cleared.
		/// </summary>
		private static bool automationCacheVerified;


		#endregion //Fields

		#endregion //Members and classes
	}
}
