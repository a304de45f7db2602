using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Notifications;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{

	/// <summary>
	/// Base class for Tools.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class cannot be instantiated; ToolBase instances are implicitly created by the UltraToolbarsManager as contents of the ToolsCollection.</para>
	/// <p class="body">ToolBase provides all of the common properties of the various tool classes.</p>
	/// </remarks>
	/// <seealso cref="UltraToolbarsManager.Tools"/>
	public abstract partial class ToolBase : KeyedSubObjectBase, IComparable, IKeyTipProvider, IProcessMnemonic, Infragistics.Win.Notifications.INotificationBadgeProvider, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region Nested Type: LargeRibbonButtonTextInfoCache

		internal partial class LargeRibbonButtonTextInfoCache
		{
			private void CalculateTextInfo(string text, Graphics g, Font font, int minWidth, Size dropDownArrowSize)
			{
				// A null caption is treated as empty. An empty or all-space caption then takes the
				// one-line path, because its width is at most minWidth or it yields one token.
				if (text == null)
					text = string.Empty;

				// Convert NewLines to space
				text = text.Replace(Environment.NewLine, " ");

				// Trim all leading and trailing spaces.
				text = text.Trim();

				SizeF totalTextSize = SizeF.Empty;

				bool useOneLine = false;

				string[] tokens = null;

				using (StringFormat sf = new StringFormat())
				{
					// LineLimit stops GDI+ from returning a partly visible last line when the text
					// is measured with a width limit.
					sf.FormatFlags |= StringFormatFlags.LineLimit;
					sf.HotkeyPrefix = this.hotkeyPrefix;

					// The text is measured on a single line first. If it fits within minWidth,
					// there is no reason to wrap it.
					SizeF oneLineSize = DrawUtility.MeasureString(g, text, font, PointF.Empty, sf, this.drawStringFlags);

					// If the size of text on one line is smaller than the min
					// width, then just use that size.
					if (oneLineSize.Width <= minWidth)
						useOneLine = true;

					if (!useOneLine)
					{
						// Split the text into words, including any space or dash
						// characters. This way we will keep our formatting.
						tokens = SplitWithSeparators(text);

						// If we only have one token, then just use one tine
						if (tokens.Length <= 1)
							useOneLine = true;
					}

					// Use the text on one line.
					if (useOneLine)
					{
						this.lineCount = 1;
						this.line1 = text;
						this.line2 = null;

						this.line1Size = Size.Ceiling(oneLineSize);

						// Line 2 is empty here, but it still gets the height of a real text line.
						// "Wj" is measured because it has both an ascender and a descender.
						SizeF allBlankTextSize = DrawUtility.MeasureString(g, "Wj", font);
						this.line2Size = Size.Ceiling(allBlankTextSize);

						totalTextSize = oneLineSize;

						// The total height is always two lines high, even for single-line
						// captions. This keeps every large button the same height, whether its
						// caption wraps or not.
						SizeF twoLineSize = DrawUtility.MeasureString(g, "Wj" + Environment.NewLine + "Wj", font);
						totalTextSize.Height = twoLineSize.Height;

						this.totalTextSize = Size.Ceiling(totalTextSize);

						return;
					}

					// Since we need to determine what words to place on two lines,
					// assume we are starting with the maximum width of the arrow image,
					// which in turn would be the maximum width for the line where we need
					// to place that image.
					int maxSecondLineWidth = dropDownArrowSize.Width;

					// Each drop down will need two lines to draw the text, so store the
					// two strings.
					int index1 = 1;
					// index1 and index2 meet after tokens.Length - 1 passes, so every token after
					// the first is placed exactly once.
					int index2 = tokens.Length - 1;
					string line1 = tokens[0];
					string line2 = string.Empty;

					// Since we know the size for the maximum width needed for line 2,
					// get the size of the first token to see if it might be over this
					// maximum. If so, it will be necessary to push the first token onto
					// the second line.
					SizeF lineSize1 = DrawUtility.MeasureString(g, line1, font, PointF.Empty, sf, this.drawStringFlags);
					SizeF lineSize2 = dropDownArrowSize;
					int actualMaxWidth1 = (int)Math.Ceiling(lineSize1.Width);
					int actualMaxWidth2 = maxSecondLineWidth;

					// Loop through the remaining tokens. Keep their order on each line.
					for (int j = tokens.Length - 1; j > 0; j--)
					{
						if (actualMaxWidth1 <= actualMaxWidth2)
						{
							line1 += tokens[index1];
							lineSize1 = DrawUtility.MeasureString(g, line1, font, PointF.Empty, sf, this.drawStringFlags);
							actualMaxWidth1 = (int)Math.Ceiling(lineSize1.Width);

							index1++;
						}
						else
						{
							// Prepend the string.
							line2 = tokens[index2] + line2;
							lineSize2 = DrawUtility.MeasureString(g, line2, font, PointF.Empty, sf, this.drawStringFlags);

							// It is important to add the width of the image to the calculated total
							lineSize2.Width += maxSecondLineWidth;

							actualMaxWidth2 = (int)Math.Ceiling(lineSize2.Width);

							index2--;
						}
					}

					// Now get the true size for all the text measured two lines, but
					// having a maximum line width equal to the larger calculated size.
					int maxLineSize = Math.Max(actualMaxWidth1, actualMaxWidth2);
					// The full text is measured again, wrapped at the wider of the two lines, to
					// get the real two-line height that GDI+ gives.
					totalTextSize = DrawUtility.MeasureString(g, text, font, maxLineSize, sf, this.drawStringFlags);

					// When line 2 is the wider one, its width includes the arrow. The arrow is not
					// part of the measured text, so the arrow-inclusive width is forced onto the
					// total.
					if (actualMaxWidth2 > actualMaxWidth1)
						totalTextSize.Width = maxLineSize;

					// The total is never narrower than minWidth, even when both lines are narrow.
					if (totalTextSize.Width < minWidth)
						totalTextSize.Width = minWidth;

					this.lineCount = 2;
					this.line1 = line1;
					this.line2 = line2;
					this.line1Size = Size.Ceiling(lineSize1);
					this.line2Size = Size.Ceiling(lineSize2);
					this.totalTextSize = Size.Ceiling(totalTextSize);
				}
			}

			/// <summary>
			/// Puts every field back to its empty state, so that LineCount is 0 and no text or size
			/// remains from an earlier calculation.
			/// </summary>
			private void Clear()
			{
				this.lineCount = 0;
				this.line1 = null;
				this.line2 = null;
				this.line1Size = Size.Empty;
				this.line2Size = Size.Empty;
				this.totalTextSize = Size.Empty;
			}

			/// <summary>
			/// Splits a string according to it's words while also retaining any blank space or dash characters.
			/// </summary>
			/// <param name="text"></param>
			/// <returns></returns>
			private static string[] SplitWithSeparators(string text)
			{
				System.Collections.Generic.List<string> tokens = new System.Collections.Generic.List<string>();

				System.Text.StringBuilder token = new System.Text.StringBuilder();

				char[] chars = text.ToCharArray();

				foreach (var character in chars)
				{
					if (character == ' ')
					{
						tokens.Add(token.ToString());
						tokens.Add(character.ToString());
						token.Length = 0;
					}
					else if (character == '-')
					{
						token.Append(character);
						tokens.Add(token.ToString());
						token.Length = 0;
					}
					else
					{
						token.Append(character);
					}
				}
				// The word still being built after the last separator is added here. It may be
				// empty.
				tokens.Add(token.ToString());
				return tokens.ToArray();
			}


			#region Public Properties

			public int LineCount
			{
				get { return this.lineCount; }
			}

			public string Line1
			{
				get { return this.line1; }
			}
			public string Line2
			{
				get { return this.line2; }
			}

			public Size Line1Size
			{
				get { return this.line1Size; }
			}

			public Size Line2Size
			{
				get { return this.line2Size; }
			}

			public Size TotalTextSize
			{
				get { return this.totalTextSize; }
			}

			#endregion // Public Properties
		}

		#endregion // Nested Type: LargeRibbonButtonTextInfoCache

		#region Nested Type: ToolBaseUiaProviderStub

		/// <summary>
		/// ToolBase stub used to provide limited ui automation info for a tool.
		/// </summary>
		/// <remarks>this class meant for internal use only. It is not intented for use in user code and may change from one version to another</remarks>
		public class ToolBaseUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub,
																					 System.Windows.Automation.Provider.IInvokeProvider,
																				     IAutomationProviderFromPoint
		{
			#region Constructor

			internal ToolBaseUiaProviderStub(ToolBase tool) : base(tool) { }

			#endregion //Constructor

			#region Properties

			//(set as internal on purpose. Unit tests will test the internal method on the stub)
			internal int Index
			{
				get	{ return this.Tool.Index; }
			}

			internal ToolBase Tool
			{
				get	{ return this.Context as ToolBase; }
			}

			#endregion //Properties

			#region Methods

			internal string GetAcceleratorKeyInternal() { return this.GetAcceleratorKey(); }

			internal string GetAutomationIdInternal() { return this.GetAutomationId(); }

			internal string GetDefaultNameInternal() { return this.GetDefaultName(); }

			internal bool GetIsEnabledInternal() { return this.GetIsEnabled(); }

			internal bool GetIsKeyboardFocusableInternal() { return this.GetIsKeyboardFocusable(); }

			internal bool GetIsOffscreenInternal( out bool isOffScreen) { return this.GetIsOffscreen(out isOffScreen); }

			internal virtual System.Windows.Automation.Provider.IRawElementProviderFragment GetProviderFromPoint(System.Drawing.Point clientPoint)
			{
				// The point is checked against the tool's own element. Only derived stubs that
				// override GetProviderFromUIElement return a child provider.
				UIElement ui = this.Tool.UIElement;

				if (ui == null)
					return null;

                UIElement elem = ui.ElementFromPoint(clientPoint);

				if (elem != null)
					return this.GetProviderFromUIElement(elem);

				return null;
			}

			// Override in derived classes to return stub for embedded UIElements.
			internal virtual System.Windows.Automation.Provider.IRawElementProviderFragment GetProviderFromUIElement(UIElement elementUnderPoint) { return null; }

			#endregion //Methods

			#region Base Class Overrides

			#region Protected Methods

			protected override string CreateAutomationId()
			{
				// Return an Id with index and key in case key is empty
				return string.Format("Tool : {0} - Index : {1} ", this.Tool.Key, this.Index);
			}

			protected override string GetAcceleratorKey() { return this.Tool.KeyboardShortcut; }

			protected internal override string GetDefaultName()
			{
				ToolBase tool = this.Tool;

				string name = tool.CaptionResolvedInternal;

				// Screen readers fall back to the tooltip text when a tool has no caption, for
				// example a tool that shows only an image.
				if (string.IsNullOrEmpty(name))
					name = tool.ToolTipTextResolved;

				return name;
			}

			protected override bool GetIsEnabled() { return this.Tool.EnabledResolved; }

			protected override bool GetIsKeyboardFocusable() { return true; }

			protected override bool GetIsOffscreen(out bool isOffScreen)
			{
				// A tool with no UI element on screen is reported as offscreen. Returning true
				// means this value is the answer, with no default applied.
				isOffScreen = this.Tool.UIElement == null;
				return true;
			}

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				return Infragistics.Win.UIAutomation.Utilities.GetMarshallingControl(this.GetParent());
			}

			#endregion //Protected Methods

			#region Public Methods

			public override System.Drawing.Rectangle GetBoundingRectangle()
			{
				UIElement ui = this.Tool.UIElement;

				// Without a UI element the tool has no location, and Rectangle.Empty is returned.
				if (ui != null)
					return ui.Control.RectangleToScreen(ui.Rect);

				return Rectangle.Empty;
			}

			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Button;
			}

			public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				System.Windows.Automation.Provider.IRawElementProviderFragment parent = this.GetParent();

				if (parent == null)
					return null;

				return parent.FragmentRoot;
			}

			// Since we are bypassing FragmentUIAProviderStub.AutomationProviderFromPoint
			// we need to explicitly implement the interface.
			//
			#region Infragistics.Win.UIAutomation.IAutomationProviderFromPoint Members

			System.Windows.Automation.Provider.IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(System.Drawing.Point clientPoint)
			{
				return this.GetProviderFromPoint(clientPoint);
			}

			#endregion

			#region System.Windows.Automation.Provider.IInvokeProvider Members

			void System.Windows.Automation.Provider.IInvokeProvider.Invoke()
			{
				this.Tool.DoDefaultAction();
			}

			#endregion

			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
			{
				// The parent provider comes from the collection the tool belongs to. When that
				// collection does not provide UI Automation, the stub has no parent and no
				// fragment root.
				IProvideUIAutomation parentControl =  this.Tool.ParentCollection;

				if (parentControl != null)
					return parentControl.UIAutomationProvider;

				return null;
			}

			#endregion //Public Methods

			#endregion //Base Class Overrides
		}

		#endregion // Nested Type: ToolBaseUiaProviderStub

		#region Enums

		/// <summary>
		/// Used to affect the order of affect resolution
		/// </summary>
		protected internal enum AppearanceResolutionPhase
		{
			Initial = 0,
			HotTrack = 1,
			Pressed = 2,
			Tool = 3,
			ToolOwner = 4,
			Final = 5,
		}

		#endregion //Enums
	}

	/// <summary>
	/// A menu item associated with a Tool instance.
	/// </summary>
	internal class ToolMenuItem : MenuItemBase
	{
		private readonly ToolBase tool;

		public ToolMenuItem(ToolBase tool)
		{
			this.tool = tool;
		}

		internal override AccessibleRole AccessibleRole
		{
			get
			{
				// Special and list menu items report their own accessibility data through the base
				// class. All other items report the data of the tool.
				if (this is SpecialToolMenuItem || this is ListToolMenuItem)
					return base.AccessibleRole;

				return tool.AccessibleRoleResolved;
			}
		}

		internal override AccessibleStates AccessibleState
		{
			get
			{
				if (this is SpecialToolMenuItem || this is ListToolMenuItem)
					return base.AccessibleState;

				return tool.AccessibleState;
			}
		}

		protected override string AccessibleValue
		{
			get
			{
				if (this is SpecialToolMenuItem || this is ListToolMenuItem)
					return base.AccessibleValue;

				return tool.AccessibleValue;
			}
			set
			{
				tool.AccessibleValue = value;
			}
		}

		protected internal override void Activate()
		{
			base.Activate();

			if (this.ToolbarsManager != null
					&& Enabled
					&& this.CanActivate
					&& this.ActivatesTool)
				this.ToolbarsManager.InternalSetActiveTool(this.Tool, true, false);
		}

		protected internal override bool CanActivate
		{
			get
			{
                return tool.CanActivate;
			}
		}

		protected internal override bool CanDisplayToolTip
		{
			get
			{
				if (this.Tool != null)
					return this.Tool.ShouldDisplayToolTip;

				return false;
			}
		}

		protected internal override AccessibleObject CreateAccessibilityInstance()
		{
			// The stub should handle anything that isn't a tool.
			//
			if (this.tool == null || this is SpecialToolMenuItem || this is ListToolMenuItem)
				return base.CreateAccessibilityInstance();

			return tool.AccessibilityObject;
		}

		protected internal override void Deactivate()
		{
			// Deactivating is skipped for the tool that is being edited, so that editing it does
			// not clear its active state.
			if (Enabled
				&& this.ToolbarsManager != null
				&& this.Tool != this.ToolbarsManager.ToolBeingEdited)
			{
				base.Deactivate();

				if (this.ActivatesTool)
					this.ToolbarsManager.InternalSetActiveTool(this.Tool, false, false);
			}
		}

		internal override string DefaultAction
		{
			get { return this.tool.DefaultActionInternal; }
		}

		protected internal override void DisplayCustomizeContextMenu(System.Drawing.Point location)
		{
			if (this.ToolbarsManager.CustomizeDialog != null)
				this.ToolbarsManager.CustomizeDialog.DisplayToolContextMenu(this.Tool, location);
		}

		protected internal override bool DisplayImage
		{
			get { return this.Tool.InstanceDisplaysImage; }
		}

		protected internal override bool DisplayText
		{
			get { return this.Tool.InstanceDisplaysText; }
		}

		protected internal override void DisplayToolTip()
		{
			if (this.Tool != null)
				this.Tool.DisplayToolTip();
		}

		internal override void DoDefaultAction()
		{
			if (!this.Enabled)
				return;

			this.tool.DoDefaultActionInternal();
		}

		protected internal override bool DrawAsActive
		{
			get { return this.Tool.DrawAsActive; }
		}

		protected internal override bool DrawAsPressed
		{
			get
			{
				ToolBase tool = this.Tool;

				if (tool == null)
					return false;

				return tool.UnderlyingTool.IsPressed;
			}
		}

		protected internal override bool DrawStateUsingCheckmark
		{
			get
			{
				if (this.Tool == null)
					return false;

				StateButtonTool stateTool = this.Tool.UnderlyingTool as StateButtonTool;

				if (stateTool != null)
				{
					switch (stateTool.MenuDisplayStyle)
					{
						// With UseToolSetting, a checkmark is shown only when the item has no
						// image to draw the checked state with, and never on the Application Menu
						// 2010 navigation menu.
						case StateButtonMenuDisplayStyle.UseToolSetting:
							return this.HasImage() == false && !stateTool.OwnerIsApplicationMenu2010NavigationMenu;
						case StateButtonMenuDisplayStyle.DisplayCheckmark:
							return true;
					}

					return false;
				}
					
				// Don't draw the checkmark for tools on the backstage.
				if (this.Tool.IsOnBackStage)
					return false;

				// If the popup tool supports the SegmentedStateButton dropdown mode then
				// always draw using a checkmark.
				//
				PopupToolBase popupTool = this.Tool.UnderlyingTool as PopupToolBase;

				if (
						    popupTool != null && popupTool.DropDownArrowStyle == DropDownArrowStyle.SegmentedStateButton
					    )
				{
					return true;
				}

				// Button tools will draw a checkmark if they become pressed even if
				// they can't be checked.
				//
				if (this.DrawAsPressed && this.HasImage() == false)
					return true;

				return false;
			}
		}

		protected internal override void DropDown(System.Windows.Forms.Control owningControl,
					System.Drawing.Point point,
					System.Drawing.Rectangle exclusionRect,
					DropDownPosition dropDownPosition,
					bool delay,
					bool closeIfAlreadyOpen,
					bool alignRight,
					bool autocloseDropdown)
		{
			PopupToolBase popupTool = null;

			// DropDown might be called after the tool has been release (SC)
			if (this.Tool != null)
				popupTool = this.Tool.PopupTool;

			if (popupTool != null)
				popupTool.DropDown(owningControl,
					point,
					exclusionRect,
					dropDownPosition,
					delay,
					closeIfAlreadyOpen,
					alignRight,
					autocloseDropdown,
					null);
		}

		internal override IKeyTipProvider DropDownKeyTipProvider
		{
			get { return this.tool.DropDownKeyTipProvider; }
		}

		protected internal override EmbeddableEditorBase Editor
		{
			get { return this.Tool.Editor; }
		}

		protected internal override bool Enabled
		{
			get { return this.Tool.EnabledResolved; }
		}

		internal override Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue FormattedDescriptionOnMenu
		{
			get
			{
				return this.Tool.FormattedDescriptionOnMenuResolved;
			}
		}

		protected internal override void HideToolTip()
		{
			if (this.Tool != null)
				this.Tool.HideToolTip();
		}

		protected internal override HotkeyPrefix HotkeyPrefix
		{
			get { return this.Tool.HotkeyPrefix; }
		}

		internal override string KeyboardShortcut
		{
			get
			{
				return tool.KeyboardShortcut;
			}
		}

		protected internal override void OnClick()
		{
			this.Tool.OnToolClick();
		}

		internal override IKeyTipProvider[] GetKeyTipProviders()
		{
			ToolBase underlyingTool = this.Tool.UnderlyingTool;

			if (underlyingTool != null)
			{
				ToolBase attachedTool = null;

				// The attached tool is temporarily made the one the underlying tool reports from,
				// so the key tips are created for it. The finally block calls
				// AttachToUnderlyingTool on it again, even when GetKeyTipProviders throws.
				try
				{
					attachedTool = this.Tool.AttachToUnderlyingTool();

					return underlyingTool.GetKeyTipProviders();
				}
				finally
				{
					if (attachedTool != null)
						attachedTool.AttachToUnderlyingTool();
				}
			}

			return this.Tool.GetKeyTipProviders();
		}

		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			// The previous element is reused only when it is a PopupMenuItemUIElement of exactly
			// the type this item wants. Otherwise the tool is asked to create its own element, and
			// a plain PopupMenuItemUIElement is used if the tool supplies none.
			if (previousElement == null || !(previousElement is PopupMenuItemUIElement) || previousElement.GetType() != this.GetMenuUIElementType())
			{
				UIElement toolUIElement = null;

				if (this.Tool != null)
					toolUIElement = this.Tool.GetMenuUIElement(this.Tool, parentElement, this);


				if (toolUIElement == null)
					toolUIElement = new PopupMenuItemUIElement(parentElement, this);

				return toolUIElement;
			}


			// reuse the previous element
			((PopupMenuItemUIElement)previousElement).InitializeElement(this, parentElement);

			return previousElement;
		}

		protected internal override System.Type GetMenuUIElementType()
		{
			if (this.Tool != null)
				return this.Tool.GetMenuUIElementType();

			return typeof(PopupMenuItemUIElement);
		}

		protected internal override Size GetTextSize()
		{
			AppearanceData appData = new AppearanceData();

			AppearancePropFlags flags = AppearancePropFlags.FontData;

			this.ResolveAppearance(ref appData, ref flags, this.DrawAsActive);

			return this.GetTextSize(ref appData);
		}

		protected internal override Size GetTextSize(ref AppearanceData appearance)
		{
			return this.MeasureString(ref appearance,  null, this.Tool.CaptionResolved);
		}

		protected internal override System.Windows.Forms.ImageList ImageList
		{
			get	{ return this.Tool.ImageList; }
		}

		protected internal override int IncrementClickCount()
		{
			return this.Tool.IncrementClickCount();
		}

		protected internal override bool IsBeingCustomized
		{
			get
			{
				if (this.ToolbarsManager == null)
					return false;

				return this.ToolbarsManager.CustomizingTool(this.Tool);
			}
			set
			{
				if (value && this.ToolbarsManager != null)
					this.ToolbarsManager.ToolBeingCustomized = this.Tool;
			}
		}

		protected internal override bool IsCheckedAsVisible
		{
			get
			{
				StateButtonTool stateTool = this.tool as StateButtonTool;

				if (stateTool != null)
					return stateTool.CheckedInternal;


				// Only the SegmentedStateButton style PopupToolbase support checking and
				// only display the checkmark when they are checked.
				//
				PopupToolBase popupTool = this.tool as PopupToolBase;

				if (popupTool != null)
				{
					if (popupTool.DropDownArrowStyleResolved == DropDownArrowStyle.SegmentedStateButton)
						return popupTool.Checked;

					return false;
				}


				return false;
			}
		}

		protected internal override bool IsFirstInGroup
		{
			get
			{ 
				if (this.MenuAgent is AddRemoveButtonsAgent)
					return false;

				if (this.Tool.IsLabelHeader)
					return false;

				return this.Tool.IsFirstInGroupResolved;
			}
		}

		internal override bool IsLabelHeader
		{
			get { return this.Tool.IsLabelHeader; }
		}

		protected internal override bool IsOpen
		{
			get
			{
				if (!IsPopup)
					return false;

				PopupToolBase popupTool = null;

				// IsOpen might be called after the tool has been release (SC)
				if (this.Tool != null)
					popupTool = this.Tool.PopupTool;

				if (popupTool != null)
					return popupTool.IsOpen;

				return false;
			}
		}

		protected internal override bool IsPopup
		{
			get
			{
				if (this.Tool != null)
					return this.Tool.PopupTool != null;

				return false;
			}
		}

		protected internal override DropDownArrowStyle DropDownArrowStyle
		{
			get
			{
				if (this.IsPopup)
					return this.Tool.PopupTool.DropDownArrowStyleResolved;

				return base.DropDownArrowStyle;
			}
		}

		internal override bool IsSameMenuItem(MenuItemBase menuItem)
		{
			ToolMenuItem toMigrateInto = menuItem as ToolMenuItem;

			// Compare the logical tools
			if (toMigrateInto != null
				&& this.tool != null && toMigrateInto.Tool != null
				&& toMigrateInto.Tool.IsSameLogicalTool(tool))
				return true;

			// Also check the objects themselves if they are equal
			//
			if (toMigrateInto != null)
				return this.tool == toMigrateInto.Tool;

			return false;

		}

		protected internal override bool ProcessEnterKey()
		{
			// Enter starts edit mode on a tool that can be edited. While the tool is already being
			// edited, Enter returns false without going to the base class, so the editor handles
			// the key.
			if (this.tool != null && this.tool.CanEnterEditMode && this.tool.IsToolInEditMode == false)
			{
				if (this.tool.EnterEditMode())
					return true;

				return false;
			}
			else if (this.tool != null && this.tool.IsToolInEditMode == true)
				return false;
			else
				return base.ProcessEnterKey();
		}

		protected internal override bool RecentlyUsed
		{
			get { return this.Tool.RecentlyUsedResolved; }
		}

		internal override bool SupportsTrailingSeparators
		{
			get { return this.Tool.IsLabelHeader == false; }
		}

		protected internal override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
		{
			// Pass on drawPressed information
			//
			this.Tool.ResolveAppearance(ref appearance, ref requestedProps, drawAsActive, this.DrawAsPressed);
		}

		protected internal override string ShortcutText
		{
			get { return this.Tool.SharedProps.ShortcutString; }
		}

		protected internal override string Text
		{
			get 
			{ 
				// Captions of list tools are shown in parentheses to set the list placeholder
				// apart from normal items.
				if (this.tool.UnderlyingTool != null && this.tool.UnderlyingTool is ListTool)
					return "(" + this.tool.CaptionResolved + ")";
				
				return this.tool.CaptionResolved;
			}
		}

		protected internal override ToolBase Tool
		{
			get { return this.tool; }
		}

		/// <summary>
		/// Exposes the UIRole associated with this object or null
		/// </summary>
		public override UIRole UIRole
		{
			get { return this.tool != null ? this.tool.UIRoleOnMenus : null; }
		}


		#region Protected Properties

		#region Padding

		protected internal override System.Drawing.Size Padding
		{
			get
			{
				ToolBase tool = this.Tool;

				if (tool != null && tool.OwnerIsApplicationMenu2010NavigationMenu)
				{
					// Use the attached tool rather than the UnderlyingTool, since popup
					// tools are also button tools.
					if (tool is PopupToolBase)
						return new Size(0, 8);

					return new Size(0, 6);
				}

				return base.Padding;
			}
		}

		#endregion //Padding

		#endregion // Protected Properties

		#region Private Methods

		private bool HasImage()
		{
			// Check if the appearance resolves to an image.
			AppearanceData appData = new AppearanceData();

			AppearancePropFlags flags = AppearancePropFlags.Image;

			this.ResolveAppearance(ref appData, ref flags, false);

			return appData.Image != null;
		}

		#endregion // Private Methods

		#region Protected Properties

		protected virtual bool ActivatesTool
		{
			get	{ return true; }
		}

		#endregion //Protected Properties
	}

	/// <summary>
	/// Defines the visual appearance and behavior of notification badges for Infragistics tools
	/// </summary>
	/// <remarks>
	/// <p class="body">The <b>ToolNotificationBadgeSettings</b> class provides a focused implementation of the <see cref="Infragistics.Win.Notifications.NotificationBadgeSettings"/> class specifically designed for tool notification scenarios. This class extends the base notification badge settings with specialized appearance configurations that ensure optimal visibility and integration within toolbar and ribbon contexts.</p>
	/// 
	/// <p class="body">Key features of ToolNotificationBadgeSettings include:</p>
	/// <list type="bullet">
	/// <item><description><b>Dual appearance support</b>: Separate appearance configurations for small and large notification badges</description></item>
	/// <item><description><b>Contextual visibility</b>: Specialized styling that works effectively within toolbar and ribbon environments</description></item>
	/// <item><description><b>Integration with tool appearance system</b>: Seamlessly uses the tool appearance system as fallback values</description></item>
	/// <item><description><b>Visual consistency</b>: Ensures notification badges maintain visual consistency with tool styling</description></item>
	/// <item><description><b>Serialization support</b>: Full support for binary and XML serialization of all settings</description></item>
	/// </list>
	/// 
	/// <p class="body">This class is primarily used with the Infragistics UltraToolbarsManager and related tool components to create notification badges that integrate seamlessly with toolbar and ribbon visual design patterns.</p>
	/// 
	/// <p class="note"><b>Note</b>: This implementation is optimized for tool notification scenarios and may not provide all the configuration options available in the base <see cref="Infragistics.Win.Notifications.NotificationBadgeSettings"/> class.</p>
	/// </remarks>
	/// <seealso cref="Infragistics.Win.Notifications.NotificationBadgeSettings"/>
	/// <seealso cref="Infragistics.Win.UltraWinToolbars.ButtonTool"/>
	/// <seealso cref="Infragistics.Win.UltraWinToolbars.ToolBase"/>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]

	public class ToolNotificationBadgeSettings : Infragistics.Win.Notifications.NotificationBadgeSettings, ISerializable
	{
		#region Member Variables

		private AppearanceHolder appearanceHolderSmall;
		private AppearanceHolder appearanceHolderLarge;

		#endregion // Member Variables

		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the ToolNotificationBadgeSettings class.
		/// </summary>
		/// <remarks>
		/// <p class="body">Creates a new notification badge settings instance for tool notification scenarios with default values and no custom appearance configurations.</p>
		/// 
		/// <p class="body">The constructor initializes the settings to use default behavior and relies on the tool appearance system as fallback values until custom appearances are specified through the <see cref="AppearanceSmall"/> and <see cref="AppearanceLarge"/> properties.</p>
		/// 
		/// <p class="note"><b>Note</b>: All properties are initially set to their default values. Use the appearance properties to configure distinct visual styles for small and large notification badges if needed.</p>
		/// </remarks>
		/// <seealso cref="Infragistics.Win.Notifications.NotificationBadgeSettings"/>
		/// <seealso cref="Infragistics.Win.UltraWinToolbars.ToolBase"/>
		public ToolNotificationBadgeSettings() : base()
		{
		}
		#endregion // Constructor 

		#region Constructor (Infragistics internal)
		/// <summary>
		/// Initializes a new instance of the ToolNotificationBadgeSettings class using serialized data.
		/// </summary>
		/// <param name="info">A <see cref="SerializationInfo"/> instance that holds the serialized object data.</param>
		/// <param name="context">A <see cref="StreamingContext"/> structure containing the source and destination of the serialized stream associated with the object.</param>
		/// <remarks>
		/// <p class="body">This protected constructor is provided to support serialization and deserialization of ToolNotificationBadgeSettings instances.</p>
		/// 
		/// <p class="body">It processes all serialized entries to restore the appearance configurations for both small and large notification badges.</p>
		/// 
		/// <p class="note"><b>Note</b>: This constructor is primarily intended for internal use during serialization/deserialization operations.</p>
		/// </remarks>
		/// <seealso cref="System.Runtime.Serialization.SerializationInfo"/>
		/// <seealso cref="System.Runtime.Serialization.StreamingContext"/>
		/// <seealso cref="GetObjectData"/>
		protected ToolNotificationBadgeSettings(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The settings are read by name, so their order in the stream does not matter, and
			// unknown entries are skipped.
			SerializationInfoEnumerator infEnum = info.GetEnumerator();
			while (infEnum.MoveNext())
			{
				SerializationEntry entry = infEnum.Current;

				switch( entry.Name )
				{
					case "AppearanceSmall":
						this.appearanceHolderSmall = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearanceHolderSmall);
						break;
					case "AppearanceLarge":
						this.appearanceHolderLarge = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearanceHolderLarge);
						break;

				}
			}
		}

		#endregion // Constructor (Infragistics internal)

		#region GetObjectData (Infragistics internal)
		/// <summary>
		/// Gets serialized data.
		/// </summary>
		/// <param name="info">Serialized object data.</param>
		/// <param name="context">Streaming context.</param>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This method is for internal use only and can be changed/removed at any time.</p>
		/// </remarks>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// An appearance is written only when it has custom settings. Otherwise it is left out,
			// and on reading it stays null and is created lazily.
			if (ShouldSerializeAppearanceSmall())
			{
				Utils.SerializeProperty(info, "AppearanceSmall", this.appearanceHolderSmall);
			}
			if (ShouldSerializeAppearanceLarge())
			{
				Utils.SerializeProperty(info, "AppearanceLarge", this.appearanceHolderLarge);
			}

			base.GetObjectData(info, context);
		}

		#endregion // GetObjectData (Infragistics internal)

		#region Properties

		/// <summary>
		/// Gets or sets the appearance used for rendering small notification badges on tools.
		/// </summary>
		/// <value>An <see cref="AppearanceBase"/> object that defines the visual styling for small notification badges when <see cref="Infragistics.Win.Notifications.ISingleTextNotificationBadgeSettings.BadgeSize"/> is set to <strong>Small</strong>.</value>
		/// <remarks>
		/// <p class="body">The <b>AppearanceSmall</b> property controls the visual styling applied to notification badges when small badge sizing is used. This property allows configuration of colors, fonts, backgrounds, and other visual properties that specifically apply to small notification badges on toolbar and ribbon tools.</p>
		/// 
		/// <p class="body">As a distinct <b>AppearanceBase</b> object, this property can be configured independently of the <see cref="AppearanceLarge"/> property and the <b>Appearance</b> property inherited from the base <see cref="Infragistics.Win.Notifications.NotificationBadgeSettings"/> class. This allows for different visual treatments between small and large badges. This differentiation is useful for achieving optimal visibility and contrast in different tool sizes within toolbars and ribbon interfaces.</p>
		/// 
		/// <p class="body"><b>Default Value and Fallback Behavior:</b> By default, this property returns an empty <b>Appearance</b> object. If the appearance is empty when the notification badge is rendered on a tool, the system automatically falls back to using the tool's built-in appearance. This fallback behavior ensures the notification badge integrates seamlessly with toolbar and ribbon tool styling without requiring explicit configuration. When the notification badge is serialized, this property only persists if it has been explicitly configured with custom appearance properties.</p>
		/// 
		/// <p class="note"><b>Note</b>: To determine if the appearance has been configured with custom properties, use the <see cref="HasAppearanceSmall"/> property. To revert it to the default state, use the <see cref="ResetAppearanceSmall"/> method, which will again use the tool's appearance when rendering small notification badges.</p>
		/// </remarks>
		/// <seealso cref="HasAppearanceSmall"/>
		/// <seealso cref="ResetAppearanceSmall"/>
		/// <seealso cref="AppearanceLarge"/>
		/// <seealso cref="Infragistics.Win.Notifications.NotificationBadgeSettings.Appearance"/>
		/// <seealso cref="Infragistics.Win.Notifications.ISingleTextNotificationBadgeSettings.BadgeSize"/>
		/// <seealso cref="Infragistics.Win.UltraWinToolbars.ButtonTool"/>
		/// <seealso cref="Infragistics.Win.UltraWinToolbars.ToolBase"/>
		[Infragistics.Shared.LocalizedDescription("LD_ToolNotificationBadgeSettings_P_AppearanceSmall")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public AppearanceBase AppearanceSmall
		{
			get
			{
				if (this.appearanceHolderSmall == null)
				{
					this.appearanceHolderSmall = new AppearanceHolder();
					this.appearanceHolderSmall.SubObjectPropChanged +=
						new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.appearanceHolderSmall.Appearance;
			}

			set
			{
				// A value is assigned only when it is different from the current one, or when
				// there is no holder or appearance yet. This avoids sending change notifications
				// for no change.
				if (this.appearanceHolderSmall == null ||
					!this.appearanceHolderSmall.HasAppearance ||
					value != this.appearanceHolderSmall.Appearance)
				{
					if (this.appearanceHolderSmall == null)
					{
						this.appearanceHolderSmall = new AppearanceHolder();
						this.appearanceHolderSmall.SubObjectPropChanged +=
							new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.appearanceHolderSmall.Appearance = value;

					// No change notification is sent during initialization.
					if (!this.IsInitializing)
						this.NotifyPropChange(NotificationSettingsPropertyIds.AppearanceSmall);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="AppearanceSmall"/> property has been modified from its default state.
		/// </summary>
		/// <value>True if the <see cref="AppearanceSmall"/> property has been set to non-default values; otherwise, false.</value>
		/// <remarks>
		/// <p class="body">The <b>HasAppearanceSmall</b> property is used to determine if the small notification badge appearance has been modified from its default state. This is particularly important when determining whether to use the custom small badge appearance or fall back to the tool's built-in appearance during rendering or serialization.</p>
		/// 
		/// <p class="body"><b>Appearance Fallback Behavior:</b> When HasAppearanceSmall returns false, the system will automatically fall back to using the tool's built-in appearance colors for small notification badges. This ensures that small badges maintain visual consistency with the tool. When HasAppearanceSmall returns true, the system will respect the custom small badge appearance settings when drawing the small badge.</p>
		/// 
		/// <p class="body">This property is also used internally during serialization operations to determine if the appearance settings should be persisted. Only appearances with explicit customizations will be included in serialized data.</p>
		/// </remarks>
		/// <seealso cref="AppearanceSmall"/>
		/// <seealso cref="ResetAppearanceSmall"/>
		/// <seealso cref="HasAppearanceLarge"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearanceSmall
		{
			get
			{
				return this.appearanceHolderSmall != null ? this.appearanceHolderSmall.HasAppearance : false;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="AppearanceSmall"/> property should be serialized to the designer code.
		/// </summary>
		/// <returns>true if the AppearanceSmall property has been customized from its default state and should be serialized; otherwise, false.</returns>
		/// <remarks>
		/// <p class="body">This method is used internally by the .NET designer framework to determine whether the AppearanceSmall property should be persisted in the generated designer code (InitializeComponent method or similar designer-generated code blocks).</p>
		/// 
		/// <p class="body">The method calls <see cref="HasAppearanceSmall"/> first to determine if the appearance has been configured with non-default values. If the appearance object exists and has custom properties, it then checks whether the appearance should be serialized using the internal serialization logic.</p>
		/// </remarks>
		/// <seealso cref="AppearanceSmall"/>
		/// <seealso cref="HasAppearanceSmall"/>
		protected bool ShouldSerializeAppearanceSmall()
		{
			// A holder that exists but has no appearance is not serialized.
			return this.HasAppearanceSmall ? this.appearanceHolderSmall.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the <see cref="AppearanceSmall"/> property to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method resets the small notification badge appearance to its default state, clearing any custom appearance settings. After calling this method:</p>
		/// <list type="bullet">
		/// <item><description><see cref="HasAppearanceSmall"/> will return false</description></item>
		/// <item><description>Small notification badges will use tool appearance settings as fallback values</description></item>
		/// <item><description>The notification badge will be visually refreshed to reflect the reset appearance</description></item>
		/// </list>
		/// <p class="note"><b>Note</b>: This method resets only the small badge appearance. The large badge appearance is controlled by the separate <see cref="ResetAppearanceLarge"/> method.</p>
		/// </remarks>
		/// <seealso cref="AppearanceSmall"/>
		/// <seealso cref="HasAppearanceSmall"/>
		/// <seealso cref="ResetAppearanceLarge"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearanceSmall()
		{
			if (this.HasAppearanceSmall)
			{
				this.appearanceHolderSmall.Reset();

				this.NotifyPropChange(NotificationSettingsPropertyIds.AppearanceSmall);
			}
		}

		/// <summary>
		/// Gets or sets the appearance used for rendering large notification badges on tools.
		/// </summary>
		/// <value>An <see cref="AppearanceBase"/> object that defines the visual styling for large notification badges when <see cref="Infragistics.Win.Notifications.ISingleTextNotificationBadgeSettings.BadgeSize"/> is set to <strong>Large</strong>.</value>
		/// <remarks>
		/// <p class="body">The <b>AppearanceLarge</b> property controls the visual styling applied to notification badges when large badge sizing is used. This property allows configuration of colors, fonts, backgrounds, and other visual properties that specifically apply to large notification badges on toolbar and ribbon tools.</p>
		/// 
		/// <p class="body">As a distinct <b>AppearanceBase</b> object, this property can be configured independently of the <see cref="Infragistics.Win.Notifications.NotificationBadgeSettings.Appearance"/> property and the <see cref="AppearanceSmall"/> property. This allows for different visual treatments between small and large badges. This differentiation is useful for achieving optimal visibility and contrast in different tool sizes within toolbars and ribbon interfaces.</p>
		/// 
		/// <p class="body"><b>Default Value and Fallback Behavior:</b> By default, this property returns an empty <b>Appearance</b> object. If the appearance is empty when the notification badge is rendered on a tool, the system automatically falls back to using the tool's built-in appearance. This fallback behavior ensures the notification badge integrates seamlessly with the tool styling without requiring explicit configuration. When the notification badge is serialized, this property only persists if it has been explicitly configured with custom appearance properties.</p>
		/// 
		/// <p class="note"><b>Note</b>: To determine if the appearance has been configured with custom properties, use the <see cref="HasAppearanceLarge"/> property. To revert it to the default state, use the <see cref="ResetAppearanceLarge"/> method, which will again use the tool's appearance when rendering large notification badges.</p>
		/// </remarks>
		/// <seealso cref="HasAppearanceLarge"/>
		/// <seealso cref="ResetAppearanceLarge"/>
		/// <seealso cref="AppearanceSmall"/>
		/// <seealso cref="Infragistics.Win.Notifications.NotificationBadgeSettings.Appearance"/>
		/// <seealso cref="Infragistics.Win.Notifications.ISingleTextNotificationBadgeSettings.BadgeSize"/>
		/// <seealso cref="Infragistics.Win.UltraWinToolbars.ButtonTool"/>
		/// <seealso cref="Infragistics.Win.UltraWinToolbars.ToolBase"/>
		[Infragistics.Shared.LocalizedDescription("LD_ToolNotificationBadgeSettings_P_AppearanceLarge")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AppearanceLarge
		{
			get
			{
				if (this.appearanceHolderLarge == null)
				{
					this.appearanceHolderLarge = new AppearanceHolder();
					this.appearanceHolderLarge.SubObjectPropChanged +=
						new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.appearanceHolderLarge.Appearance;
			}

			set
			{
				if (this.appearanceHolderLarge == null ||
					!this.appearanceHolderLarge.HasAppearance ||
					value != this.appearanceHolderLarge.Appearance)
				{
					if (this.appearanceHolderLarge == null)
					{
						this.appearanceHolderLarge = new AppearanceHolder();
						this.appearanceHolderLarge.SubObjectPropChanged +=
							new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.appearanceHolderLarge.Appearance = value;

					if (!this.IsInitializing)
						this.NotifyPropChange(NotificationSettingsPropertyIds.AppearanceLarage);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="AppearanceLarge"/> property has been modified from its default state.
		/// </summary>
		/// <value>True if the <see cref="AppearanceLarge"/> property has been set to non-default values; otherwise, false.</value>
		/// <remarks>
		/// <p class="body">The <b>HasAppearanceLarge</b> property is used to determine if the large notification badge appearance has been modified from its default state. This is particularly important when determining whether to use the custom large badge appearance or fall back to the tool's built-in appearance during rendering or serialization.</p>
		/// 
		/// <p class="body"><b>Appearance Fallback Behavior:</b> When HasAppearanceLarge returns false, the system will automatically fall back to using the tool's built-in appearance for colors for large notification badges. This ensures that large badges will maintain visual consistency with the tool. When HasAppearanceLarge returns true, the system will respect the custom large badge appearance settings when drawing the large badge.</p>
		/// 
		/// <p class="body">This property is also used internally during serialization operations to determine if the appearance settings should be persisted. Only appearances with explicit customizations will be included in serialized data.</p>
		/// </remarks>
		/// <seealso cref="AppearanceLarge"/>
		/// <seealso cref="ResetAppearanceLarge"/>
		/// <seealso cref="HasAppearanceSmall"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearanceLarge
		{
			get
			{
				return this.appearanceHolderLarge != null ? this.appearanceHolderLarge.HasAppearance : false;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="AppearanceLarge"/> property should be serialized to the designer code.
		/// </summary>
		/// <returns>true if the AppearanceLarge property has been customized from its default state and should be serialized; otherwise, false.</returns>
		/// <remarks>
		/// <p class="body">This method is used internally by the .NET designer framework to determine whether the AppearanceLarge property should be persisted in the generated designer code (InitializeComponent method or similar designer-generated code blocks).</p>
		/// 
		/// <p class="body">The method calls <see cref="HasAppearanceLarge"/> first to determine if the appearance has been configured with non-default values. If the appearance object exists and has custom properties, it then checks whether the appearance should be serialized using the internal serialization logic.</p>
		/// </remarks>
		/// <seealso cref="AppearanceLarge"/>
		/// <seealso cref="HasAppearanceLarge"/>
		protected bool ShouldSerializeAppearanceLarge()
		{
			return this.HasAppearanceLarge ? this.appearanceHolderLarge.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the <see cref="AppearanceLarge"/> property to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method resets the large notification badge appearance to its default state, clearing any custom appearance settings. After calling this method:</p>
		/// <list type="bullet">
		/// <item><description><see cref="HasAppearanceLarge"/> will return false</description></item>
		/// <item><description>Large notification badges will use the tool appearance settings as fallback values</description></item>
		/// <item><description>The notification badge will be visually refreshed to reflect the reset appearance</description></item>
		/// </list>
		/// <p class="note"><b>Note</b>: This method resets only the large badge appearance. The small badge appearance is controlled by the separate <see cref="ResetAppearanceSmall"/> method.</p>
		/// </remarks>
		/// <seealso cref="AppearanceLarge"/>
		/// <seealso cref="HasAppearanceLarge"/>
		/// <seealso cref="ResetAppearanceSmall"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearanceLarge()
		{
			if (this.HasAppearanceLarge)
			{
				this.appearanceHolderLarge.Reset();

				this.NotifyPropChange(NotificationSettingsPropertyIds.AppearanceLarage);
			}
		}

		#endregion // Properties

		#region Base class overrides

		#region OnSubObjectPropChanged

		/// <summary>
		/// Handle notification from a subobject that one of its properties has changed.
		/// </summary>
		/// <param name="propChange">Information about the change</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Changes inside either badge appearance are reported as a change to the matching
			// property, and are not passed on to the base class.
			if (this.appearanceHolderLarge != null && propChange.Source == this.appearanceHolderLarge.Appearance)
			{
				this.NotifyPropChange(new PropChangeInfo(this, NotificationSettingsPropertyIds.AppearanceLarage, propChange));
				return;
			}
			else if (this.appearanceHolderSmall != null && propChange.Source == this.appearanceHolderSmall.Appearance)
			{
				this.NotifyPropChange(new PropChangeInfo(this, NotificationSettingsPropertyIds.AppearanceSmall, propChange));
				return;
			}

			base.OnSubObjectPropChanged(propChange);
		}
		#endregion

		#region ShouldSerialize

		/// <summary>
		/// Determines whether any of the properties on this class are set to a non-default value that should be persisted with the class itself.
		/// </summary>
		/// <returns>True, if any of the property values on the class need to be serialized.</returns>
		public override bool ShouldSerialize()
		{
			// The settings are serialized when the base class has non-default values or either
			// appearance has custom settings.
			if (!base.ShouldSerialize())
			{
				return this.ShouldSerializeAppearanceLarge() || this.ShouldSerializeAppearanceSmall();
			}

			return true;
		}
		#endregion

		#region Reset

		/// <summary>
		/// Resets all one or more properties on this object to their default values.
		/// </summary>
		public override void Reset()
		{
			// Only appearances that exist are reset, so Reset never creates an empty holder
			// through the lazy getter.
			if (this.HasAppearanceSmall)
				this.AppearanceSmall.Reset();
			if (this.HasAppearanceLarge)
				this.AppearanceLarge.Reset();

			base.Reset();
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Called when this object is disposed
		/// </summary>
		public override void Dispose()
		{
			// The handler is unhooked and the holder detached only when the holder has an
			// appearance. A holder without one is left as it is.
			if (this.HasAppearanceSmall)
			{
				this.appearanceHolderSmall.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolderSmall.Collection = null;
				this.appearanceHolderSmall = null;
			}

			if (this.HasAppearanceLarge)
			{
				this.appearanceHolderLarge.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolderLarge.Collection = null;
				this.appearanceHolderLarge = null;
			}

			base.Dispose();
		}
		#endregion

		#region Clone

		/// <summary>
		/// Clones the current ToolNotificationBadgeSettings.
		/// </summary>
		public override object Clone()
		{
			ToolNotificationBadgeSettings clone = new ToolNotificationBadgeSettings();
			this.CloneBaseSettings(clone);
			// Each appearance is cloned only when it has custom settings, so the clone shares no
			// appearance object with this instance.
			if (this.HasAppearanceSmall)
			{
				clone.AppearanceSmall = (AppearanceBase)this.AppearanceSmall.Clone();
			}
			if (this.HasAppearanceLarge)
			{
				clone.AppearanceLarge = (AppearanceBase)this.AppearanceLarge.Clone();
			}

			return clone;
		}

		#endregion

		#endregion
	}
}
