using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Object that contains groupsettings for <see cref="UltraExplorerBarGroup"/> object
    ///  that uses as an alternative for collection of groups own properties.
    /// </summary>
    /// <seealso cref="UltraExplorerBarContainerControlStyle"/>
    /// <seealso cref="UltraExplorerBarView"/>
    /// <seealso cref="UltraExplorerBar"/>
    /// <seealso cref="UltraExplorerBarGroup"/>
    /// <seealso cref="UltraExplorerBarGroups"/>
    /// <seealso cref="UltraExplorerBarItem"/>
    /// <seealso cref="UltraExplorerBarItems"/>
    /// <seealso cref="UltraExplorerBarGroupSettings"/>
    /// <seealso cref="UltraExplorerBarGroupAppearances"/>
    /// <seealso cref="UltraExplorerBarItemSettings"/>
    /// <seealso cref="UltraExplorerBarItemSelectionOverrideAppearances"/>
    /// <seealso cref="UltraExplorerBarItemAppearances"/>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UltraExplorerBarGroupSettings : UltraExplorerBarSettingsBase, ISerializable, INotificationBadgeSettingsOwner
    {
        #region Constructor
        /// <summary>
        /// Creates instance of <see cref="UltraExplorerBarGroupSettings"/> object.
        /// </summary>
        /// <param name="owner">Owner of the <see cref="UltraExplorerBarGroupSettings"/> object.</param>
        public UltraExplorerBarGroupSettings( object owner ) : base( owner ) { }
        #endregion // Constructor
        
        #region Private Variables
        private DefaultableBoolean allowDrag;
        private DefaultableBoolean allowItemDrop;
        private DefaultableBoolean allowItemUncheck;
        private UltraExplorerBarGroupAppearances appearancesSmall;
        private UltraExplorerBarGroupAppearances appearancesLarge;

        private int containerHeight = -1;
        private UIElementButtonStyle headerButtonStyle;
        private UIElementBorderStyle borderStyleItemArea;
        private DefaultableBoolean headerVisible;
        private Margins itemAreaOuterMargins = null;
        private Margins itemAreaOuterMarginsResolved = null;
        private ItemSortType itemSort;
        private System.Collections.IComparer itemSortComparer;
        private GroupStyle style;
        private Margins itemAreaInnerMargins = null;
        private Margins itemAreaInnerMarginsResolved = null;
        private DefaultableBoolean navigationAllowHide;
        private DefaultableBoolean showExpansionIndicator;
        private string navigationPaneCollapsedGroupAreaText = null;
        private NotificationBadgeSettings notificationBadgeSettings = null;

        #endregion // Private Variables

		#region Deserialization Constructor
		/// <summary>
		/// Creates an instance of <see cref="UltraExplorerBarGroupSettings"/> from serialized data.
		/// </summary>
		/// <param name="info">The serialized data.</param>
		/// <param name="context">The streaming context.</param>
		protected UltraExplorerBarGroupSettings(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			#region Deserialize your members from the passed in value and context

			// Retrieve the serialized object members
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			#region While loop through the SerializationInfo

			// Entries are matched by name and unknown names are skipped, so data written with
			// extra or missing members still loads. Members that are absent keep their field
			// initializer values, such as -1 for ContainerHeight.
			while (enumerator.MoveNext())
			{
				switch (enumerator.Current.Name)
				{
					case "AllowDrag":
						// The current field value is passed as the fallback for when the stored
						// entry cannot be converted.
						this.allowDrag = (DefaultableBoolean)Utils.DeserializeProperty(enumerator.Current, typeof(DefaultableBoolean), this.allowDrag);
						break;

					case "AllowItemDrop":
						this.allowItemDrop = (DefaultableBoolean)Utils.DeserializeProperty(enumerator.Current, typeof(DefaultableBoolean), this.allowItemDrop);
						break;

					case "AllowItemUncheck":
						this.allowItemUncheck = (DefaultableBoolean)Utils.DeserializeProperty(enumerator.Current, typeof(DefaultableBoolean), this.allowItemUncheck);
						break;

					case "AppearancesLarge":
						// The change handler is attached after the loop.
						this.appearancesLarge = (UltraExplorerBarGroupAppearances)Utils.DeserializeProperty(enumerator.Current, typeof(UltraExplorerBarGroupAppearances), this.appearancesLarge);
						break;

					case "AppearancesSmall":
						this.appearancesSmall = (UltraExplorerBarGroupAppearances)Utils.DeserializeProperty(enumerator.Current, typeof(UltraExplorerBarGroupAppearances), this.appearancesSmall);
						break;

					case "ContainerHeight":
						this.containerHeight = (int)Utils.DeserializeProperty(enumerator.Current, typeof(int), this.containerHeight);
						break;

					case "HeaderButtonStyle":
						this.headerButtonStyle = (UIElementButtonStyle)Utils.DeserializeProperty(enumerator.Current, typeof(UIElementButtonStyle), this.headerButtonStyle);
						break;

					case "BorderStyleItemArea":
						this.borderStyleItemArea = (UIElementBorderStyle)Utils.DeserializeProperty(enumerator.Current, typeof(UIElementBorderStyle), this.borderStyleItemArea);
						break;

					case "HeaderVisible":
						this.headerVisible = (DefaultableBoolean)Utils.DeserializeProperty(enumerator.Current, typeof(DefaultableBoolean), this.headerVisible);
						break;

					case "ItemAreaOuterMargins":
						// The change handler is attached after the loop.
						this.itemAreaOuterMargins = (Margins)Utils.DeserializeProperty(enumerator.Current, typeof(Margins), this.itemAreaOuterMargins);
						break;

					case "ItemAreaInnerMargins":
						this.itemAreaInnerMargins = (Margins)Utils.DeserializeProperty(enumerator.Current, typeof(Margins), this.itemAreaInnerMargins);
						break;

					case "ItemSort":
						this.itemSort = (ItemSortType)Utils.DeserializeProperty(enumerator.Current, typeof(ItemSortType), this.itemSort);
						break;

					case "NavigationAllowHide":
						this.navigationAllowHide = (DefaultableBoolean)Utils.DeserializeProperty(enumerator.Current, typeof(DefaultableBoolean), this.navigationAllowHide);
						break;

					case "NavigationPaneCollapsedGroupAreaText":
						this.navigationPaneCollapsedGroupAreaText = (string)Utils.DeserializeProperty(enumerator.Current, typeof(string), this.navigationPaneCollapsedGroupAreaText);
						break;

					case "NotificationBadgeSettings":
						// This assigns through the property, not the field, so the deserialized
						// badge settings get the change handler attached. The property setter also
						// raises a change notification during construction.
						this.NotificationBadgeSettings = (NotificationBadgeSettings)Utils.DeserializeProperty(enumerator.Current, typeof(NotificationBadgeSettings), this.notificationBadgeSettings);
						break;

					case "ShowExpansionIndicator":
						this.showExpansionIndicator = (DefaultableBoolean)Utils.DeserializeProperty(enumerator.Current, typeof(DefaultableBoolean), this.showExpansionIndicator);
						break;

					case "Style":
						this.style = (GroupStyle)Utils.DeserializeProperty(enumerator.Current, typeof(GroupStyle), this.style);
						break;

				}
			}

			#endregion //While loop through the SerializationInfo

			if (this.appearancesLarge != null)
				this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.appearancesSmall != null)
				this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.itemAreaOuterMargins != null)
				this.itemAreaOuterMargins.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.itemAreaInnerMargins != null)
				this.itemAreaInnerMargins.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			#endregion //Deserialize your members from the passed in value and context
		}
		#endregion //Deserialization Constructor
		
		#region ISerializable.GetObjectData

		/// <summary>
		/// Used internally to support the NetAdvantage serialization/deserialization implementation.
		/// </summary>
		/// <param name="info">The object that receives the serialized data.</param>
		/// <param name="context">The streaming context.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Call the base implementation
			base.GetObjectData(info, context);

			// Add the serialized object members

			#region Conditionally add serialization values

			if (this.ShouldSerializeAllowDrag())
			{
				Utils.SerializeProperty(info, "AllowDrag", this.allowDrag);
			}

			if (this.ShouldSerializeAllowItemDrop())
			{
				Utils.SerializeProperty(info, "AllowItemDrop", this.allowItemDrop);
			}

			if (this.ShouldSerializeAllowItemUncheck())
			{
				Utils.SerializeProperty(info, "AllowItemUncheck", this.allowItemUncheck);
			}

			if (this.ShouldSerializeAppearancesLarge())
			{
				Utils.SerializeProperty(info, "AppearancesLarge", this.appearancesLarge);
			}

			if (this.ShouldSerializeAppearancesSmall())
			{
				Utils.SerializeProperty(info, "AppearancesSmall", this.appearancesSmall);
			}

			if (this.ShouldSerializeContainerHeight())
			{
				Utils.SerializeProperty(info, "ContainerHeight", this.containerHeight);
			}

			if (this.ShouldSerializeHeaderButtonStyle())
			{
				Utils.SerializeProperty(info, "HeaderButtonStyle", this.headerButtonStyle);
			}


			if (this.ShouldSerializeBorderStyleItemArea())
			{
				Utils.SerializeProperty(info, "BorderStyleItemArea", this.borderStyleItemArea);
			}

			if (this.ShouldSerializeHeaderVisible())
			{
				Utils.SerializeProperty(info, "HeaderVisible", this.headerVisible);
			}

			if (this.ShouldSerializeItemAreaOuterMargins())
			{
				Utils.SerializeProperty(info, "ItemAreaOuterMargins", this.itemAreaOuterMargins);
			}

			if (this.ShouldSerializeItemAreaInnerMargins())
			{
				Utils.SerializeProperty(info, "ItemAreaInnerMargins", this.itemAreaInnerMargins);
			}

			if (this.ShouldSerializeItemSort())
			{
				Utils.SerializeProperty(info, "ItemSort", this.itemSort);
			}

			if (this.ShouldSerializeNavigationAllowHide())
			{
				Utils.SerializeProperty(info, "NavigationAllowHide", this.navigationAllowHide);
			}

			if (this.ShouldSerializeNavigationPaneCollapsedGroupAreaText())
			{
				Utils.SerializeProperty(info, "NavigationPaneCollapsedGroupAreaText", this.navigationPaneCollapsedGroupAreaText);
			}

			// Badge settings are written only when they exist and are themselves modified.
			if (this.ShouldSerializeNotificationBadgeSettings())
			{
				Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);
			}

			if (this.ShouldSerializeShowExpansionIndicator())
			{
				Utils.SerializeProperty(info, "ShowExpansionIndicator", this.showExpansionIndicator);
			}

			if (this.ShouldSerializeStyle())
			{
				Utils.SerializeProperty(info, "Style", this.style);
			}

			#endregion //Conditionally add serialization values
		}

		#endregion //ISerializable.GetObjectData

        #region Initialize
        /// <summary>
        /// Called after the owner of <see cref="UltraExplorerBarGroupSettings"/> object is being initialized.
        /// </summary>
        /// <param name="owner">Instance of <see cref="UltraExplorerBarGroupSettings"/> owner.</param>
        /// <seealso cref="UltraExplorerBarGroupSettings"/>
        protected internal override void Initialize( object owner )
        {
            // The base initializes first. Existing appearance objects are then re-parented to this
            // object, which matters after deserialization. Appearances that were never created are
            // not forced into existence.
            base.Initialize( owner );

            if ( this.HasAppearancesLarge )
            {
                this.AppearancesLarge.Initialize( this );
            }

            if ( this.HasAppearancesSmall )
            {
                this.AppearancesSmall.Initialize( this );
            }

		}
        #endregion Initialize

		#region OnDispose [protected virtual]
		/// <summary>
		/// Called when instance is being disposed.
		/// </summary>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		protected override void OnDispose()
		{
            // The handler is unhooked before Dispose so that no change notification comes back
            // from the badge settings during or after their disposal. Nulling the field makes
            // HasNotificationBadgeSettings false afterwards.
            if (this.notificationBadgeSettings != null)
            {
                this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.notificationBadgeSettings.Dispose();
                this.notificationBadgeSettings = null;
            }

			// The base disposal runs last, after this object's own sub-object has been released.
			base.OnDispose();
		}
		#endregion //OnDispose

        #region Public Properties

		#region AllowDrag
		/// <summary>
		/// Determines whether this <see cref="UltraExplorerBarGroup"/> can be dragged within the associated <see cref="UltraExplorerBar"/>.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the AllowDrag property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If GroupSettings has not been created or this property is also set to Default then the resolved value is Yes.
		/// </li>
		/// </ul></p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_AllowDrag")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowDrag
		{
			get { return this.allowDrag; }

			set
			{
				// Setting the same value again raises nothing. Each real change is raised as one
				// notification for this property.
				if (value != this.allowDrag)
				{
					this.allowDrag = value;
					this.NotifyPropChange( PropertyIds.AllowDrag );
				}
			}
		}

		#endregion //AllowDrag

		#region AllowItemDrop

		/// <summary>
		/// Determines whether <see cref="UltraExplorerBarItem"/> instances contained by this <see cref="UltraExplorerBarGroup"/> can be dragged from or dropped onto this <see cref="UltraExplorerBarGroup"/>.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is based on the following rules: 
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the AllowItemDrop property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If no GroupSettings object is associated and the AllowItemDrop property of this instance is set to Default then the resolved value is Yes.
		/// </li>
		/// </ul>
		/// </p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_AllowItemDrop")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowItemDrop
		{
			get { return this.allowItemDrop; }

			set
			{
				if (value != this.allowItemDrop)
				{
					this.allowItemDrop = value;
					this.NotifyPropChange( PropertyIds.AllowItemDrop );
				}
			}
		}

		#endregion //AllowItemDrop

		#region AllowItemUncheck

		/// <summary>
		/// Indicates whether the <see cref="UltraExplorerBarItem"/> instances within this <see cref="UltraExplorerBarGroup"/> can be unchecked by users at runtime.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the AllowItemUncheck property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If no GroupSettings object is associated and the AllowItemUncheck property of this instance is set to Default then the resolved value is No.
		/// </li>
		/// </ul></p>
		/// </value>
		/// <remarks>
		/// <p class="body">The value of this property is applied to the <see cref="UltraExplorerBarGroup.ResolvedAllowItemUncheck"/> which is what defines how this group behaves when the <see cref="UltraExplorerBar"/> is placed in singe select mode.</p>
		/// </remarks>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_AllowItemUncheck")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowItemUncheck
		{
			get { return this.allowItemUncheck; }

			set
			{
				if (value != this.allowItemUncheck)
				{
					this.allowItemUncheck = value;
					this.NotifyPropChange( PropertyIds.AllowItemUncheck );
				}
			}
		}

		#endregion //AllowItemUncheck

		#region AppearancesSmall

		/// <summary>
		/// Provides appearance settings for <see cref="UltraExplorerBarGroup"/> instances displayed using the <see cref="UltraExplorerBarView.VisualStudio2005"/> exclusively.
		/// </summary>
		/// <seealso cref="UltraExplorerBarGroupAppearances"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		/// <see cref="UltraExplorerBarContainerControlStyle"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_AppearancesSmall")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraExplorerBarGroupAppearances AppearancesSmall
		{
			get
			{
				// Create on demand
				if (this.appearancesSmall == null)
				{
					// The object is created on first access and hooked up so its changes surface
					// as AppearancesSmall notifications. HasAppearancesSmall checks for it without
					// creating it.
					this.appearancesSmall = new UltraExplorerBarGroupAppearances( this );
					this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearancesSmall;
            }
        }
        
        /// <summary>
		/// Returns bool indicating if appearancesSmall object exists (vs delay creates it on demand via 'get' operation)
		/// </summary>
		/// <seealso cref="AppearancesSmall"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearancesSmall
        {
            get { return this.appearancesSmall != null; }
		}
		#endregion //AppearancesSmall
		
		#region AppearancesLarge
		/// <summary>
		/// Provides appearance settings for <see cref="UltraExplorerBarGroup"/> instances displayed using a view style other than <see cref="UltraExplorerBarView.VisualStudio2005"/>.
		/// </summary>
		/// <seealso cref="UltraExplorerBarGroupAppearances"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		/// <see cref="UltraExplorerBarContainerControlStyle"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_AppearancesLarge")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraExplorerBarGroupAppearances AppearancesLarge
		{
			get
			{
				// Create on demand
				if (this.appearancesLarge == null)
				{
					// The object is created on first access and hooked up so its changes surface
					// as AppearancesLarge notifications. HasAppearancesLarge checks for it without
					// creating it.
					this.appearancesLarge = new UltraExplorerBarGroupAppearances( this );
					this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearancesLarge;
			}
		}

		/// <summary>
		/// Returns bool indicating if appearancesLarge object exists (vs delay creates it on demand via 'get' operation)
		/// </summary>
		/// <seealso cref="AppearancesLarge"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearancesLarge
		{
			get { return this.appearancesLarge != null; }
		}
		#endregion //AppearancesLarge
		
		#region ContainerHeight

		/// <summary>
		/// Determines the height of the control that may be associated with the <see cref="UltraExplorerBarGroup"/>..
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to -1 then the resolved value is determined by the ContainerHeight property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If no GroupSettings object is associated and the ContainerHeight property of this instance is set to -1 then the resolved value is zero.
		/// </li>
		/// </ul>
		/// </p>
		/// </value>
		/// <exception cref="ArgumentException"> is thrown if value is less than -1.</exception>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_ContainerHeight")]
		[LocalizedCategory("LC_Appearance")]
		public int ContainerHeight
		{
			get { return this.containerHeight; }

			set
			{
				if (value != this.containerHeight)
				{
					// -1 means inherit, and any value below it is rejected. The check runs only
					// when the value differs from the current one, so a rejected value leaves the
					// field unchanged.
					if (value < -1)
						throw new ArgumentException( SR.GetString("LE_V2_Exception_12") );

					this.containerHeight = value;
					this.NotifyPropChange( PropertyIds.ContainerHeight );
				}
			}
		}

		#endregion //ContainerHeight

		#region HeaderButtonStyle

		/// <summary>
		/// Determines the default <see cref="UIElementButtonStyle"/> presented by this <see cref="UltraExplorerBarGroup"/>.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the HeaderButtonStyle property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If no GroupSettings object is associated and the HeaderButtonStyle property of this instance is set to Default then the resolved value is Standard.
		/// </li>
		/// </ul>
		/// </p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroupAppearances.ButtonAppearance"/>
		/// <seealso cref="UltraExplorerBarGroupAppearances.ButtonActiveAppearance"/>
		/// <seealso cref="UltraExplorerBarGroupAppearances.DropHighlightButtonAppearance"/>
		/// <seealso cref="UltraExplorerBarGroupAppearances.PressedButtonAppearance"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_HeaderButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementButtonStyle HeaderButtonStyle
		{
			get { return this.headerButtonStyle; }

			set
			{
				if (value != this.headerButtonStyle)
				{
					this.headerButtonStyle = value;
					this.NotifyPropChange( PropertyIds.HeaderButtonStyle );
				}
			}
		}

		#endregion //HeaderButtonStyle

		#region BorderStyleItemArea

		/// <summary>
		/// Determines the border style of the area of this <see cref="UltraExplorerBarGroup"/> that contains its child <see cref="UltraExplorerBarItem"/> instances.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the BorderStyleItemArea property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If no GroupSettings object is associated and the BorderStyleItemArea property of this instance is set to Default then the resolved value is RaisedSoft.
		/// </li>
		/// </ul>
		/// </p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroup.Expanded"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_BorderStyleItemArea")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyleItemArea
		{
			get { return this.borderStyleItemArea; }

			set
			{
				if (value != this.borderStyleItemArea)
				{
					this.borderStyleItemArea = value;
					this.NotifyPropChange( PropertyIds.BorderStyleItemArea );
				}
			}
		}

		#endregion //BorderStyleItemArea

		#region HeaderVisible

		/// <summary>
		/// Determines whether the header region of an <see cref="UltraExplorerBarGroup"/> is visible.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the HeaderVisible property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If GroupSettings is not associated or this property is also set to Default then the resolved value is True.
		/// </li>
		/// </ul></p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_HeaderVisible")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean HeaderVisible
		{
			get { return this.headerVisible; }

			set
			{
				if (value != this.headerVisible)
				{
					this.headerVisible = value;
					this.NotifyPropChange( PropertyIds.HeaderVisible );
				}
			}
		}
		#endregion //HeaderVisible

		#region ItemAreaOuterMargins

		/// <summary>
		/// Returns or sets the margins that surround the item area of the <see cref="UltraExplorerBarGroup"/>.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If any of the properties of this object are set to -1 then the resolved values are determined by this object's ShellStyle for the property in question (Left, Top, Right, Bottom).
		/// </li>
		/// 	<li>If ShellStyle doesn't define a value for one of the properties then the resolved value is 2.
		/// </li>
		/// </ul></p>
		/// <p class="body">The values of this object are made public via the <see cref="UltraExplorerBarGroup.ItemAreaOuterMarginsResolved"/> property.</p>
		///</value>
		/// <seealso cref="UltraExplorerBarGroup.ItemAreaOuterMarginsResolved"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_ItemAreaOuterMargins")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Margins ItemAreaOuterMargins
		{
			get
			{
				if (this.itemAreaOuterMargins == null)
				{
					// The all -1 margins mean every side is unset and is resolved from the view
					// style. Subscribing here forwards edits to individual sides as
					// ItemAreaOuterMargins changes.
					this.itemAreaOuterMargins = new Margins(-1, -1, -1, -1, false);
					this.itemAreaOuterMargins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.itemAreaOuterMargins;
			}
		}

		#endregion //ItemAreaOuterMargins

		#region ItemAreaInnerMargins

		/// <summary>
		/// Returns or sets the margins that surround the contents of the item area of the <see cref="UltraExplorerBarGroup"/>.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If any of the properties of this object are set to -1 then the resolved values are determined by this object's ShellStyle for the property in question (Left, Top, Right, Bottom).
		/// </li>
		/// 	<li>If ShellStyle doesn't define a value for one of the properties then the resolved value is zero.
		/// </li>
		/// </ul></p>
		/// <p class="body">The values of this object are made public via the <see cref="UltraExplorerBarGroup.ItemAreaInnerMarginsResolved"/> property.</p>
		///</value>
		/// <seealso cref="UltraExplorerBarGroup.ItemAreaInnerMarginsResolved"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_ItemAreaInnerMargins")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Margins ItemAreaInnerMargins
		{
			get
			{
				if (this.itemAreaInnerMargins == null)
				{
					// The all -1 margins mean every side is unset and is resolved by
					// ItemAreaInnerMarginsResolved. The subscription turns side edits into
					// ItemAreaInnerMargins notifications.
					this.itemAreaInnerMargins = new Margins(-1, -1, -1, -1, false);
					this.itemAreaInnerMargins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.itemAreaInnerMargins;
			}
		}

		#endregion //ItemAreaInnerMargins

		#region ItemAreaOuterMarginsResolved

		/// <summary>
		/// Returns a Margins instance that represents the resolved values for ItemAreaOuterMargins.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the underlying ItemAreaOuterMargins property and the ShellStyle of the associated <see cref="UltraExplorerBar"/>.</p>
		/// <p class="body">If any values in the underlying Margins object are set to -1 then the resolved values are determined by either the ShellStyle for the property in question (Left, Top, Right, Bottom) or the implementation.</p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroup.ItemAreaOuterMarginsResolved"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Margins ItemAreaOuterMarginsResolved
		{
			get
			{
				// With no control there is no view style to resolve from, so every side is zero. A
				// fresh object is returned and the cached field is not touched.
				if (this.ExplorerBar == null)
					return new Margins(0, 0, 0, 0, false);

				// A new Margins is built on every read, so callers can change the returned
				// instance without affecting later reads or the stored margins.
				this.itemAreaOuterMarginsResolved = new Margins(0, 0, 0, 0, false);

				// In Office 2003 and Office 2007 view styles the navigation pane layout has its
				// own defaults. Every other view style, including Office ones not in navigation
				// pane style, uses the same explorer bar, listbar or fallback rule.
				if (this.ExplorerBar.IsViewStyleOffice2003 || this.ExplorerBar.IsViewStyleOffice2007)
				{
					if (this.ExplorerBar.IsOutlookNavigationPaneStyle)
					{
						#region OutlookNavigationPaneStyle

						// In navigation pane style an unset side resolves to 0, except Bottom,
						// which resolves to 1. For example (-1, 4, -1, -1) resolves to (0, 4, 0,
						// 1).
						if (this.ItemAreaOuterMargins.Left == -1)
							this.itemAreaOuterMarginsResolved.Left = 0;
						else
							this.itemAreaOuterMarginsResolved.Left = this.ItemAreaOuterMargins.Left;

						if (this.ItemAreaOuterMargins.Top == -1)
							this.itemAreaOuterMarginsResolved.Top = 0;
						else
							this.itemAreaOuterMarginsResolved.Top = this.ItemAreaOuterMargins.Top;

						if (this.ItemAreaOuterMargins.Right == -1)
							this.itemAreaOuterMarginsResolved.Right = 0;
						else
							this.itemAreaOuterMarginsResolved.Right = this.ItemAreaOuterMargins.Right;

						if (this.ItemAreaOuterMargins.Bottom == -1)
							this.itemAreaOuterMarginsResolved.Bottom = 1;
						else
							this.itemAreaOuterMarginsResolved.Bottom = this.ItemAreaOuterMargins.Bottom;

						#endregion //OutlookNavigationPaneStyle
					}
					else
					{
						// An unset side resolves by style. Explorer bar style gives Left, Right
						// and Bottom 1 and Top 0. Listbar style gives 5 on every side. Any other
						// style gives 2. For example, explorer bar style with all sides unset
						// gives (1, 0, 1, 1).
						if (this.ItemAreaOuterMargins.Left == -1)
						{
							this.itemAreaOuterMarginsResolved.Left = !this.ExplorerBar.IsViewStyleExplorerBar ? (!this.ExplorerBar.IsListbarStyle ? 2 : 5) : 1;
						}
						else
							this.itemAreaOuterMarginsResolved.Left = this.ItemAreaOuterMargins.Left;

						if (this.ItemAreaOuterMargins.Top == -1)
						{
							this.itemAreaOuterMarginsResolved.Top = !this.ExplorerBar.IsViewStyleExplorerBar ? (!this.ExplorerBar.IsListbarStyle ? 2 : 5) : 0;
						}
						else
							this.itemAreaOuterMarginsResolved.Top = this.ItemAreaOuterMargins.Top;

						if (this.ItemAreaOuterMargins.Right == -1)
						{
							this.itemAreaOuterMarginsResolved.Right = !this.ExplorerBar.IsViewStyleExplorerBar ? (!this.ExplorerBar.IsListbarStyle ? 2 : 5) : 1;
						}
						else
							this.itemAreaOuterMarginsResolved.Right = this.ItemAreaOuterMargins.Right;

						if (this.ItemAreaOuterMargins.Bottom == -1)
						{
							this.itemAreaOuterMarginsResolved.Bottom = !this.ExplorerBar.IsViewStyleExplorerBar ? (!this.ExplorerBar.IsListbarStyle ? 2 : 5) : 1;
						}
						else
							this.itemAreaOuterMarginsResolved.Bottom = this.ItemAreaOuterMargins.Bottom;
					}
				}
				else
				{

					// This uses the same per-style defaults as the non-navigation Office branch
					// above. For example, listbar style with only Left set to 3 gives (3, 5, 5,
					// 5).
					if (this.ItemAreaOuterMargins.Left == -1)
					{
						this.itemAreaOuterMarginsResolved.Left = !this.ExplorerBar.IsViewStyleExplorerBar ? (!this.ExplorerBar.IsListbarStyle ? 2 : 5) : 1;
					}
					else
						this.itemAreaOuterMarginsResolved.Left = this.ItemAreaOuterMargins.Left;

					if (this.ItemAreaOuterMargins.Top == -1)
					{
						this.itemAreaOuterMarginsResolved.Top = !this.ExplorerBar.IsViewStyleExplorerBar ? (!this.ExplorerBar.IsListbarStyle ? 2 : 5) : 0;
					}
					else
						this.itemAreaOuterMarginsResolved.Top = this.ItemAreaOuterMargins.Top;

					if (this.ItemAreaOuterMargins.Right == -1)
					{
						this.itemAreaOuterMarginsResolved.Right = !this.ExplorerBar.IsViewStyleExplorerBar ? (!this.ExplorerBar.IsListbarStyle ? 2 : 5) : 1;
					}
					else
						this.itemAreaOuterMarginsResolved.Right = this.ItemAreaOuterMargins.Right;

					if (this.ItemAreaOuterMargins.Bottom == -1)
					{
						this.itemAreaOuterMarginsResolved.Bottom = !this.ExplorerBar.IsViewStyleExplorerBar ? (!this.ExplorerBar.IsListbarStyle ? 2 : 5) : 1;
					}
					else
						this.itemAreaOuterMarginsResolved.Bottom = this.ItemAreaOuterMargins.Bottom;
				}

				return this.itemAreaOuterMarginsResolved;
			}
		}

		#endregion //ItemAreaOuterMarginsResolved

		#region ItemAreaInnerMarginsResolved

		/// <summary>
		/// Returns a Margins instance that represents the resolved values for ItemAreaInnerMargins.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the underlying ItemAreaInnerMargins property and the ShellStyle of the associated <see cref="UltraExplorerBar"/>.</p>
		/// <p class="body">If any values in the underlying Margins object are set to -1 then the resolved values are determined by either the ShellStyle for the property in question (Left, Top, Right, Bottom) or the implementation.</p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroup.ItemAreaInnerMarginsResolved"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Margins ItemAreaInnerMarginsResolved
		{
			get
			{
				// With no control there is no view style to resolve from, so every side is zero
				// and the cached field is left as it was.
				if (this.ExplorerBar == null)
					return new Margins(0, 0, 0, 0, false);

				// A new instance is built on each read, so callers get an independent copy of the
				// resolved values.
				this.itemAreaInnerMarginsResolved = new Margins(0, 0, 0, 0, false);
				
				// An unset inner margin resolves to 12, 9, 5, 9 (Left, Top, Right, Bottom) in
				// explorer bar style and to 0 otherwise. For example, all sides unset in explorer
				// bar style gives (12, 9, 5, 9). An explicit value is used as is, even 0.
				if (this.ItemAreaInnerMargins.Left == -1)
				{
					this.itemAreaInnerMarginsResolved.Left = this.ExplorerBar.IsViewStyleExplorerBar ? 12 : 0;
				}
				else
					this.itemAreaInnerMarginsResolved.Left = this.ItemAreaInnerMargins.Left;

				if (this.ItemAreaInnerMargins.Top == -1)
				{
					this.itemAreaInnerMarginsResolved.Top = this.ExplorerBar.IsViewStyleExplorerBar? 9 : 0;
				}
				else
					this.itemAreaInnerMarginsResolved.Top = this.ItemAreaInnerMargins.Top;

				if (this.ItemAreaInnerMargins.Right == -1)
				{
					this.itemAreaInnerMarginsResolved.Right = this.ExplorerBar.IsViewStyleExplorerBar? 5 : 0;
				}
				else
					this.itemAreaInnerMarginsResolved.Right = this.ItemAreaInnerMargins.Right;

				if (this.ItemAreaInnerMargins.Bottom == -1)
				{
					this.itemAreaInnerMarginsResolved.Bottom = this.ExplorerBar.IsViewStyleExplorerBar? 9 : 0;
				}
				else
					this.itemAreaInnerMarginsResolved.Bottom = this.ItemAreaInnerMargins.Bottom;

				return this.itemAreaInnerMarginsResolved;
			}
		}

		#endregion //ItemAreaInnerMarginsResolved

		#region ItemSort

		/// <summary>
		/// Determines how instances of <see cref="UltraExplorerBarItem"/> within this <see cref="UltraExplorerBarGroup"/> are sorted for display.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the ItemSort property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If no GroupSettings object is associated and the ItemSort property of this instance is set to Default then the resolved value is NoSort.
		/// </li>
		/// </ul></p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_ItemSort")]
		[LocalizedCategory("LC_Behavior")]
		public ItemSortType ItemSort
		{
			get { return this.itemSort; }

			set
			{
				if (value != this.itemSort)
				{
					this.itemSort = value;
					this.NotifyPropChange( PropertyIds.ItemSort );
				}
			}
		}
		#endregion //ItemSort

		#region ItemSortComparer

		/// <summary>
		/// Specifies the <see cref="UltraExplorerBarItem"/> instances comparer used during sorting of a group's items.
		/// </summary>
		/// <remarks>
		/// This property specifies the <see cref="UltraExplorerBarItem"/> instances comparer object. The object can be any
		/// which implements the <see cref="IComparer"/> interface. The comparer instance is used to sort items for a given
		/// group only when passed the <see cref="ItemSortType.SortedComparer"/> constant.
		/// </remarks>
		/// <value>
		/// Returns/sets the listbar item instances comparer used for sorting. Can be a custom object implementing the <see cref="IComparer"/>
		/// interface or one of the <see cref="Comparer"/> derivatives.
		/// </value>
		/// <seealso cref="ItemSortType"/>
		/// <seealso cref="ItemSort"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public System.Collections.IComparer ItemSortComparer
		{
			get { return this.itemSortComparer; }

			set
			{
				// Comparers are compared by reference, and a null comparer clears the setting. Per
				// the summary, a comparer is used only when ItemSort is SortedComparer.
				if (value != this.itemSortComparer)
				{
					this.itemSortComparer = value;
					this.NotifyPropChange( PropertyIds.ItemSortComparer );
				}
			}
		}
		#endregion //ItemSortTypeComparer

		#region NavigationAllowHide

		/// <summary>
		/// Determines whether the end-user can hide the navigation pane of this <see cref="UltraExplorerBarGroup"/> when the associated <see cref="UltraExplorerBarView"/> is <see cref="UltraExplorerBarViewStyle.OutlookNavigationPaneStyle"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">A navigation <see cref="UltraExplorerBarGroup"/> is effective only when the associated ViewStyle is OutlookNavigationPaneStyle. It is a special type of group that displays a text caption as the only content of the group header in place of the group caption. You can use this option as an alternate way of switching between full navigation and compact navigation without using the Context menu.</p>
		/// </remarks>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default the resolved value is determined by the NavigationAllowHide property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If no GroupSettings object is associated or the NavigationAllowHide property of the GroupSettings object is also set to Default then the resolved value is Yes.
		/// </li>
		/// </ul>
		/// </p>
		/// </value>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_NavigationAllowHide")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean NavigationAllowHide
		{
			get { return this.navigationAllowHide; }

			set
			{
				if (value != this.navigationAllowHide)
				{
					this.navigationAllowHide = value;
					this.NotifyPropChange( PropertyIds.NavigationAllowHide );
				}
			}
		}

		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		protected bool ShouldSerializeNavigationAllowHide()
		{
			return this.navigationAllowHide != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNavigationAllowHide()
		{
			this.NavigationAllowHide = DefaultableBoolean.Default;
		}
		#endregion //NavigationAllowHide

		#region NavigationPaneCollapsedGroupAreaText 
		/// <summary>
		///  Returns or sets the content displayed by the 'empty' group when the <see cref="UltraExplorerBarItemSettings.ShowInNavigationPane"/> property is set to No.
		/// </summary>
		/// <seealso cref="UltraExplorerBarItemSettings.ShowInNavigationPane"/>
		[LocalizedDescription( "LD_UltraExplorerBarGroupSettings_P_NavigationPaneCollapsedGroupAreaText" )]
		[LocalizedCategory( "LC_Behavior" )]
		public string NavigationPaneCollapsedGroupAreaText
		{
			get
			{
				// A null field reads as empty, so callers never receive null.
				// HasNavigationPaneCollapsedGroupAreaText still tells whether text was explicitly
				// set.
				if (this.navigationPaneCollapsedGroupAreaText == null)
					return string.Empty;

				return this.navigationPaneCollapsedGroupAreaText;
			}

			set
			{
				// The comparison is against the raw field, so setting an empty string over null
				// counts as a change. After that the text counts as set.
				if (value != this.navigationPaneCollapsedGroupAreaText)
				{
					this.navigationPaneCollapsedGroupAreaText = value;

					this.NotifyPropChange( PropertyIds.NavigationPaneCollapsedGroupAreaText );
				}
			}
		}

		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		protected bool ShouldSerializeNavigationPaneCollapsedGroupAreaText()
		{
			// Any non-null text, including an empty string, is serialized.
			return this.navigationPaneCollapsedGroupAreaText != null;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNavigationPaneCollapsedGroupAreaText()
		{
			// This stores null, so after a reset
			// ShouldSerializeNavigationPaneCollapsedGroupAreaText returns false.
			this.NavigationPaneCollapsedGroupAreaText = null;
		}

		internal bool HasNavigationPaneCollapsedGroupAreaText
		{
			get { return this.navigationPaneCollapsedGroupAreaText != null; }
		}
		#endregion //NavigationPaneCollapsedGroupAreaText
		
		#region Style

		/// <summary>
		/// Determines the <see cref="GroupStyle"/> that represent the default drawing style for this <see cref="UltraExplorerBarGroup"/>.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the Style property of the associated GroupSettings object. </li>
		/// 	<li>If no GroupSettings object is associated and the Style property of this instance is set to Default then the resolved value is Normal. </li>
		/// </ul>
		/// </p>
		/// </value>
		/// <seealso cref="UltraExplorerBar.ViewStyle"/>
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_Style")]
		[LocalizedCategory("LC_Behavior")]
		public GroupStyle Style
		{
			get { return this.style; }

			set
			{
				if (value != this.style)
				{
					this.style = value;
					this.NotifyPropChange( PropertyIds.Style );
				}
			}
		}
		#endregion //Style

		#region ShowExpansionIndicator

		/// <summary>
		/// Indicates whether to show visual indicator that, when clicked, expands or collapses the associated <see cref="UltraExplorerBarGroup"/>. Default value: Default.
		/// </summary>
		/// <value>
		/// <p class="body">The actual value applied is determined by the following rules:
		/// <ul  class="body">
		/// 	<li>If this property is set to Default then the resolved value is determined by the ShowExpansionIndicator property of the associated GroupSettings object.
		/// </li>
		/// 	<li>If no GroupSettings object is associated or the ShowExpansionIndicator of the GroupSettings object is also Default then the resolved value is Yes.
		/// </li>
		/// </ul></p>
		/// </value>	
		/// <seealso cref="UltraExplorerBarGroup"/>
		/// <seealso cref="UltraExplorerBarGroups"/>
		/// <seealso cref="UltraExplorerBarGroupSettings"/>
		/// <seealso cref="UltraExplorerBar"/>
		/// <seealso cref="UltraExplorerBarItem"/>
		/// <seealso cref="UltraExplorerBarItems"/>
		/// <seealso cref="UltraExplorerBarView"/>
		[LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_ShowExpansionIndicator")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean ShowExpansionIndicator
		{
			get { return this.showExpansionIndicator; }

			set
			{
				if (value != this.showExpansionIndicator)
				{
					this.showExpansionIndicator = value;
					this.NotifyPropChange( PropertyIds.ShowExpansionIndicator );
				}
			}
		}

		#endregion //ShowExpansionIndicator

		#endregion //Public Properties

		#region Internal Methods

		#region InternalSetStyle

		/// <summary>
		/// This sets the style without raising a change notification, for internal updates that
		/// must not trigger a refresh.
		/// </summary>
		internal void InternalSetStyle(GroupStyle style)
		{
			this.style = style;
		}

		#endregion //InternalSetStyle

		#endregion //Internal Methods

		#region Private/Internal Methods


		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a nested object has been changed.
		/// </summary>
		/// <param name="propChange">Object describing the property changed on the nested object (e.g. appearanceHolder).</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
            // Each sub-object's change is re-raised under the id of the property that owns it,
            // along with the nested change info. The checks use reference identity, so the first
            // match wins and the handler returns.
            if (propChange.Source == this.appearancesLarge)
            {
                this.NotifyPropChange(PropertyIds.AppearancesLarge, propChange);
                return;
            }

            if (propChange.Source == this.appearancesSmall)
            {
                this.NotifyPropChange(PropertyIds.AppearancesSmall, propChange);
                return;
            }

			if (propChange.Source == this.itemAreaOuterMargins)
			{
				this.NotifyPropChange(PropertyIds.ItemAreaOuterMargins, propChange);
				return;
			}

			if (propChange.Source == this.itemAreaInnerMargins)
			{
				this.NotifyPropChange(PropertyIds.ItemAreaInnerMargins, propChange);
				return;
			}

            // The null check keeps a change from some other null-sourced object from being
            // attributed to the badge settings.
            if (this.notificationBadgeSettings != null &&
                propChange.Source == this.notificationBadgeSettings)
            {
                this.NotifyPropChange(PropertyIds.NotificationBadgeSettings, propChange);
                return;
            }
		}
		#endregion //OnSubObjectPropChanged

		#region ToString

        /// <summary>
        /// Returns a string representation of this instance.
        /// for use in property grid.
        /// </summary>
        /// <returns>An empty string at design time; otherwise the base representation.</returns>
		public override string ToString()
		{
			// An empty string at design time keeps the property grid from showing the type name
			// next to the expandable node.
			if (this.ExplorerBar != null && this.ExplorerBar.IsDesignMode)
				return string.Empty;

			return base.ToString();
		}
		#endregion //ToString

		#region ShouldSerialize<property> methods
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public override bool ShouldSerialize()
		{
			// This object needs serializing if any single member differs from its default. Only
			// when none does is the decision left to the base.
			if (this.ShouldSerializeAllowDrag() ||
				this.ShouldSerializeAllowItemDrop() ||
				this.ShouldSerializeAllowItemUncheck() ||
				this.ShouldSerializeAppearancesLarge() ||
				this.ShouldSerializeAppearancesSmall() ||
				this.ShouldSerializeContainerHeight() ||
				this.ShouldSerializeHeaderButtonStyle() ||
				this.ShouldSerializeBorderStyleItemArea() ||
				this.ShouldSerializeHeaderVisible() ||
				this.ShouldSerializeItemSort() ||
				this.ShouldSerializeItemSortComparer() ||
				this.ShouldSerializeStyle() ||
				this.ShouldSerializeItemAreaOuterMargins() ||
				this.ShouldSerializeItemAreaInnerMargins() ||
				this.ShouldSerializeNavigationAllowHide() ||
				this.ShouldSerializeShowExpansionIndicator() ||
				this.ShouldSerializeNavigationPaneCollapsedGroupAreaText() ||
                this.ShouldSerializeNotificationBadgeSettings()
                )
				return true;

			return base.ShouldSerialize();
		}

		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeAllowDrag() { return this.allowDrag != DefaultableBoolean.Default; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeAllowItemDrop() { return this.allowItemDrop != DefaultableBoolean.Default; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeAllowItemUncheck() { return this.allowItemUncheck != DefaultableBoolean.Default; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeContainerHeight() { return this.containerHeight != -1; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeHeaderButtonStyle() { return this.headerButtonStyle != UIElementButtonStyle.Default; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeBorderStyleItemArea() { return this.borderStyleItemArea != UIElementBorderStyle.Default; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeHeaderVisible() { return this.headerVisible != DefaultableBoolean.Default; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeItemAreaOuterMargins() { return this.itemAreaOuterMargins == null ? false : this.itemAreaOuterMargins.ShouldSerialize(); }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeItemAreaInnerMargins() { return this.itemAreaInnerMargins == null ? false : this.itemAreaInnerMargins.ShouldSerialize(); }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeItemSort() { return this.itemSort != ItemSortType.Default; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeItemSortComparer() { return this.itemSortComparer != null; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeStyle() { return this.style != GroupStyle.Default; }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		protected bool ShouldSerializeAppearancesSmall() { return this.appearancesSmall == null ? false : this.appearancesSmall.ShouldSerialize(); }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		protected bool ShouldSerializeAppearancesLarge() { return this.appearancesLarge == null ? false : this.appearancesLarge.ShouldSerialize(); }
		/// <summary>
		/// Returns true if this instance has been modified from its default state.
		/// </summary>
		/// <returns>True if instance was modified.</returns>
		public bool ShouldSerializeShowExpansionIndicator() { return this.showExpansionIndicator != DefaultableBoolean.Default; }
		#endregion //ShouldSerialize<property> methods

		#region Non-Shipping Methods
		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance back to its default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Always )]
		public override void Reset()
		{
			// Each reset goes through a property setter or reset method, so every member that
			// actually changes raises its own notification. The base reset runs last.
			this.ResetAllowDrag();
			this.ResetAllowItemDrop();
			this.ResetAllowItemUncheck();
			// Appearances that were never created are left uncreated, and nothing is raised for
			// them.
			this.ResetAppearancesSmall();
			this.ResetAppearancesLarge();
			this.ResetContainerHeight();
			this.ResetHeaderButtonStyle();
			this.ResetBorderStyleItemArea();
			this.ResetHeaderVisible();
			this.ResetItemAreaOuterMargins();
			this.ResetItemAreaInnerMargins();
			this.ResetItemSort();
			this.ResetItemSortComparer();
			this.ResetNavigationAllowHide();
			this.ResetShowExpansionIndicator();
			this.ResetNavigationPaneCollapsedGroupAreaText();
			this.ResetStyle();
            this.ResetNotificationBadgeSettings();

            base.Reset();
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAllowDrag()
		{
			this.AllowDrag = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAllowItemDrop()
		{
			this.AllowItemDrop = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAllowItemUncheck()
		{
			this.AllowItemUncheck = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetContainerHeight()
		{
			this.ContainerHeight = -1;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHeaderButtonStyle()
		{
			this.HeaderButtonStyle = UIElementButtonStyle.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBorderStyleItemArea()
		{
			this.BorderStyleItemArea = UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHeaderVisible()
		{
			this.HeaderVisible = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetItemAreaOuterMargins()
		{
			// A brand new all -1 instance replaces the old one instead of resetting its sides in
			// place, and the change is announced for the property as a whole.
			this.itemAreaOuterMargins = new Margins(-1, -1, -1, -1, false);
			this.itemAreaOuterMargins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.NotifyPropChange(PropertyIds.ItemAreaOuterMargins);
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetItemAreaInnerMargins()
		{
			// The inner margins are replaced with a fresh all -1 instance, and a single property
			// change is raised for the whole object.
			this.itemAreaInnerMargins = new Margins(-1, -1, -1, -1, false);
			this.itemAreaInnerMargins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.NotifyPropChange(PropertyIds.ItemAreaInnerMargins);
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetItemSort()
		{
			this.ItemSort = ItemSortType.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetItemSortComparer()
		{
			this.ItemSortComparer = null;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetStyle()
		{
			this.Style = GroupStyle.Default;
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearancesSmall()
		{
			if (this.appearancesSmall != null)
			{
				// The existing instance is reset in place, so its change handler stays attached.
				this.appearancesSmall.Reset();
				this.NotifyPropChange( PropertyIds.AppearancesSmall );
			}
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearancesLarge()
		{
			if (this.appearancesLarge != null)
			{
				this.appearancesLarge.Reset();
				this.NotifyPropChange( PropertyIds.AppearancesLarge );
			}
		}

		/// <summary>
		/// Called from designer if the Reset context-menu item is invoked on the property
		/// or programmatically. Resets the instance property back to its initial default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetShowExpansionIndicator()
		{
			this.ShowExpansionIndicator = DefaultableBoolean.Default;
		}

		#endregion //Non-Shipping Methods

		#endregion //Private/Internal Methods

		#region Cloning Methods

		#region Clone

		internal UltraExplorerBarGroupSettings Clone()
		{
			// The clone shares this object's owner and then copies state through InitializeFrom.
			UltraExplorerBarGroupSettings clone = new UltraExplorerBarGroupSettings( this.Owner );

			clone.InitializeFrom( this );

			return clone;
		}
		#endregion //Clone

		#region InitializeFrom

		/// <summary>
		/// Initializes the property values of this <see cref="UltraExplorerBarGroupSettings"/> 
		/// from another one. (Note that this does not initialize the <see cref="Group"/> 
		/// property as this group must be responsible for setting this.)
		/// </summary>
		/// <param name="source">The source group settings object from where the properties are cloned.</param>
		protected internal override void InitializeFrom(UltraExplorerBarSettingsBase source)
		{
			// The base copy runs first so that the group-specific fields below take precedence
			// over anything the base sets.
			base.InitializeFrom( source );

			// The cast uses "as", so a source of any other settings type yields null and the field
			// copies below throw; callers are expected to pass a group settings instance.
			UltraExplorerBarGroupSettings sourceGroupSettings = source as UltraExplorerBarGroupSettings;

			this.allowDrag = sourceGroupSettings.allowDrag;
			this.allowItemDrop = sourceGroupSettings.allowItemDrop;
			this.allowItemUncheck = sourceGroupSettings.allowItemUncheck;
            // Reading through the public getters here forces the source's appearance objects to
            // exist before cloning, so the copy always ends up with its own large and small
            // appearance instances, even when the source never touched them.
            this.appearancesLarge = sourceGroupSettings.AppearancesLarge.Clone();
            this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            this.appearancesSmall = sourceGroupSettings.AppearancesSmall.Clone();
            this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.borderStyleItemArea = sourceGroupSettings.borderStyleItemArea;
			this.headerButtonStyle = sourceGroupSettings.headerButtonStyle;
			this.headerVisible = sourceGroupSettings.headerVisible;
			this.itemAreaInnerMargins = this.CloneMargins(sourceGroupSettings.itemAreaInnerMargins);
			this.itemAreaOuterMargins = this.CloneMargins(sourceGroupSettings.itemAreaOuterMargins);
			this.itemSort = sourceGroupSettings.itemSort;
			this.itemSortComparer = sourceGroupSettings.itemSortComparer;
			this.navigationAllowHide = sourceGroupSettings.navigationAllowHide;
			this.style = sourceGroupSettings.style;
			this.tagValue = sourceGroupSettings.tagValue;
			this.containerHeight = sourceGroupSettings.containerHeight;
			this.showExpansionIndicator = sourceGroupSettings.showExpansionIndicator;
			this.navigationPaneCollapsedGroupAreaText = sourceGroupSettings.navigationPaneCollapsedGroupAreaText;
			this.NotificationBadgeSettings = sourceGroupSettings.HasNotificationBadgeSettings ? (NotificationBadgeSettings)sourceGroupSettings.NotificationBadgeSettings.Clone() : null;
        }

		private Margins CloneMargins(Margins source)
		{
			if (source == null)
				return null;

			Margins margins = (Margins)source.Clone();
			margins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			return margins;
		}
		#endregion //InitializeFrom

		#region Group
        
		internal UltraExplorerBarGroup Group
		{
			get
			{
				// This is null when the owner is not a group, for example when the control itself
				// owns these settings.
				return this.Owner as UltraExplorerBarGroup;
			}
		}

		#endregion //Group

		#endregion //Cloning Methods	

        #region NotificationBadgeSettings
        /// <summary>
        /// Provides a <see cref="NotificationBadgeSettings"/> container that defines the visual appearance of a badge in the header of a <see cref="UltraExplorerBarGroup"/>. 
        /// </summary>
        /// <seealso cref="UltraExplorerBarGroup.NotificationBadge"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupSettings_P_NotificationBadgeSettings")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                // instantiate only on demand
                if (this.notificationBadgeSettings == null)
                {
                    // The object is created lazily so that groups without badges carry no badge
                    // settings. The subscription turns its edits into NotificationBadgeSettings
                    // notifications.
                    this.notificationBadgeSettings = new NotificationBadgeSettings();
                    this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.notificationBadgeSettings;
            }
            set
            {
                // Reference comparison means assigning the same instance again raises no
                // notification. The handler is moved from the old object to the new one so that
                // only the current badge settings forward sub-property changes.
                if (this.notificationBadgeSettings != value)
                {
                    if (this.notificationBadgeSettings != null)
                        this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    // Null is accepted and clears the badge settings. The next get then creates a
                    // fresh default instance.
                    this.notificationBadgeSettings = value;

                    if (this.notificationBadgeSettings != null)
                        this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                    this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether the <see cref="NotificationBadgeSettings"/> has been created.
        /// </summary>
        /// <seealso cref="NotificationBadgeSettings"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasNotificationBadgeSettings
        {
            get { return this.notificationBadgeSettings != null; }
        }

        /// <summary>
        /// Returns true if this instance has been modified from its default state.
        /// </summary>
        /// <returns>True if instance was modified.</returns>
        /// <seealso cref="NotificationBadgeSettings"/>
        public bool ShouldSerializeNotificationBadgeSettings()
        {
            // Reading the field, not the property, avoids creating badge settings just to ask
            // whether they need saving. Settings that were never created are never serialized.
            return this.notificationBadgeSettings != null && this.notificationBadgeSettings.ShouldSerialize();
        }

        /// <summary>
        /// Called from designer if the Reset context-menu item is invoked on the property
        /// or programmatically. Resets the instance property back to its initial default state.
        /// </summary>
        /// <seealso cref="NotificationBadgeSettings"/>
        public void ResetNotificationBadgeSettings()
        {
            // Clearing to null rather than resetting in place unhooks the old object. A later read
            // then lazily creates a new default instance.
            this.NotificationBadgeSettings = null;
        }
        #endregion //NotificationBadgeSettings

        #region INotificationBadgeSettingsOwner Members

        /// <summary>
        /// The explicit interface member reads the field rather than the public property, so
        /// querying the badge owner chain never creates an empty badge settings object as a side
        /// effect.
        /// </summary>
        NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
        {
            get { return this.notificationBadgeSettings; }
        }

        /// <summary>
        /// The badge owner chain runs from this object up to a parent for inherited badge values.
        /// For a group's settings the parent is the control-level group settings when those exist,
        /// otherwise the control itself. When the owner is the control, the parent is that control.
        /// For any other owner the parent is null.
        /// </summary>
        INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
        {
            get
            {
                var group = this.Owner as UltraExplorerBarGroup;
                if (group != null)
                {
                    // HasGroupSettings is checked instead of reading GroupSettings so that
                    // resolving a parent does not create a control-level settings object. With a
                    // null ExplorerBar, the fallback branch returns that null.
                    return group.ExplorerBar != null && group.ExplorerBar.HasGroupSettings
                        ? group.ExplorerBar.GroupSettings
                        : group.ExplorerBar;
                }
                else
                    return this.Owner as UltraExplorerBar;
            }
        }

        bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
        {
            get { return this.HasNotificationBadgeSettings; }
        }
        #endregion //INotificationBadgeSettingsOwner Members
    }
}
