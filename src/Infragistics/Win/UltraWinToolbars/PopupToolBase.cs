using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class of the tools that drop down a popup (menus, control containers, galleries and
	/// ribbon groups): it owns the menu agent that shows the popup, the popup toolbar that holds
	/// the popup's tools, and the tool's drop-down arrow.
	/// </summary>
	public abstract class PopupToolBase : ToolBase, IKeyTipContainer
	{
		#region Member Variables

		private MenuAgentBase menuAgent;
		private UltraToolbar popupToolbar;
		private bool isSubMenuAnimationActive = true;
		private IKeyTipProvider segmentedButtonKeyTipProvider;
		private DropDownArrowStyle serializedDropDownArrowStyle = DropDownArrowStyle.Standard;
		private bool hasSerializedDropDownArrowStyle;

		#endregion // Member Variables

		#region Constructor

		protected PopupToolBase(string key)
			: base(key)
		{
		}

		protected PopupToolBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			SerializationInfoEnumerator e = info.GetEnumerator();

			while (e.MoveNext())
			{
				if (e.Current.Name == "DropDownArrowStyle")
				{
					this.serializedDropDownArrowStyle = (DropDownArrowStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(e.Current, typeof(DropDownArrowStyle), this.serializedDropDownArrowStyle);
					this.hasSerializedDropDownArrowStyle = true;
				}
			}
		}

		#endregion // Constructor

		#region Base Class Overrides

		protected override int ExtraSharedPropsCount
		{
			get { return base.ExtraSharedPropsCount + 1; }
		}

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (this.ShouldSerializeDropDownArrowStyle())
				info.AddValue("DropDownArrowStyle", this.DropDownArrowStyle);
		}

		protected internal override void Initialize(ToolsCollectionBase parentCollection)
		{
			base.Initialize(parentCollection);

			// The deserialized arrow style is applied once the shared props can be reached.
			if (this.hasSerializedDropDownArrowStyle)
			{
				this.ExtraSharedProps.dropDownArrowStyle = this.serializedDropDownArrowStyle;
				this.hasSerializedDropDownArrowStyle = false;
			}
		}

		protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			PopupToolBase sourcePopupTool = sourceTool as PopupToolBase;
			if (sourcePopupTool != null && !cloneNewInstance)
				this.ExtraSharedProps.dropDownArrowStyle = sourcePopupTool.DropDownArrowStyle;
		}

		public override void Reset()
		{
			base.Reset();
			this.ResetDropDownArrowStyle();
		}

		/// <summary>
		/// No tooltip is shown while the popup is open, as it would cover the popup.
		/// </summary>
		public override bool ShouldDisplayToolTip
		{
			get
			{
				if (this.IsOpen)
					return false;

				return base.ShouldDisplayToolTip;
			}
		}

		internal override IKeyTipProvider DropDownKeyTipProvider
		{
			get
			{
				if (!this.DisplayDropDownArrowSegmented)
					return null;

				if (this.segmentedButtonKeyTipProvider == null)
					this.segmentedButtonKeyTipProvider = new SegmentedButtonKeyTipProvider(this);

				return this.segmentedButtonKeyTipProvider;
			}
		}

		protected override void OnDispose()
		{
			this.RemoveMenuAgent();
			base.OnDispose();
		}

		protected override ToolBaseUiaProviderStub CreateUIAutomationStub()
		{
			return new PopupToolBaseUiaProviderStub(this);
		}

		#endregion // Base Class Overrides

		#region Drop-down arrow

		/// <summary>
		/// How the tool shows its drop-down arrow: beside the button, as a segment of a split
		/// button, or not at all.
		/// </summary>
		[LocalizedDescription("LD_PopupToolBase_P_DropDownArrowStyle")]
		[LocalizedCategory("LC_Appearance")]
		public DropDownArrowStyle DropDownArrowStyle
		{
			get { return this.ExtraSharedProps.DropDownArrowStyle; }
			set
			{
				if (!Enum.IsDefined(typeof(DropDownArrowStyle), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(DropDownArrowStyle));

				this.ExtraSharedProps.DropDownArrowStyle = value;
			}
		}

		protected bool ShouldSerializeDropDownArrowStyle()
		{
			return this.DropDownArrowStyle != this.DefaultDropDownArrowStyle;
		}

		public void ResetDropDownArrowStyle()
		{
			this.DropDownArrowStyle = this.DefaultDropDownArrowStyle;
		}

		protected virtual DropDownArrowStyle DefaultDropDownArrowStyle
		{
			get { return DropDownArrowStyle.Standard; }
		}

		internal DropDownArrowStyle DropDownArrowStyleResolved
		{
			get
			{
				DropDownArrowStyle style = this.DropDownArrowStyle;

				// A segmented state button needs a state to show; it only checks on a tool that
				// holds one.
				if (style == DropDownArrowStyle.SegmentedStateButton && !(this is PopupMenuTool))
					return DropDownArrowStyle.Segmented;

				return style;
			}
		}

		internal bool IsSegmentedDropDownArrowStyle
		{
			get
			{
				DropDownArrowStyle style = this.DropDownArrowStyleResolved;
				return style == DropDownArrowStyle.Segmented || style == DropDownArrowStyle.SegmentedStateButton;
			}
		}

		internal virtual bool DisplayDropDownArrow
		{
			get { return this.DropDownArrowStyleResolved != DropDownArrowStyle.None; }
		}

		internal bool DisplayDropDownArrowSegmented
		{
			get { return this.DisplayDropDownArrow && this.IsSegmentedDropDownArrowStyle; }
		}

		protected internal virtual ArrowUIElement.ArrowSize ArrowSize
		{
			get { return ArrowUIElement.ArrowSize.Small; }
		}

		/// <summary>
		/// Whether the popup overlaps the border of the button it drops down from.
		/// </summary>
		internal virtual bool OverlapMenuBorders
		{
			get { return false; }
		}

		/// <summary>
		/// The checked state of a segmented state button (a popup tool whose drop down arrow style is
		/// SegmentedStateButton): its button part shows pressed while it is checked.
		/// </summary>
		internal virtual bool Checked
		{
			get { return this.isChecked; }
			set
			{
				if (value == this.isChecked)
					return;

				this.isChecked = value;
				this.CallNotifyPropChange(PropertyIds.Checked);
			}
		}

		private bool isChecked;

		#endregion // Drop-down arrow

		#region Menu agent

		internal MenuAgentBase MenuAgent
		{
			get
			{
				if (this.menuAgent == null)
					this.menuAgent = this.CreateMenuAgent();

				return this.menuAgent;
			}
		}

		internal bool IsMenuAgentCreated
		{
			get { return this.menuAgent != null; }
		}

		internal abstract MenuAgentBase CreateMenuAgent();

		internal void RemoveMenuAgent()
		{
			if (this.menuAgent == null)
				return;

			MenuAgentBase oldAgent = this.menuAgent;
			this.menuAgent = null;
			oldAgent.Dispose();
		}

		internal bool IsOpen
		{
			get { return this.menuAgent != null && this.menuAgent.IsOpen; }
		}

		internal bool IsOpening
		{
			get { return this.menuAgent != null && this.menuAgent.IsOpening; }
		}

		/// <summary>
		/// Whether the submenus of this tool's popup animate when they open; the popup turns it
		/// off while its own animation runs and on again when it ends.
		/// </summary>
		internal bool IsSubMenuAnimationActive
		{
			get { return this.isSubMenuAnimationActive; }
			set { this.isSubMenuAnimationActive = value; }
		}

		internal void OnActivateAnimationComplete()
		{
			this.isSubMenuAnimationActive = true;
		}

		/// <summary>
		/// Rebuilds the open popup's items from the tool's current tools.
		/// </summary>
		protected internal virtual void RefreshDropDownContents()
		{
		}

		internal virtual bool IsToolsContainer
		{
			get { return false; }
		}

		internal virtual ToolsCollectionBase GetTools()
		{
			return null;
		}

		#endregion // Menu agent

		#region Popup toolbar

		internal bool HasPopupToolbar
		{
			get { return this.popupToolbar != null && !this.popupToolbar.Disposed; }
		}

		/// <summary>
		/// The toolbar that holds the tools shown on the popup, created on first use and added to
		/// the manager's toolbars.
		/// </summary>
		internal UltraToolbar PopupToolbar
		{
			get
			{
				if (null == this.popupToolbar || this.popupToolbar.Disposed || null == this.popupToolbar.ToolbarsManager)
				{
					UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

					if (null == tbMgr)
						throw new InvalidOperationException(Shared.SR.GetString("LE_V2_Exception_37"));

					string key = "popup_" + this.Key + "_";
					int keyID = 1;

					while (tbMgr.Toolbars.Exists(key + keyID))
						keyID++;

					this.popupToolbar = new UltraToolbar(key + keyID, this.ToolBeingDisplayed, ToolbarType.Popup);
					this.popupToolbar.Text = this.CaptionResolved;

					tbMgr.Toolbars.Add(this.popupToolbar);

					this.OnPopupToolbarCreated();
				}

				return this.popupToolbar;
			}
		}

		/// <summary>
		/// Called after the popup toolbar has been created, so a tool can set the toolbar up.
		/// </summary>
		protected virtual void OnPopupToolbarCreated()
		{
		}

		internal void ReattachPopupToolbarOnMerge(UltraToolbar toolbar)
		{
			this.popupToolbar = toolbar;
		}

		/// <summary>
		/// Removes the tearaway toolbars of this tool and of the popup tools it holds.
		/// </summary>
		internal void RemoveDescendantTearawayToolbars()
		{
			TearawayToolBase tearawayTool = this as TearawayToolBase;
			UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

			if (tearawayTool != null && tearawayTool.IsTearawayToolbarCreated && tbMgr != null)
			{
				UltraToolbar toolbar = tearawayTool.TearawayToolbar;
				tearawayTool.ClearTearawayToolbar();

				if (tbMgr.Toolbars.Contains(toolbar))
					tbMgr.Toolbars.Remove(toolbar);
			}

			ToolsCollectionBase tools = this.GetTools();
			if (tools == null)
				return;

			for (int i = 0; i < tools.Count; i++)
			{
				PopupToolBase childPopup = tools[i] as PopupToolBase;
				if (childPopup != null && childPopup != this)
					childPopup.RemoveDescendantTearawayToolbars();
			}
		}

		#endregion // Popup toolbar

		#region Drop down

		internal Control GetDropDownOwner(UIElement element)
		{
			return element != null ? this.GetDropDownOwner(element.Control) : null;
		}

		internal Control GetDropDownOwner(Control control)
		{
			return control;
		}

		/// <summary>
		/// The point a menu drops down to from the exclusion rectangle: its bottom left corner, or
		/// its bottom right corner when menus are right aligned.
		/// </summary>
		internal Point GetDropDownPoint(Rectangle exclusionRect)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			bool rightAligned = toolbarsManager != null ? toolbarsManager.RightAlignedMenusResolved : SystemInformation.RightAlignedMenus;

			return new Point(rightAligned ? exclusionRect.Right : exclusionRect.Left, exclusionRect.Bottom);
		}

		/// <summary>
		/// Where the popup drops down from: below the element that displays the tool.
		/// </summary>
		internal virtual bool CalculateDropDownInfo(out Control dropDownOwner, out Point dropDownPoint, out Rectangle rectInScreenCoordinates, out DropDownPosition dropDownPosition, out bool rightAligned)
		{
			UIElement element = this.ToolBeingDisplayed.UIElement;

			dropDownOwner = element != null ? this.GetDropDownOwner(element) : null;
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			rightAligned = toolbarsManager != null ? toolbarsManager.RightAlignedMenusResolved : SystemInformation.RightAlignedMenus;

			if (dropDownOwner == null || dropDownOwner.IsDisposed)
			{
				dropDownPoint = Point.Empty;
				rectInScreenCoordinates = Rectangle.Empty;
				dropDownPosition = DropDownPosition.BelowExclusionRect;
				return false;
			}

			rectInScreenCoordinates = element.Control.RectangleToScreen(element.Rect);
			dropDownPoint = this.GetDropDownPoint(rectInScreenCoordinates);

			// A tool on a menu drops its submenu down beside the item instead of below it.
			if (this.OwnerIsMenu)
				dropDownPosition = rightAligned ? DropDownPosition.ItemLeft : DropDownPosition.ItemRight;
			else
				dropDownPosition = DropDownPosition.BelowExclusionRect;

			return true;
		}

		internal virtual SplitMonitorAction DefaultSplitMonitorAction
		{
			get { return SplitMonitorAction.ShiftToMonitorWithExclusionRect; }
		}

		/// <summary>
		/// Returns the action opening or closing the popup takes; a disabled tool has none.
		/// </summary>
		protected override string DefaultAction
		{
			get
			{
				if (!this.EnabledResolved)
					return null;

				return SR.GetString(this.IsOpen ? "DefaultAction_Popup_Opened" : "DefaultAction_Popup_Closed");
			}
		}

		/// <summary>
		/// Returns the Type of the user interface element that displays the tool on a toolbar.
		/// </summary>
		protected internal override Type GetToolbarUIElementType()
		{
			return typeof(PopupToolUIElement);
		}

		internal SplitMonitorAction GetSplitMonitorAction()
		{
			return this.DefaultSplitMonitorAction;
		}

		/// <summary>
		/// Drops the popup down from the element that displays the tool.
		/// </summary>
		public void DropDown()
		{
			this.DropDown(false);
		}

		/// <summary>
		/// Drops the popup down from the element that displays the tool, after the menu delay
		/// when <paramref name="delay"/> is true.
		/// </summary>
		internal void DropDown(bool delay)
		{
			Control owner;
			Point point;
			Rectangle exclusionRect;
			DropDownPosition position;
			bool rightAligned;

			if (!this.CalculateDropDownInfo(out owner, out point, out exclusionRect, out position, out rightAligned))
				return;

			this.DropDown(owner, point, exclusionRect, position, delay, false, rightAligned, true, null);
		}

		internal void DropDown(Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown, Control sourceControl)
		{
			this.DropDown(owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown, sourceControl, this.GetSplitMonitorAction(), false);
		}

		internal void DropDown(Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown, Control sourceControl, SplitMonitorAction splitMonitorAction, bool showMiniToolbar)
		{
			MenuAgentBase agent = this.MenuAgent;
			if (agent == null)
				return;

			agent.DropDown(owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown, splitMonitorAction, showMiniToolbar);
		}

		/// <summary>
		/// Closes the popup if it is open.
		/// </summary>
		public void ClosePopup()
		{
			this.CloseDropDown(false);
		}

		internal void CloseDropDown()
		{
			this.CloseDropDown(false);
		}

		internal void CloseDropDown(bool delay)
		{
			if (this.menuAgent != null && this.menuAgent.IsOpen)
				this.menuAgent.CloseDropDown(delay);
		}

		internal virtual void CancelPendingDropDowns()
		{
			if (this.menuAgent != null)
				this.menuAgent.CancelPendingDropDown();
		}

		internal void RepositionDropDown(Point newLocation, Rectangle newExclusionRect)
		{
			if (this.menuAgent != null && this.menuAgent.IsOpen)
				this.menuAgent.RepositionDropDown(newLocation, newExclusionRect);
		}

		#endregion // Drop down

		#region Key tips

		internal virtual IKeyTipProvider[] GetKeyTipsInDropDown()
		{
			ToolsCollection tools = this.GetTools() as ToolsCollection;
			return tools != null ? tools.GetKeyTipProviders() : new IKeyTipProvider[0];
		}

		/// <summary>
		/// Opens the popup when the key tip of its drop-down segment is pressed, so the key tips
		/// of the popup's tools show next.
		/// </summary>
		internal bool DropDownOnKeyTipActivation(IKeyTipProvider provider)
		{
			if (!this.EnabledResolved)
				return false;

			this.DropDown();
			return this.IsOpen;
		}

		internal string KeyTipForSegmentedButton
		{
			get
			{
				string keyTip = this.KeyTipResolved;
				return string.IsNullOrEmpty(keyTip) ? keyTip : keyTip + "D";
			}
		}

		/// <summary>
		/// Where the key tip of the drop-down segment shows: at the centre of the segment.
		/// </summary>
		internal void GetKeyTipForSegmentedButtonLocationInfo(out Point location, out ContentAlignment alignment)
		{
			this.GetKeyTipLocationInfo(out location, out alignment);

			UIElement element = this.ToolBeingDisplayed.UIElement;
			if (element == null || element.Control == null)
				return;

			UIElement arrow = element.GetDescendant(typeof(PopupToolDropDownButtonUIElement));
			if (arrow == null)
				return;

			Rectangle arrowRect = arrow.Control.RectangleToScreen(arrow.Rect);
			location = new Point(arrowRect.Left + arrowRect.Width / 2, arrowRect.Top + arrowRect.Height / 2);
			alignment = ContentAlignment.MiddleCenter;
		}

		void IKeyTipContainer.Deactivate()
		{
			this.CloseDropDown();
		}

		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			return this.GetKeyTipsInDropDown();
		}

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get { return false; }
		}

		#endregion // Key tips

		#region ExtraSharedProps

		private PopupToolBaseExtraSharedProps ExtraSharedProps
		{
			get
			{
				PopupToolBaseExtraSharedProps esp = this.GetExtraSharedProps(base.ExtraSharedPropsCount) as PopupToolBaseExtraSharedProps;

				if (null == esp)
				{
					esp = new PopupToolBaseExtraSharedProps(this);
					this.SetExtraSharedProps(esp, base.ExtraSharedPropsCount);
				}

				return esp;
			}
		}

		private class PopupToolBaseExtraSharedProps : SubObjectBase
		{
			private readonly PopupToolBase owningTool;
			internal DropDownArrowStyle dropDownArrowStyle;

			internal PopupToolBaseExtraSharedProps(PopupToolBase owningTool)
			{
				this.owningTool = owningTool;
				this.dropDownArrowStyle = owningTool.DefaultDropDownArrowStyle;
			}

			internal DropDownArrowStyle DropDownArrowStyle
			{
				get { return this.dropDownArrowStyle; }
				set
				{
					if (this.dropDownArrowStyle != value)
					{
						this.owningTool.VerifyCanBeModified();
						this.dropDownArrowStyle = value;
						this.owningTool.CallNotifyPropChange(PropertyIds.DropDownArrowStyle);
					}
				}
			}
		}

		#endregion // ExtraSharedProps

		#region PopupToolBaseUiaProviderStub

		/// <summary>
		/// UI Automation provider for a popup tool: a tool that expands and collapses its popup.
		/// </summary>
		public class PopupToolBaseUiaProviderStub : ToolBaseUiaProviderStub, IExpandCollapseProvider
		{
			internal PopupToolBaseUiaProviderStub(PopupToolBase tool)
				: base(tool)
			{
			}

			internal PopupToolBase PopupTool
			{
				get { return this.Tool as PopupToolBase; }
			}

			ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
			{
				get { return this.PopupTool.IsOpen ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed; }
			}

			void IExpandCollapseProvider.Expand()
			{
				if (!this.PopupTool.IsOpen)
					this.PopupTool.DropDown();
			}

			void IExpandCollapseProvider.Collapse()
			{
				this.PopupTool.CloseDropDown();
			}
		}

		#endregion // PopupToolBaseUiaProviderStub
	}
}
