using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using Infragistics.Win.Notifications;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UIAutomation;
using System.Security.Principal;
using Infragistics.Win.Layout;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    ///     Represents an Office 2007-style Ribbon that serves as the main user interface for toolbar tools within the
    ///     <see cref="UltraToolbarsManager"/>.
    /// </summary>
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, IProvideUIAutomation
    {
        #region Appearances

        /// <summary>
        /// Returns or sets the appearance that will be applied to the non-client area of a form when the Ribbon is visible.
        /// </summary>
        /// <value>An <see cref="AppearanceBase"/> whose settings are used to render the at the non-client area of the form.</value>
        /// <seealso cref="HasCaptionAreaAppearance"/>
        /// <seealso cref="ResetCaptionAreaAppearance" />
        /// <seealso cref="CaptionAreaActiveAppearance" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_Ribbon_P_CaptionAreaAppearance")]
        public AppearanceBase CaptionAreaAppearance
        {
            // Appearance slot indexes are fixed per property: 0 ribbon area, 1 tab area, 2
            // caption, 3 active caption, and 4, 5 and 6 for the file menu button's normal,
            // hot-tracked and active states. Reusing an index would make two properties share one
            // appearance.
            get { return this.AppearanceManager.GetAppearance(2); } 
            set { this.AppearanceManager.SetAppearance(2, value); }
        }

        /// <summary>
        /// Returns True is the <see cref="CaptionAreaAppearance"/> property has been set
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCaptionAreaAppearance
        {
            get { return this.AppearanceManager.HasAppearance(2); }
        }

        /// <summary>
        /// Used internally to determine if the <see cref="CaptionAreaAppearance"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeCaptionAreaAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(2);
        }

        /// <summary>
        /// Resets the <see cref="CaptionAreaAppearance"/> property to its default value by removing it
        /// from the properties collection.
        /// </summary>
        public void ResetCaptionAreaAppearance()
        {
            this.AppearanceManager.ResetAppearance(2);
        }

        /// <summary>
        /// Returns or sets the appearance that will be applied to the non-client area of a form when the Ribbon is visible and active.
        /// </summary>
        /// <value>An <see cref="AppearanceBase"/> whose settings are used to render the at the non-client area of the form when it is active and the <see cref="CaptionAreaAppearance"/> is also specified.</value>
        /// <seealso cref="CaptionAreaAppearance" />
        /// <seealso cref="HasCaptionAreaActiveAppearance"/>
        /// <seealso cref="ResetCaptionAreaActiveAppearance" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_Ribbon_P_CaptionAreaActiveAppearance")]
        public AppearanceBase CaptionAreaActiveAppearance
        {
            get { return this.AppearanceManager.GetAppearance(3); }
            set { this.AppearanceManager.SetAppearance(3, value); }
        }

        /// <summary>
        /// Returns True is the <see cref="CaptionAreaActiveAppearance"/> property has been set
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCaptionAreaActiveAppearance
        {
            get { return this.AppearanceManager.HasAppearance(3); }
        }

        /// <summary>
        /// Used internally to determine if the <see cref="CaptionAreaActiveAppearance"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeCaptionAreaActiveAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(3);
        }

        /// <summary>
        /// Resets the <see cref="CaptionAreaActiveAppearance"/> property to its default value by removing it
        /// from the properties collection.
        /// </summary>
        public void ResetCaptionAreaActiveAppearance()
        {
            this.AppearanceManager.ResetAppearance(3);
        }

        /// <summary>
        /// Returns or sets the appearance of the region around the tabs in the Ribbon
        /// </summary>
        /// <value>An <see cref="AppearanceBase"/> whose settings are used to render the area around the tabs of the Ribbon.</value>
        /// <seealso cref="HasTabAreaAppearance"/>
        /// <seealso cref="ResetTabAreaAppearance" />
        /// <seealso cref="RibbonAreaAppearance" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_Ribbon_P_TabAreaAppearance")]
        public AppearanceBase TabAreaAppearance
        {
            get { return this.AppearanceManager.GetAppearance(1); }
            set { this.AppearanceManager.SetAppearance(1, value); }
        }

        /// <summary>
        /// Returns True is the <see cref="TabAreaAppearance"/> property has been set
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasTabAreaAppearance
        {
            get { return this.AppearanceManager.HasAppearance(1); }
        }

        /// <summary>
        /// Used internally to determine if the <see cref="TabAreaAppearance"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeTabAreaAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(1);
        }

        /// <summary>
        /// Resets the <see cref="TabAreaAppearance"/> property to its default value by removing it
        /// from the properties collection.
        /// </summary>
        public void ResetTabAreaAppearance()
        {
            this.AppearanceManager.ResetAppearance(1);
        }

        /// <summary>
        /// Returns or sets the appearance for the area of the Ribbon where the tool groups are displayed.
        /// </summary>
        /// <value>An <see cref="AppearanceBase"/> whose settings are used to render the area of the Ribbon where tool groups are displayed for the currently selected <see cref="RibbonTab"/>.</value>
        /// <seealso cref="HasRibbonAreaAppearance"/>
        /// <seealso cref="ResetRibbonAreaAppearance" />
        /// <seealso cref="TabAreaAppearance" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_Ribbon_P_RibbonAreaAppearance")]
        public AppearanceBase RibbonAreaAppearance
        {
            get { return this.AppearanceManager.GetAppearance(0); }
            set { this.AppearanceManager.SetAppearance(0, value); }
        }

        /// <summary>
        /// Returns True is the <see cref="RibbonAreaAppearance"/> property has been set
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasRibbonAreaAppearance
        {
            get { return this.AppearanceManager.HasAppearance(0); }
        }

        /// <summary>
        /// Used internally to determine if the <see cref="RibbonAreaAppearance"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeRibbonAreaAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(0);
        }

        /// <summary>
        /// Resets the <see cref="RibbonAreaAppearance"/> property to its default value by removing it
        /// from the properties collection.
        /// </summary>
        public void ResetRibbonAreaAppearance()
        {
            this.AppearanceManager.ResetAppearance(0);
        }

        #endregion Appearances
        #region ContextualTabGroups

        /// <summary>
        /// Returns a <see cref="ContextualTabGroupCollection"/> instance that represents the contextual tab groups in the ribbon.
        /// </summary>
        /// <value>
        /// A <see cref="ContextualTabGroupCollection"/> instance that represents the contextual tab groups within the Ribbon.
        /// </value>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.ContextualTabGroup"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.ContextualTabGroupCollection"/> 
        /// <seealso cref="NonInheritedContextualTabGroups"/> 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_Ribbon_P_ContextualTabGroups")]
        [LocalizedCategory("LC_Appearance")]
        public ContextualTabGroupCollection ContextualTabGroups
        {
            get
            {
                // The collection is created lazily and hooked to SubObjectPropChangeHandler once,
                // so changes inside it reach this ribbon. The same pattern is used for the menus,
                // settings, toolbar and tabs.
                if (this.contextualTabGroups == null)
                {
                    this.contextualTabGroups = new ContextualTabGroupCollection(this);

                    // Set up a listener for the SubObjectPropChanged event
                    //
                    this.contextualTabGroups.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.contextualTabGroups;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ContextualTabGroups"/> collection contains any entries.
        /// </summary>
        public bool ShouldSerializeContextualTabGroups()
        {
            // Checking the field avoids creating the collection just to ask whether it has
            // entries.
            if (this.contextualTabGroups != null)
                return this.contextualTabGroups.Count > 0;

            return false;
        }

        /// <summary>
        /// Resets the <see cref="ContextualTabGroups"/> collection, removing all associated contextual tab groups.
        /// </summary>
        public void ResetContextualTabGroups()
        {
            // If this is a reset at design-time and there are inherited 
            // contextual tab groups then only the ones that were not 
            // inherited are removed.
            //
            if (this.IsDesignMode && this.hasInheritedContextualTabGroups)
            {
                // The loop runs backwards so removals keep the remaining indices valid, and only
                // non-inherited groups are dropped. It assumes the collection exists whenever
                // hasInheritedContextualTabGroups is set.
                for (int i = this.contextualTabGroups.Count - 1; i >= 0; i--)
                {
                    if (!this.contextualTabGroups[i].Inherited)
                        this.contextualTabGroups.RemoveAt(i);
                }

                return;
            }

            // At run time, or when nothing is inherited, every group is removed, including
            // inherited ones.
            if (this.contextualTabGroups != null)
                this.contextualTabGroups.Clear();
        }
        #endregion ContextualTabGroups
        #region FileMenu

		#region ApplicationMenu

		/// <summary>
        /// Returns an <see cref="ApplicationMenu"/> object that controls the behavior and appearance of the File menu button on the Ribbon
        /// </summary>
        /// <value>An <see cref="ApplicationMenu"/> object instance.</value>
        /// <seealso cref="ApplicationMenu2010"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_Ribbon_P_ApplicationMenu")]
        [LocalizedCategory("LC_Behavior")]
        public ApplicationMenu ApplicationMenu
        {
            get
            {
                if (this.applicationMenu == null)
                {
                    this.applicationMenu = new ApplicationMenu(this);

                    // Set up a listener for the SubObjectPropChanged event
                    //
                    this.applicationMenu.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.applicationMenu;
            }
        }

        /// <summary>
        /// Returns true if the object needs to be serialized.
        /// </summary>
        public bool ShouldSerializeApplicationMenu()
        {
            // The Has check reads the field, so asking whether to serialize never creates the
            // menu.
            if (this.HasApplicationMenu)
                return this.applicationMenu.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the object to its default state.
        /// </summary>
        public void ResetApplicationMenu()
        {
            // Reset does nothing when the menu was never created, which leaves it absent rather
            // than defaulted.
            if (this.HasApplicationMenu)
                this.ApplicationMenu.Reset();

        }

        internal bool HasApplicationMenu
        {
            get { return this.applicationMenu != null; }
        }
        #endregion ApplicationMenu

        /// <summary>
        /// Returns or sets an image that will be conveyed in the Ribbon&#39;s File menu button.
        /// </summary>
        /// <value>An <see cref="System.Drawing.Image"/> that is rendered in the file menu button of a Ribbon.</value>
        /// <seealso cref="FileMenuButtonCaption"/>        
        /// <seealso cref="FileMenuButtonAppearance"/>
        /// <seealso cref="FileMenuButtonHotTrackAppearance"/>
        /// <seealso cref="FileMenuButtonActiveAppearance"/>
        [DefaultValue(null)]
        [LocalizedDescription("LD_Ribbon_P_ApplicationMenuButtonImage")]
        [LocalizedCategory("LC_Appearance")]
        [Editor(typeof(Infragistics.Win.Design.ImageEditorEx), typeof(UITypeEditor))]
        public System.Drawing.Image ApplicationMenuButtonImage
        {
            get { return this.applicationMenuButtonImage; }
            set
            {
                if (value != this.applicationMenuButtonImage)
                {
                    this.applicationMenuButtonImage = value;

                    // Whenever the application menu button width is considered, its cached value should be cleared
                    // so it gets computed again.
                    // 
                    if (null != this.Metrics)
                        this.Metrics.ResetCachedScenicApplicationMenuButtonWidth();

                    this.NotifyPropChange(PropertyIds.ApplicationMenuButtonImage);
                }
            }
        }

        /// <summary>
        /// Returns or sets an <see cref="ApplicationMenu2010"/> object that controls the behavior and appearance of the File menu button on the Ribbon
        /// </summary>
        /// <value>An <see cref="ApplicationMenu2010"/> object instance.</value>
        /// <seealso cref="ApplicationMenu"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_Ribbon_P_ApplicationMenu2010")]
        [LocalizedCategory("LC_Behavior")]
        public ApplicationMenu2010 ApplicationMenu2010
        {
            get
            {
                if (this.applicationMenu2010 == null)
                {
                    this.applicationMenu2010 = new ApplicationMenu2010(this);

                    // Set up a listener for the SubObjectPropChanged event
                    //
                    this.applicationMenu2010.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.applicationMenu2010;
            }
        }

        /// <summary>
        /// Returns true if the object needs to be serialized.
        /// </summary>
        public bool ShouldSerializeApplicationMenu2010()
        {
            if (this.HasApplicationMenu2010)
                return this.applicationMenu2010.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the object to its default state.
        /// </summary>
        public void ResetApplicationMenu2010()
        {
            if (this.HasApplicationMenu2010)
                this.ApplicationMenu2010.Reset();
        }

        internal bool HasApplicationMenu2010
        {
            get { return this.applicationMenu2010 != null; }
        }

        /// <summary>
        /// Returns or sets the text caption displayed on the File menu button presented on a Ribbon
        /// </summary>
        /// <seealso cref="FileMenuButtonActiveAppearance"/>
        /// <seealso cref="FileMenuButtonAppearance"/>
        /// <seealso cref="FileMenuButtonHotTrackAppearance"/>
        /// <seealso cref="ApplicationMenuButtonImage"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_Ribbon_P_FileMenuButtonCaption")]
        public string FileMenuButtonCaption
        {
            get { return this.fileMenuButtonCaption; }
            set
            {
                if (this.fileMenuButtonCaption != value)
                {
                    this.fileMenuButtonCaption = value;

                    // Whenever the application menu button width is considered, its cached value should be cleared
                    // so it gets computed again.
                    // 
                    if (null != this.Metrics)
                        this.Metrics.ResetCachedScenicApplicationMenuButtonWidth();

                    this.NotifyPropChange(PropertyIds.FileMenuButtonCaption);
                }
            }
        }

        /// <summary>
        /// Resets the <see cref="FileMenuButtonCaption"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFileMenuButtonCaption()
        {
            // Reset sets null through the property, so the cached width is cleared and a change is
            // raised when a caption was set.
            this.FileMenuButtonCaption = null;
        }

		/// <summary>
		/// Returns or sets the appearance of the file menu button when it is neither active nor hot-tracked.
		/// </summary>
		/// <value>An <see cref="AppearanceBase"/> whose settings are used to render the file menu button.</value>
		/// <seealso cref="FileMenuButtonActiveAppearance"/>
		/// <seealso cref="FileMenuButtonHotTrackAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Ribbon_P_FileMenuButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase FileMenuButtonAppearance
		{
			get { return this.AppearanceManager.GetAppearance(4); }
			set { this.AppearanceManager.SetAppearance(4, value); }
		}

		/// <summary>
		/// Returns True is the <see cref="FileMenuButtonAppearance"/> property has been set
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFileMenuButtonAppearance
		{
			get { return this.AppearanceManager.HasAppearance(4); }
		}

		/// <summary>
		/// Resets the <see cref="FileMenuButtonAppearance"/> property to its default value by removing it
		/// from the properties collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFileMenuButtonAppearance()
		{
			this.AppearanceManager.ResetAppearance(4);
		}

		/// <summary>
		/// Used internally to determine if the <see cref="FileMenuButtonAppearance"/> property should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeFileMenuButtonAppearance()
		{
			return this.AppearanceManager.ShouldSerializeAppearance(4);
		}

		/// <summary>
		/// Returns or sets the appearance of the file menu button when it is hot-tracked in the user interface.
		/// </summary>
		/// <value>An <see cref="AppearanceBase"/> whose settings are used to render the file menu button.</value>
		/// <seealso cref="FileMenuButtonActiveAppearance"/>
		/// <seealso cref="FileMenuButtonAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Ribbon_P_FileMenuButtonHotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase FileMenuButtonHotTrackAppearance
		{
			get { return this.AppearanceManager.GetAppearance(5); }
			set { this.AppearanceManager.SetAppearance(5, value); }
		}
        
        /// <summary>
		/// Returns True is the <see cref="FileMenuButtonHotTrackAppearance"/> property has been set
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFileMenuButtonHotTrackAppearance
		{
			get { return this.AppearanceManager.HasAppearance(5); }
		}

		/// <summary>
		/// Resets the <see cref="FileMenuButtonHotTrackAppearance"/> property to its default value by removing it
		/// from the properties collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFileMenuButtonHotTrackAppearance()
		{
			this.AppearanceManager.ResetAppearance(5);
		}

		/// <summary>
		/// Used internally to determine if the <see cref="FileMenuButtonHotTrackAppearance"/> property should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeFileMenuButtonHotTrackAppearance()
		{
            return this.AppearanceManager.ShouldSerializeAppearance(5);
		}


		/// <summary>
		/// Returns or sets the appearance of the file menu button when it is drop-down.
		/// </summary>
		/// <value>An <see cref="AppearanceBase"/> whose settings are used to render the file menu button.</value>
		/// <seealso cref="FileMenuButtonAppearance"/>
		/// <seealso cref="FileMenuButtonHotTrackAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Ribbon_P_FileMenuButtonActiveAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase FileMenuButtonActiveAppearance
		{
			get { return this.AppearanceManager.GetAppearance(6); }
			set { this.AppearanceManager.SetAppearance(6, value); }
		}
        
		/// <summary>
		/// Returns True is the <see cref="FileMenuButtonActiveAppearance"/> property has been set
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFileMenuButtonActiveAppearance
		{
			get { return this.AppearanceManager.HasAppearance(6); }
		}

		/// <summary>
		/// Resets the <see cref="FileMenuButtonActiveAppearance"/> property to its default value by removing it
		/// from the properties collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFileMenuButtonActiveAppearance()
		{
			this.AppearanceManager.ResetAppearance(6);
		}

		/// <summary>
		/// Used internally to determine if the <see cref="FileMenuButtonActiveAppearance"/> property should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeFileMenuButtonActiveAppearance()
		{
			return this.AppearanceManager.ShouldSerializeAppearance(6);
		}

        #endregion FileMenu
        #region GroupBorderStyle

        /// <summary>
        /// Returns or sets the border style of the groups in the Ribbon.
        /// </summary>
        /// <seealso cref="GroupBorderStyleResolved"/>
        [LocalizedDescription("LD_Ribbon_P_GroupBorderStyle")]
        [LocalizedCategory("LC_Appearance")]
        public UIElementBorderStyle GroupBorderStyle
        {
            get { return this.groupBorderStyle; }
            set
            {
                if (value != this.groupBorderStyle)
                {
                    this.groupBorderStyle = value;

                    // Metrics are dirtied before the group layouts are invalidated, so the
                    // relayout reads the new border size. The false argument is passed as is.
                    this.Metrics.Dirty(RibbonMetricsFlags.GroupBorderStyle);
                    this.InvalidateGroupLayouts(false);
                    this.NotifyPropChange(PropertyIds.GroupBorderStyle);
                }
            }
        }

        /// <summary>
        /// Returns true if the object needs to be serialized.
        /// </summary>
        public bool ShouldSerializeGroupBorderStyle()
        {
            // Only a non-Default value is persisted, which matches what ResetGroupBorderStyle
            // restores.
            return this.groupBorderStyle != UIElementBorderStyle.Default;
        }

        /// <summary>
        /// Resets the object to its default state.
        /// </summary>
        public void ResetGroupBorderStyle()
        {
            this.GroupBorderStyle = UIElementBorderStyle.Default;
        }


        /// <summary>
        /// Returns a <see cref="UIElementBorderStyle"/> indicating the resolved <b>GroupBorderStyle</b> of the groups 
        /// in the Ribbon. 
        /// </summary>
        /// <seealso cref="GroupBorderStyle"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementBorderStyle GroupBorderStyleResolved
        {
            get
            {
                UIElementBorderStyle style = this.groupBorderStyle;

                // Only Default is resolved from the manager's style. An explicit value is always
                // returned unchanged, and a style with no matching case also leaves Default in
                // place.
                if (UIElementBorderStyle.Default == style)
                {
                    switch (this.ToolbarsManager.StyleResolved)
                    {
                        case ToolbarStyle.Office2007:
                            {
                                style = UIElementBorderStyle.RaisedSoft;
                            }
                            break;
                        case ToolbarStyle.Office2010:
                        case ToolbarStyle.VisualStudio2010:
                            {
                                style = UIElementBorderStyle.Rounded1;
                            }
                            break;
                        case ToolbarStyle.Binder2010:
                            {
                                style = UIElementBorderStyle.Rounded1;
                            }
                            break;
                        case ToolbarStyle.Office2013:
                            {
                                style = UIElementBorderStyle.Etched;
                            }
							break;
                        case ToolbarStyle.Office365:
                            {
                                // In high-contrast mode a solid border replaces the rounded etched
                                // one.
                                if (Utilities.IsHighContrast)
                                    style = UIElementBorderStyle.Solid;
                                else
                                    style = UIElementBorderStyle.Rounded1Etched;
                            }
                            break;
                        case ToolbarStyle.OutlookLight:
                        case ToolbarStyle.OutlookDark:
                        case ToolbarStyle.OutlookLightGray:
                            {
                                // The Outlook styles draw no group border unless high contrast is
                                // on; then a solid border is used.
                                if (Utilities.IsHighContrast)
                                    style = UIElementBorderStyle.Solid;
                                else
                                    style = UIElementBorderStyle.None;
                            }
                            break;
                    }
                }

                return style;
            }
        }
        #endregion GroupBorderStyle

        #region GroupSettings

        #region GroupSettings

        /// <summary>
        /// Returns the object defining various settings/appearances that will be applied to any <see cref="RibbonGroup"/> within the Ribbon.
        /// </summary>
        /// <value>
        /// An instance of <see cref="RibbonGroupSettings"/> that define various settings pertaining to the <see cref="RibbonGroup"/> and ribbon controls 
        /// presented within <see cref="RibbonGroup"/>.
        /// </value>
        /// <seealso cref="RibbonGroup"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_Ribbon_P_GroupSettings")]
        [LocalizedCategory("LC_Behavior")]
        public RibbonGroupSettings GroupSettings
        {
            get
            {
                if (this.groupSettings == null)
                {
                    this.groupSettings = new RibbonGroupSettings(this);

                    // Set up a listener for the SubObjectPropChanged event
                    //
                    this.groupSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.groupSettings;
            }
        }
        #endregion GroupSettings
        
        /// <summary>
        /// Returns True is the <see cref="GroupSettings"/> property has been set
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasGroupSettings
        {
            get { return this.groupSettings != null; }
        }

        /// <summary>
        /// Used internally to determine if the <see cref="GroupSettings"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeGroupSettings()
        {
            if (this.groupSettings != null)
                return this.groupSettings.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="GroupSettings"/> property to its default value
        /// </summary>
        public void ResetGroupSettings()
        {
            if (this.groupSettings != null)
                this.groupSettings.Reset();
        }
        #endregion GroupSettings
        #region IsMinimized

        /// <summary>
        /// Returns or sets whether the Ribbon is minimized
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_Ribbon_P_IsMinimized")]
        [Obsolete("This property has been deprecated. Use the 'DisplayMode' property.", false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsMinimized
        {
            get { return this.IsMinimized_Legacy; }
            set { this.IsMinimized_Legacy = value; }
        }

        internal bool IsMinimized_Legacy
        {
            // Only TabsOnly counts as minimized. Any other resolved display mode reads as false.
            get { return this.DisplayModeResolved == RibbonDisplayMode.TabsOnly; }
            // Setting false always selects TabsAndTools, even if a different non-minimized mode
            // was active before.
            set { this.DisplayMode = value ? RibbonDisplayMode.TabsOnly : RibbonDisplayMode.TabsAndTools; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeIsMinimized()
        {
            // The obsolete property is never persisted.
            //
            return false;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetIsMinimized()
        {
            // Reset goes through DisplayMode, so it replaces whatever display mode was set with
            // TabsAndTools.
            this.IsMinimized_Legacy = false;
        }

        #endregion IsMinimized
        #region NonInheritedContextualTabGroups
        /// <summary>
        /// A <see cref="NonInheritedContextualTabGroups"/> collection that contains only the non-inherited contextual tab
        /// groups in the Ribbon.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NonInheritedContextualTabGroups NonInheritedContextualTabGroups
        {
            get
            {
                // The wrapper is built over ContextualTabGroups on first use, which also creates
                // that collection.
                if (this.nonInheritedContextualTabGroups == null)
                    this.nonInheritedContextualTabGroups = new NonInheritedContextualTabGroups(this.ContextualTabGroups);

                return this.nonInheritedContextualTabGroups;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeNonInheritedContextualTabGroups()
        {
            // Both non-inherited collections are persisted only when the Tabs collection itself
            // has entries. With no tabs, contextual groups are not written through this path.
            if (this.ShouldSerializeTabs())
                return this.NonInheritedContextualTabGroups.Count > 0;

            return false;
        }

        /// <summary>
        /// Resets the <see cref="NonInheritedContextualTabGroups"/> collection, removing all contextual tab groups within the Ribbon that 
        /// are not inherited. Note: If there are contextual tab groups that were inherited, they will remain in the collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetNonInheritedContextualTabGroups()
        {
            this.NonInheritedContextualTabGroups.Clear();
        }
        #endregion NonInheritedContextualTabGroups
        #region NonInheritedRibbonTabs

        /// <summary>
        /// A <see cref="NonInheritedRibbonTabs"/> collection that contains only the non-inherited ribbon tabs
        /// in the Ribbon.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NonInheritedRibbonTabs NonInheritedRibbonTabs
        {
            get
            {
                // Building the wrapper forces the Tabs collection into existence.
                if (this.nonInheritedRibbonTabs == null)
                    this.nonInheritedRibbonTabs = new NonInheritedRibbonTabs(this.Tabs);

                return this.nonInheritedRibbonTabs;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeNonInheritedRibbonTabs()
        {
            if (this.ShouldSerializeTabs())
                return this.NonInheritedRibbonTabs.Count > 0;

            return false;
        }

        /// <summary>
        /// Resets the <see cref="NonInheritedRibbonTabs"/> collection, removing all tabs within the Ribbon that 
        /// are not inherited. Note: If there are ribbon tabs that were inherited, they will remain in the collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetNonInheritedRibbonTabs()
        {
            this.NonInheritedRibbonTabs.Clear();
        }
        #endregion NonInheritedRibbonTabs
        #region QuickAccessToolbar

        /// <summary>
        /// Returns the <see cref="QuickAccessToolbar"/> of the Ribbon.
        /// </summary>
        /// <value>
        /// A <see cref="QuickAccessToolbar"/> object.
        /// </value>
        /// <seealso cref="Ribbon.ApplicationMenu"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_Ribbon_P_QuickAccessToolbar")]
        [LocalizedCategory("LC_Behavior")]
        public QuickAccessToolbar QuickAccessToolbar
        {
            get
            {
                if (this.quickAccessToolbar == null)
                {
                    this.quickAccessToolbar = new QuickAccessToolbar(this);

                    // Set up a listener for the SubObjectPropChanged event
                    //
                    this.quickAccessToolbar.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.quickAccessToolbar;
            }
        }


        /// <summary>
        /// Internal property indicating whether there is an explicit QuickAccessToolbar object 
        /// associated with the toolbar.
        /// </summary>
        internal bool HasQuickAccessToolbar
        {
            get { return this.quickAccessToolbar != null; }
        }

        /// <summary>
        /// Returns true if the object needs to be serialized.
        /// </summary>
        public bool ShouldSerializeQuickAccessToolbar()
        {
            if (this.quickAccessToolbar != null)
                return this.quickAccessToolbar.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the object to its default state.
        /// </summary>
        public void ResetQuickAccessToolbar()
        {
            if (this.quickAccessToolbar != null)
                this.quickAccessToolbar.Reset();
        }

        #endregion QuickAccessToolbar
        #region ReservedKeyTipToolTipText

        /// <summary>
        /// Returns or sets the tool tip text to be used for the reserved key tips. When null, a default message is used.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_Ribbon_P_ReservedKeyTipToolTipText")]
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue(DefaultReservedKeyTipToolTipText)]
        public string ReservedKeyTipToolTipText
        {
            get { return this.reservedKeyTipToolTipText; }
            set
            {
                if (this.reservedKeyTipToolTipText != value)
                {
                    this.reservedKeyTipToolTipText = value;
                    this.NotifyPropChange(PropertyIds.ReservedKeyTipToolTipText);
                }
            }
        }

        /// <summary>
        /// Returns the resolved tool tip text to be used for the reserved key tips.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReservedKeyTipToolTipTextResolved
        {
            get
            {
                // Only null selects the default; an empty string is returned as set. The default
                // text is formatted with the application name.
                if (null != this.ReservedKeyTipToolTipText)
                    return this.ReservedKeyTipToolTipText;

                return string.Format(SR.GetString("DefaultReservedKeyTipToolTipText"), ToolbarsManagerUtilities.ApplicationName);
            }
        }
        #endregion ReservedKeyTipToolTipText
        #region ReservedKeyTipToolTipTitle

        /// <summary>
        /// Returns or sets the tool tip title to be used for the reserved key tips. When null, a default title is used.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_Ribbon_P_ReservedKeyTipToolTipTitle")]
        [DefaultValue(DefaultReservedKeyTipToolTipTitle)]
        public string ReservedKeyTipToolTipTitle
        {
            get { return this.reservedKeyTipToolTipTitle; }
            set
            {
                if (this.reservedKeyTipToolTipTitle != value)
                {
                    this.reservedKeyTipToolTipTitle = value;
                    this.NotifyPropChange(PropertyIds.ReservedKeyTipToolTipTitle);
                }
            }
        }

        /// <summary>
        /// Returns the resolved tool tip title to be used for the reserved key tips.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReservedKeyTipToolTipTitleResolved
        {
            get
            {
                // Only null selects the default title, built from the localized format and the
                // application name.
                if (null != this.ReservedKeyTipToolTipTitle)
                    return this.ReservedKeyTipToolTipTitle;

                return string.Format(SR.GetString("DefaultReservedKeyTipToolTipTitle"), ToolbarsManagerUtilities.ApplicationName);
            }
        }
        #endregion ReservedKeyTipToolTipTitle
        #region ReserveMenuBarKeyTips

        /// <summary>
        /// Returns or sets a value indicating whether key tips are reserved for menu bars.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_Ribbon_P_ReserveMenuBarKeyTips")]
        [DefaultValue(true)]
        public bool ReserveMenuBarKeyTips
        {
            get { return this.reserveMenuBarKeyTips; }
            set
            {
                if (this.reserveMenuBarKeyTips != value)
                {
                    this.reserveMenuBarKeyTips = value;
                    this.NotifyPropChange(PropertyIds.ReserveMenuBarKeyTips);
                }
            }
        }
        #endregion ReserveMenuBarKeyTips
        #region RibbonCustomizationProvider

        /// <summary>
        /// Gets/sets the object responsible for the customization of the ribbon.
        /// </summary>
        /// <seealso cref="IRibbonCustomizationProvider"/>
        [LocalizedDescription("LD_Ribbon_P_RibbonCustomizationProvider")]
        public IRibbonCustomizationProvider RibbonCustomizationProvider
        {
            get { return this.ribbonCustomizationProvider; }
            set
            {
                if (this.ribbonCustomizationProvider == value)
                    return;

                // The field is stored before the restore point is created, so the new provider is
                // already set when CreateRestorePoint runs.
                this.ribbonCustomizationProvider = value;
                // do initialization only if the provider is being set at runtime.
                //
                if (null != this.ribbonCustomizationProvider && null != this.ToolbarsManager
                    && !this.ToolbarsManager.IsDesignMode && !this.ToolbarsManager.Initializing
                    && !this.ToolbarsManager.HasRestorePoint)
                {
                    this.ToolbarsManager.CreateRestorePoint();
                }

                this.NotifyPropChange(PropertyIds.RibbonCustomizationProvider);
            }
        }

        /// <summary>
        /// Used in design-time code serialization to determine if the <see cref="RibbonCustomizationProvider"/> property should be persisted.
        /// </summary>
        /// <returns>True if design-time code serialization of this property is needed. False, otherwise.</returns>
        protected internal bool ShouldSerializeRibbonCustomizationProvider()
        {
            return (null != this.ribbonCustomizationProvider);
        }

        /// <summary>
        /// Resets/clears the <see cref="RibbonCustomizationProvider"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRibbonCustomizationProvider()
        {
            this.RibbonCustomizationProvider = null;
        }
        #endregion RibbonCustomizationProvider
        #region SelectedTab

        /// <summary>
        /// Returns or sets the selected ribbon tab
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public RibbonTab SelectedTab
        {
            get { return this.selectedTab; }
            set
            {
                // A tab owned by another ribbon is rejected. Null passes this check and clears the
                // selection through SetSelectedTab.
                if ( null != value && value.Ribbon != this )
                    throw new ArgumentException( SR.GetString( "RibbonTab_TabMemberOfDifferentRibbon" ) );

                if ( value != this.SelectedTab )
                {
                    this.SetSelectedTab( value, false );
                    return;
                }

                // Reselecting the same tab closes an open application menu.
                // 
                if ( null != value )
                {
                    if ( this.HasApplicationMenu2010 && this.ApplicationMenu2010.IsOpen )
                        this.ApplicationMenu2010.CloseDropDown( );
                }
            }
        }

        #endregion SelectedTab
        #region Tabs

        /// <summary>
        /// Returns a <see cref="RibbonTabCollection"/> instance that represents the ribbon tabs in the ribbon.
        /// </summary>
        /// <value>
        /// A <see cref="RibbonTabCollection"/> instance that represents the ribbon tabs within the Ribbon.
        /// </value>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.RibbonTab"/>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.RibbonGroupCollection"/> 
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.RibbonGroup"/> 
        /// <seealso cref="NonInheritedRibbonTabs"/> 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_Ribbon_P_Tabs")]
        [LocalizedCategory("LC_Behavior")]
        public RibbonTabCollection Tabs
        {
            get
            {
                if (this.tabs == null)
                {
                    this.tabs = new RibbonTabCollection(this);

                    // Set up a listener for the SubObjectPropChanged event
                    //
                    this.tabs.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }
                return this.tabs;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="Tabs"/> collection contains any entries.
        /// </summary>
        public bool ShouldSerializeTabs()
        {
            if (this.tabs != null)
                return this.tabs.Count > 0;

            return false;
        }

        /// <summary>
        /// Resets the <see cref="Tabs"/> collection, removing all associated ribbon tabs.
        /// </summary>
        public void ResetTabs()
        {
            // If this is a reset at design-time and there are inherited 
            // ribbon tabs then only the ones that were not inherited 
            // are removed.
            //
            if (this.IsDesignMode && this.hasInheritedTabs)
            {
                // The loop runs backwards so RemoveAt does not shift the items still to be
                // visited. For example, with tabs [A(inherited), B, C], index 2 then index 1 are
                // removed, leaving [A].
                for (int i = tabs.Count - 1; i >= 0; i--)
                {
                    if (!tabs[i].Inherited)
                        tabs.RemoveAt(i);
                }

                return;
            }

            if (this.tabs != null)
                this.tabs.Clear();
        }

        #endregion Tabs
        #region TabSettings

        /// <summary>
        /// Returns the object defining various settings/appearances that will be applied to any <see cref="RibbonTab"/> within the Ribbon.
        /// </summary>
        /// <value>
        /// An instance of <see cref="RibbonTabSettings"/> that define various settings pertaining to the <see cref="RibbonTab"/> controls presented
        /// within the Ribbon through use of <see cref="RibbonTabCollection"/>.
        /// </value>
        /// <seealso cref="Tabs"/>
        /// <seealso cref="RibbonTabCollection"/>
        /// <seealso cref="RibbonTab"/>
        /// <seealso cref="ContextualTabGroup"/> 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_Ribbon_P_TabSettings")]
        [LocalizedCategory("LC_Behavior")]
        public RibbonTabSettings TabSettings
        {
            get
            {
                if (this.tabSettings == null)
                {
                    this.tabSettings = new RibbonTabSettings(this);

                    // Set up a listener for the SubObjectPropChanged event
                    //
                    this.tabSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.tabSettings;
            }
        }

        /// <summary>
        /// Returns True is the <see cref="TabSettings"/> property has been set
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasTabSettings
        {
            get { return this.tabSettings != null; }
        }

        /// <summary>
        /// Used internally to determine if the <see cref="TabSettings"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeTabSettings()
        {
            if (this.tabSettings != null)
                return this.tabSettings.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the <see cref="TabSettings"/> property to its default value
        /// </summary>
        public void ResetTabSettings()
        {
            if (this.tabSettings != null)
                this.tabSettings.Reset();
        }
        #endregion TabSettings
        #region ToolbarsManager

        /// <summary>
        /// Returns the <see cref="UltraToolbarsManager"/> that is the owner of this object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraToolbarsManager ToolbarsManager
        {
            get { return this.toolbarsManager; }
        }

        #endregion ToolbarsManager
        #region Visible

        /// <summary>
        /// Reutrns or setting whether the Ribbon is visible
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_Ribbon_P_Visible")]
        [DefaultValue(false)]
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (value != this.visible)
                {
                    if ( this.toolbarsManager != null )
                    {
                        // can't set the visible property if the mdi parent manager has been set or if 
                        // we have already been merged
                        if (this.toolbarsManager.HasMdiParentManagerBeenSet || this.toolbarsManager.HasBeenMergedAtLeastOnce)
                            throw new InvalidOperationException( SR.GetString( "RibbonNotSupportedWhenMerging" ) );
                    }

                    // Under Office 2007 UI compatibility the ribbon can only be shown in a Form.
                    // At run time that form must also be top-level; at design time a non-top-level
                    // form is allowed.
                    if (value && null != this.toolbarsManager && this.toolbarsManager.Office2007UICompatibility && null != this.toolbarsManager.DockWithinContainer)
                    {
                        Form form = this.toolbarsManager.DockWithinContainer as Form;

                        // unless this is an ultradockmanager container and not a form, we 
                        // can only support this in a form that is never in design mode
                        if (null == form || (!this.IsDesignMode && !form.TopLevel))
                            throw new InvalidOperationException(SR.GetString("RibbonCannotBeShownInContainer"));
                    }

                    // The view-style check is skipped while the manager is initializing, so
                    // serialized code may set Visible before the style it depends on.
                    if ( value && null != this.toolbarsManager && 
                        ! this.toolbarsManager.Initializing && !this.toolbarsManager.SupportsOffice2007ViewStyle )
                    {
                        throw new InvalidOperationException(SR.GetString("LE_Exception_2"));
                    }

                    // EnforceOffice2007Resolution is read before and after the change so the
                    // manager is told only when this setter actually flips it.
                    bool oldValue = null != this.toolbarsManager && this.toolbarsManager.EnforceOffice2007Resolution;
                    
                    // Glass state is captured before the visible flag changes, because
                    // IsOnGlassArea may depend on it and the old value decides whether the
                    // transparent region must be reset.
                    bool wasOnGlassArea = this.IsOnGlassArea;

                    this.visible = value;

                    // Ribbon metrics are dirtied before the manager is notified, so any layout
                    // done in those callbacks sees the new visibility.
                    this.Metrics.Dirty(RibbonMetricsFlags.RibbonVisibility);

                    bool newValue = null != this.toolbarsManager && this.toolbarsManager.EnforceOffice2007Resolution;

                    if (newValue != oldValue)
                        this.toolbarsManager.OnEnforceOffice2007ResolutionChanged();

                    if (this.toolbarsManager != null)
                        this.toolbarsManager.OnRibbonVisibleChanged();

                    // The frame is refreshed only when the manager draws its own glass area and a
                    // ribbon container exists; the cast assumes that container implements
                    // ISupportGlass, and it is invalid otherwise.
                    if ( null != this.toolbarsManager && toolbarsManager.IsGlassSupportedResolved && 
                        null != this.RibbonContainer && ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea(this.toolbarsManager.FormDisplayStyleResolved ) )
                    {
                        ( ( ISupportGlass ) this.RibbonContainer ).UpdateTransparentRegion( );

                        // update the framechanged of the form so the caption buttons given special 
                        // treatment
                        //
                        Form form = this.toolbarsManager.DockWithinContainer as Form;

                        // SWP_FRAMECHANGED with all the no-move, no-size, no-z-order and
                        // no-activate flags makes Windows recompute the non-client area without
                        // moving, resizing or activating the form. It is skipped until the handle
                        // exists, because the call needs a window handle.
                        if (null != form && form.IsHandleCreated)
                            NativeWindowMethods.SetWindowPosApi(form.Handle, IntPtr.Zero, 0, 0, 0, 0, NativeWindowMethods.SWP_NOZORDER | NativeWindowMethods.SWP_NOOWNERZORDER | NativeWindowMethods.SWP_NOMOVE | NativeWindowMethods.SWP_NOSIZE | NativeWindowMethods.SWP_NOACTIVATE | NativeWindowMethods.SWP_FRAMECHANGED);
                    }
                    else if (wasOnGlassArea)
                    {
                        UltraToolbarsDockArea container = this.RibbonContainer;
                        if (null != container)
                            container.ResetTransparentRegion(); 
                    }

                    this.NotifyPropChange(PropertyIds.Visible);
                }
            }
        }

        /// <summary>
        /// Internal property indicating whether the ribbon is visible. As opposed to the
        /// Visible property this internal property may be false if there is something 
        /// about the current state that precludes the ribbon from being visible - e.g. 
        /// the MdiParentManager has been set.
        /// </summary>
        internal bool VisibleResolved
        {
            get 
            {
                // This returns true only when Visible is set, a manager exists, no MDI parent
                // manager is set and the view style supports the ribbon.
                if (this.visible && null != this.toolbarsManager)
                {
                    if (!this.toolbarsManager.HasMdiParentManagerBeenSet)
                    {
                        bool retValue = this.toolbarsManager.SupportsOffice2007ViewStyle;

                        // SupportsOffice2007ViewStyle may return true 
                        // if the dock area is not top-level as in the
                        // case of an mdi child.
                        //
                        if (this.toolbarsManager.EnforceOffice2007Resolution)
                        {
                            Form form = this.toolbarsManager.DockWithinContainer as Form;

                            // A non-top-level form, such as an MDI child, is rejected at run time.
                            // It is still accepted when either the manager or the form's site is
                            // in design mode.
                            if (null == form || (!form.TopLevel && !this.toolbarsManager.IsDesignMode && (form.Site == null || !form.Site.DesignMode)))
                                retValue = false;
                        }

                        return retValue;
                    }

                    return false;
                }

                return false;
            }
        }

        #endregion Visible
    }
}
