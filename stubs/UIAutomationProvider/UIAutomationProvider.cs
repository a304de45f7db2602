// Stand-in for .NET Framework's UIAutomationProvider assembly (part of Windows UI Automation), which Mono does not
// ship; see UIAutomationTypes.cs. The provider interfaces the library implements, and AutomationInteropProvider as a
// host without a UI Automation core sees it: no client ever listens, so events have no one to go to, a window has no
// host provider, and WM_GETOBJECT gets no provider back.
using System;
using System.Windows;
using System.Windows.Automation;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Automation.Provider
{
	public static class AutomationInteropProvider
	{
		public static bool ClientsAreListening
		{
			// Always false here; .NET Framework asks UI Automation whether any client listens.
			get { return false; }
		}

		public static IRawElementProviderSimple HostProviderFromHandle(IntPtr hwnd)
		{
			if (hwnd == IntPtr.Zero)
				throw new ArgumentException("hwnd");
			// Null for any non-zero handle, where .NET Framework returns the host provider of the
			// window.
			return null;
		}

		public static IntPtr ReturnRawElementProvider(IntPtr hwnd, IntPtr wParam, IntPtr lParam, IRawElementProviderSimple el)
		{
			if (hwnd == IntPtr.Zero)
				throw new ArgumentException("hwnd");
			// IntPtr.Zero for any non-zero handle; .NET Framework passes el to UI Automation and
			// returns its reply for WM_GETOBJECT.
			return IntPtr.Zero;
		}

		/// <summary>
		/// Only checks its arguments here, like the method below; .NET Framework then raises the
		/// event through UI Automation.
		/// </summary>
		public static void RaiseAutomationEvent(AutomationEvent eventId, IRawElementProviderSimple provider, AutomationEventArgs e)
		{
			if (eventId == null || provider == null || e == null)
				throw new ArgumentNullException(eventId == null ? "eventId" : provider == null ? "provider" : "e");
		}

		public static void RaiseAutomationPropertyChangedEvent(IRawElementProviderSimple element, AutomationPropertyChangedEventArgs e)
		{
			if (element == null || e == null)
				throw new ArgumentNullException(element == null ? "element" : "e");
		}
	}
}

namespace System.Windows.Automation.Provider
{
	public interface IDockProvider
	{
		void SetDockPosition(DockPosition dockPosition);
		DockPosition DockPosition { get; }
	}

	public interface IExpandCollapseProvider
	{
		void Expand();
		void Collapse();
		ExpandCollapseState ExpandCollapseState { get; }
	}

	public interface IGridItemProvider
	{
		int Row { get; }
		int Column { get; }
		int RowSpan { get; }
		int ColumnSpan { get; }
		IRawElementProviderSimple ContainingGrid { get; }
	}

	public interface IGridProvider
	{
		IRawElementProviderSimple GetItem(int row, int column);
		int RowCount { get; }
		int ColumnCount { get; }
	}

	public interface IInvokeProvider
	{
		void Invoke();
	}

	public interface IItemContainerProvider
	{
		IRawElementProviderSimple FindItemByProperty(IRawElementProviderSimple startAfter, int propertyId, object value);
	}

	public interface IMultipleViewProvider
	{
		string GetViewName(int viewId);
		void SetCurrentView(int viewId);
		int[] GetSupportedViews();
		int CurrentView { get; }
	}

	public interface IRangeValueProvider
	{
		void SetValue(double value);
		double Value { get; }
		bool IsReadOnly { get; }
		double Maximum { get; }
		double Minimum { get; }
		double LargeChange { get; }
		double SmallChange { get; }
	}

	public interface IRawElementProviderFragment : IRawElementProviderSimple
	{
		IRawElementProviderFragment Navigate(NavigateDirection direction);
		int[] GetRuntimeId();
		IRawElementProviderSimple[] GetEmbeddedFragmentRoots();
		void SetFocus();
		Rect BoundingRectangle { get; }
		IRawElementProviderFragmentRoot FragmentRoot { get; }
	}

	public interface IRawElementProviderFragmentRoot : IRawElementProviderFragment, IRawElementProviderSimple
	{
		IRawElementProviderFragment ElementProviderFromPoint(double x, double y);
		IRawElementProviderFragment GetFocus();
	}

	public interface IRawElementProviderSimple
	{
		object GetPatternProvider(int patternId);
		object GetPropertyValue(int propertyId);
		ProviderOptions ProviderOptions { get; }
		IRawElementProviderSimple HostRawElementProvider { get; }
	}

	public interface IScrollItemProvider
	{
		void ScrollIntoView();
	}

	public interface IScrollProvider
	{
		void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount);
		void SetScrollPercent(double horizontalPercent, double verticalPercent);
		double HorizontalScrollPercent { get; }
		double VerticalScrollPercent { get; }
		double HorizontalViewSize { get; }
		double VerticalViewSize { get; }
		bool HorizontallyScrollable { get; }
		bool VerticallyScrollable { get; }
	}

	public interface ISelectionItemProvider
	{
		void Select();
		void AddToSelection();
		void RemoveFromSelection();
		bool IsSelected { get; }
		IRawElementProviderSimple SelectionContainer { get; }
	}

	public interface ISelectionProvider
	{
		IRawElementProviderSimple[] GetSelection();
		bool CanSelectMultiple { get; }
		bool IsSelectionRequired { get; }
	}

	/// <summary>
	/// Empty in this stub; .NET Framework's interface declares StartListening and Cancel.
	/// </summary>
	public interface ISynchronizedInputProvider
	{
	}

	public interface ITableItemProvider : IGridItemProvider
	{
		IRawElementProviderSimple[] GetRowHeaderItems();
		IRawElementProviderSimple[] GetColumnHeaderItems();
	}

	public interface ITableProvider : IGridProvider
	{
		IRawElementProviderSimple[] GetRowHeaders();
		IRawElementProviderSimple[] GetColumnHeaders();
		RowOrColumnMajor RowOrColumnMajor { get; }
	}

	/// <summary>
	/// Empty here, unlike .NET Framework's, which declares GetSelection, DocumentRange and more.
	/// </summary>
	public interface ITextProvider
	{
	}

	public interface IToggleProvider
	{
		void Toggle();
		ToggleState ToggleState { get; }
	}

	public interface ITransformProvider
	{
		void Move(double x, double y);
		void Resize(double width, double height);
		void Rotate(double degrees);
		bool CanMove { get; }
		bool CanResize { get; }
		bool CanRotate { get; }
	}

	public interface IValueProvider
	{
		void SetValue(string value);
		string Value { get; }
		bool IsReadOnly { get; }
	}

	/// <summary>
	/// Empty here; .NET Framework's interface declares Realize.
	/// </summary>
	public interface IVirtualizedItemProvider
	{
	}

	public interface IWindowProvider
	{
		void SetVisualState(WindowVisualState state);
		void Close();
		bool WaitForInputIdle(int milliseconds);
		bool Maximizable { get; }
		bool Minimizable { get; }
		bool IsModal { get; }
		WindowVisualState VisualState { get; }
		WindowInteractionState InteractionState { get; }
		bool IsTopmost { get; }
	}

	public enum NavigateDirection
	{
		Parent = 0,
		NextSibling = 1,
		PreviousSibling = 2,
		FirstChild = 3,
		LastChild = 4
	}

	[Flags]
	public enum ProviderOptions
	{
		ClientSideProvider = 1,
		ServerSideProvider = 2,
		NonClientAreaProvider = 4,
		OverrideProvider = 8,
		ProviderOwnsSetFocus = 16,
		UseComThreading = 32
	}
}

