using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.Serialization;
using Infragistics.Win.AppStyling;
using System.Security.Permissions;

using Infragistics.Shared;


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A helper object that represents the right side of the <see cref="ApplicationMenu"/>. 
	/// </summary>
	[Serializable()]
	internal class ApplicationMenuRightArea : ApplicationMenuArea
	{
		private ApplicationMenuRightAreaUIElement uiElement;
		/// <summary>
		/// Used as the default minimum width of the right area.
		/// </summary>
		internal const int MINRIGHTMENUITEMWIDTH = 299;
 
		#region Constructor
		/// <summary>
		/// Constructor that intializes itself with the <see cref="ApplicationMenu"/>.
		/// </summary>
		/// <param name="fileMenu"></param>
		internal ApplicationMenuRightArea( ApplicationMenu fileMenu ) : base( fileMenu )
		{
		}
		#endregion Constructor

		#region Constructor
		/// <summary>
		/// Deserialization constructor
		/// </summary>
		protected ApplicationMenuRightArea(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		#endregion //Constructor

		#region DefaultMaxWidth
		internal override int DefaultMaxWidth
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;

				// With Office 2007 resolution enforced, max width equals the resolved min width,
				// so the area's width is effectively fixed.
				if (tm != null && tm.EnforceOffice2007Resolution)
				{
					return this.MinWidthResolved;
				}

				return base.DefaultMaxWidth;
			}
		}
		#endregion //DefaultMaxWidth

		#region DefaultMinWidth
		internal override int DefaultMinWidth
		{
			get
			{
				return ApplicationMenuRightArea.MINRIGHTMENUITEMWIDTH;
			}
		}
		#endregion //DefaultMinWidth

		#region DefaultShowIconArea
		internal override bool DefaultShowIconArea
		{
			get 
			{
				return false;
			}
		}
		#endregion //DefaultShowIconArea

		#region DefaultUseLargeImages
		internal override bool DefaultUseLargeImages
		{
			get 
			{
				// Falls back to small images when the ribbon has no toolbars manager.
				if (this.ApplicationMenu.Ribbon.ToolbarsManager!= null)
					return this.ApplicationMenu.Ribbon.ToolbarsManager.UseLargeImagesOnMenuResolved;
				else
					return false;
			}
		}
		#endregion //DefaultUseLargeImages

		#region FirstItemIndex

		internal override Int32 FirstItemIndex
		{
			get
			{
				return this.ApplicationMenu.ApplicationMenuAgent.FirstItemIndexRight;
			}
		}
		#endregion //FirstItemIndex

		#region GetUIElement
		/// <summary>
		/// Returns the UI element for the area, creating it if needed.
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		protected internal override UIElement GetUIElement( UIElement parent )
		{
			if ( this.uiElement == null )
			{
				this.uiElement = new ApplicationMenuRightAreaUIElement( parent, this );
			}
			// The element is cached and reused; when asked for under a different parent it is
			// re-parented rather than recreated.
			if ( this.uiElement.Parent != parent )
				this.uiElement.SetParentInternal( parent );

			return this.uiElement;
		}
		#endregion //GetUIElement 

		#region MenuItems

		internal override MenuItemsCollection MenuItems
		{
			get
			{
				return this.ApplicationMenu.ApplicationMenuAgent.MenuItemsRight;
			}
		}
		#endregion //MenuItems

		#region OnDispose
		/// <summary>
		/// Called when the element is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.uiElement != null )
			{
				this.uiElement.Dispose();
				// Cleared so a later GetUIElement call creates a fresh element instead of
				// returning a disposed one.
				this.uiElement = null;
			}
			
			base.OnDispose();
		}
		#endregion //OnDispose	
    
		#region ResolveAppearance
		internal override void ResolveAppearance(UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Each source fills only the properties still flagged in requestedProps, so whichever
			// runs first wins. The resolution order decides whether the style role comes before or
			// after the control's own settings.
			ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

			if (orderInfo.UseStyleBefore && role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (orderInfo.UseControlInfo && this.Settings.HasAppearance)
				this.Settings.Appearance.MergeData(ref appearance, ref requestedProps);

			if (orderInfo.UseStyleAfter && role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			// Only applies if no role or control appearance above has already supplied a back
			// colour; clearing the flag stops later resolvers from overwriting it.
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuMainAreaRightBackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}
		#endregion

		#region UIElement
		/// <summary>
		/// Returns the ui element associated with the AppMenu Area object
		/// </summary>
		override protected UIElement UIElement 
		{
			get
			{
				return this.uiElement;
			}
		}
		#endregion //UIElement
		#region UIRole
		/// <summary>
		/// Returns the UIRole for the element.
		/// </summary>
		[Browsable( false )]
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;

				// Without a toolbars manager there is no style role, and ResolveAppearance then
				// skips both role passes.
				if ( tm == null )
					return null;

				
				return StyleUtils.GetRole(tm, StyleUtils.Role.ApplicationMenuRight );
			}
		}
		#endregion //UIRole

		#region ApplicationMenuRightAreaAccessibleObject
		/// <summary>
		/// Specific accessible object for the application menu right area
		/// </summary>
		public class ApplicationMenuRightAreaAccessibleObject : ApplicationMenuAreaBase.ApplicationMenuAreaAccessibleObject
		{		
			/// <summary>
			/// Constructor 
			/// </summary>
			/// <param name="applicationMenuRightArea">The application menu right area</param>
			public ApplicationMenuRightAreaAccessibleObject( ApplicationMenuRightArea applicationMenuRightArea ) 
				: base (applicationMenuRightArea)
			{
			}

			/// <summary>
			/// Name of the object
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;

					// An empty name counts as unset and falls back to the localized default.
					if (name != null && name.Length > 0)
						return name;

					return SR.GetString("AccessibleName_ApplicationMenuRightArea");
				}
				set 
				{
					// Just call base implementation
                    base.Name = value;
				}
			}

			/// <summary>
			/// Navigates from the right area to a neighbouring part of the application menu
			/// </summary>
			/// <param name="navdir">navigation direction</param>
			/// <returns></returns>
			public override System.Windows.Forms.AccessibleObject Navigate( System.Windows.Forms.AccessibleNavigation navdir )
			{
				switch ( navdir )
				{
					// Left and Previous both lead to the left tool area, and Next leads to the
					// footer toolbar. Every other direction is handled by the base class.
					case System.Windows.Forms.AccessibleNavigation.Left:
					case System.Windows.Forms.AccessibleNavigation.Previous:
						return this.ApplicationMenuArea.ApplicationMenu.ToolAreaLeft.AccessibilityObject;
					case System.Windows.Forms.AccessibleNavigation.Next:
						return this.ApplicationMenuArea.ApplicationMenu.FooterToolbar.AccessibilityObject;
					
				}
				return base.Navigate(navdir);
			}
		}
		#endregion //ApplicationMenuRightAreaAccessibleObject
    

	}
}
