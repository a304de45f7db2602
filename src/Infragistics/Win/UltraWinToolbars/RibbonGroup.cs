/*
 * Holds one ribbon group's caption, key tip, layout choices and tools. It reaches its tab, ribbon
 * and toolbars manager through the collection it was attached to, or through the group it wraps
 * when it was made for a popup ribbon group tool; in that case most getters forward to the wrapped
 * group. Settings, tools, layout and the drop down agent are all created on first use. Settings
 * and tools report their changes to SubObjectPropChangeHandler, so a change inside them re-raises
 * here. Any change that moves tools calls DirtyAllMetrics, which drops both the group's layout and
 * its tab's layout. The class also keeps MDI merge and ribbon customization state, saves itself
 * entry by entry, and serves key tips, tool collection rules and accessibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A group of tools on a <see cref="RibbonTab"/>, shown with its caption under the tools. A group that does not
	/// fit on the tab collapses to a button that drops its tools down. A group made for a
	/// <see cref="PopupRibbonGroupTool"/> shows the tools of the group it wraps (its <see cref="UnderlyingGroup"/>).
	/// </summary>
	[Serializable()]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class RibbonGroup : KeyedSubObjectBase, ISerializable, IDeserializationCallback, IKeyTipProvider, IKeyTipContainer, IToolsCollectionOwner
	{
		#region Member Variables

		/// <summary>
		/// Default of visible. ShouldSerialize and GetObjectData compare against it, so a shown
		/// group writes no "Visible" entry.
		/// </summary>
		private const bool DefaultVisible = true;

		/// <summary>
		/// The group's own caption. The Caption getter ignores it while underlyingGroup is set.
		/// ShouldSerialize counts it as changed only when it differs from Key.
		/// </summary>
		private string caption;
		private string keyTip;
		private bool visible = DefaultVisible;
		/// <summary>
		/// Zero by default, and a zero merge order is never written out.
		/// </summary>
		private int mergeOrder;
		/// <summary>
		/// These three initial values match the defaults GetObjectData skips. A deserialized group
		/// that has no entry for them therefore keeps these initializers.
		/// </summary>
		private RibbonGroupToolLayoutDirection layoutDirection = RibbonGroupToolLayoutDirection.Vertical;
		private RibbonGroupLayoutAlignment layoutAlignment = RibbonGroupLayoutAlignment.Center;
		private RibbonToolSize preferredToolSize = RibbonToolSize.Default;
		/// <summary>
		/// Created by the Settings getter on first access or read from a saved layout. Whichever
		/// way it appears, it must be hooked to SubObjectPropChangeHandler so its changes bubble
		/// up.
		/// </summary>
		private RibbonGroupSettings settings;
		/// <summary>
		/// Built once on first access and never replaced.
		/// </summary>
		private RibbonGroupSettingsResolved settingsResolved;
		private ToolsCollection tools;
		/// <summary>
		/// Set by Initialize and cleared by OnRemovedFromCollection. Index, Tab and everything
		/// derived from Tab go through it.
		/// </summary>
		private RibbonGroupCollection parentCollection;
		/// <summary>
		/// Built by the Layout getter. DirtyAllMetrics and the InvalidateLayout methods only touch
		/// it once it exists.
		/// </summary>
		private RibbonGroupLayoutItem layout;
		/// <summary>
		/// The open checks test this field for null first, so asking whether a popup is open never
		/// creates the agent.
		/// </summary>
		private RibbonGroupMenuAgent groupMenuAgent;
		private ButtonTool dialogBoxLauncherTool;

		/// <summary>
		/// Set only by the popup constructor, together with underlyingGroup. The wrapped group is
		/// the one whose tools and settings this group shows.
		/// </summary>
		private PopupRibbonGroupTool owningPopupTool;
		private RibbonGroup underlyingGroup;

		/// <summary>
		/// Read by CanBeModified. An inherited group refuses caption changes while its manager is
		/// in design mode.
		/// </summary>
		private bool inherited;
		private bool isStockItem;
		private bool isMdiMergeGroup;
		/// <summary>
		/// The child form's group whose tools are merged into this one. MergeOrderResolved and
		/// SynchronizeRibbonCustomizationMergedKeys read it.
		/// </summary>
		private RibbonGroup mergedChildGroup;

		/// <summary>
		/// The four customization images are kept as plain objects. Each is written with
		/// SerializeObjectProperty only when it is not null.
		/// </summary>
		private object ribbonCustomizedCaptionImage;
		private object ribbonCustomizedStockCaptionImage;
		private object ribbonCustomizedCollapsedImage;
		private object ribbonCustomizedStockCollapsedImage;
		private string ribbonCustomizationMergedTabKey;
		private string ribbonCustomizationMergedGroupKey;
		/// <summary>
		/// Created on first access through NonAutogenerateMergeToolKeys. It is saved as a List
		/// under the binary format and as a string array otherwise.
		/// </summary>
		private List<string> nonAutogenerateMergeToolKeys;

		private ToolBase.LargeRibbonButtonTextInfoCache largeRibbonButtonTextInfo;
		/// <summary>
		/// The root popup tool standing for this group. GetRootPopupTool finds or creates it;
		/// HookUpDeserializedPopupGroup can also set it.
		/// </summary>
		private PopupRibbonGroupTool rootPopupGroupTool;
		private bool isHotTracked;
		/// <summary>
		/// When set, these two flags make the dialog box launcher or the drop down button draw as
		/// if the mouse were over it.
		/// </summary>
		private bool dialogBoxLauncherForceMouseOver;
		private bool dropDownButtonForceMouseOver;

		#endregion Member Variables

		#region Constructors

		/// <summary>
		/// Creates a group whose caption is its key.
		/// </summary>
		public RibbonGroup( string key ) : this( key, key )
		{
		}

		/// <summary>
		/// Caption can differ from key here. The key is what the popup group key and customization
		/// keys are built from.
		/// </summary>
		public RibbonGroup( string key, string caption ) : base( key )
		{
			this.caption = caption;
		}

		/// <summary>
		/// Creates the group that stands for a child form's group while the child's ribbon is merged into this one.
		/// </summary>
		internal RibbonGroup( string key, string caption, bool isMdiMergeGroup ) : this( key, caption )
		{
			// Only the merge code uses this constructor, so the group starts flagged as an MDI
			// merge group before any child is attached.
			this.isMdiMergeGroup = isMdiMergeGroup;
		}

		/// <summary>
		/// Creates the group a <see cref="PopupRibbonGroupTool"/> drops down: it shows the underlying group's tools.
		/// </summary>
		internal RibbonGroup( PopupRibbonGroupTool owningPopupTool, RibbonGroup underlyingGroup )
			: base( underlyingGroup != null ? underlyingGroup.Key : owningPopupTool.Key )
		{
			// The key comes from the underlying group, falling back to the popup tool's key when
			// there is none. The two references set here switch most getters to forwarding.
			this.owningPopupTool = owningPopupTool;
			this.underlyingGroup = underlyingGroup;
		}

		/// <summary>
		/// Applies each saved entry by its name. Names it does not know, other than the tag entry,
		/// are skipped. Fields with no entry keep their initializers. Change handlers are hooked
		/// later, in OnDeserialization.
		/// </summary>
		protected RibbonGroup( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Key":
						this.Key = (string)SerializationUtils.DeserializeProperty( entry, typeof( string ), this.Key );
						break;
					case "Caption":
						this.caption = (string)SerializationUtils.DeserializeProperty( entry, typeof( string ), this.caption );
						break;
					case "KeyTip":
						this.keyTip = (string)SerializationUtils.DeserializeProperty( entry, typeof( string ), this.keyTip );
						break;
					case "Visible":
						this.visible = (bool)SerializationUtils.DeserializeProperty( entry, typeof( bool ), this.visible );
						break;
					case "MergeOrder":
						this.mergeOrder = (int)SerializationUtils.DeserializeProperty( entry, typeof( int ), this.mergeOrder );
						break;
					case "LayoutDirection":
						this.layoutDirection = (RibbonGroupToolLayoutDirection)SerializationUtils.DeserializeProperty( entry, typeof( RibbonGroupToolLayoutDirection ), this.layoutDirection );
						break;
					case "LayoutAlignment":
						this.layoutAlignment = (RibbonGroupLayoutAlignment)SerializationUtils.DeserializeProperty( entry, typeof( RibbonGroupLayoutAlignment ), this.layoutAlignment );
						break;
					case "PreferredToolSize":
						this.preferredToolSize = (RibbonToolSize)SerializationUtils.DeserializeProperty( entry, typeof( RibbonToolSize ), this.preferredToolSize );
						break;
					case "Settings":
						this.settings = (RibbonGroupSettings)SerializationUtils.DeserializeProperty( entry, typeof( RibbonGroupSettings ), this.settings );
						break;
					case "Tools":
						this.tools = (ToolsCollection)SerializationUtils.DeserializeProperty( entry, typeof( ToolsCollection ), this.tools );
						break;
					case "IsStockItem":
						// A missing or unreadable value falls back to false, meaning not a stock
						// item.
						this.isStockItem = (bool)SerializationUtils.DeserializeProperty( entry, typeof( bool ), false );
						break;
					case "RibbonCustomizedCaptionImage":
						this.ribbonCustomizedCaptionImage = SerializationUtils.DeserializeObjectProperty( entry );
						break;
					case "RibbonCustomizedStockCaptionImage":
						this.ribbonCustomizedStockCaptionImage = SerializationUtils.DeserializeObjectProperty( entry );
						break;
					case "RibbonCustomizedCollapsedImage":
						this.ribbonCustomizedCollapsedImage = SerializationUtils.DeserializeObjectProperty( entry );
						break;
					case "RibbonCustomizedStockCollapsedImage":
						this.ribbonCustomizedStockCollapsedImage = SerializationUtils.DeserializeObjectProperty( entry );
						break;
					case "RibbonCustomizationMergedTabKey":
						// Both merged keys fall back to null. Their ShouldSerialize methods treat
						// null and empty alike.
						this.ribbonCustomizationMergedTabKey = (string)SerializationUtils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "RibbonCustomizationMergedGroupKey":
						this.ribbonCustomizationMergedGroupKey = (string)SerializationUtils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "NonAutogenerateMergeToolKeys":
						// The read format must match GetObjectData: a List<string> under the
						// binary format, otherwise a string array that is copied into a new list.
						if ( UltraToolbarsManager.UsingBinaryFormat )
							this.nonAutogenerateMergeToolKeys = (List<string>)SerializationUtils.DeserializeObjectProperty( entry );
						else
							this.nonAutogenerateMergeToolKeys = new List<string>( (string[])SerializationUtils.DeserializeObjectProperty( entry ) );
						break;
					default:
						// The base class's tag is the only other entry this constructor reads.
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// The text shown under the group's tools, and on the group's button when it is collapsed.
		/// </summary>
		[LocalizedDescription( "LD_RibbonGroup_P_Caption" )]
		[Localizable( true )]
		public string Caption
		{
			get
			{
				// A popup group always shows the wrapped group's caption, so its own caption field
				// is never displayed.
				if ( this.underlyingGroup != null )
					return this.underlyingGroup.Caption;

				return this.caption;
			}
			set
			{
				// The setter compares against the group's own field. Assigning an unchanged value
				// returns before the modifiability check, so it never throws.
				if ( value == this.caption )
					return;

				// Throws NotSupportedException when the group is inherited and the manager is in
				// design mode. The caption is left unchanged in that case.
				this.VerifyCanBeModified();
				this.caption = value;
				this.NotifyPropChange( PropertyIds.Caption );
			}
		}

		/// <summary>
		/// The position of the group on its tab.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int Index
		{
			// Returns -1 while the group is in no collection, for example after
			// OnRemovedFromCollection.
			get { return this.parentCollection != null ? this.parentCollection.IndexOf( this ) : -1; }
		}

		/// <summary>
		/// The key tip of the group's button when the group is collapsed.
		/// </summary>
		public string KeyTip
		{
			get { return this.keyTip; }
			set
			{
				if ( value == this.keyTip )
					return;

				this.keyTip = value;
				this.NotifyPropChange( PropertyIds.KeyTip );
			}
		}

		/// <summary>
		/// Whether the tools are placed in columns (vertical) or in rows (horizontal).
		/// </summary>
		public RibbonGroupToolLayoutDirection LayoutDirection
		{
			// Reads forward to the wrapped group, while writes go to this group's own field.
			get { return this.underlyingGroup != null ? this.underlyingGroup.LayoutDirection : this.layoutDirection; }
			set
			{
				if ( value == this.layoutDirection )
					return;

				this.layoutDirection = value;
				// Both layouts are dropped before the change is announced, so a listener that
				// measures again does not get the old sizes. The change is raised under the Groups
				// id.
				this.DirtyAllMetrics();
				this.NotifyPropChange( PropertyIds.Groups );
			}
		}

		/// <summary>
		/// How the tools are aligned in the group when they take less room than it.
		/// </summary>
		public RibbonGroupLayoutAlignment LayoutAlignment
		{
			// Returns the group's own field even for a popup group. LayoutAlignmentResolved is the
			// version that forwards.
			get { return this.layoutAlignment; }
			set
			{
				if ( value == this.layoutAlignment )
					return;

				this.layoutAlignment = value;
				this.DirtyAllMetrics();
				this.NotifyPropChange( PropertyIds.Groups );
			}
		}

		/// <summary>
		/// The order the group takes among the groups of a tab merged from an MDI child form.
		/// </summary>
		public int MergeOrder
		{
			get { return this.mergeOrder; }
			set
			{
				if ( value == this.mergeOrder )
					return;

				this.mergeOrder = value;
				this.NotifyPropChange( PropertyIds.MergeOrder );
			}
		}

		/// <summary>
		/// The size the group's tools are shown in unless a tool asks for its own.
		/// </summary>
		public RibbonToolSize PreferredToolSize
		{
			// Tools that ask for no size of their own take this one, read from the wrapped group
			// when there is one.
			get { return this.underlyingGroup != null ? this.underlyingGroup.PreferredToolSize : this.preferredToolSize; }
			set
			{
				if ( value == this.preferredToolSize )
					return;

				this.preferredToolSize = value;
				this.DirtyAllMetrics();
				this.NotifyPropChange( PropertyIds.Groups );
			}
		}

		/// <summary>
		/// The tool the group's dialog box launcher (the small button in its caption) clicks; none shows no launcher.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ButtonTool DialogBoxLauncherTool
		{
			// Null means the group shows no launcher. IsDialogBoxLauncherVisible also needs the
			// tool's shared Visible flag.
			get { return this.underlyingGroup != null ? this.underlyingGroup.DialogBoxLauncherTool : this.dialogBoxLauncherTool; }
			set
			{
				if ( value == this.dialogBoxLauncherTool )
					return;

				this.dialogBoxLauncherTool = value;
				this.DirtyAllMetrics();
				// The change is raised under the Caption id, since the launcher is part of the
				// caption.
				this.NotifyPropChange( PropertyIds.Caption );
			}
		}

		/// <summary>
		/// The collection the group is in.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public RibbonGroupCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		/// <summary>
		/// The tab the group is on; for the group of a popup ribbon group tool, the tab of the group it wraps.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public RibbonTab Tab
		{
			get
			{
				// A popup group reports the wrapped group's tab even though it is in no collection
				// itself.
				if ( this.underlyingGroup != null )
					return this.underlyingGroup.Tab;

				return this.parentCollection != null ? this.parentCollection.Tab : null;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Ribbon Ribbon
		{
			get
			{
				// The tab is tried first. A popup group with no tab still finds the ribbon through
				// its popup tool's manager.
				RibbonTab tab = this.Tab;
				if ( tab != null )
					return tab.Ribbon;

				if ( this.owningPopupTool != null && this.owningPopupTool.ToolbarsManager != null )
					return this.owningPopupTool.ToolbarsManager.Ribbon;

				return null;
			}
		}

		/// <summary>
		/// The settings of the group (its appearances, whether it can collapse, ...).
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public RibbonGroupSettings Settings
		{
			get
			{
				// A popup group hands out the wrapped group's settings object, so an edit through
				// it changes the wrapped group.
				if ( this.underlyingGroup != null )
					return this.underlyingGroup.Settings;

				if ( this.settings == null )
				{
					// Created with this group as owner and hooked to the change handler straight
					// away, so edits made right after creation already bubble up.
					this.settings = new RibbonGroupSettings( this );
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		/// <summary>
		/// The settings as they resolve through the group, its tab, its contextual tab group and the ribbon.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public RibbonGroupSettingsResolved SettingsResolved
		{
			get
			{
				// Built on this group, not the wrapped one, so resolution starts from the popup
				// group's own getters.
				if ( this.settingsResolved == null )
					this.settingsResolved = new RibbonGroupSettingsResolved( this );

				return this.settingsResolved;
			}
		}

		/// <summary>
		/// The tools of the group.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ToolsCollection Tools
		{
			get
			{
				// A popup group shares the wrapped group's collection, so tools added here land in
				// the wrapped group.
				if ( this.underlyingGroup != null )
					return this.underlyingGroup.Tools;

				if ( this.tools == null )
				{
					this.tools = new ToolsCollection( this );
					this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tools;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// Tries the ribbon's manager first, then falls back to the popup tool's manager
				// for a group not yet on a tab.
				Ribbon ribbon = this.Ribbon;
				if ( ribbon != null )
					return ribbon.ToolbarsManager;

				return this.owningPopupTool != null ? this.owningPopupTool.ToolbarsManager : null;
			}
		}

		/// <summary>
		/// The element of the group in the ribbon (the group's button while it is collapsed).
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UIElement UIElement
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( manager == null )
					return null;

				// Looks up the element registered for this group by element type. Returns null
				// while the group is not laid out or has no manager.
				return manager.GetUIElement( typeof( RibbonGroupUIElement ), this );
			}
		}

		public bool Visible
		{
			get { return this.underlyingGroup != null ? this.underlyingGroup.Visible : this.visible; }
			set
			{
				if ( value == this.visible )
					return;

				this.visible = value;
				this.NotifyPropChange( PropertyIds.Visible );
			}
		}

		[Browsable( false )]
		public bool HasSettings
		{
			// Answers without creating settings, unlike reading Settings.
			get { return this.underlyingGroup != null ? this.underlyingGroup.HasSettings : this.settings != null; }
		}

		public bool ShouldSerializeSettings()
		{
			// Looks only at this group's own field, so a popup group with forwarded settings
			// reports nothing to save.
			return this.settings != null && this.settings.ShouldSerialize();
		}

		public void ResetSettings()
		{
			if ( this.settings != null )
				this.settings.Reset();
		}

		public bool ShouldSerializeTools()
		{
			// An empty tools collection is not saved, so the group reads back with none created.
			return this.tools != null && this.tools.Count > 0;
		}

		public void ResetTools()
		{
			if ( this.tools != null )
				this.tools.Clear();
		}

		/// <summary>
		/// Whether the group has anything to save.
		/// </summary>
		public bool ShouldSerialize()
		{
			// True when the tag, a caption that differs from the key, a key tip, hidden
			// visibility, a nonzero merge order, settings or tools need saving. For example, new
			// RibbonGroup("Edit") with nothing else set returns false.
			return this.ShouldSerializeTag() || this.caption != this.Key || this.keyTip != null || this.visible != DefaultVisible ||
				this.mergeOrder != 0 || this.ShouldSerializeSettings() || this.ShouldSerializeTools();
		}

		/// <summary>
		/// Sets the properties of the group back to their defaults.
		/// </summary>
		public void Reset()
		{
			// Goes through the public setters, so each actual change raises its notification. The
			// Caption setter can throw for an inherited group in design mode.
			this.Caption = this.Key;
			this.KeyTip = null;
			this.Visible = DefaultVisible;
			this.MergeOrder = 0;
			this.ResetSettings();
			this.ResetTools();
		}

		#endregion Public Properties

		#region Internal Properties

		internal bool CanBeModified
		{
			get
			{
				// Inherited groups are read-only only in design mode.
				if ( this.inherited && this.ToolbarsManager != null )
					return !this.ToolbarsManager.IsDesignMode;

				// A group that is not inherited, or has no manager yet, can always be modified.
				return true;
			}
		}

		internal bool Inherited
		{
			get { return this.inherited; }
			set { this.inherited = value; }
		}

		internal bool IsStockItem
		{
			get { return this.isStockItem; }
			set { this.isStockItem = value; }
		}

		internal bool IsMdiMergeGroup
		{
			get { return this.isMdiMergeGroup; }
		}

		internal bool HasTools
		{
			// Goes through Tools, which creates the collection if it is missing and forwards for a
			// popup group.
			get { return this.Tools.Count > 0; }
		}

		internal RibbonGroup UnderlyingGroup
		{
			get { return this.underlyingGroup; }
		}

		internal PopupRibbonGroupTool OwningPopupTool
		{
			get { return this.owningPopupTool; }
		}

		/// <summary>
		/// The layout of the group's tools in the ribbon.
		/// </summary>
		internal RibbonGroupLayoutItem Layout
		{
			get
			{
				// Built the first time anything asks for it, and reused until the group is
				// disposed.
				if ( this.layout == null )
					this.layout = new RibbonGroupLayoutItem( this );

				return this.layout;
			}
		}

		/// <summary>
		/// The agent of the drop down that shows the group's tools while the group is collapsed.
		/// </summary>
		internal RibbonGroupMenuAgent GroupMenuAgent
		{
			get
			{
				// Creating the agent here means any caller that goes through GroupMenuAgent, such
				// as GetCurrentToolLayout on a collapsed group, creates it.
				if ( this.groupMenuAgent == null )
					this.groupMenuAgent = new RibbonGroupMenuAgent( this );

				return this.groupMenuAgent;
			}
		}

		internal bool IsGroupPopupOpen
		{
			get { return this.groupMenuAgent != null && this.groupMenuAgent.IsOpen; }
		}

		internal bool IsGroupPopupOpening
		{
			get { return this.groupMenuAgent != null && this.groupMenuAgent.IsOpening; }
		}

		internal bool VisibleResolved
		{
			get
			{
				// A hidden group stays hidden, even in design mode.
				if ( !this.Visible )
					return false;

				// A group with no visible tool is shown only in design mode, so tools can be dropped on it.
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( manager != null && manager.IsDesignMode )
					return true;

				// Outside design mode, the group needs at least one tool whose VisibleResolved is
				// true. A group with no tools resolves hidden.
				foreach ( ToolBase tool in this.Tools )
				{
					if ( tool.VisibleResolved )
						return true;
				}

				return false;
			}
		}

		internal bool IsVisibleResolved
		{
			get { return this.VisibleResolved; }
		}

		internal RibbonGroupLayoutAlignment LayoutAlignmentResolved
		{
			// Forwards along the whole chain of wrapped groups and ends at the innermost group's
			// own field.
			get { return this.underlyingGroup != null ? this.underlyingGroup.LayoutAlignmentResolved : this.layoutAlignment; }
		}

		internal int MergeOrderResolved
		{
			// A merge group with a child sorts by the child's merge order. For example, own order
			// 0 and child order 5 gives 5. Any other group uses its own.
			get { return this.isMdiMergeGroup && this.mergedChildGroup != null ? this.mergedChildGroup.MergeOrder : this.mergeOrder; }
		}

		internal bool IsDialogBoxLauncherVisible
		{
			get
			{
				ButtonTool tool = this.DialogBoxLauncherTool;
				// Visible only when a launcher tool is set and that tool's shared Visible flag is
				// true.
				return tool != null && tool.SharedProps.Visible;
			}
		}

		internal bool IsDialogBoxLauncherActivatable
		{
			// The && short-circuit ensures DialogBoxLauncherTool is non-null before
			// EnabledResolved is read.
			get { return this.IsDialogBoxLauncherVisible && this.DialogBoxLauncherTool.EnabledResolved; }
		}

		internal bool AreToolTransitionsEnabled
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				// True only when the manager's resolved transition areas include the RibbonTools
				// flag. With no manager it is false.
				return manager != null && ( manager.TransitionAreasResolved & ToolbarTransitionAreas.RibbonTools ) != 0;
			}
		}

		internal bool CanHotTrack
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				// The ribbon decides whether this group may hot track. Without a ribbon the group
				// never hot tracks.
				return ribbon != null && ribbon.CanHotTrack( this );
			}
		}

		/// <summary>
		/// Whether the group is drawn hot tracked: the mouse is over it and the ribbon lets it hot track.
		/// </summary>
		internal bool IsHotTrackResolved
		{
			get { return this.isHotTracked && this.CanHotTrack; }
		}

		internal bool IsHotTracked
		{
			get { return this.isHotTracked; }
			set
			{
				// Only a real change redraws. The group element and the drop down button are both
				// invalidated.
				if ( value == this.isHotTracked )
					return;

				this.isHotTracked = value;
				this.InvalidateElements();
			}
		}

		internal bool DialogBoxLauncherForceMouseOver
		{
			get { return this.dialogBoxLauncherForceMouseOver; }
		}

		internal bool DropDownButtonForceMouseOver
		{
			get { return this.dropDownButtonForceMouseOver; }
		}

		/// <summary>
		/// The size of the caption text in the group's caption font.
		/// </summary>
		internal Size CaptionSize
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				string text = this.Caption;
				// Returns an empty size when there is no ribbon, no ribbon container or no caption
				// text. No font or graphics are taken in those cases.
				if ( ribbon == null || ribbon.RibbonContainer == null || string.IsNullOrEmpty( text ) )
					return Size.Empty;

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.FontData;
				// Only font data is requested. Colours and other appearance settings play no part
				// in the size.
				this.ResolveCaptionAppearance( ref appearance, ref flags );

				Graphics graphics = DrawUtility.GetCachedGraphics( ribbon.RibbonContainer );
				Font baseFont = ribbon.RibbonContainer.Font;
				// CreateFont can give null when the appearance sets no font, and then the
				// container's own font is measured.
				Font font = appearance.CreateFont( baseFont ) ?? baseFont;

				try
				{
					// Rounds each side up, so a measured 37.2 x 13.6 becomes 38 x 14 and the
					// caption is never clipped by a pixel.
					return Size.Ceiling( DrawUtility.MeasureString( graphics, text, font ) );
				}
				finally
				{
					// Only a font created here is disposed. The container's font belongs to the
					// container.
					if ( font != baseFont )
						font.Dispose();

					// The cached graphics is released in the finally block, so it is returned even
					// when measuring throws.
					DrawUtility.ReleaseCachedGraphics( graphics );
				}
			}
		}

		internal ToolBase.LargeRibbonButtonTextInfoCache LargeRibbonButtonTextInfo
		{
			get { return this.largeRibbonButtonTextInfo; }
			set { this.largeRibbonButtonTextInfo = value; }
		}

		internal ImageList ImageList
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return manager != null ? manager.ImageListSmallResolved : null;
			}
		}

		internal UIElement DropDownButtonUIElement
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				// Exists only while the group is collapsed and its button element is registered,
				// so callers must allow for null.
				return manager != null ? manager.GetUIElement( typeof( RibbonGroupButtonUIElement ), this ) : null;
			}
		}

		internal UIRole UIRole
		{
			get { return StyleUtils.GetRole( this.ToolbarsManager, StyleUtils.Role.RibbonGroup ); }
		}

		internal UIRole UIRoleCaption
		{
			get { return StyleUtils.GetRole( this.ToolbarsManager, StyleUtils.Role.RibbonGroupCaption ); }
		}

		internal UIRole UIRoleCollapsed
		{
			get { return StyleUtils.GetRole( this.ToolbarsManager, StyleUtils.Role.RibbonGroupCollapsed ); }
		}

		internal AccessibleObject RibbonGroupAccessiblilityObject
		{
			// Each read builds a new wrapper around the group, so successive reads give different
			// wrapper objects.
			get { return new RibbonGroupAccessibleObject( this ).AccessibleObject; }
		}

		internal AccessibleObject RibbonGroupButtonAccessiblilityObject
		{
			get { return new RibbonGroupButtonAccessibleObject( this ).AccessibleObject; }
		}

		internal AccessibleObject DialogBoxLauncherAccessiblilityObject
		{
			get { return new DialogBoxLauncherAccessibleObject( this ).AccessibleObject; }
		}

		#endregion Internal Properties

		#region Ribbon Customization

		internal object RibbonCustomizedCaptionImage
		{
			get { return this.ribbonCustomizedCaptionImage; }
			set { this.ribbonCustomizedCaptionImage = value; }
		}

		internal object RibbonCustomizedStockCaptionImage
		{
			get { return this.ribbonCustomizedStockCaptionImage; }
			set { this.ribbonCustomizedStockCaptionImage = value; }
		}

		internal object RibbonCustomizedCollapsedImage
		{
			get { return this.ribbonCustomizedCollapsedImage; }
			set { this.ribbonCustomizedCollapsedImage = value; }
		}

		internal object RibbonCustomizedStockCollapsedImage
		{
			get { return this.ribbonCustomizedStockCollapsedImage; }
			set { this.ribbonCustomizedStockCollapsedImage = value; }
		}

		internal bool ShouldSerializeRibbonCustomizedCaptionImage()
		{
			return this.ribbonCustomizedCaptionImage != null;
		}

		internal bool ShouldSerializeRibbonCustomizedStockCaptionImage()
		{
			return this.ribbonCustomizedStockCaptionImage != null;
		}

		internal bool ShouldSerializeRibbonCustomizedCollapsedImage()
		{
			return this.ribbonCustomizedCollapsedImage != null;
		}

		internal bool ShouldSerializeRibbonCustomizedStockCollapsedImage()
		{
			return this.ribbonCustomizedStockCollapsedImage != null;
		}

		/// <summary>
		/// The key of the tab of the child form's group this group was merged with when the ribbon was customized.
		/// </summary>
		internal string RibbonCustomizationMergedTabKey
		{
			get { return this.ribbonCustomizationMergedTabKey; }
		}

		/// <summary>
		/// The key of the child form's group this group was merged with when the ribbon was customized.
		/// </summary>
		internal string RibbonCustomizationMergedGroupKey
		{
			get { return this.ribbonCustomizationMergedGroupKey; }
		}

		internal bool ShouldSerializeRibbonCustomizationMergedTabKey()
		{
			// Null and empty keys are both left unsaved. The deserialization constructor then
			// restores them as null.
			return !string.IsNullOrEmpty( this.ribbonCustomizationMergedTabKey );
		}

		internal bool ShouldSerializeRibbonCustomizationMergedGroupKey()
		{
			return !string.IsNullOrEmpty( this.ribbonCustomizationMergedGroupKey );
		}

		/// <summary>
		/// Records the tab and group of the child form's group merged into this one, so a customized ribbon merges
		/// them again.
		/// </summary>
		internal void SynchronizeRibbonCustomizationMergedKeys()
		{
			// Without a merged child, or when the child is not on a tab, both keys keep their
			// previous values.
			RibbonGroup child = this.mergedChildGroup;
			if ( child == null || child.Tab == null )
				return;

			// The tab key and group key are what later merges match on, not object references.
			this.ribbonCustomizationMergedTabKey = child.Tab.Key;
			this.ribbonCustomizationMergedGroupKey = child.Key;
		}

		/// <summary>
		/// The keys of the child form's tools that are not merged into this group again.
		/// </summary>
		internal List<string> NonAutogenerateMergeToolKeys
		{
			get
			{
				// Created empty on first use. HasNonAutogenerateMergeToolKeys checks the field, so
				// asking for it never creates the list.
				if ( this.nonAutogenerateMergeToolKeys == null )
					this.nonAutogenerateMergeToolKeys = new List<string>();

				return this.nonAutogenerateMergeToolKeys;
			}
		}

		internal bool HasNonAutogenerateMergeToolKeys
		{
			get { return this.nonAutogenerateMergeToolKeys != null && this.nonAutogenerateMergeToolKeys.Count > 0; }
		}

		/// <summary>
		/// Copies the group, its settings and its tools (but those with an excluded key) for the ribbon customize
		/// dialog.
		/// </summary>
		public RibbonGroup CloneForRibbonCustomization( List<string> excludedToolKeys )
		{
			// The clone is built from this group's own caption field, not from a forwarded one. It
			// is not attached to any collection.
			RibbonGroup clone = new RibbonGroup( this.Key, this.caption );

			// The tag is copied only when it would be saved. A default tag is left at the clone's
			// default.
			if ( this.ShouldSerializeTag() )
				clone.Tag = this.Tag;

			clone.keyTip = this.keyTip;
			clone.visible = this.visible;
			clone.mergeOrder = this.mergeOrder;
			clone.layoutDirection = this.layoutDirection;
			clone.layoutAlignment = this.layoutAlignment;
			clone.preferredToolSize = this.preferredToolSize;
			// Field copies share references. The launcher tool, the merged child group and the
			// image objects are the same objects in the clone.
			clone.dialogBoxLauncherTool = this.dialogBoxLauncherTool;
			clone.isStockItem = this.isStockItem;
			clone.isMdiMergeGroup = this.isMdiMergeGroup;
			clone.mergedChildGroup = this.mergedChildGroup;
			clone.ribbonCustomizedCaptionImage = this.ribbonCustomizedCaptionImage;
			clone.ribbonCustomizedStockCaptionImage = this.ribbonCustomizedStockCaptionImage;
			clone.ribbonCustomizedCollapsedImage = this.ribbonCustomizedCollapsedImage;
			clone.ribbonCustomizedStockCollapsedImage = this.ribbonCustomizedStockCollapsedImage;
			clone.ribbonCustomizationMergedTabKey = this.ribbonCustomizationMergedTabKey;
			clone.ribbonCustomizationMergedGroupKey = this.ribbonCustomizationMergedGroupKey;

			// Settings are cloned only when they hold something worth saving. The copy is hooked
			// to the clone's handler, so its changes reach the clone, not this group.
			if ( this.ShouldSerializeSettings() )
			{
				clone.settings = (RibbonGroupSettings)this.settings.Clone( clone );
				clone.settings.SubObjectPropChanged += clone.SubObjectPropChangeHandler;
			}

			if ( this.HasTools )
			{
				foreach ( ToolBase tool in this.Tools )
				{
					// Tools are re-added by key. With excludedToolKeys null every tool is kept;
					// otherwise a listed key is skipped for every instance that carries it.
					if ( excludedToolKeys == null || !excludedToolKeys.Contains( tool.Key ) )
						clone.Tools.AddTool( tool.Key );
				}
			}

			return clone;
		}

		#endregion Ribbon Customization

		#region Methods

		/// <summary>
		/// Scrolls the ribbon so the group is in view, selecting its tab.
		/// </summary>
		public void BringIntoView()
		{
			// Does nothing while the group has no ribbon. The ribbon performs the scrolling and
			// tab selection.
			Ribbon ribbon = this.Ribbon;
			if ( ribbon != null )
				ribbon.BringIntoView( this );
		}

		/// <summary>
		/// Drops down the group's tools below its button (when the group is collapsed).
		/// </summary>
		public void DropDown()
		{
			// Prefers the collapsed group's button and falls back to the group element. It returns
			// silently when neither is attached to a control.
			UIElement element = this.DropDownButtonUIElement ?? this.UIElement;
			if ( element == null || element.Control == null )
				return;

			// The element's screen rectangle is both the area the drop down avoids and the anchor
			// of its top left. For example, rect (10,20,60,80) in a control at screen (100,200)
			// gives exclusion (110,220,60,80) and point (110,300).
			Rectangle exclusionRect = element.Control.RectangleToScreen( element.Rect );

			this.GroupMenuAgent.DropDown( element.Control, new Point( exclusionRect.Left, exclusionRect.Bottom ), exclusionRect,
				DropDownPosition.BelowExclusionRect, false, true, false, true );
		}

		internal void CloseAllPopups()
		{
			// Passing no tool to ignore means the group's own drop down closes as well.
			this.CloseAllOpenSubmenus( null );
		}

		internal void CloseAllOpenSubmenus( ToolBase toolToIgnore )
		{
			this.CloseAllOpenSubmenus( toolToIgnore, false );
		}

		/// <summary>
		/// Closes the drop downs of the group's tools (but the one given) and the group's own drop down.
		/// </summary>
		internal void CloseAllOpenSubmenus( ToolBase toolToIgnore, bool delay )
		{
			// Every open popup tool in the group closes, except toolToIgnore. With delay true,
			// each close is passed on as delayed.
			foreach ( ToolBase tool in this.Tools )
			{
				PopupToolBase popupTool = tool as PopupToolBase;
				if ( popupTool != null && tool != toolToIgnore && popupTool.IsOpen )
					popupTool.CloseDropDown( delay );
			}

			// When a tool is ignored, the group's own drop down stays open, so the ignored tool
			// keeps its host.
			if ( this.IsGroupPopupOpen && toolToIgnore == null )
				this.groupMenuAgent.CloseDropDown( delay );
		}

		internal void AccessibilityNotifyClients( AccessibleEvents accEvent, int childID )
		{
			// Forwards to the ribbon container. With no ribbon or container the notification is
			// dropped.
			Ribbon ribbon = this.Ribbon;
			if ( ribbon != null && ribbon.RibbonContainer != null )
				ribbon.RibbonContainer.AccessibilityNotifyClientsInternal( accEvent, childID );
		}

		internal void DirtyAllMetrics()
		{
			// Drops the group's own layout, if it was built, and then the tab's, so the tab
			// arranges its groups again with the new group size.
			if ( this.layout != null )
				this.layout.InvalidateLayout( true );

			RibbonTab tab = this.Tab;
			if ( tab != null )
				tab.Layout.InvalidateLayout();
		}

		internal void DisconnectMergedTools()
		{
			// Only a merge group forgets its child. Any group with tools tells the collection to
			// disconnect merged tools.
			if ( this.isMdiMergeGroup )
				this.mergedChildGroup = null;

			if ( this.HasTools )
				this.Tools.DisconnectMergedTools();
		}

		/// <summary>
		/// Shows the tools of the child form's group in this group.
		/// </summary>
		internal void MergeMdiChildGroup( RibbonGroup childGroup )
		{
			// The child is recorded before its tools merge, and metrics are dropped last. A null
			// child passes null tools to the collection.
			this.mergedChildGroup = childGroup;
			this.Tools.MergeMdiChildTools( childGroup != null ? childGroup.Tools : null );
			this.DirtyAllMetrics();
		}

		/// <summary>
		/// Takes the caption and settings of the child form's group this merge group stands for.
		/// </summary>
		internal void InitializeMdiMergeGroupFromChild( RibbonGroup childGroup )
		{
			// Copies straight into the fields, bypassing the setters, so no notification is raised
			// and no modifiability check runs. childGroup must not be null.
			this.isMdiMergeGroup = true;
			this.mergedChildGroup = childGroup;
			this.caption = childGroup.Caption;
			this.keyTip = childGroup.KeyTip;
			this.mergeOrder = childGroup.MergeOrder;
			this.layoutDirection = childGroup.LayoutDirection;
			this.layoutAlignment = childGroup.LayoutAlignmentResolved;
			this.preferredToolSize = childGroup.PreferredToolSize;
			this.dialogBoxLauncherTool = childGroup.DialogBoxLauncherTool;

			if ( childGroup.HasSettings )
			{
				// Settings are cloned onto this group only when the child has some. Otherwise this
				// group's settings field is left as it was.
				this.settings = (RibbonGroupSettings)childGroup.Settings.Clone( this );
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}

		internal void InvalidateLayout()
		{
			// Drops the group's layout only when it has been built. Unlike DirtyAllMetrics, the
			// tab's layout is left alone.
			if ( this.layout != null )
				this.layout.InvalidateLayout( true );
		}

		internal void InvalidateLayoutItems()
		{
			if ( this.layout != null )
				this.layout.InvalidateLayoutItems( true );
		}

		/// <summary>
		/// The tab's key changed: the key of the group's root popup tool, which is made from it, changes too.
		/// </summary>
		internal void OnTabKeyChanged()
		{
			// The root tool's key is built from the tab key, so it is renamed only while the tool
			// belongs to a manager.
			if ( this.rootPopupGroupTool != null && this.rootPopupGroupTool.ToolbarsManager != null )
				this.rootPopupGroupTool.Key = this.GetPopupGroupKey();
		}

		internal void OnMdiParentManagerDetached()
		{
			this.DisconnectMergedTools();
		}

		internal void OnCustomizeModeBegin()
		{
			// Layout is dropped on both entering and leaving customize mode, so each mode measures
			// the group from scratch.
			this.DirtyAllMetrics();
		}

		internal void OnCustomizeModeEnd()
		{
			this.DirtyAllMetrics();
		}

		/// <summary>
		/// The layout of the group's tools as they are shown now: the drop down's while the group is collapsed.
		/// </summary>
		internal RibbonGroupLayoutItem GetCurrentToolLayout( bool mustBeVisible )
		{
			// A collapsed group's tools live in its drop down. Reading GroupMenuAgent here creates
			// the agent if needed.
			if ( this.Layout.IsCollapsed )
			{
				// With mustBeVisible set, a collapsed group whose drop down is closed has no shown
				// layout, so null is returned.
				if ( mustBeVisible && !this.IsGroupPopupOpen )
					return null;

				return this.GroupMenuAgent.GroupLayout;
			}

			return this.Layout;
		}

		/// <summary>
		/// The screen Y of the middle of a tool row of the group (row 3 is the caption), where key tips are centred.
		/// </summary>
		internal int GetKeyTipCenterLine( int row )
		{
			// Returns 0 when the group element is missing or not on a control.
			UIElement element = this.UIElement;
			if ( element == null || element.Control == null )
				return 0;

			Rectangle rect = element.Control.RectangleToScreen( element.Rect );
			// The height is split into four bands: three tool rows and the caption. Integer
			// division drops any remainder pixels.
			int rowHeight = rect.Height / 4;

			// The row is clamped to 0..3. For example, top 100 and height 92 give a band of 23:
			// row 1 gives 100+23+11=134, and row 7 is treated as row 3, giving 180.
			return rect.Top + rowHeight * Math.Max( 0, Math.Min( row, 3 ) ) + rowHeight / 2;
		}

		internal IKeyTipProvider[] GetKeyTipProviders()
		{
			// The tools' providers come first and the launcher's provider, when there is a
			// launcher, comes last.
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>( this.Tools.GetKeyTipProviders() );

			if ( this.DialogBoxLauncherTool != null )
				providers.Add( new DialogBoxLauncherKeyTipProvider( this.DialogBoxLauncherTool, this ) );

			return providers.ToArray();
		}

		/// <summary>
		/// The key the popup ribbon group tool made for the group is saved under.
		/// </summary>
		internal string GetPopupGroupKey()
		{
			RibbonTab tab = this.Tab;
			// The key is the tab key, a dot, then the group key. For example, tab "Home" and group
			// "Clipboard" give "Home.Clipboard". Without a tab it is ".Clipboard".
			return ( tab != null ? tab.Key : string.Empty ) + "." + this.Key;
		}

		/// <summary>
		/// Points a popup ribbon group tool read from a saved layout at this group.
		/// </summary>
		internal void HookUpDeserializedPopupGroup( PopupRibbonGroupTool popup )
		{
			// The popup is pointed at this group first. Only a root tool is cached, which is what
			// GetRootPopupTool returns later.
			popup.Initialize( this );

			if ( popup.IsRootTool )
				this.rootPopupGroupTool = popup;
		}

		/// <summary>
		/// The outermost popup tool the group is dropped down from, if any.
		/// </summary>
		internal ToolBase GetRootPopupTool()
		{
			// A popup group's root is the tool that owns it. For other groups, the cached tool is
			// returned once found or made.
			if ( this.owningPopupTool != null )
				return this.owningPopupTool;

			if ( this.rootPopupGroupTool == null )
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( manager == null )
					return null;

				string key = this.GetPopupGroupKey();
				// The manager's tools are searched by the computed key, so a tool read from a
				// saved layout is reused rather than duplicated.
				int index = manager.Tools.IndexOf( key );

				if ( index >= 0 )
					this.rootPopupGroupTool = manager.Tools[ index ] as PopupRibbonGroupTool;
				else
				{
					// Otherwise a new tool is made under that key, pointed at this group and added
					// to the manager, and it stays cached.
					this.rootPopupGroupTool = new PopupRibbonGroupTool( key );
					this.rootPopupGroupTool.Initialize( this );
					manager.Tools.Add( this.rootPopupGroupTool );
				}
			}

			return this.rootPopupGroupTool;
		}

		/// <summary>
		/// Drops the root tool made for the group from the manager's tools; with <paramref name="onlyIfUnused"/>,
		/// only when no toolbar holds an instance of it.
		/// </summary>
		internal void RemoveRootPopupGroupTool( bool onlyIfUnused )
		{
			PopupRibbonGroupTool tool = this.rootPopupGroupTool;
			if ( tool == null )
				return;

			// With onlyIfUnused, the tool is kept while any toolbar still holds an instance of it.
			if ( onlyIfUnused && tool.SharedProps.HasToolInstances && tool.SharedProps.ToolInstances.Count > 0 )
				return;

			// The cache is cleared even when the manager no longer contains the tool.
			this.rootPopupGroupTool = null;

			UltraToolbarsManager manager = tool.ToolbarsManager;
			if ( manager != null && manager.Tools.Contains( tool ) )
				manager.Tools.Remove( tool );
		}

		internal void GetToolsThatMatchMnemonic( char charCode, List<IProcessMnemonic> toolsForThisMnemonic )
		{
			// Adds each visible tool whose mnemonic matches to the caller's list, after anything
			// already in it.
			foreach ( ToolBase tool in this.Tools )
			{
				if ( tool.VisibleResolved && tool.IsMnemonic( charCode ) )
					toolsForThisMnemonic.Add( tool );
			}
		}

		internal bool IsMnemonic( char charCode )
		{
			// Takes the caption's first mnemonic character. A zero character means the caption has
			// none. The comparison ignores case, so 'c' matches "&Clipboard".
			char mnemonic = Utilities.GetFirstMnemonicChar( this.Caption );
			return mnemonic != 0 && char.ToUpper( mnemonic ) == char.ToUpper( charCode );
		}

		/// <summary>
		/// The group's mnemonic was pressed: a collapsed group drops down.
		/// </summary>
		internal bool OnMnemonicPressed()
		{
			// Only a visible, collapsed group drops down. An expanded or hidden one returns false
			// and nothing happens.
			if ( !this.VisibleResolved || !this.Layout.IsCollapsed )
				return false;

			this.DropDown();
			return true;
		}

		/// <summary>
		/// Whether the tool is in the part of the ribbon that is shown.
		/// </summary>
		internal bool IsInView( ToolBase tool )
		{
			UIElement element = tool.UIElement;
			// A tool counts as in view when its element exists and its clip rectangle is not
			// empty.
			return element != null && !element.ClipRect.IsEmpty;
		}

		internal void HideContainedControls()
		{
			foreach ( ToolBase tool in this.Tools )
			{
				ControlContainerTool controlTool = tool as ControlContainerTool;
				// A control is hidden only when this tool instance is the one currently holding
				// it. Another instance holding the same control is left alone.
				if ( controlTool != null && controlTool.Control != null && controlTool.ToolWithContainedControl == tool )
					controlTool.Control.Visible = false;
			}
		}

		internal void HookupAllSubObjects()
		{
			if ( this.tools != null )
				this.tools.HookUpTools();
		}

		/// <summary>
		/// Attaches the group to its collection (and so to its tab and ribbon).
		/// </summary>
		internal void Initialize( RibbonGroupCollection parentCollection )
		{
			// Attaching also points existing settings back at this group, since settings read from
			// a saved layout were created without an owner.
			this.parentCollection = parentCollection;

			if ( this.settings != null )
				this.settings.Initialize( this );
		}

		internal void OnRemovedFromCollection()
		{
			// An open drop down is closed at once, before the collection link goes, because Tab
			// and Ribbon read through it.
			if ( this.IsGroupPopupOpen )
				this.groupMenuAgent.CloseDropDown( false );

			this.parentCollection = null;
		}

		/// <summary>
		/// Redraws the group's elements.
		/// </summary>
		internal void InvalidateElements()
		{
			// Both the group element and the collapsed button are redrawn, whichever of them
			// currently exist.
			UIElement element = this.UIElement;
			if ( element != null )
				element.Invalidate();

			element = this.DropDownButtonUIElement;
			if ( element != null )
				element.Invalidate();
		}

		internal void InvalidateDialogBoxLauncher()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			UIElement element = manager != null ? manager.GetUIElement( typeof( RibbonGroupDialogBoxLauncherUIElement ), this ) : null;
			if ( element != null )
				element.Invalidate();
		}

		internal void SetDialogBoxLauncherForceMouseOver( bool value )
		{
			// The flag is stored first so the redraw that follows already uses the new state.
			this.dialogBoxLauncherForceMouseOver = value;
			this.InvalidateDialogBoxLauncher();
		}

		internal void SetDropDownButtonForceMouseOver( bool value )
		{
			this.dropDownButtonForceMouseOver = value;

			UIElement element = this.DropDownButtonUIElement;
			if ( element != null )
				element.Invalidate();
		}

		/// <summary>
		/// Moves the keyboard focus to an item of the group; in the group's drop down while it is open.
		/// </summary>
		internal void SetNestedItemWithFocus( RibbonItem newItemWithFocus, bool bringIntoView )
		{
			// While the drop down is open, focus moves inside it and bringIntoView is not used.
			// Otherwise the tab handles focus and scrolling.
			if ( this.IsGroupPopupOpen )
			{
				this.groupMenuAgent.ItemWithFocus = newItemWithFocus;
				return;
			}

			RibbonTab tab = this.Tab;
			if ( tab != null )
				tab.SetNestedItemWithFocus( newItemWithFocus, bringIntoView );
		}

		internal void ResolveButtonAppearance( UIElementButtonState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The ribbon resolves the appearance. Without a ribbon, appearance and flags come back
			// unchanged.
			Ribbon ribbon = this.Ribbon;
			if ( ribbon != null )
				ribbon.ResolveGroupButtonAppearance( this, state, ref appearance, ref requestedProps );
		}

		internal void ResolveCaptionAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Ribbon;
			if ( ribbon != null )
				ribbon.ResolveGroupCaptionAppearance( this, ref appearance, ref requestedProps );
		}

		internal void VerifyCanBeModified()
		{
			// Throws when CanBeModified is false, that is, for an inherited group in design mode.
			if ( !this.CanBeModified )
				throw new NotSupportedException( SR.GetString( "LE_V2_Exception_113" ) );
		}

		public override string ToString()
		{
			// A null caption falls back to the key, so the text shown is never null while the key
			// is set.
			return this.Caption ?? this.Key;
		}

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Tool changes drop the layouts, while settings changes do not. Both are raised again
			// from the group with the original change chained.
			if ( propChange.Source == this.tools )
				this.DirtyAllMetrics();

			this.NotifyPropChange( propChange.PropId, propChange );
		}

		protected override void OnDispose()
		{
			// Handlers are unhooked before disposing, so the disposal itself raises nothing
			// through this group.
			if ( this.settings != null )
			{
				this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.settings.Dispose();
				this.settings = null;
			}

			if ( this.tools != null )
			{
				this.tools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.tools.Dispose();
				this.tools = null;
			}

			base.OnDispose();
		}

		#endregion Methods

		#region Serialization

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The explicit interface method forwards to the virtual one, so subclasses can add
			// their own entries.
			this.GetObjectData( info, context );
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Key is always written. The other entries are written only when they differ from
			// their defaults, and the deserialization constructor falls back to the same defaults.
			SerializationUtils.SerializeProperty( info, "Key", this.Key );

			if ( this.caption != null )
				SerializationUtils.SerializeProperty( info, "Caption", this.caption );
			if ( this.keyTip != null )
				SerializationUtils.SerializeProperty( info, "KeyTip", this.keyTip );
			if ( this.visible != DefaultVisible )
				SerializationUtils.SerializeProperty( info, "Visible", this.visible );
			if ( this.mergeOrder != 0 )
				SerializationUtils.SerializeProperty( info, "MergeOrder", this.mergeOrder );
			if ( this.layoutDirection != RibbonGroupToolLayoutDirection.Vertical )
				SerializationUtils.SerializeProperty( info, "LayoutDirection", this.layoutDirection );
			if ( this.layoutAlignment != RibbonGroupLayoutAlignment.Center )
				SerializationUtils.SerializeProperty( info, "LayoutAlignment", this.layoutAlignment );
			if ( this.preferredToolSize != RibbonToolSize.Default )
				SerializationUtils.SerializeProperty( info, "PreferredToolSize", this.preferredToolSize );
			if ( this.ShouldSerializeSettings() )
				SerializationUtils.SerializeProperty( info, "Settings", this.settings );
			if ( this.ShouldSerializeTools() )
				SerializationUtils.SerializeProperty( info, "Tools", this.tools );
			if ( this.isStockItem )
				SerializationUtils.SerializeProperty( info, "IsStockItem", this.isStockItem );
			if ( this.ribbonCustomizedCaptionImage != null )
				SerializationUtils.SerializeObjectProperty( info, "RibbonCustomizedCaptionImage", this.ribbonCustomizedCaptionImage );
			if ( this.ribbonCustomizedStockCaptionImage != null )
				SerializationUtils.SerializeObjectProperty( info, "RibbonCustomizedStockCaptionImage", this.ribbonCustomizedStockCaptionImage );
			if ( this.ribbonCustomizedCollapsedImage != null )
				SerializationUtils.SerializeObjectProperty( info, "RibbonCustomizedCollapsedImage", this.ribbonCustomizedCollapsedImage );
			if ( this.ribbonCustomizedStockCollapsedImage != null )
				SerializationUtils.SerializeObjectProperty( info, "RibbonCustomizedStockCollapsedImage", this.ribbonCustomizedStockCollapsedImage );
			if ( this.ShouldSerializeRibbonCustomizationMergedTabKey() )
				SerializationUtils.SerializeProperty( info, "RibbonCustomizationMergedTabKey", this.ribbonCustomizationMergedTabKey );
			if ( this.ShouldSerializeRibbonCustomizationMergedGroupKey() )
				SerializationUtils.SerializeProperty( info, "RibbonCustomizationMergedGroupKey", this.ribbonCustomizationMergedGroupKey );
			if ( this.HasNonAutogenerateMergeToolKeys )
				SerializationUtils.SerializeObjectProperty( info, "NonAutogenerateMergeToolKeys", UltraToolbarsManager.UsingBinaryFormat ? this.nonAutogenerateMergeToolKeys : this.nonAutogenerateMergeToolKeys.ToArray() );

			this.SerializeTag( info );
		}

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// The deserialization constructor assigns settings and tools directly, so their change
			// handlers are hooked here, after the whole graph is read.
			if ( this.settings != null )
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.tools != null )
				this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion Serialization

		#region IKeyTipProvider

		/// <summary>
		/// Activating a group's key tip acts like its mnemonic: it drops down a collapsed group and
		/// does nothing for an expanded one.
		/// </summary>
		bool IKeyTipProvider.Activate()
		{
			return this.OnMnemonicPressed();
		}

		ContentAlignment IKeyTipProvider.Alignment
		{
			get { return ContentAlignment.TopCenter; }
		}

		string IKeyTipProvider.AutoGeneratePrefix
		{
			get { return "Z"; }
		}

		string IKeyTipProvider.Caption
		{
			get { return this.Caption; }
		}

		bool IKeyTipProvider.DeactivateParentContainersOnActivate
		{
			get { return false; }
		}

		bool IKeyTipProvider.Equals( IKeyTipProvider provider )
		{
			// Two providers are equal only when they are the same object.
			return this == provider;
		}

		IKeyTipContainer IKeyTipProvider.GetContainer()
		{
			// The group is its own key tip container, and its providers are the tools plus the
			// launcher.
			return this;
		}

		bool IKeyTipProvider.IsEnabled
		{
			get { return true; }
		}

		bool IKeyTipProvider.IsVisible
		{
			get
			{
				// Needs the collapsed button element with a non-empty clip, so an expanded group
				// shows no key tip of its own.
				UIElement element = this.DropDownButtonUIElement;
				return element != null && !element.ClipRect.Size.IsEmpty;
			}
		}

		string IKeyTipProvider.KeyTipValue
		{
			get { return this.keyTip; }
		}

		Point IKeyTipProvider.Location
		{
			get
			{
				UIElement element = this.DropDownButtonUIElement;
				if ( element == null || element.Control == null )
					return Point.Empty;

				// The key tip points at the bottom centre of the button. For example, left 110,
				// right 170 and bottom 300 give (140,300).
				Rectangle rect = element.Control.RectangleToScreen( element.Rect );
				return new Point( ( rect.Left + rect.Right ) / 2, rect.Bottom );
			}
		}

		char IKeyTipProvider.Mnemonic
		{
			get { return Utilities.GetFirstMnemonicChar( this.Caption ); }
		}

		Control IKeyTipProvider.OwningControl
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				return ribbon != null ? ribbon.RibbonContainer : null;
			}
		}

		#endregion IKeyTipProvider

		#region IKeyTipContainer

		void IKeyTipContainer.Deactivate()
		{
			// Leaving the group's key tips closes its open drop down at once.
			if ( this.IsGroupPopupOpen )
				this.groupMenuAgent.CloseDropDown( false, false );
		}

		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			return this.GetKeyTipProviders();
		}

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get { return false; }
		}

		#endregion IKeyTipContainer

		#region IToolsCollectionOwner

		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			// The same tool may appear more than once in one group, since each entry is its own
			// instance.
			return AllowDuplicates.Always;
		}

		bool IToolsCollectionOwner.AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			return false;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection )
		{
			// Tools are cloned as they are added, so the group holds its own instances of the
			// manager's tools.
			return true;
		}

		bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection )
		{
			return false;
		}

		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			return tool != null;
		}

		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.DirtyAllMetrics();
		}

		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// A removed instance that holds its tool's contained control releases it first, so no
			// control stays tied to a tool that is gone.
			ControlContainerTool controlTool = tool.UnderlyingTool as ControlContainerTool;
			if ( controlTool != null && controlTool.ToolWithContainedControl == tool )
				tool.SetToolWithContainedControl( false, null );
		}

		void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.DirtyAllMetrics();
		}

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{
			get { return this.ToolbarsManager; }
		}

		object IToolsCollectionOwner.Object
		{
			get { return this; }
		}

		#endregion IToolsCollectionOwner

		#region Accessible Objects

		/// <summary>
		/// The accessible object of an expanded group: a grouping named by the caption.
		/// </summary>
		public class RibbonGroupAccessibleObject : AccessibleObjectWrapper
		{
			private RibbonGroup group;

			public RibbonGroupAccessibleObject( RibbonGroup group )
			{
				this.group = group;
			}

			internal RibbonGroup Group
			{
				get { return this.group; }
			}

			public override Rectangle Bounds
			{
				// Bounds are the group element's screen rectangle, or empty when the group is not
				// laid out.
				get { return ScreenRect( this.group.UIElement ); }
			}

			public override string Name
			{
				get
				{
					// A name set through the accessibility API wins. Otherwise the caption is
					// used.
					string name = base.Name;
					return string.IsNullOrEmpty( name ) ? this.group.Caption : name;
				}
				set { base.Name = value; }
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.Grouping; }
			}

			public override AccessibleStates State
			{
				// Reports Invisible whenever VisibleResolved is false, for example a group with no
				// visible tools outside design mode.
				get { return this.group.VisibleResolved ? AccessibleStates.None : AccessibleStates.Invisible; }
			}

			protected override Control GetMarshallingControl()
			{
				UltraToolbarsManager manager = this.group.ToolbarsManager;
				// Accessibility calls are marshalled through the manager's container control, or
				// through none while the group has no manager.
				return manager != null ? manager.DockWithinContainer : null;
			}

			internal static Rectangle ScreenRect( UIElement element )
			{
				// An element missing or not on a control gives an empty rectangle rather than a
				// screen conversion.
				if ( element == null || element.Control == null )
					return Rectangle.Empty;

				return element.Control.RectangleToScreen( element.Rect );
			}
		}

		/// <summary>
		/// The accessible object of a collapsed group's button, which drops the group's tools down.
		/// </summary>
		public class RibbonGroupButtonAccessibleObject : RibbonGroupAccessibleObject
		{
			public RibbonGroupButtonAccessibleObject( RibbonGroup group ) : base( group )
			{
			}

			public override Rectangle Bounds
			{
				// Only the collapsed button's area counts. While the group is expanded there is no
				// button, so the bounds are empty.
				get { return ScreenRect( this.Group.DropDownButtonUIElement ); }
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.ButtonDropDown; }
			}

			public override string DefaultAction
			{
				get { return SR.GetString( "AccessibleAction_Press" ); }
			}

			public override void DoDefaultAction()
			{
				// Does the same as clicking the button: the group's tools drop down below it.
				this.Group.DropDown();
			}
		}

		/// <summary>
		/// The accessible object of the group's dialog box launcher, which clicks the launcher tool.
		/// </summary>
		public class DialogBoxLauncherAccessibleObject : RibbonGroupAccessibleObject
		{
			public DialogBoxLauncherAccessibleObject( RibbonGroup group ) : base( group )
			{
			}

			public override Rectangle Bounds
			{
				get
				{
					UltraToolbarsManager manager = this.Group.ToolbarsManager;
					// The launcher element is looked up by its type for this group. It is empty
					// when there is no manager or no launcher.
					return ScreenRect( manager != null ? manager.GetUIElement( typeof( RibbonGroupDialogBoxLauncherUIElement ), this.Group ) : null );
				}
			}

			public override string Name
			{
				get
				{
					ButtonTool tool = this.Group.DialogBoxLauncherTool;
					// The launcher tool's caption names the object, falling back to the base name
					// when no launcher is set.
					return tool != null ? tool.SharedProps.Caption : base.Name;
				}
				set { base.Name = value; }
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.PushButton; }
			}

			public override void DoDefaultAction()
			{
				ButtonTool tool = this.Group.DialogBoxLauncherTool;
				// Clicks the launcher tool directly. Nothing happens when none is set.
				if ( tool != null )
					tool.OnToolClick();
			}
		}

		#endregion Accessible Objects
	}
}
