/*
 * Implements the toolbars manager's interface members for form border styling, tools-collection
 * ownership, component initialization and popup item lookup. Border appearance is resolved from
 * the cached border style, which SynchronizeToolbarFormBorderStyle recomputes through
 * GetResolvedToolbarFormBorderStyle once the container has a handle; it raises the change event
 * only when the style differs. BeginInit calls BeginUpdate and sets the initializing flag, and
 * EndInit always calls EndUpdate in a finally block, so the two calls must come as a pair.
 * EndInitImpl uses instance flags so that designer, form and transaction events are hooked once.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Drawing.Drawing2D;
using System.Resources;
using System.ComponentModel.Design.Serialization;


using System.Security.Permissions;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

using System.Management;
using Microsoft.Win32;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars.Design;

using System.Runtime.Versioning;

using System.Security;
using System.Security.Cryptography;

using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager

	public partial class UltraToolbarsManager	:	UltraComponentControlManagerBase,
											IUltraLicensedComponent, 
											ISupportInitialize, 
											IToolsCollectionOwner, 
											IExtenderProvider, 
											IMessageFilter, 
											IImageListProvider,
											IPopupItemProvider,
											IToolbarsManager, 
											ICodeDomSerializableEX, 
											IValidatorClient,
											IPersistComponentSettings, 
											IHandleUserPreferenceChanged,
											INotificationBadgeSettingsOwner
	{
		#region IToolbarsManager Members

		/// <summary>
		/// An application style role is resolved first, if one exists. After that, the switch fills
		/// only the properties whose bits are still set in requestedProps, using colors from the
		/// table for the current border style. Each bit is XOR-ed only after the check finds it
		/// set, so XOR clears it. For example, with BackColor|BorderColor requested, Office2007 and
		/// an active caption, BackColor becomes RoundedFormBorderInnermost, the flags drop to
		/// BorderColor, and then both are filled and the flags reach zero.
		/// </summary>
		void IToolbarsManager.ResolveFormBorderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo order;
			UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.ToolbarFormBorder, out order);
			if (role != null)
			{
				// The role is consulted only when the resolution order places style values before
				// or after the defaults. Both orders are treated the same way here.
				if (order.UseStyleBefore || order.UseStyleAfter)
				{
					if (this.DrawCaptionAsActive)
					{
						// When the caption is drawn active, the Active state is resolved before
						// the Normal state.
						role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);
					}
					role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
				}
			}

			ToolbarFormBorderStyle formBorderStyle = this.CurrentToolbarFormBorderStyle;

			// Border styles with no case here, such as Themed, ScenicRibbon and None, leave the
			// appearance and its flags unchanged.
			switch (formBorderStyle)
			{
				case ToolbarFormBorderStyle.Office2007:
				{
					bool captionAsActive = this.DrawCaptionAsActive;

					if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
					{
						if (captionAsActive)
						{
							appearance.BackColor = Office2007ColorTable.Colors.RoundedFormBorderInnermost;
						}
						else
						{
							appearance.BackColor = Office2007ColorTable.Colors.RoundedFormBorderInnermostInactive;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
					}
					if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
					{
						if (captionAsActive)
						{
							appearance.BorderColor = Office2007ColorTable.Colors.RoundedFormBorderOuter;
						}
						else
						{
							appearance.BorderColor = Office2007ColorTable.Colors.RoundedFormBorderOuterInactive;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
					}
					if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
					{
						if (captionAsActive)
						{
							appearance.BorderColor2 = Office2007ColorTable.Colors.RoundedFormBorderMiddle;
						}
						else
						{
							appearance.BorderColor2 = Office2007ColorTable.Colors.RoundedFormBorderMiddleInactive;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
					}
					if ((requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase)
					{
						if (captionAsActive)
						{
							appearance.BorderColor3DBase = Office2007ColorTable.Colors.RoundedFormBorderInner;
						}
						else
						{
							appearance.BorderColor3DBase = Office2007ColorTable.Colors.RoundedFormBorderInnerInactive;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor3DBase;
					}
					break;
				}
				// The non-themed border supplies only BorderColor3DBase, which it takes from the
				// container's BackColor. Every other requested property stays set.
				case ToolbarFormBorderStyle.NonThemed:
				{
					if ((requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase)
					{
						appearance.BorderColor3DBase = this.DockWithinContainer.BackColor;
						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor3DBase;
					}
					break;
				}
				// With an inactive caption, BackColor, BorderColor2 and BorderColor3DBase all
				// resolve to the same inactive caption-area color.
				case ToolbarFormBorderStyle.Office2010:
				{
					bool captionAsActive = this.DrawCaptionAsActive;

					if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
					{
						if (captionAsActive)
						{
							appearance.BackColor = Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor2;
						}
						else
						{
							appearance.BackColor = Office2010ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
					}
					if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
					{
						if (captionAsActive)
						{
							appearance.BorderColor = Office2010ColorTable.Colors.RoundedFormBorderOuter;
						}
						else
						{
							appearance.BorderColor = Office2010ColorTable.Colors.RoundedFormBorderOuterInactive;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
					}
					if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
					{
						if (captionAsActive)
						{
							appearance.BorderColor2 = Office2010ColorTable.Colors.RoundedFormBorderInner;
						}
						else
						{
							appearance.BorderColor2 = Office2010ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
					}
					if ((requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase)
					{
						if (captionAsActive)
						{
							appearance.BorderColor3DBase = Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor2;
						}
						else
						{
							appearance.BorderColor3DBase = Office2010ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor3DBase;
					}
					break;
				}
				// Office2013 fills only BackColor and BorderColor, so BorderColor2 and
				// BorderColor3DBase stay requested for later resolution.
				case ToolbarFormBorderStyle.Office2013:
				{
					bool captionAsActive = this.DrawCaptionAsActive;

					if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
					{
						if (captionAsActive)
						{
							appearance.BackColor = Office2013ColorTable.Colors.RibbonCaptionAreaActiveBackColor2;
						}
						else
						{
							appearance.BackColor = Office2013ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
					}
					if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
					{
						if (captionAsActive)
						{
							appearance.BorderColor = Office2013ColorTable.Colors.RoundedFormBorderOuter;
						}
						else
						{
							appearance.BorderColor = Office2013ColorTable.Colors.RoundedFormBorderOuterInactive;
						}

						requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
					}
					break;
				}
			}
		}

		ToolbarFormBorderStyle IToolbarsManager.ToolbarFormBorderStyle
		{
			get
			{
				return this.CurrentToolbarFormBorderStyle;
			}
		}

		/// <summary>
		/// Handlers are kept in the component's Events list under
		/// EVENT_TOOLBARFORMBORDERSTYLECHANGED, and OnToolbarFormBorderStyleChanged reads them from
		/// there.
		/// </summary>
		event EventHandler IToolbarsManager.ToolbarFormBorderStyleChanged
		{
			add
			{
				this.Events.AddHandler(EVENT_TOOLBARFORMBORDERSTYLECHANGED, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_TOOLBARFORMBORDERSTYLECHANGED, value);
			}
		}

		/// <summary>
		/// Passes the message to the shared MessageFilterManager together with this manager, so the
		/// filter knows which manager owns it.
		/// </summary>
		bool IToolbarsManager.ProcessPreFilterMessage(ref Message msg)
		{
			return UltraToolbarsManager.MessageFilterManager.ProcessPreFilterMessage(ref msg, this);
		}

		bool IToolbarsManager.IsGlassSupported
		{
			get
			{
				return this.IsGlassSupportedResolved;
			}
		}

		/// <summary>
		/// Raises the event that notifies listeners that the toolbar form border style has changed.
		/// </summary>
		protected virtual void OnToolbarFormBorderStyleChanged()
		{
			// The lookup returns null when no handler has been added, so the null check is
			// required.
			EventHandler handler = (EventHandler)this.Events[EVENT_TOOLBARFORMBORDERSTYLECHANGED];

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Does nothing until the container exists and has a window handle. The cached field is
		/// assigned before UpdateFormRegion and the event, so both see the new style through
		/// CurrentToolbarFormBorderStyle. When the style is unchanged, neither the region nor the
		/// event is touched.
		/// </summary>
		internal void SynchronizeToolbarFormBorderStyle()
		{
			if ((this.DockWithinContainer != null) &&
				(this.DockWithinContainer.IsHandleCreated))
			{
				ToolbarFormBorderStyle formBorderStyle
					= this.GetResolvedToolbarFormBorderStyle();

				if (this.currentToolbarFormBorderStyle != formBorderStyle)
				{
					this.currentToolbarFormBorderStyle = formBorderStyle;
					this.UpdateFormRegion();

					this.OnToolbarFormBorderStyleChanged();
				}
			}
		}

		/// <summary>
		/// Returns the cached value without recomputing it, so it can lag behind style changes
		/// until SynchronizeToolbarFormBorderStyle runs.
		/// </summary>
		internal ToolbarFormBorderStyle CurrentToolbarFormBorderStyle
		{
			get { return this.currentToolbarFormBorderStyle; }
		}




		/// <summary>
		/// With a glass area, each Office2007 variant maps to Office2007, ScenicRibbon, Office2010
		/// and Office2013 map to their own borders, and any other style falls back to Office2007.
		/// Without glass, the style decides first and the rounded-form check comes after. For
		/// example, Office2010 with FormDisplayStyle StandardWithRibbon skips its own border, and
		/// on a rounded form with themes active it returns Themed.
		/// </summary>
		internal ToolbarFormBorderStyle GetResolvedToolbarFormBorderStyle()
		{
            if(this.HasGlassArea)
                switch (StyleResolved)
                {
					case ToolbarStyle.Office2007:
					case ToolbarStyle.Office2007Silver:
					case ToolbarStyle.Office2007Black:
					case ToolbarStyle.Office2007Blue:
					case ToolbarStyle.Office2007Aqua:
					case ToolbarStyle.Office2007Generic:
						return ToolbarFormBorderStyle.Office2007;
					case ToolbarStyle.ScenicRibbon:
						return ToolbarFormBorderStyle.ScenicRibbon;
					case ToolbarStyle.Office2010:
						return ToolbarFormBorderStyle.Office2010;
                    case ToolbarStyle.Office2013:
                        return ToolbarFormBorderStyle.Office2013;
					default:
						return ToolbarFormBorderStyle.Office2007;
                }

			// Office2007Aqua, Office2010 and Office2013 get their own border unless the display
			// style is StandardWithRibbon. Every other style, including the other Office2007
			// variants, falls through to the rounded-form test.
			switch (StyleResolved)
			{
				case ToolbarStyle.Office2007:
				case ToolbarStyle.Office2007Silver:
				case ToolbarStyle.Office2007Black:
				case ToolbarStyle.Office2007Blue:
				case ToolbarStyle.Office2007Generic:
					break;
				case ToolbarStyle.Office2007Aqua:
					if (   this.FormDisplayStyleResolved != FormDisplayStyle.StandardWithRibbon )
						return ToolbarFormBorderStyle.Office2007;
					break;
				case ToolbarStyle.Office2010:
					if (this.FormDisplayStyleResolved != FormDisplayStyle.StandardWithRibbon)
						return ToolbarFormBorderStyle.Office2010;
					break;
                case ToolbarStyle.Office2013:
                    if (this.FormDisplayStyleResolved != FormDisplayStyle.StandardWithRibbon)
                        return ToolbarFormBorderStyle.Office2013;
                    break;
            }

			if (this.IsFormRounded)
			{
				if (this.ThemesActive)
					return ToolbarFormBorderStyle.Themed;
				else
					return ToolbarFormBorderStyle.NonThemed;
			}
			else
			{
				return ToolbarFormBorderStyle.None;
			}
		}
		#endregion // IToolbarsManager Members

		#region IToolsCollectionOwner Members

		/// <summary>
		/// Only a merged tools collection may hold duplicate keys; every other collection rejects
		/// them.
		/// </summary>
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection)
		{
			if (toolsCollection is MergedToolsCollection)
				return AllowDuplicates.Always;

			return AllowDuplicates.Never;
		}

		/// <summary>
		/// Empty keys are refused in every collection this manager owns.
		/// </summary>
		bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection)
		{
			return false;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection)
		{
			return false;
		}

		/// <summary>
		/// The exact runtime type is compared, so only a collection whose type is exactly
		/// RootToolsCollection is editable. Merged collections, subclasses and all other
		/// collections are read-only.
		/// </summary>
		bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection)
		{
			if (toolsCollection.GetType() == typeof(RootToolsCollection))
			{
				return false;
			}
			else if (toolsCollection.GetType() == typeof(MergedToolsCollection))
			{
				return true;
			}

			return true;
		}

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{
			get
			{
				return this;
			}
		}

		object IToolsCollectionOwner.Object
		{
			get
			{
				return this;
			}
		}

		void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
		}

		/// <summary>
		/// Applies only to the root tools collection. A popup tool is closed before it leaves the
		/// collection.
		/// </summary>
		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			if (toolsCollection == this.tools)
			{
				PopupToolBase popup = tool.UnderlyingTool as PopupToolBase;

				if (popup != null)
				{
					popup.ClosePopup();
				}
			}
		}

		/// <summary>
		/// After removal, a state button is detached from its option set, but only when its key is
		/// non-empty and that set exists. The tool's key is also removed from the Quick Access
		/// Toolbar context menu tools when a ribbon exists. IndexOf gives a negative value when the
		/// key is absent.
		/// </summary>
		void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			StateButtonTool stateTool = tool as StateButtonTool;

			if (stateTool != null &&
				!ToolbarsManagerUtilities.IsNullOrEmpty(stateTool.OptionSetKey) &&
				this.OptionSets.Exists(stateTool.OptionSetKey))
			{
				this.OptionSets[stateTool.OptionSetKey].Tools.Remove(stateTool);
			}

			if(this.ribbon != null && tool != null)
			{
				int index =  ribbon.QuickAccessToolbar.ContextMenuTools.IndexOf(tool.Key);

				if(index >= 0)
				{
					ribbon.QuickAccessToolbar.ContextMenuTools.RemoveAt(index);
				}
			}
		}

		/// <summary>
		/// Any non-null tool is accepted, whatever the collection.
		/// </summary>
		bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			return tool != null;
		}
		#endregion // IToolsCollectionOwner Members

		#region ISupportInitialize Members

		/// <summary>
		/// BeginUpdate is balanced by the EndUpdate in EndInit's finally block. The initializing
		/// flag stays true until EndInitImpl clears it.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.BeginInit()
		{
			this.BeginUpdate();
			this.initializing = true;

            // In design mode, DesignModeBeginInitCalled is set only on the first BeginInit.
            if (DesignMode && !this.designModeBeginInitCalled)
				this.DesignModeBeginInitCalled = true;

			this.OnBeginInit();
		}

		/// <summary>
		/// Finishes initialization: it hooks designer services in design mode, connects
		/// deserialized or associated objects, wires form or UserControl load handling at run time,
		/// and finally syncs states and raises OnEndInit.
		/// </summary>
		private void EndInitImpl()
		{
			//Hook component change service to know when properties are changed
			//in design mode
			if (this.DesignMode &&
				this.dockWithinContainer != null )
			{
				this.HookComponentChangeService();

				// register this toolbars manager with the DockWithinContainer if necessary
				this.RegisterDockWithinContainer();
			}

			// The flag is cleared before the hookup calls below, so they run with initialization
			// marked as finished.
			this.initializing = false;

			// The watcher records whether a load event fired inside this block. Its WasLoadFired
			// value lets OnFormLoad be called by hand when the load happened before the handlers
			// were attached.
			using ( LoadEventWatcher watcher = new LoadEventWatcher( this ) )
			{ 

				// The flag is reset before the hookup, so deserialized objects are connected once.
				// Otherwise all sub-objects are hooked.
				if (this.deserializedObjectsNeedToBeHookedUp)
				{
					this.deserializedObjectsNeedToBeHookedUp = false;
					this.HookupDeserializedObjects();
				}
				else
				{
					// Hook up to all associated objects.
					//
					this.HookupAllSubObjects();
				}

				this.DelayedRefreshGlass();

				if (this.customizeDialog != null)
					this.customizeDialog.OnToolbarsManagerInitialized(this);

				if (this.DesignMode)
				{
					this.InitializeDockAreaToolbars();
					IDesignerHost host = this.DesignerHost;

					if (host != null)
					{
						// Each handler is removed before it is added, so running EndInit again
						// does not subscribe it twice.
						host.Activated -= new EventHandler(this.OnDesignerHost_Activated);
						host.Deactivated -= new EventHandler(this.OnDesignerHost_Deactivated);
						host.Activated += new EventHandler(this.OnDesignerHost_Activated);
						host.Deactivated += new EventHandler(this.OnDesignerHost_Deactivated);

						if (host.Loading)
						{
							host.LoadComplete -= new EventHandler(this.OnDesignerHost_LoadComplete);
							host.LoadComplete += new EventHandler(this.OnDesignerHost_LoadComplete);
						}
					}
				}
				else
				{
					// The hook is installed only when the resolved display style is not Standard.
					if (this.FormDisplayStyleResolved != FormDisplayStyle.Standard)
						this.InstallHook();

					// formEventsAlreadyHooked makes the parent-changed and load hookups happen
					// only once per manager.
					if (this.formEventsAlreadyHooked == false)
					{
						if (this.dockWithinContainer is Form)
						{
							this.formEventsAlreadyHooked = true;
							this.onParentChangedForm = this.dockWithinContainer as Form;
							this.dockWithinContainer.ParentChanged -= new EventHandler(this.OnFormParentChanged);
							this.dockWithinContainer.ParentChanged += new EventHandler(this.OnFormParentChanged);
						}

						// If the container isn't done loading, then we need
						// to wait until the container has been loaded to do our hookup
						//
						Form form = this.FindForm();
						
						// When a form is found, its end-init handlers are hooked. If its load
						// already fired within the watcher's scope, OnFormLoad is called directly.
						if (form != null)
						{
							this.formEventsAlreadyHooked = true;
							this.HookEndInitForm(form);

							if (watcher.WasLoadFired)
							{
								OnFormLoad(form, EventArgs.Empty);
							}
						}
						else
						{
							// To support UserControl as containers, also handle the load events for them.
							// 
							UserControl userControl = this.FindContainer() as UserControl;
							if (userControl != null)
							{
								this.formEventsAlreadyHooked = true;
								this.HookEndInitUserControl(userControl);

								if (watcher.WasLoadFired)
									this.OnFormLoad(userControl, EventArgs.Empty);
							}
							else
							{
								// When neither a form nor a UserControl contains the manager, no
								// load event will arrive, so dock area toolbars are initialized
								// immediately.
								this.InitializeDockAreaToolbars();
							}
						}
					}

					// At run time, a restore point is created when a ribbon with a customization
					// provider is present.
					if( this.HasRibbon && this.Ribbon.RibbonCustomizationProvider != null )
					{
						this.CreateRestorePoint( false );
					}
				}

				// Hook into the designer transaction events once.
				//
				if ( !this.designerHostTransactionCloseHooked )
				{
					IDesignerHost host = this.DesignerHost;

					if ( null != host )
					{
						host.TransactionClosing += new DesignerTransactionCloseEventHandler( this.OnDesignerHostTransactionClosing );
						host.TransactionClosed += new DesignerTransactionCloseEventHandler( this.OnDesignerHostTransactionClose );
						// The flag is set only when a designer host was found, so a later EndInit
						// can still hook the transaction events.
						this.designerHostTransactionCloseHooked = true;
					}
				}

				// Visible and enabled states are synced before the cached resolved style is reset
				// and sibling view styles are refreshed; OnEndInit is raised last.
				this.SyncAssociatedObjectsVisibleState( );
				this.SyncAssociatedObjectsEnabledState( );

				this.ResetCachedResolvedStyle( );

				this.RefreshPreferredViewStyleOnSiblingComponents( );
							
							
				this.OnEndInit();
			}
		}

		/// <summary>
		/// Graphics caching surrounds the whole of EndInitImpl. The finally block ends caching and
		/// calls EndUpdate even if EndInitImpl throws, which keeps BeginInit's update count
		/// balanced.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.EndInit()
		{
			try
			{
				DrawUtility.BeginGraphicsCaching();

				this.EndInitImpl( );
			}
			finally
			{
				DrawUtility.EndGraphicsCaching();

				this.EndUpdate();
			}
		}
		#endregion // ISupportInitialize Members

		#region IPopupItemProvider Members
		/// <summary>
		/// Returns null rather than an empty array, both when there are no tools and when no tool
		/// implements IPopupItem.
		/// </summary>
		string[] IPopupItemProvider.GetPopupList()
		{
			if (this.Tools.Count == 0)
				return null;

			List<string> list = new List<string>(tools.Count);

			foreach (ToolBase tool in this.Tools)
			{
				if (tool is IPopupItem)
					list.Add(tool.Key);
			}

			if (list.Count == 0)
				return null;

			return list.ToArray();
		}

		/// <summary>
		/// Looks up the root tool for the key. If that tool is hidden by an MDI merge, the merged
		/// tool with the same key is used instead. The result is the tool itself when it is an
		/// IPopupItem, otherwise its underlying tool's IPopupItem, which may be null.
		/// </summary>
		IPopupItem IPopupItemProvider.GetPopupItem(string key)
		{
			if (!this.Tools.Exists(key))
				return null;

			ToolBase tool = this.GetParentRootTool(this.Tools[key]);
	
			if (tool.IsHiddenByMdiMerge)
			{
				int index = this.MergedTools.IndexOf(key);
				if (index >= 0)
					tool = this.MergedTools[index];
			}

			IPopupItem popup = tool as IPopupItem;

			if (popup != null)
				return popup;

			return tool.UnderlyingTool as IPopupItem;
		}

		/// <summary>
		/// Returns the key unchanged when a tool with that key exists, and null otherwise.
		/// </summary>
		string IPopupItemProvider.VerifyPopupItemKey(string key)
		{
			if (!this.Tools.Exists(key))
				return null;

			return key;
		}
		#endregion // IPopupItemProvider Members
    }
    #endregion //UltraToolbarsManager
}
