// Stand-in for .NET Framework's UIAutomationTypes assembly (part of Windows UI Automation), which Mono does not
// ship. Infragistics.Win's UI automation providers name its types in fields and signatures, so without an assembly
// of this name Mono cannot load UIElement and the classes built on it. This one has the types the library uses:
// the pattern, state and direction enums, and the property, pattern and event identifiers with the ids of Windows
// UI Automation (the same ids as Infragistics.Win.UIAutomation's AutomationPropertyIds, AutomationPatternIds and
// AutomationEventIds). There is no UI Automation core on this host to hand providers or events to (see
// UIAutomationProvider.cs).
using System;
using System.Runtime.Serialization;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Automation
{
	public class AutomationIdentifier : IComparable
	{
		private readonly int id;
		private readonly string programmaticName;

		internal AutomationIdentifier(int id, string programmaticName)
		{
			this.id = id;
			this.programmaticName = programmaticName;
		}

		public int Id { get { return this.id; } }

		public string ProgrammaticName { get { return this.programmaticName; } }

		public int CompareTo(object obj)
		{
			return this.id.CompareTo(((AutomationIdentifier)obj).id);
		}
	}

	/// <summary>
	/// Unlike .NET Framework's AutomationProperty, this has no static LookupById, and neither do
	/// AutomationPattern, AutomationEvent and ControlType here, so an identifier cannot be found
	/// from its id alone.
	/// </summary>
	public class AutomationProperty : AutomationIdentifier
	{
		internal AutomationProperty(int id, string programmaticName) : base(id, programmaticName) { }
	}

	public class AutomationPattern : AutomationIdentifier
	{
		internal AutomationPattern(int id, string programmaticName) : base(id, programmaticName) { }
	}

	public class AutomationEvent : AutomationIdentifier
	{
		internal AutomationEvent(int id, string programmaticName) : base(id, programmaticName) { }
	}

	/// <summary>The control types the library's providers report, with their UI Automation ids and names.</summary>
	public class ControlType : AutomationIdentifier
	{
		private readonly string localizedControlType;

		private ControlType(int id, string programmaticName, string localizedControlType) : base(id, programmaticName)
		{
			this.localizedControlType = localizedControlType;
		}

		/// <summary>
		/// Fixed English text given to the constructor, where .NET Framework's LocalizedControlType
		/// comes from localized resources.
		/// </summary>
		public string LocalizedControlType { get { return this.localizedControlType; } }

		/// <summary>
		/// Only these twelve control types exist here; .NET Framework's ControlType has many more,
		/// such as Calendar, DataGrid and Window, and further members such as
		/// GetRequiredPatternSets that this class lacks.
		/// </summary>
		public static readonly ControlType Button = new ControlType(50000, "ControlType.Button", "button");
		public static readonly ControlType CheckBox = new ControlType(50002, "ControlType.CheckBox", "check box");
		public static readonly ControlType ComboBox = new ControlType(50003, "ControlType.ComboBox", "combo box");
		public static readonly ControlType Edit = new ControlType(50004, "ControlType.Edit", "edit");
		public static readonly ControlType ListItem = new ControlType(50007, "ControlType.ListItem", "list item");
		public static readonly ControlType List = new ControlType(50008, "ControlType.List", "list");
		public static readonly ControlType RadioButton = new ControlType(50013, "ControlType.RadioButton", "radio button");
		public static readonly ControlType ScrollBar = new ControlType(50014, "ControlType.ScrollBar", "scroll bar");
		public static readonly ControlType Custom = new ControlType(50025, "ControlType.Custom", "custom");
		public static readonly ControlType Group = new ControlType(50026, "ControlType.Group", "group");
		public static readonly ControlType Thumb = new ControlType(50027, "ControlType.Thumb", "thumb");
		public static readonly ControlType Pane = new ControlType(50033, "ControlType.Pane", "pane");
	}

	public class AutomationEventArgs : EventArgs
	{
		private readonly AutomationEvent eventId;

		public AutomationEventArgs(AutomationEvent eventId)
		{
			this.eventId = eventId;
		}

		public AutomationEvent EventId { get { return this.eventId; } }
	}

	public sealed class AutomationPropertyChangedEventArgs : AutomationEventArgs
	{
		private readonly AutomationProperty property;
		private readonly object oldValue;
		private readonly object newValue;

		public AutomationPropertyChangedEventArgs(AutomationProperty property, object oldValue, object newValue)
			: base(AutomationElementIdentifiers.AutomationPropertyChangedEvent)
		{
			this.property = property;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public AutomationProperty Property { get { return this.property; } }

		public object OldValue { get { return this.oldValue; } }

		public object NewValue { get { return this.newValue; } }
	}

	[Serializable]
	public class ElementNotEnabledException : InvalidOperationException
	{
		public ElementNotEnabledException() : base("The element is not enabled.") { }

		public ElementNotEnabledException(string message) : base(message) { }

		protected ElementNotEnabledException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}

namespace System.Windows.Automation
{
	/// <summary>
	/// Holds only the identifiers listed here; .NET Framework's class has more, among them the
	/// NotSupported value.
	/// </summary>
	public static class AutomationElementIdentifiers
	{
		public static readonly AutomationProperty AcceleratorKeyProperty = new AutomationProperty(30006, "AutomationElementIdentifiers.AcceleratorKeyProperty");
		public static readonly AutomationProperty AccessKeyProperty = new AutomationProperty(30007, "AutomationElementIdentifiers.AccessKeyProperty");
		public static readonly AutomationEvent AsyncContentLoadedEvent = new AutomationEvent(20006, "AutomationElementIdentifiers.AsyncContentLoadedEvent");
		public static readonly AutomationEvent AutomationFocusChangedEvent = new AutomationEvent(20005, "AutomationElementIdentifiers.AutomationFocusChangedEvent");
		public static readonly AutomationProperty AutomationIdProperty = new AutomationProperty(30011, "AutomationElementIdentifiers.AutomationIdProperty");
		public static readonly AutomationEvent AutomationPropertyChangedEvent = new AutomationEvent(20004, "AutomationElementIdentifiers.AutomationPropertyChangedEvent");
		public static readonly AutomationProperty BoundingRectangleProperty = new AutomationProperty(30001, "AutomationElementIdentifiers.BoundingRectangleProperty");
		public static readonly AutomationProperty ClassNameProperty = new AutomationProperty(30012, "AutomationElementIdentifiers.ClassNameProperty");
		public static readonly AutomationProperty ClickablePointProperty = new AutomationProperty(30014, "AutomationElementIdentifiers.ClickablePointProperty");
		public static readonly AutomationProperty ControlTypeProperty = new AutomationProperty(30003, "AutomationElementIdentifiers.ControlTypeProperty");
		public static readonly AutomationProperty CultureProperty = new AutomationProperty(30015, "AutomationElementIdentifiers.CultureProperty");
		public static readonly AutomationProperty FrameworkIdProperty = new AutomationProperty(30024, "AutomationElementIdentifiers.FrameworkIdProperty");
		public static readonly AutomationProperty HasKeyboardFocusProperty = new AutomationProperty(30008, "AutomationElementIdentifiers.HasKeyboardFocusProperty");
		public static readonly AutomationProperty HelpTextProperty = new AutomationProperty(30013, "AutomationElementIdentifiers.HelpTextProperty");
		public static readonly AutomationProperty IsContentElementProperty = new AutomationProperty(30017, "AutomationElementIdentifiers.IsContentElementProperty");
		public static readonly AutomationProperty IsControlElementProperty = new AutomationProperty(30016, "AutomationElementIdentifiers.IsControlElementProperty");
		public static readonly AutomationProperty IsDockPatternAvailableProperty = new AutomationProperty(30027, "AutomationElementIdentifiers.IsDockPatternAvailableProperty");
		public static readonly AutomationProperty IsEnabledProperty = new AutomationProperty(30010, "AutomationElementIdentifiers.IsEnabledProperty");
		public static readonly AutomationProperty IsExpandCollapsePatternAvailableProperty = new AutomationProperty(30028, "AutomationElementIdentifiers.IsExpandCollapsePatternAvailableProperty");
		public static readonly AutomationProperty IsGridItemPatternAvailableProperty = new AutomationProperty(30029, "AutomationElementIdentifiers.IsGridItemPatternAvailableProperty");
		public static readonly AutomationProperty IsGridPatternAvailableProperty = new AutomationProperty(30030, "AutomationElementIdentifiers.IsGridPatternAvailableProperty");
		public static readonly AutomationProperty IsInvokePatternAvailableProperty = new AutomationProperty(30031, "AutomationElementIdentifiers.IsInvokePatternAvailableProperty");
		public static readonly AutomationProperty IsItemContainerPatternAvailableProperty = new AutomationProperty(30108, "AutomationElementIdentifiers.IsItemContainerPatternAvailableProperty");
		public static readonly AutomationProperty IsKeyboardFocusableProperty = new AutomationProperty(30009, "AutomationElementIdentifiers.IsKeyboardFocusableProperty");
		public static readonly AutomationProperty IsMultipleViewPatternAvailableProperty = new AutomationProperty(30032, "AutomationElementIdentifiers.IsMultipleViewPatternAvailableProperty");
		public static readonly AutomationProperty IsOffscreenProperty = new AutomationProperty(30022, "AutomationElementIdentifiers.IsOffscreenProperty");
		public static readonly AutomationProperty IsPasswordProperty = new AutomationProperty(30019, "AutomationElementIdentifiers.IsPasswordProperty");
		public static readonly AutomationProperty IsRangeValuePatternAvailableProperty = new AutomationProperty(30033, "AutomationElementIdentifiers.IsRangeValuePatternAvailableProperty");
		public static readonly AutomationProperty IsRequiredForFormProperty = new AutomationProperty(30025, "AutomationElementIdentifiers.IsRequiredForFormProperty");
		public static readonly AutomationProperty IsScrollItemPatternAvailableProperty = new AutomationProperty(30035, "AutomationElementIdentifiers.IsScrollItemPatternAvailableProperty");
		public static readonly AutomationProperty IsScrollPatternAvailableProperty = new AutomationProperty(30034, "AutomationElementIdentifiers.IsScrollPatternAvailableProperty");
		public static readonly AutomationProperty IsSelectionItemPatternAvailableProperty = new AutomationProperty(30036, "AutomationElementIdentifiers.IsSelectionItemPatternAvailableProperty");
		public static readonly AutomationProperty IsSelectionPatternAvailableProperty = new AutomationProperty(30037, "AutomationElementIdentifiers.IsSelectionPatternAvailableProperty");
		public static readonly AutomationProperty IsSynchronizedInputPatternAvailableProperty = new AutomationProperty(30110, "AutomationElementIdentifiers.IsSynchronizedInputPatternAvailableProperty");
		public static readonly AutomationProperty IsTableItemPatternAvailableProperty = new AutomationProperty(30039, "AutomationElementIdentifiers.IsTableItemPatternAvailableProperty");
		public static readonly AutomationProperty IsTablePatternAvailableProperty = new AutomationProperty(30038, "AutomationElementIdentifiers.IsTablePatternAvailableProperty");
		public static readonly AutomationProperty IsTextPatternAvailableProperty = new AutomationProperty(30040, "AutomationElementIdentifiers.IsTextPatternAvailableProperty");
		public static readonly AutomationProperty IsTogglePatternAvailableProperty = new AutomationProperty(30041, "AutomationElementIdentifiers.IsTogglePatternAvailableProperty");
		public static readonly AutomationProperty IsTransformPatternAvailableProperty = new AutomationProperty(30042, "AutomationElementIdentifiers.IsTransformPatternAvailableProperty");
		public static readonly AutomationProperty IsValuePatternAvailableProperty = new AutomationProperty(30043, "AutomationElementIdentifiers.IsValuePatternAvailableProperty");
		public static readonly AutomationProperty IsVirtualizedItemPatternAvailableProperty = new AutomationProperty(30109, "AutomationElementIdentifiers.IsVirtualizedItemPatternAvailableProperty");
		public static readonly AutomationProperty IsWindowPatternAvailableProperty = new AutomationProperty(30044, "AutomationElementIdentifiers.IsWindowPatternAvailableProperty");
		public static readonly AutomationProperty ItemStatusProperty = new AutomationProperty(30026, "AutomationElementIdentifiers.ItemStatusProperty");
		public static readonly AutomationProperty ItemTypeProperty = new AutomationProperty(30021, "AutomationElementIdentifiers.ItemTypeProperty");
		public static readonly AutomationProperty LabeledByProperty = new AutomationProperty(30018, "AutomationElementIdentifiers.LabeledByProperty");
		public static readonly AutomationEvent LayoutInvalidatedEvent = new AutomationEvent(20008, "AutomationElementIdentifiers.LayoutInvalidatedEvent");
		public static readonly AutomationProperty LocalizedControlTypeProperty = new AutomationProperty(30004, "AutomationElementIdentifiers.LocalizedControlTypeProperty");
		public static readonly AutomationEvent MenuClosedEvent = new AutomationEvent(20007, "AutomationElementIdentifiers.MenuClosedEvent");
		public static readonly AutomationEvent MenuOpenedEvent = new AutomationEvent(20003, "AutomationElementIdentifiers.MenuOpenedEvent");
		public static readonly AutomationProperty NameProperty = new AutomationProperty(30005, "AutomationElementIdentifiers.NameProperty");
		public static readonly AutomationProperty NativeWindowHandleProperty = new AutomationProperty(30020, "AutomationElementIdentifiers.NativeWindowHandleProperty");
		public static readonly AutomationProperty OrientationProperty = new AutomationProperty(30023, "AutomationElementIdentifiers.OrientationProperty");
		public static readonly AutomationProperty ProcessIdProperty = new AutomationProperty(30002, "AutomationElementIdentifiers.ProcessIdProperty");
		public static readonly AutomationProperty RuntimeIdProperty = new AutomationProperty(30000, "AutomationElementIdentifiers.RuntimeIdProperty");
		public static readonly AutomationEvent StructureChangedEvent = new AutomationEvent(20002, "AutomationElementIdentifiers.StructureChangedEvent");
		public static readonly AutomationEvent ToolTipClosedEvent = new AutomationEvent(20001, "AutomationElementIdentifiers.ToolTipClosedEvent");
		public static readonly AutomationEvent ToolTipOpenedEvent = new AutomationEvent(20000, "AutomationElementIdentifiers.ToolTipOpenedEvent");
	}

	public static class DockPatternIdentifiers
	{
		public static readonly AutomationProperty DockPositionProperty = new AutomationProperty(30069, "DockPatternIdentifiers.DockPositionProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10011, "DockPatternIdentifiers.Pattern");
	}

	public enum DockPosition
	{
		Top = 0,
		Left = 1,
		Bottom = 2,
		Right = 3,
		Fill = 4,
		None = 5
	}

	public static class ExpandCollapsePatternIdentifiers
	{
		public static readonly AutomationProperty ExpandCollapseStateProperty = new AutomationProperty(30070, "ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10005, "ExpandCollapsePatternIdentifiers.Pattern");
	}

	public enum ExpandCollapseState
	{
		Collapsed = 0,
		Expanded = 1,
		PartiallyExpanded = 2,
		LeafNode = 3
	}

	public static class GridItemPatternIdentifiers
	{
		public static readonly AutomationProperty ColumnProperty = new AutomationProperty(30065, "GridItemPatternIdentifiers.ColumnProperty");
		public static readonly AutomationProperty ColumnSpanProperty = new AutomationProperty(30067, "GridItemPatternIdentifiers.ColumnSpanProperty");
		public static readonly AutomationProperty ContainingGridProperty = new AutomationProperty(30068, "GridItemPatternIdentifiers.ContainingGridProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10007, "GridItemPatternIdentifiers.Pattern");
		public static readonly AutomationProperty RowProperty = new AutomationProperty(30064, "GridItemPatternIdentifiers.RowProperty");
		public static readonly AutomationProperty RowSpanProperty = new AutomationProperty(30066, "GridItemPatternIdentifiers.RowSpanProperty");
	}

	public static class GridPatternIdentifiers
	{
		public static readonly AutomationProperty ColumnCountProperty = new AutomationProperty(30063, "GridPatternIdentifiers.ColumnCountProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10006, "GridPatternIdentifiers.Pattern");
		public static readonly AutomationProperty RowCountProperty = new AutomationProperty(30062, "GridPatternIdentifiers.RowCountProperty");
	}

	public static class InvokePatternIdentifiers
	{
		public static readonly AutomationEvent InvokedEvent = new AutomationEvent(20009, "InvokePatternIdentifiers.InvokedEvent");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10000, "InvokePatternIdentifiers.Pattern");
	}

	public static class ItemContainerPatternIdentifiers
	{
		public static readonly AutomationPattern Pattern = new AutomationPattern(10019, "ItemContainerPatternIdentifiers.Pattern");
	}

	public static class MultipleViewPatternIdentifiers
	{
		public static readonly AutomationProperty CurrentViewProperty = new AutomationProperty(30071, "MultipleViewPatternIdentifiers.CurrentViewProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10008, "MultipleViewPatternIdentifiers.Pattern");
		public static readonly AutomationProperty SupportedViewsProperty = new AutomationProperty(30072, "MultipleViewPatternIdentifiers.SupportedViewsProperty");
	}

	public enum OrientationType
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2
	}

	public static class RangeValuePatternIdentifiers
	{
		public static readonly AutomationProperty IsReadOnlyProperty = new AutomationProperty(30048, "RangeValuePatternIdentifiers.IsReadOnlyProperty");
		public static readonly AutomationProperty LargeChangeProperty = new AutomationProperty(30051, "RangeValuePatternIdentifiers.LargeChangeProperty");
		public static readonly AutomationProperty MaximumProperty = new AutomationProperty(30050, "RangeValuePatternIdentifiers.MaximumProperty");
		public static readonly AutomationProperty MinimumProperty = new AutomationProperty(30049, "RangeValuePatternIdentifiers.MinimumProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10003, "RangeValuePatternIdentifiers.Pattern");
		public static readonly AutomationProperty SmallChangeProperty = new AutomationProperty(30052, "RangeValuePatternIdentifiers.SmallChangeProperty");
		public static readonly AutomationProperty ValueProperty = new AutomationProperty(30047, "RangeValuePatternIdentifiers.ValueProperty");
	}

	public enum ScrollAmount
	{
		LargeDecrement = 0,
		SmallDecrement = 1,
		NoAmount = 2,
		LargeIncrement = 3,
		SmallIncrement = 4
	}

	public static class ScrollItemPatternIdentifiers
	{
		public static readonly AutomationPattern Pattern = new AutomationPattern(10017, "ScrollItemPatternIdentifiers.Pattern");
	}

	/// <summary>
	/// Lacks the NoScroll value that .NET Framework's ScrollPatternIdentifiers has.
	/// </summary>
	public static class ScrollPatternIdentifiers
	{
		public static readonly AutomationProperty HorizontalScrollPercentProperty = new AutomationProperty(30053, "ScrollPatternIdentifiers.HorizontalScrollPercentProperty");
		public static readonly AutomationProperty HorizontalViewSizeProperty = new AutomationProperty(30054, "ScrollPatternIdentifiers.HorizontalViewSizeProperty");
		public static readonly AutomationProperty HorizontallyScrollableProperty = new AutomationProperty(30057, "ScrollPatternIdentifiers.HorizontallyScrollableProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10004, "ScrollPatternIdentifiers.Pattern");
		public static readonly AutomationProperty VerticalScrollPercentProperty = new AutomationProperty(30055, "ScrollPatternIdentifiers.VerticalScrollPercentProperty");
		public static readonly AutomationProperty VerticalViewSizeProperty = new AutomationProperty(30056, "ScrollPatternIdentifiers.VerticalViewSizeProperty");
		public static readonly AutomationProperty VerticallyScrollableProperty = new AutomationProperty(30058, "ScrollPatternIdentifiers.VerticallyScrollableProperty");
	}

	public static class SelectionItemPatternIdentifiers
	{
		public static readonly AutomationEvent ElementAddedToSelectionEvent = new AutomationEvent(20010, "SelectionItemPatternIdentifiers.ElementAddedToSelectionEvent");
		public static readonly AutomationEvent ElementRemovedFromSelectionEvent = new AutomationEvent(20011, "SelectionItemPatternIdentifiers.ElementRemovedFromSelectionEvent");
		public static readonly AutomationEvent ElementSelectedEvent = new AutomationEvent(20012, "SelectionItemPatternIdentifiers.ElementSelectedEvent");
		public static readonly AutomationProperty IsSelectedProperty = new AutomationProperty(30079, "SelectionItemPatternIdentifiers.IsSelectedProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10010, "SelectionItemPatternIdentifiers.Pattern");
		public static readonly AutomationProperty SelectionContainerProperty = new AutomationProperty(30080, "SelectionItemPatternIdentifiers.SelectionContainerProperty");
	}

	public static class SelectionPatternIdentifiers
	{
		public static readonly AutomationProperty CanSelectMultipleProperty = new AutomationProperty(30060, "SelectionPatternIdentifiers.CanSelectMultipleProperty");
		public static readonly AutomationEvent InvalidatedEvent = new AutomationEvent(20013, "SelectionPatternIdentifiers.InvalidatedEvent");
		public static readonly AutomationProperty IsSelectionRequiredProperty = new AutomationProperty(30061, "SelectionPatternIdentifiers.IsSelectionRequiredProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10001, "SelectionPatternIdentifiers.Pattern");
		public static readonly AutomationProperty SelectionProperty = new AutomationProperty(30059, "SelectionPatternIdentifiers.SelectionProperty");
	}

	public static class SynchronizedInputPatternIdentifiers
	{
		public static readonly AutomationEvent InputDiscardedEvent = new AutomationEvent(20022, "SynchronizedInputPatternIdentifiers.InputDiscardedEvent");
		public static readonly AutomationEvent InputReachedOtherElementEvent = new AutomationEvent(20021, "SynchronizedInputPatternIdentifiers.InputReachedOtherElementEvent");
		public static readonly AutomationEvent InputReachedTargetEvent = new AutomationEvent(20020, "SynchronizedInputPatternIdentifiers.InputReachedTargetEvent");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10021, "SynchronizedInputPatternIdentifiers.Pattern");
	}

	public static class TableItemPatternIdentifiers
	{
		public static readonly AutomationProperty ColumnHeaderItemsProperty = new AutomationProperty(30085, "TableItemPatternIdentifiers.ColumnHeaderItemsProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10013, "TableItemPatternIdentifiers.Pattern");
		public static readonly AutomationProperty RowHeaderItemsProperty = new AutomationProperty(30084, "TableItemPatternIdentifiers.RowHeaderItemsProperty");
	}

	public static class TablePatternIdentifiers
	{
		public static readonly AutomationProperty ColumnHeadersProperty = new AutomationProperty(30082, "TablePatternIdentifiers.ColumnHeadersProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10012, "TablePatternIdentifiers.Pattern");
		public static readonly AutomationProperty RowHeadersProperty = new AutomationProperty(30081, "TablePatternIdentifiers.RowHeadersProperty");
		public static readonly AutomationProperty RowOrColumnMajorProperty = new AutomationProperty(30083, "TablePatternIdentifiers.RowOrColumnMajorProperty");
	}

	/// <summary>
	/// Holds only the pattern and two events; .NET Framework's class also has the text attribute
	/// identifiers and MixedAttributeValue.
	/// </summary>
	public static class TextPatternIdentifiers
	{
		public static readonly AutomationPattern Pattern = new AutomationPattern(10014, "TextPatternIdentifiers.Pattern");
		public static readonly AutomationEvent TextChangedEvent = new AutomationEvent(20015, "TextPatternIdentifiers.TextChangedEvent");
		public static readonly AutomationEvent TextSelectionChangedEvent = new AutomationEvent(20014, "TextPatternIdentifiers.TextSelectionChangedEvent");
	}

	public static class TogglePatternIdentifiers
	{
		public static readonly AutomationPattern Pattern = new AutomationPattern(10015, "TogglePatternIdentifiers.Pattern");
		public static readonly AutomationProperty ToggleStateProperty = new AutomationProperty(30086, "TogglePatternIdentifiers.ToggleStateProperty");
	}

	public enum ToggleState
	{
		Off = 0,
		On = 1,
		Indeterminate = 2
	}

	public static class TransformPatternIdentifiers
	{
		public static readonly AutomationProperty CanMoveProperty = new AutomationProperty(30087, "TransformPatternIdentifiers.CanMoveProperty");
		public static readonly AutomationProperty CanResizeProperty = new AutomationProperty(30088, "TransformPatternIdentifiers.CanResizeProperty");
		public static readonly AutomationProperty CanRotateProperty = new AutomationProperty(30089, "TransformPatternIdentifiers.CanRotateProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10016, "TransformPatternIdentifiers.Pattern");
	}

	public static class ValuePatternIdentifiers
	{
		public static readonly AutomationProperty IsReadOnlyProperty = new AutomationProperty(30046, "ValuePatternIdentifiers.IsReadOnlyProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10002, "ValuePatternIdentifiers.Pattern");
		public static readonly AutomationProperty ValueProperty = new AutomationProperty(30045, "ValuePatternIdentifiers.ValueProperty");
	}

	public static class VirtualizedItemPatternIdentifiers
	{
		public static readonly AutomationPattern Pattern = new AutomationPattern(10020, "VirtualizedItemPatternIdentifiers.Pattern");
	}

	public enum WindowInteractionState
	{
		Running = 0,
		Closing = 1,
		ReadyForUserInteraction = 2,
		BlockedByModalWindow = 3,
		NotResponding = 4
	}

	public static class WindowPatternIdentifiers
	{
		public static readonly AutomationProperty CanMaximizeProperty = new AutomationProperty(30073, "WindowPatternIdentifiers.CanMaximizeProperty");
		public static readonly AutomationProperty CanMinimizeProperty = new AutomationProperty(30074, "WindowPatternIdentifiers.CanMinimizeProperty");
		public static readonly AutomationProperty IsModalProperty = new AutomationProperty(30077, "WindowPatternIdentifiers.IsModalProperty");
		public static readonly AutomationProperty IsTopmostProperty = new AutomationProperty(30078, "WindowPatternIdentifiers.IsTopmostProperty");
		public static readonly AutomationPattern Pattern = new AutomationPattern(10009, "WindowPatternIdentifiers.Pattern");
		public static readonly AutomationEvent WindowClosedEvent = new AutomationEvent(20017, "WindowPatternIdentifiers.WindowClosedEvent");
		public static readonly AutomationProperty WindowInteractionStateProperty = new AutomationProperty(30076, "WindowPatternIdentifiers.WindowInteractionStateProperty");
		public static readonly AutomationEvent WindowOpenedEvent = new AutomationEvent(20016, "WindowPatternIdentifiers.WindowOpenedEvent");
		public static readonly AutomationProperty WindowVisualStateProperty = new AutomationProperty(30075, "WindowPatternIdentifiers.WindowVisualStateProperty");
	}

	public enum WindowVisualState
	{
		Normal = 0,
		Maximized = 1,
		Minimized = 2
	}

	public enum RowOrColumnMajor
	{
		RowMajor = 0,
		ColumnMajor = 1,
		Indeterminate = 2
	}
}
