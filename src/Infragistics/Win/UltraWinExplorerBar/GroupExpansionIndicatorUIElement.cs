namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The GroupExpansionIndicatorUIElement corresponds to the expansion indicator on each group 
	/// header.
	/// </summary>
	public class GroupExpansionIndicatorUIElement : ExpansionIndicatorUIElement
	{ 
		#region Constructors

		/// <summary>
		/// Initializes a new GroupExpansionIndicatorUIElement.
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		public GroupExpansionIndicatorUIElement(UIElement parent) : base(parent)
		{
		}

		#endregion Constructors

		#region ExplorerBar Properties
		internal UltraExplorerBarGroup Group
		{
			get
			{
				// The group comes from the element context and may be null, which IsOpen and
				// Toggle check.
				return this.GetContext( typeof(UltraExplorerBarGroup), true ) as UltraExplorerBarGroup;
			}
		}
		#endregion //ExplorerBar Properties

		#region Base Class Implementation
		/// <summary>
		/// Indicates whether the associated group is expanded.
		/// </summary>
		public override bool IsOpen
		{
			get
			{
				if ( null != this.Group )
					return this.Group.Expanded;
				
				return false;
			}
		}
		
		/// <summary>
		/// Toggles the expansion state of the associated control element.
		/// </summary>
		protected override void Toggle()
		{
			// Disabled groups, groups that cannot be modified, and a missing group are left
			// unchanged.
			if ( null != this.Group && this.Group.EnabledResolved && this.Group.CanBeModified )
				this.Group.Expanded = !this.Group.Expanded;
		}

		#endregion //Base Class Implementation 
 
		#region Mouse Hit Detection/Tooltip Text

		/// <summary>
		/// Processes mouse down for this element. Base class implementation toggles the group.
		/// </summary>
		/// <param name="e"><br/></param>
		/// <param name="adjustableArea"><br/></param>
		/// <param name="captureMouseForElement"><br/></param>
		/// <returns><br/></returns>
		protected internal override bool OnMouseDown( 
							System.Windows.Forms.MouseEventArgs e,
							bool adjustableArea,
							ref UIElement captureMouseForElement )
		{
			// Only the left button toggles. Other buttons go to the base handling, and a left
			// click does not set a capture element.
			if ( e.Button != System.Windows.Forms.MouseButtons.Left )
				return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			this.Toggle();
			// Redraws the indicator so it shows the new expansion state.
			this.Invalidate();
			return false;
		}
		#endregion Mouse Hit Detection/Tooltip Text

		#region Appearance and Drawing

		#region DrawImage

		/// <summary>
		/// Overrridden. Does nothing here.
		/// </summary>
		/// <param name="drawParams"><br/></param>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
		}

		#endregion DrawImage

		#region DrawForeground

		/// <summary>
		/// Overridden. Draws the foreground.
		/// </summary> 
		/// <param name="drawParams"><br/></param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			base.DrawForeground (ref drawParams);
		}

		#endregion //DrawForeground

		#region DrawBorders
		/// <summary>
		/// Overridden. Draws borders.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBorders();
		}
		#endregion //DrawBorders

		#endregion //Appearance and Drawing

		#region UIA Providers

		#region CreateUIAutomationProvider

		/// <summary>
		/// Returns a new accessibility object for the UltraExplorerBarGroup's expansion indicator.
		/// </summary>
		/// <returns></returns>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
		{
			return this.Group.GetGroupExpansionIndicatorUiaProviderStub().Provider;
		} 

		#endregion //CreateUIAutomationProvider

		#region UIAutomationProvider
		/// <summary>
		/// Returns the accessibility object for the group's expansion indicator
		/// </summary>		
		public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				// The provider is not stored on the element. Each get asks the group's stub again.
				return this.CreateUIAutomationProvider();
			}
		} 
		#endregion //UIAutomationProvider


		#region IsUiaElement
		/// <summary>
		///  Indicates that this element should be considered a navigable item in the UIAutomation tree.
		/// </summary>
		public override bool IsUiaElement
		{
			get
			{
				return true;
			}
		} 
		#endregion //IsUiaElement

		#endregion UIA Providers
	}
}
