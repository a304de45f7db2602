/*
 * A design-time button tool that stands in the tools collection under a localized caption and an
 * empty key. The constructor binds it to its owning collection and makes it its own shared-props
 * root. Clone calls that constructor again so each copy gets the same setup. The display overrides
 * show the manager's insert bitmap and always show text on toolbars. VirtualTool lazily wraps the
 * tool in a private adapter that forwards customize-info queries to the tool's internal owner
 * properties.
 */
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	internal class NewToolPlaceHolderTool : ButtonTool
	{
		private ToolsCollection owningCollection;
		private IProvideToolCustomizeInfo virtualTool;

		internal NewToolPlaceHolderTool( ToolsCollection owningTools ) : base( "" )
		{
			// The caption is set before the collection hookup, so it is in place as soon as the
			// tool joins owningTools.
			this.SharedProps.Caption = Shared.SR.GetString("NewToolPlaceHolderCaption");

			this.owningCollection = owningTools;
			this.OnAddedToCollection( owningTools );

			// Making the tool its own root means its shared properties point back to this
			// instance.
			this.SharedProps.InternalSetRootTool( this );
		}


		// We need to implement a custom clone since the base clone would 
		// not handle the cloning of this stand-in tool correctly.
		//
		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			// The copy is built through the constructor so it gets the caption, collection and
			// root setup, and InitializeFrom then copies this tool's state onto it.
			NewToolPlaceHolderTool newInstance = new NewToolPlaceHolderTool(this.owningCollection);
			newInstance.InitializeFrom(this, cloneNewInstance);
			return newInstance;
		}


		protected override void ResolveAppearancePhase( ref ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            base.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );  
        }

		protected internal override Image DefaultImage
		{
			get { return this.ToolbarsManager.InsertToolBitmap; }
		}

		protected internal override bool DefaultInstanceDisplaysTextOnToolbars
		{
			get { return true; }
		}

		protected internal override bool DefaultInstanceDisplaysImageOnToolbars
		{
			// The image appears on toolbars only when IsOnQat is true, while text is always shown.
			get { return this.IsOnQat; }
		}

		protected internal override bool DefaultInstanceDisplaysImageOnMenus
		{
			get { return false; }
		}

		internal override bool IsVisibleOnToolbar( UltraToolbarBase toolbar )
		{
			return true;
		}

		public override UIRole UIRoleOnMenus
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemNewToolPlaceHolder ); }
		}

		public override UIRole UIRoleOnRibbonGroups
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManagerInControl;

				// Without a manager in the control no ribbon group role is looked up, and null is
				// returned.
				if ( tm == null )
					return null;

				return StyleUtils.GetRole( tm, StyleUtils.Role.RibbonGroupItemNewToolPlaceHolder );
			}
		}

		public override UIRole UIRoleOnToolbars
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarItemNewToolPlaceHolder ); }
		}

		internal IProvideToolCustomizeInfo VirtualTool
		{
			get
			{
				// The adapter is made on first access and the same instance is returned
				// afterwards.
				if ( this.virtualTool == null )
					this.virtualTool = new NewToolPlaceHolderInfo( this );

				return this.virtualTool;
			}
		}

		#region PrivateCode
		private class NewToolPlaceHolderInfo : IProvideToolCustomizeInfo
		{
			private NewToolPlaceHolderTool tool = null;
			
			internal NewToolPlaceHolderInfo( NewToolPlaceHolderTool tool )
			{ this.tool = tool; }

			bool IProvideToolCustomizeInfo.OwnerIsMenu { get { return this.tool.OwnerIsMenuInternal; } }
			bool IProvideToolCustomizeInfo.OwnerIsToolbar { get { return this.tool.OwnerIsToolbarInternal; } }
			PopupMenuTool IProvideToolCustomizeInfo.OwningMenu { get { return this.tool.OwningMenuInternal; } }
			/// <summary>
			/// The as cast yields null when the owning toolbar isn't an UltraToolbar.
			/// </summary>
			UltraToolbar IProvideToolCustomizeInfo.OwningToolbar { get { return this.tool.OwningToolbarInternal as UltraToolbar; } }
			UIElement IProvideToolCustomizeInfo.UIElement { get { return this.tool.UIElement; } }
			object IProvideToolCustomizeInfo.Owner { get { return this.tool.Owner; } }
		}
		#endregion // PrivateCode
	}
}
