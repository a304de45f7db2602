using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win;

using Infragistics.Win.Layout;
using AppStyling = Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// An <see cref="UltraListView"/> settings object that exposes details view specific functionality.
	/// </summary>
	/// <seealso cref="UltraListView.DetailsSettings"/>
	/// <seealso cref="UltraListView.View"/>
	[Serializable()]
    public class UltraListViewDetailsSettings : UltraListViewListSettingsBase, ISerializable, IDeserializationCallback
	{	
		#region Member Variables

		// Default constants
		//
		internal static readonly bool defaultAllowColumnMoving = true;
		/// <summary>
		/// These defaults are shared by field initialisers, ShouldSerialize and Reset. Changing one
		/// changes what gets persisted, because only values that differ from these defaults are
		/// written.
		/// </summary>
		internal static readonly bool defaultAllowColumnSizing = true;
		internal static readonly bool defaultAllowColumnSorting = true;
		internal static readonly Size defaultColumnHeaderImageSize = new Size( 16, 16 );
		internal static readonly bool defaultColumnsShowSortIndicators = true;
		internal static readonly bool defaultSubItemColumnsVisibleByDefault = true;
		internal static readonly bool defaultFullRowSelect = false;
		internal static readonly bool defaultColumnHeadersVisible = true;

		// Member variables
		//
		private bool allowColumnMoving = UltraListViewDetailsSettings.defaultAllowColumnMoving;
		private bool allowColumnSizing = UltraListViewDetailsSettings.defaultAllowColumnSizing;
		private bool allowColumnSorting = UltraListViewDetailsSettings.defaultAllowColumnSorting;
		private AppearanceHolder columnHeaderAppearanceHolder = null;
		private UIElementBorderStyle columnHeaderBorderStyle = UIElementBorderStyle.Default;
        private ImageList columnHeaderImageList = null;
        private Size columnHeaderImageSize = UltraListViewDetailsSettings.defaultColumnHeaderImageSize;
		private HeaderStyle columnHeaderStyle = HeaderStyle.Default;
		private bool columnsShowSortIndicators = UltraListViewDetailsSettings.defaultColumnsShowSortIndicators;
		private bool columnHeadersVisible = UltraListViewDetailsSettings.defaultColumnHeadersVisible;
		private bool columnsVisibleByDefault = UltraListViewDetailsSettings.defaultSubItemColumnsVisibleByDefault;
		private bool fullRowSelect = UltraListViewDetailsSettings.defaultFullRowSelect;
		private string nullText = string.Empty;
		private AppearanceHolder subItemAppearanceHolder = null;
		private SubItemTipStyle subItemTipStyle = SubItemTipStyle.Default;

		/// <summary>
		/// These enums use a Default member as their unset state instead of a constant.
		/// </summary>
		private AutoFitColumns autoFitColumns = AutoFitColumns.Default;
		private ColumnAutoSizeMode columnAutoSizeMode = ColumnAutoSizeMode.Default;
		#endregion // Member Variables

        #region Constructor (UltraListViewDetailsSettings)

        /// <summary>
        ///  Constructor.
        /// </summary>
        public UltraListViewDetailsSettings()
            : base()
        {
        }

        #endregion Constructor

		#region Constructor (UltraListView)

		/// <summary>
		/// Ties the settings to the control whose Appearances collection the holders use.
		/// </summary>
		internal UltraListViewDetailsSettings(UltraListView control)
			: base(control)
		{
		}

		#endregion // Constructor (UltraListView)

		#region AllowColumnMoving

		/// <summary>
		/// <p class="body">
		/// This property determines whether end users can interactively move columns by dragging their column headers. The default value is <b>true</b>.
		/// </p>
		/// </summary>
		/// <seealso cref="ColumnHeadersVisible"/>
		/// <seealso cref="AllowColumnSizing"/>
		/// <seealso cref="AllowColumnSorting"/>
		/// <seealso cref="FullRowSelect"/>
		[LocalizedDescription("UltraListViewDetailsSettings_P_AllowColumnMoving")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowColumnMoving
		{
			get { return this.allowColumnMoving; }
			set
			{
				// The value is stored and the change reported only when it differs, so setting the
				// same value again raises no notification.
				if ( value != this.allowColumnMoving )
				{
					this.allowColumnMoving = value;
					this.NotifyPropChange( PropertyIds.AllowColumnMoving );
				}
			}
		}

		/// <summary>
		/// Returns whether the AllowColumnMoving property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeAllowColumnMoving()
		{ 
			// True only for a non-default value, which keeps the value out of designer code and
			// out of the stream.
			return UltraListViewDetailsSettings.defaultAllowColumnMoving != this.allowColumnMoving;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAllowColumnMoving()
		{
			this.AllowColumnMoving = UltraListViewDetailsSettings.defaultAllowColumnMoving;
		}

		#endregion // AllowColumnMoving

		#region AllowColumnSizing

		/// <summary>
		/// <p class="body">
		/// This property determines whether end users can interactively size columns by dragging the borders between the column headers. The default value is <b>true</b>.
		///</p> 
		/// </summary>
		/// <seealso cref="ColumnHeadersVisible"/>
		/// <seealso cref="AllowColumnMoving"/>
		/// <seealso cref="AllowColumnSorting"/>
		/// <seealso cref="FullRowSelect"/>
		[LocalizedDescription("UltraListViewDetailsSettings_P_AllowColumnSizing")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowColumnSizing
		{
			get { return this.allowColumnSizing; }
			set
			{
				if ( value != this.allowColumnSizing )
				{
					this.allowColumnSizing = value;
					this.NotifyPropChange( PropertyIds.AllowColumnSizing );
				}
			}
		}

		/// <summary>
		/// Returns whether the AllowColumnSizing property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeAllowColumnSizing()
		{ 
			return UltraListViewDetailsSettings.defaultAllowColumnSizing != this.allowColumnSizing;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAllowColumnSizing()
		{
			this.AllowColumnSizing = UltraListViewDetailsSettings.defaultAllowColumnSizing;
		}

		#endregion // AllowColumnSizing

		#region AllowColumnSorting

		/// <summary>
		/// <p class="body">
		/// This property determines whether end users can interactively sort items by clicking the headers of sortable columns. The default value is <b>true</b>.
		/// </p>
		/// </summary>
		/// <seealso cref="ColumnHeadersVisible"/>
		/// <seealso cref="AllowColumnMoving"/>
		/// <seealso cref="AllowColumnSizing"/>
		/// <seealso cref="FullRowSelect"/>
        [LocalizedDescription("UltraListViewDetailsSettings_P_AllowColumnSorting")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowColumnSorting
		{
			get { return this.allowColumnSorting; }
			set
			{
				if ( value != this.allowColumnSorting )
				{
					this.allowColumnSorting = value;
					this.NotifyPropChange( PropertyIds.AllowColumnSorting );
				}
			}
		}

		/// <summary>
		/// Returns whether the AllowColumnSorting property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeAllowColumnSorting()
		{ 
			return UltraListViewDetailsSettings.defaultAllowColumnSorting != this.allowColumnSorting;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAllowColumnSorting()
		{
			this.AllowColumnSorting = UltraListViewDetailsSettings.defaultAllowColumnSorting;
		}

		#endregion // AllowColumnSorting

		#region ColumnHeaderAppearance

		/// <summary>
		/// Returns or sets the <see cref="AppearanceBase"/> used to customize the look of the column headers in a list view details view.
		/// </summary>
		/// <remarks>
		/// <p class="body"> 
		/// <b>Note: </b> Appearance properties that are set to their default values (e.g. Forecolor of Color.Empty or FontData.Name of null) do not override the appearance properties of lower-level objects. 
		/// </p>
		/// </remarks>
		/// <seealso cref="UltraListView.Appearances"/>
		[LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ColumnHeaderAppearance
		{
			// The holder is created on first access, so reading this property alone makes
			// HasColumnHeaderAppearance reflect the holder's own state rather than staying false.
			get 
			{ 
				// create the holder if necessary
				//
				if ( this.columnHeaderAppearanceHolder == null )
				{
					this.columnHeaderAppearanceHolder = new AppearanceHolder();
					this.columnHeaderAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// make sure the collection is hooked up (make sure these
				// tests are done outside of the construction to avoid a
				// potential endless-loop scenario)
				//
				if ( this.columnHeaderAppearanceHolder.Collection == null &&
					this.Control != null )
				{
					this.columnHeaderAppearanceHolder.Collection = this.Control.Appearances;
				}

				// return the holder's appearance
				//
				return this.columnHeaderAppearanceHolder.Appearance;
			}
			set 
			{
				// create the holder if necessary
				//
				if ( this.columnHeaderAppearanceHolder == null )
				{
					this.columnHeaderAppearanceHolder = new AppearanceHolder();
					this.columnHeaderAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// make sure the collection is hooked up (make sure these
				// tests are done outside of the construction to avoid a
				// potential endless-loop scenario)
				//
				if ( this.columnHeaderAppearanceHolder.Collection == null &&
					this.Control != null )
				{
					this.columnHeaderAppearanceHolder.Collection = this.Control.Appearances;
				}

				// set the holder's appearance
				//
				if (value != this.columnHeaderAppearanceHolder.Appearance )
				{
					this.columnHeaderAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ColumnHeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the setting object has an <see cref="AppearanceHolder"/>.
		/// </summary>
		/// <seealso cref="AppearanceHolder"/>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasColumnHeaderAppearance
		{
			// False when the holder was never created, so checking it does not force creation the
			// way reading ColumnHeaderAppearance does.
			get	{ return this.columnHeaderAppearanceHolder != null && this.columnHeaderAppearanceHolder.HasAppearance; }
		}


		/// <summary>
		/// Returns whether the ColumnHeaderAppearance property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeColumnHeaderAppearance()
		{ 
			// HasColumnHeaderAppearance is checked first, so the holder is never null when
			// ShouldSerialize is called on it.
			return this.HasColumnHeaderAppearance && this.columnHeaderAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetColumnHeaderAppearance()
		{
			// When there is no appearance there is nothing to clear, and no change notification is
			// raised.
			if ( this.HasColumnHeaderAppearance )
			{
				this.columnHeaderAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.ColumnHeaderAppearance );
			}
		}

		#endregion // ColumnHeaderAppearance

		#region ColumnHeaderBorderStyle

		/// <summary>
		/// <p class="body">Determines the border style for the column headers.</p>
		/// </summary>
		/// <seealso cref="ColumnHeadersVisible"/>
		/// <seealso cref="ColumnHeaderStyle"/>
		/// <seealso cref="ColumnHeaderAppearance"/>
		/// <seealso cref="ColumnHeaderImageList"/>
		/// <seealso cref="ColumnHeaderImageSize"/>
		/// <seealso cref="ColumnsShowSortIndicators"/>
		[LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderBorderStyle")]
		[LocalizedCategory("LC_Behavior")]
		public UIElementBorderStyle ColumnHeaderBorderStyle
		{
			get { return this.columnHeaderBorderStyle; }
			set
			{
				if ( value != this.columnHeaderBorderStyle )
				{
					this.columnHeaderBorderStyle = value;
					this.NotifyPropChange( PropertyIds.ColumnHeaderBorderStyle );
				}
			}
		}

		/// <summary>
		/// Returns whether the ColumnHeaderBorderStyle property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected  bool ShouldSerializeColumnHeaderBorderStyle()
		{ 
			return UIElementBorderStyle.Default != this.columnHeaderBorderStyle;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetColumnHeaderBorderStyle()
		{
			this.ColumnHeaderBorderStyle = UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Combines the app-style role and this object's own setting into a concrete value. It
		/// never returns Default.
		/// </summary>
		internal UIElementBorderStyle ColumnHeaderBorderStyleResolved
		{
			get
			{
				// With no control, or a control whose ComponentRole is not an UltraListViewRole,
				// the order falls back to ControlOnly and there is no role, so only the local
				// value and the ultimate default can apply.
				UltraListView control = this.Control;
				UltraListViewRole componentRole = null == control ? null : control.ComponentRole as UltraListViewRole;

				AppStyling.ResolutionOrderInfo roInfo = null != componentRole
				    ? componentRole.GetResolutionOrderInfo()
				    : new AppStyling.ResolutionOrderInfo(AppStyling.ResolutionOrder.ControlOnly);

				AppStyling.UIRole uiRole = null != componentRole
				    ? componentRole.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewColumnHeader))
				    : null;

				UIElementBorderStyle resolvedBorderStyle = UIElementBorderStyle.Default;
				UIElementBorderStyle styleRoleBorderStyle = uiRole != null ? uiRole.BorderStyle : UIElementBorderStyle.Default;

				// Resolution runs in three steps: the style role first (when the order puts style
				// before the control), then this object's own value, then the style role again
				// (when the order puts style after). A step only applies while the result is still
				// Default, so the first non-default source wins.
				if (roInfo.UseStyleBefore)
				    resolvedBorderStyle = styleRoleBorderStyle;

				if (resolvedBorderStyle == UIElementBorderStyle.Default && roInfo.UseControlInfo)
				{
				    UIElementBorderStyle localBorderStyle = this.ColumnHeaderBorderStyle;
				    if (localBorderStyle != UIElementBorderStyle.Default)
				        resolvedBorderStyle = localBorderStyle;
				}

				if (resolvedBorderStyle == UIElementBorderStyle.Default && roInfo.UseStyleAfter)
				    resolvedBorderStyle = styleRoleBorderStyle;

				// Default never leaves this getter. Any value still unresolved falls through to
				// the ultimate default.
				if (resolvedBorderStyle == UIElementBorderStyle.Default)
				    resolvedBorderStyle = ColumnUltimateDefaults.ColumnHeaderBorderStyle;

				return resolvedBorderStyle;
			}
		}

		#endregion // ColumnHeaderBorderStyle

		#region ColumnHeaderImageList

		/// <summary>
		/// Returns or sets the image list used to display an icon next to each column header in a list view details view.
		/// </summary>
		/// <remarks>
		/// <p class="body">"Icons" from the image list specified are displayed next to each column header. Icons are assigned on a column-by-column basis, 
		/// by using the UltraListViewColumn's <see cref="Infragistics.Win.UltraWinListView.UltraListViewColumn.ImageIndex" /> property.
		/// </p>
		/// </remarks>
		/// <seealso cref="UltraListViewColumn.ImageIndex"/>
		[LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderImageList")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ImageList ColumnHeaderImageList
		{
			get { return this.columnHeaderImageList; }
			set
			{
				if ( value != this.columnHeaderImageList )
				{
					this.columnHeaderImageList = value;
					this.NotifyPropChange( PropertyIds.ColumnHeaderImageList );
				}
			}
		}

		/// <summary>
		/// Returns whether the ColumnHeaderImageList property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected  bool ShouldSerializeColumnHeaderImageList()
		{ 
			// Any assigned image list counts as non-default, and null is the default.
			return this.columnHeaderImageList != null;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetColumnHeaderImageList()
		{
			this.ColumnHeaderImageList = null;
		}

		#endregion // ColumnHeaderImageList

		#region ColumnHeaderImageSize

		/// <summary>
		/// Returns or sets the size of the images displayed in the column headers provided <see cref="ColumnHeaderImageList">ColumnHeaderImageList</see> property is set to a valid ImageList object.
		/// </summary>
		[LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderImageSize")]
		[LocalizedCategory("LC_Behavior")]
		public Size ColumnHeaderImageSize
		{
			get { return this.columnHeaderImageSize; }
			set
			{
				if ( value != this.columnHeaderImageSize )
				{
					this.columnHeaderImageSize = value;
					this.NotifyPropChange( PropertyIds.ColumnHeaderImageSize );
				}
			}
		}

		/// <summary>
		/// Returns whether the ColumnHeaderImageSize property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeColumnHeaderImageSize()
		{ 
			// Uses the Size equality operator, so a size of 16 by 16 counts as the default. Any
			// other size, including 0 by 0, is persisted.
			return UltraListViewDetailsSettings.defaultColumnHeaderImageSize != this.columnHeaderImageSize;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetColumnHeaderImageSize()
		{
			this.ColumnHeaderImageSize = UltraListViewDetailsSettings.defaultColumnHeaderImageSize;
		}

		#endregion // ColumnHeaderImageSize

		#region ColumnHeaderStyle

		/// <summary>
		/// <p class="body">
		/// Returns or sets the style used to draw the column headers.
		/// </p>
		/// </summary>
		/// <seealso cref="ColumnHeadersVisible" />
		/// <seealso cref="ColumnsShowSortIndicators" />
		/// <seealso cref="ColumnHeaderAppearance" />
		/// <seealso cref="ColumnHeaderBorderStyle" />
		/// <seealso cref="ColumnHeaderImageList" />
		/// <seealso cref="ColumnHeaderImageSize" />
		[LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderStyle")]
		[LocalizedCategory("LC_Behavior")]
		public HeaderStyle ColumnHeaderStyle
		{
			get
			{
				return this.columnHeaderStyle;
			}
			set
			{
				if (value != this.columnHeaderStyle)
				{
					this.columnHeaderStyle = value;
					this.NotifyPropChange(PropertyIds.ColumnHeaderStyle);
				}
			}
		}

		/// <summary>
		/// Returns whether the HeaderStyle property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeColumnHeaderStyle()
		{ return HeaderStyle.Default != this.columnHeaderStyle; }

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumnHeaderStyle()
		{ this.ColumnHeaderStyle = HeaderStyle.Default; }



		#region ColumnHeaderStyle

		/// <summary>
		/// Resolved like ColumnHeaderBorderStyleResolved, but with an extra fallback that depends
		/// on the border style.
		/// </summary>
		internal HeaderStyle ColumnHeaderStyleResolved
		{
			get
			{
				// Without a control or role the order is ControlOnly and the role's header style
				// counts as Default, so only the local setting and the final fallback can apply.
				UltraListView control = this.Control;
				UltraListViewRole componentRole = null == control ? null : control.ComponentRole as UltraListViewRole;

				AppStyling.ResolutionOrderInfo roInfo = null != componentRole
				    ? componentRole.GetResolutionOrderInfo()
				    : new AppStyling.ResolutionOrderInfo(AppStyling.ResolutionOrder.ControlOnly);

				HeaderStyle resolvedHeaderStyle = HeaderStyle.Default;
				HeaderStyle roleHeaderStyle = null != componentRole
				    ? componentRole.HeaderStyle
				    : HeaderStyle.Default;

				// Order matters here: style-before is checked ahead of the local value, and
				// style-after only fills a result still at Default.
				if (roInfo.UseStyleBefore)
				    resolvedHeaderStyle = roleHeaderStyle;

				if (resolvedHeaderStyle == HeaderStyle.Default && roInfo.UseControlInfo)
				{
				    HeaderStyle localHeaderStyle = this.ColumnHeaderStyle;
				    if (localHeaderStyle != HeaderStyle.Default)
				        resolvedHeaderStyle = localHeaderStyle;
				}

				if (resolvedHeaderStyle == HeaderStyle.Default && roInfo.UseStyleAfter)
				    resolvedHeaderStyle = roleHeaderStyle;

				// When every earlier step leaves the style at Default, an explicitly set border
				// style selects Standard rather than the ultimate default, so a non-default
				// ColumnHeaderBorderStyle also changes which header style is used. Calling
				// ResetColumnHeaderBorderStyle therefore can change the resolved header style as
				// well.
				if (resolvedHeaderStyle == HeaderStyle.Default)
				    resolvedHeaderStyle = this.ShouldSerializeColumnHeaderBorderStyle()
				        ? HeaderStyle.Standard
				        : ColumnUltimateDefaults.ColumnHeaderStyle;

				return resolvedHeaderStyle;
			}
		}
		#endregion // ColumnHeaderStyle



		#endregion // ColumnHeaderStyle

		#region ColumnsShowSortIndicators

		/// <summary>
		/// This property determines whether the column headers show sort indicators. The default value is <b>true</b>.
		/// </summary>
		[LocalizedDescription("UltraListViewDetailsSettings_P_ColumnsShowSortIndicators")]
		[LocalizedCategory("LC_Behavior")]
		public bool ColumnsShowSortIndicators
		{
			get { return this.columnsShowSortIndicators; }
			set
			{
				if ( value != this.columnsShowSortIndicators )
				{
					this.columnsShowSortIndicators = value;
					this.NotifyPropChange( PropertyIds.ColumnsShowSortIndicators );
				}
			}
		}

		/// <summary>
		/// Returns whether the ColumnsShowSortIndicators property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeColumnsShowSortIndicators()
		{ 
			return UltraListViewDetailsSettings.defaultColumnsShowSortIndicators != this.columnsShowSortIndicators;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetColumnsShowSortIndicators()
		{
			this.ColumnsShowSortIndicators = UltraListViewDetailsSettings.defaultColumnsShowSortIndicators;
		}

		#endregion // ColumnsShowSortIndicators

		#region SubItemColumnsVisibleByDefault

		/// <summary>
		/// This property determines whether subitem columns are visible by default. The default value is <b>true</b>.
		/// </summary>
		[LocalizedDescription("UltraListViewDetailsSettings_P_SubItemColumnsVisibleByDefault")]
		[LocalizedCategory("LC_Behavior")]
		public bool SubItemColumnsVisibleByDefault
		{
			get { return this.columnsVisibleByDefault; }
			set
			{
				if ( value != this.columnsVisibleByDefault )
				{
					this.columnsVisibleByDefault = value;
					this.NotifyPropChange( PropertyIds.SubItemColumnsVisibleByDefault );
				}
			}
		}

		/// <summary>
		/// Returns whether the SubItemColumnsVisibleByDefault property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeSubItemColumnsVisibleByDefault()
		{ 
			return UltraListViewDetailsSettings.defaultSubItemColumnsVisibleByDefault != this.columnsVisibleByDefault;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetSubItemColumnsVisibleByDefault()
		{
			this.SubItemColumnsVisibleByDefault = UltraListViewDetailsSettings.defaultSubItemColumnsVisibleByDefault;
		}

		#endregion // SubItemColumnsVisibleByDefault

		#region FullRowSelect

		/// <summary>
		/// This property determines whether selecting an item selects the entire row (all columns) rather than just the first column. The default value is <b>false</b>.
		/// </summary>
		/// <seealso cref="ColumnHeadersVisible"/>
		/// <seealso cref="AllowColumnMoving"/>
		/// <seealso cref="AllowColumnSizing"/>
		/// <seealso cref="AllowColumnSorting"/>
		[LocalizedDescription("UltraListViewDetailsSettings_P_FullRowSelect")]
		[LocalizedCategory("LC_Behavior")]
		public bool FullRowSelect
		{
			get { return this.fullRowSelect; }
			set
			{
				if ( value != this.fullRowSelect )
				{
					this.fullRowSelect = value;
					this.NotifyPropChange( PropertyIds.FullRowSelect );
				}
			}
		}

		/// <summary>
		/// Returns whether the FullRowSelect property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeFullRowSelect()
		{ 
			return UltraListViewDetailsSettings.defaultFullRowSelect != this.fullRowSelect;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetFullRowSelect()
		{
			this.FullRowSelect = UltraListViewDetailsSettings.defaultFullRowSelect;
		}

		#endregion // FullRowSelect

		#region NullText

		/// <summary>
		/// This identifies the text that should be displayed for null values.
		/// </summary>
		[LocalizedDescription("UltraListViewItemSettings_P_NullText")]
		[LocalizedCategory("LC_Behavior")]
		[Localizable(true)]
		public string NullText
		{
			// A null value stored through the setter or read from the stream is normalised here,
			// so callers always get a non-null string. Setting null and then reading gives the
			// empty string.
			get
			{
				if ( this.nullText == null )
					this.nullText = string.Empty;

				return this.nullText;
			}
			set
			{
				if ( value != this.nullText )
				{
					this.nullText = value;
					this.NotifyPropChange( PropertyIds.NullText );
				}
			}
		}

		/// <summary>
		/// Returns whether the NullText property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeNullText()
		{
			// Both null and empty count as the default, so either one is left out of the stream.
			return this.nullText != null && this.nullText.Length > 0;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetNullText()
		{
			this.NullText = string.Empty;
		}

		#endregion // NullText

		#region SubItemAppearance

		/// <summary>
		/// Returns or sets the <see cref="AppearanceBase"/> used to customize the look of the sub-item cells that display the non-primary data in a list view details view.
		/// </summary>
		/// <remarks>
		/// <p class="body"> 
		/// <b>Note: </b> Appearance properties that are set to their default values (e.g. Forecolor of Color.Empty or FontData.Name of null) do not override the appearance properties of lower-level objects. 
		/// </p>
		/// </remarks>
		/// <seealso cref="UltraListView.Appearances"/>
		[LocalizedDescription("UltraListViewDetailsSettings_P_SubItemAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase SubItemAppearance
		{
			get 
			{ 
				// create the holder if necessary
				//
				if ( this.subItemAppearanceHolder == null )
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}
		
				// make sure the collection is hooked up (make sure these
				// tests are done outside of the construction to avoid a
				// potential endless-loop scenario)
				//
				if ( this.subItemAppearanceHolder.Collection == null &&
					this.Control != null )
				{
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;
				}

				// return the holder's appearance
				//
				return this.subItemAppearanceHolder.Appearance;
			}
			set 
			{
				// create the holder if necessary
				//
				if ( this.subItemAppearanceHolder == null )
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// make sure the collection is hooked up (make sure these
				// tests are done outside of the construction to avoid a
				// potential endless-loop scenario)
				//
				if ( this.subItemAppearanceHolder.Collection == null &&
					this.Control != null )
				{
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;
				}

				// set the holder's appearance
				//
				if (value != this.subItemAppearanceHolder.Appearance )
				{
					this.subItemAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.SubItemAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the setting object has an <see cref="AppearanceHolder"/>.
		/// </summary>
		/// <seealso cref="AppearanceHolder"/>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasSubItemAppearance
		{
			get	{ return this.subItemAppearanceHolder != null && this.subItemAppearanceHolder.HasAppearance; }
		}


		/// <summary>
		/// Returns whether the SubItemAppearance property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeSubItemAppearance()
		{ 
			// The Has check guards the null holder before ShouldSerialize is called.
			return this.HasSubItemAppearance && this.subItemAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetSubItemAppearance()
		{
			// Skipped when no appearance exists, so no notification is raised for an unchanged
			// value.
			if ( this.HasSubItemAppearance )
			{
				this.subItemAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.SubItemAppearance );
			}
		}

		#endregion // SubItemAppearance

		#region SubItemTipStyle

		/// <summary>
		/// <p class="body">This identifies whether tooltips will be displayed for subitems that are too long to fit, as a whole, in the subitem area of the list view details view.</p>
		/// </summary>
		[LocalizedDescription("UltraListViewDetailsSettings_P_SubItemTipStyle")]
		[LocalizedCategory("LC_Behavior")]
		public SubItemTipStyle SubItemTipStyle
		{
			get { return this.subItemTipStyle; }
			set
			{
				if ( value != this.subItemTipStyle )
				{
					this.subItemTipStyle = value;
					this.NotifyPropChange( PropertyIds.SubItemTipStyle );
				}
			}
		}

		/// <summary>
		/// Returns whether the SubItemTipStyle property should be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeSubItemTipStyle()
		{ return SubItemTipStyle.Default != this.subItemTipStyle; }

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetSubItemTipStyle()
		{ this.SubItemTipStyle = SubItemTipStyle.Default; }

		#endregion // SubItemTipStyle 

		#region AutoFitColumns

		/// <summary>
		/// <p>Determines whether or not columns will be adjusted to fill the area of the control.</p>
		/// </summary>
		[LocalizedDescription("UltraListViewDetailsSettings_P_AutoFitColumns")]
		[LocalizedCategory("LC_Behavior")]
		public AutoFitColumns AutoFitColumns
		{
			get
			{
				return this.autoFitColumns;
			}

			set
			{
				if (value != this.autoFitColumns)
				{
					this.autoFitColumns = value;
					this.NotifyPropChange(PropertyIds.AutoFitColumns);
				}
			}
		}

		/// <summary>
		/// Returns whether the AutoFitColumns property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAutoFitColumns()
		{ return AutoFitColumns.Default != this.autoFitColumns; }

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoFitColumns()
		{ this.AutoFitColumns = AutoFitColumns.Default; }

		/// <summary>
		/// Only ResizeAllColumns yields true. Default and every other value give false.
		/// </summary>
		internal bool AutoFitColumnsResolved
		{
			get
			{
				AutoFitColumns autoFitColumns = this.AutoFitColumns;
				if (autoFitColumns != AutoFitColumns.ResizeAllColumns)
					return false;

				return true;
			}
		}

		#endregion // AutoFitColumns

		#region ColumnAutoSizeMode

		/// <summary>
		/// Returns or sets whether and how to adjust column widths automatically.
		/// </summary>
		[LocalizedDescription("UltraListViewDetailsSettings_P_ColumnAutoSizeMode")]
		[LocalizedCategory("LC_Behavior")]
		public ColumnAutoSizeMode ColumnAutoSizeMode
		{
			get
			{
				return this.columnAutoSizeMode;
			}

			set
			{
				if (this.columnAutoSizeMode != value)
				{
					// Undefined enum values, such as a cast integer, are rejected with
					// ArgumentOutOfRangeException. The check only runs when the value differs from
					// the current one.
					if (!Enum.IsDefined(typeof(ColumnAutoSizeMode), value))
						throw new ArgumentOutOfRangeException();

					this.columnAutoSizeMode = value;
					this.NotifyPropChange(PropertyIds.ColumnAutoSizeMode);
				}
			}
		}

		/// <summary>
		/// Returns whether the ColumnAutoSizeMode property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeColumnAutoSizeMode()
		{ return ColumnAutoSizeMode.Default != this.columnAutoSizeMode; }

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumnAutoSizeMode()
		{ this.ColumnAutoSizeMode = ColumnAutoSizeMode.Default; }

		#endregion // ColumnAutoSizeMode

		#region ColumnHeadersVisible

		/// <summary>
		/// <p class="body">
		/// This property determines whether the column headers will be visible. The default value is <b>true</b>. 
		/// </p>
		/// </summary>
		/// <seealso cref="AllowColumnMoving"/>
		/// <seealso cref="AllowColumnSizing"/>
		/// <seealso cref="AllowColumnSorting"/>
		/// <seealso cref="FullRowSelect"/>
		/// <seealso cref="ColumnsShowSortIndicators"/>
		[LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeadersVisible")]
		[LocalizedCategory("LC_Behavior")]
		public bool ColumnHeadersVisible
		{
			get { return this.columnHeadersVisible; }
			set
			{
				if ( value != this.columnHeadersVisible )
				{
					this.columnHeadersVisible = value;
					this.NotifyPropChange( PropertyIds.ColumnHeadersVisible );
				}
			}
		}

		/// <summary>
		/// Returns whether the ColumnHeadersVisible property should 
		/// be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeColumnHeadersVisible()
		{ 
			return UltraListViewDetailsSettings.defaultColumnHeadersVisible != this.columnHeadersVisible;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetColumnHeadersVisible()
		{
			this.ColumnHeadersVisible = UltraListViewDetailsSettings.defaultColumnHeadersVisible;
		}
		#endregion // ColumnHeadersVisible


		/// <summary>
		/// Resets all properties of the object to their default values.
		/// </summary>
		protected internal override void Reset(bool includeBaseClassProperties)
		{
			// The deserialization constructor passes false because the base state has just been
			// read by the base constructor and must not be wiped.
			if (includeBaseClassProperties)
				base.Reset();

			// Each Reset goes through its property setter, so a notification is raised only for
			// values that actually change.
			this.ResetAllowColumnMoving();
			this.ResetAllowColumnSizing();
			this.ResetAllowColumnSorting();
			this.ResetColumnHeaderAppearance();
			this.ResetColumnHeaderBorderStyle();
			this.ResetColumnHeaderImageList();
			this.ResetColumnHeaderImageSize();
			this.ResetColumnHeaderStyle();
			this.ResetColumnHeadersVisible();
			this.ResetColumnsShowSortIndicators();
			this.ResetSubItemColumnsVisibleByDefault();
			this.ResetFullRowSelect();
			this.ResetNullText();
			this.ResetSubItemAppearance();
			this.ResetSubItemTipStyle();
			this.ResetAutoFitColumns();
			this.ResetColumnAutoSizeMode();
		}

		/// <summary>
		/// Resets all properties of the object to their default values.
		/// </summary>
		public override void Reset()
		{
            this.Reset(true);
		}

		/// <summary>
		/// Returns whether any properties have been changed from their default value.
		/// </summary>
		/// <returns>A boolean value determining whether any properties need to be persisted.</returns>
		public override bool ShouldSerialize()
		{
			// Evaluation stops at the first true result, so the base object is asked before this
			// object's own properties.
			return
				base.ShouldSerialize() ||
				this.ShouldSerializeAllowColumnMoving() ||
				this.ShouldSerializeAllowColumnSizing() ||
				this.ShouldSerializeAllowColumnSorting() ||
				this.ShouldSerializeColumnHeaderAppearance() ||
				this.ShouldSerializeColumnHeaderImageList() ||
				this.ShouldSerializeColumnHeaderImageSize() ||
				this.ShouldSerializeColumnHeaderStyle() ||
				this.ShouldSerializeColumnHeadersVisible() ||
				this.ShouldSerializeColumnsShowSortIndicators() ||
				this.ShouldSerializeSubItemColumnsVisibleByDefault() ||
				this.ShouldSerializeFullRowSelect() ||
				this.ShouldSerializeNullText() ||
				this.ShouldSerializeSubItemAppearance() ||
				this.ShouldSerializeSubItemTipStyle() ||
                this.ShouldSerializeAutoFitColumns() ||
                this.ShouldSerializeColumnAutoSizeMode()
			;
		}

		/// <summary>
		/// Called when a sub object's property has been changed. This method is called for nested sub objects also.
		/// </summary>
		/// <param name="propChange"><see cref="PropChangeInfo"/> representing the property change notification.</param>
		protected override void OnSubObjectPropChanged( Shared.PropChangeInfo propChange )
		{
			// Unused marks "no matching property". It stays at that value when the source is
			// neither root appearance and the PropId is not a PropertyIds value.
			PropertyIds propId = PropertyIds.Unused;

			// Changes from the two appearance holders are identified by reference to their root
			// appearance and reported as the matching property. This check must come before the
			// generic PropertyIds test, which would otherwise forward the inner property id.
			if ( propChange.Source is AppearanceBase 
				&& this.HasColumnHeaderAppearance 
				&& propChange.Source == this.columnHeaderAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.ColumnHeaderAppearance;
			}
			else if ( propChange.Source is AppearanceBase
				&& this.HasSubItemAppearance 
				&& propChange.Source == this.subItemAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.SubItemAppearance;
			}
			else if ( propChange.PropId is PropertyIds )
			{
				propId = (PropertyIds)propChange.PropId;
			}

			// only pass the change along if a matching property was found
			//
			if ( PropertyIds.Unused != propId )
				this.NotifyPropChange( propId, propChange );

			// always call the base
			//
			base.OnSubObjectPropChanged( propChange );
		}
		#region Write Serialization
		
		/// <summary>
		/// ISerialization method to save the settings to the serialization stream.
		/// </summary>
		/// <param name="info">SerializationInfo object</param>
		/// <param name="context">StreamingContext object</param>
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base data is written first. After that, each property is written only when its
			// ShouldSerialize method reports a non-default value, so a settings object left at its
			// defaults adds no entries of its own.
			base.GetObjectData(info, context);

			// AllowColumnMoving
			//
			if ( this.ShouldSerializeAllowColumnMoving() )
			Utils.SerializeProperty( info, "AllowColumnMoving",
				this.allowColumnMoving);

			// AllowColumnSizing
			//
			if ( this.ShouldSerializeAllowColumnSizing() )
			Utils.SerializeProperty( info, "AllowColumnSizing",
				this.allowColumnSizing);

			// AllowColumnSorting
			//
			if ( this.ShouldSerializeAllowColumnSorting() )
			Utils.SerializeProperty( info, "AllowColumnSorting",
				this.allowColumnSorting);

			// ColumnHeaderAppearance
			//
			if ( this.ShouldSerializeColumnHeaderAppearance() )
			Utils.SerializeProperty( info, "ColumnHeaderAppearance",
				this.columnHeaderAppearanceHolder);

			// ColumnHeaderImageSize
			//
			if ( this.ShouldSerializeColumnHeaderImageSize() )
			Utils.SerializeProperty( info, "ColumnHeaderImageSize",
				this.columnHeaderImageSize);

			// ColumnHeaderStyle
			//
			if ( this.ShouldSerializeColumnHeaderStyle() )
			Utils.SerializeProperty( info, "ColumnHeaderStyle",
				this.columnHeaderStyle);

			// ColumnHeadersVisible
			//
			if ( this.ShouldSerializeColumnHeadersVisible() )
			Utils.SerializeProperty( info, "ColumnHeadersVisible",
				this.columnHeadersVisible);

			// ColumnsShowSortIndicators
			//
			if ( this.ShouldSerializeColumnsShowSortIndicators() )
			Utils.SerializeProperty( info, "ColumnsShowSortIndicators",
				this.columnsShowSortIndicators);

			// SubItemColumnsVisibleByDefault
			//
			if ( this.ShouldSerializeSubItemColumnsVisibleByDefault() )
			Utils.SerializeProperty( info, "SubItemColumnsVisibleByDefault",
				this.columnsVisibleByDefault);

			// FullRowSelect
			//
			if ( this.ShouldSerializeFullRowSelect() )
			Utils.SerializeProperty( info, "FullRowSelect",
				this.fullRowSelect);

			// NullText
			//
			if ( this.ShouldSerializeNullText() )
			Utils.SerializeProperty( info, "NullText",
				this.nullText);

			// SubItemAppearance
			//
			if ( this.ShouldSerializeSubItemAppearance() )
			Utils.SerializeProperty( info, "SubItemAppearance",
				this.subItemAppearanceHolder);

			// SubItemTipStyle
			//
			if ( this.ShouldSerializeSubItemTipStyle() )
			Utils.SerializeProperty( info, "SubItemTipStyle",
				this.subItemTipStyle);

            // Written under the same name that the deserialization constructor switches on.
            if (this.ShouldSerializeAutoFitColumns())
				Utils.SerializeProperty( info, "AutoFitColumns",
                    this.autoFitColumns);

			if ( this.ShouldSerializeColumnAutoSizeMode() )
				Utils.SerializeProperty( info, "ColumnAutoSizeMode",
					this.columnAutoSizeMode);

		}
		#endregion //Write Serialization

		#region Read Serialization

		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected UltraListViewDetailsSettings(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Resetting without the base class properties puts every field of this class at its
			// default before reading. Any entry missing from the stream keeps that default, which
			// matches GetObjectData writing only values that differ from their defaults.
			this.Reset(false);

			// Enumerate through the properties using the SerializationInfo.GetEnumerator() method.
			//
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					// AllowColumnMoving
					//
					case "AllowColumnMoving":
						this.allowColumnMoving = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.allowColumnMoving);
						break;

					// AllowColumnSizing
					//
					case "AllowColumnSizing":
						this.allowColumnSizing = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.allowColumnSizing);
						break;

					// AllowColumnSorting
					//
					case "AllowColumnSorting":
						this.allowColumnSorting = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.allowColumnSorting);
						break;

					// ColumnHeaderAppearance
					//
					case "ColumnHeaderAppearance":
						// The holder is replaced by the stored one, and no SubObjectPropChanged
						// handler is attached here. The handler is attached in OnDeserialization,
						// after the whole graph has been read.
						this.columnHeaderAppearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.columnHeaderAppearanceHolder);
						break;

					// ColumnHeaderImageSize
					//
					case "ColumnHeaderImageSize":
						this.columnHeaderImageSize = (Size)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(Size), this.columnHeaderImageSize);
						break;

					// ColumnHeaderStyle
					//
					case "ColumnHeaderStyle":
						this.columnHeaderStyle = (HeaderStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(HeaderStyle), this.columnHeaderStyle);
						break;

					// ColumnHeadersVisible
					//
					case "ColumnHeadersVisible":
						this.columnHeadersVisible = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.columnHeadersVisible);
						break;

					// ColumnsShowSortIndicators
					//
					case "ColumnsShowSortIndicators":
						this.columnsShowSortIndicators = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.columnsShowSortIndicators);
						break;

					// SubItemColumnsVisibleByDefault
					//
					case "SubItemColumnsVisibleByDefault":
						this.columnsVisibleByDefault = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.columnsVisibleByDefault);
						break;

					// FullRowSelect
					//
					case "FullRowSelect":
						this.fullRowSelect = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.fullRowSelect);
						break;

					// NullText
					//
					case "NullText":
						this.nullText = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(string), this.nullText);
						break;

					// SubItemAppearance
					//
					case "SubItemAppearance":
						// Handled like ColumnHeaderAppearance: the handler is attached later, in
						// OnDeserialization.
						this.subItemAppearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.subItemAppearanceHolder);
						break;

					// SubItemTipStyle
					//
					case "SubItemTipStyle":
						this.subItemTipStyle = (SubItemTipStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(SubItemTipStyle), this.subItemTipStyle);
						break;

                    case "AutoFitColumns":
                        this.autoFitColumns = (AutoFitColumns)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AutoFitColumns), this.autoFitColumns);
                        break;

					case "ColumnAutoSizeMode":
						this.columnAutoSizeMode = (ColumnAutoSizeMode)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ColumnAutoSizeMode), this.columnAutoSizeMode);
						break;
				}
			}
		}

		/// <summary>
		/// Special callback used to specify that serialization is complete.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
		{
			// hook up the appearance holders
			//
			if ( this.columnHeaderAppearanceHolder != null )
				this.columnHeaderAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			// Both holders are hooked up only if they came from the stream. Holders left null are
			// created and hooked up lazily by the property getters.
			if ( this.subItemAppearanceHolder != null )
				this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			// always call the base class
			//
			base.OnDeserialization(sender);
		}

		#endregion //Read Serialization

		#region Dispose

		/// <summary>
		/// Called when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			if (this.columnHeaderAppearanceHolder != null)
			{
				// The handler is removed before the reference is dropped, so a holder that is
				// still referenced elsewhere no longer calls back into this object after dispose.
				this.columnHeaderAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.columnHeaderAppearanceHolder = null;
			}

			if (this.subItemAppearanceHolder != null)
			{
				this.subItemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.subItemAppearanceHolder = null;
			}

			// The holders are released before base cleanup runs.
			base.OnDispose();
		}

		#endregion // Dispose
	}
}
