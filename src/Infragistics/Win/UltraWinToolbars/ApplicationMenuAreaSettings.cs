using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Resolves the effective settings of an <see cref="ApplicationMenuAreaBase"/>.
	/// </summary>
	/// <seealso cref="ApplicationMenuAreaSettings"/>
	public class ApplicationMenuAreaSettingsResolved
	{
		#region Member Variables

		private ApplicationMenuAreaBase fileMenuArea;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Keeps a reference to the owning area only; every resolved value is read fresh on each
		/// get, so later changes to the area or menu-wide settings show at once.
		/// </summary>
		internal ApplicationMenuAreaSettingsResolved( ApplicationMenuAreaBase fileMenuArea )
		{
			this.fileMenuArea = fileMenuArea;
		}

		#endregion // Constructor

		#region Resolved Props

		#region LabelDisplayStyleResolved

		/// <summary>
		/// Gets an indication of the <see cref="LabelMenuDisplayStyle"/> to use for the owning <see cref="ApplicationMenuAreaBase"/>.
		/// </summary>
		public LabelMenuDisplayStyle LabelDisplayStyleResolved
		{
			// Resolution order is area setting, then the toolbars manager's menu-wide setting,
			// then Standard, so Default is never returned from here.
			get
			{
				if ( this.fileMenuArea.Settings.LabelDisplayStyle != LabelMenuDisplayStyle.Default )
                {
                    return this.fileMenuArea.Settings.LabelDisplayStyle;
                }
                else
                {
					// Reached only when the area's own value is Default; a non-Default menu-wide
					// value wins over the fixed fallback.
					if ( this.fileMenuArea.ToolbarsManager.MenuSettings.LabelDisplayStyle != LabelMenuDisplayStyle.Default )
                    {
                        return this.fileMenuArea.ToolbarsManager.MenuSettings.LabelDisplayStyle;
                    }
                    else
                    {
                        return LabelMenuDisplayStyle.Standard;
                    }
                }
			}
		}

		#endregion // LabelDisplayStyleResolved

		#region ShowIconAreaResolved

		/// <summary>
		/// Gets an indication of whether the icon area should be visible in the <see cref="ApplicationMenuAreaBase"/>.
		/// </summary>
		public bool ShowIconAreaResolved
        {
			// Unlike the other properties there is no menu-wide step: an unset area value falls
			// straight to the area's own default.
			get
			{
				if ( this.fileMenuArea.Settings.ShowIconArea != DefaultableBoolean.Default )
					return this.fileMenuArea.Settings.ShowIconArea == DefaultableBoolean.True;
				else
					return this.fileMenuArea.DefaultShowIconArea;
			}
		}

		#endregion // ShowIconAreaResolved

		#region ShowToolTipsResolved

		/// <summary>
		/// Gets an indication of whether the tooltips should be visible in the <see cref="ApplicationMenuAreaBase.RecentToolsMenuToolListTool"/>.
		/// </summary>
		public bool ShowToolTipsResolved
        {
			get
			{
				// HasSettings is checked first so an area with no settings object falls through to
				// the menu-wide value instead of reading Settings.
				if ( this.fileMenuArea.HasSettings && this.fileMenuArea.Settings.ShowToolTips != DefaultableBoolean.Default )
                {
                    return this.fileMenuArea.Settings.ShowToolTips == DefaultableBoolean.True;
                }
                else
                {
					if ( this.fileMenuArea.ToolbarsManager.MenuSettings.ShowToolTips != DefaultableBoolean.Default )
                    {
                        return this.fileMenuArea.ToolbarsManager.MenuSettings.ShowToolTips == DefaultableBoolean.True;
                    }
                    else
                    {
                        // Used only when both the area and the menu-wide value are Default.
                        return this.fileMenuArea.DefaultShowTooltips;
                    }
                }
			}
		}

		#endregion // ShowToolTipsResolved

		#region ToolDisplayStyleResolved

		/// <summary>
		/// Gets an indication of the <see cref="ToolDisplayStyle"/> to be used by the owning <see cref="ToolBase"/>.
		/// </summary>
		/// <seealso cref="BaseToolSettings.ToolDisplayStyle"/>
		/// <seealso cref="ToolDisplayStyle"/>
		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				// DefaultForToolType plays the role of "unset" here, so it may come back out of
				// this property when neither level sets a style.
				if ( this.fileMenuArea.Settings.ToolDisplayStyle != ToolDisplayStyle.DefaultForToolType )
                {
                    return this.fileMenuArea.Settings.ToolDisplayStyle;
                }
                else
                {
					if ( this.fileMenuArea.ToolbarsManager.MenuSettings.ToolDisplayStyle != ToolDisplayStyle.DefaultForToolType )
                    {
                        return this.fileMenuArea.ToolbarsManager.MenuSettings.ToolDisplayStyle;
                    }
                    else
                    {
                        return ToolDisplayStyle.DefaultForToolType;
                    }
                }
			}
		}

		#endregion // ToolDisplayStyleResolved

		#region UseLargeImagesResolved

		/// <summary>
		/// Gets an indication of whether to use large images in the menu items of the <see cref="ApplicationMenuAreaBase.RecentToolsMenuToolListTool"/>. 
		/// </summary>
		public bool UseLargeImagesResolved
        {
			// Like ShowIconArea, this skips the menu-wide settings and goes from the area value to
			// the area's default.
			get
			{
				if ( this.fileMenuArea.Settings.UseLargeImages != DefaultableBoolean.Default )
                {
                    return this.fileMenuArea.Settings.UseLargeImages == DefaultableBoolean.True;
                }
                else
                {
                    return this.fileMenuArea.DefaultUseLargeImages;
                }
            }
		}

		#endregion // UseLargeImagesResolved

		#endregion // Resolved Props

	}

	/// <summary>
	/// Contains the settings for an area of the application menu. 
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinToolbars.ApplicationMenuAreaSettingsResolved"/>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ApplicationMenuAreaSettings : SettingsBase, ISerializable
	{
		#region Member Variables

		private DefaultableBoolean					showIconArea;

		private LabelMenuDisplayStyle				labelDisplayStyle;

		#endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Both fields start at their enum's zero value, which is the state ShouldSerialize treats
        /// as default only if that value is Default.
        /// </summary>
        internal ApplicationMenuAreaSettings( object owner )
            : base( owner )
        {
        }

		#endregion // Constructor

        #region Serialization/Deserialization Methods

		/// <summary>
		/// Used internally to deserialize the object.
		/// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context of the serialization.</param>
        protected ApplicationMenuAreaSettings( SerializationInfo info, StreamingContext context )
            : base(info, context)
		{
            // Iterate through the serialized values, picking out the ones we know about and
            // then deserializing them into the appropriate members.
            //
            SerializationInfoEnumerator infoEnum = info.GetEnumerator( );

            // Unknown entry names are skipped, so extra or missing entries leave the matching
            // fields at their starting values.
            while ( infoEnum.MoveNext( ) )
            {
                SerializationEntry entry = infoEnum.Current;

                switch ( entry.Name )
                {
					case "ShowIconArea":
                        // The current field value is passed as the fallback for an entry that
                        // cannot be read.
                        this.showIconArea = (DefaultableBoolean) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.showIconArea );
                        break;

					case "LabelDisplayStyle":
                        this.labelDisplayStyle = (LabelMenuDisplayStyle) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( LabelMenuDisplayStyle ), this.labelDisplayStyle );
                        break;
				}
            }
        }

		#endregion // Serialization/Deserialization Methods

		#region BaseOverrides

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public override void Reset( )
		{
			// Resets go through the public setters, so each change raises its property
			// notification.
			base.Reset();

			this.ResetLabelDisplayStyle( );

			this.ResetShowIconArea();
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			// Only non-Default values are written; on load an absent entry leaves the field at its
			// starting value.
			if ( this.ShouldSerializeShowIconArea() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ShowIconArea", this.showIconArea );

			if ( this.ShouldSerializeLabelDisplayStyle( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "LabelDisplayStyle", this.labelDisplayStyle );

			base.GetObjectData(info, context);
		}

        /// <summary>
        /// Returns true if any of the properties on this object have non-default values.
        /// </summary>
        /// <returns>True if any of the properties on this object contain values that differ from their defaults. Otherwise false.</returns>
        protected internal override bool ShouldSerialize()
        {
            // True when the base has anything to save or either of this class's two values differs
            // from Default.
            return 	(
					base.ShouldSerialize() ||

						( this.ShouldSerializeLabelDisplayStyle( )	   ) ||

						( this.ShouldSerializeShowIconArea() ) );
        }

		#endregion // BaseOverrides

        #region Properties

		/// <summary>
		/// Gets or sets the <see cref="LabelMenuDisplayStyle"/> for the <see cref="ApplicationMenuAreaBase"/>.
		/// </summary>
		/// <seealso cref="LabelMenuDisplayStyle"/>
		/// <seealso cref="ApplicationMenuAreaSettings"/>
		/// <seealso cref="ApplicationMenuAreaSettingsResolved.LabelDisplayStyleResolved"/>
		/// <seealso cref="LabelMenuDisplayStyle"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ApplicationMenuAreaSettings_P_LabelDisplayStyle")]
		public LabelMenuDisplayStyle LabelDisplayStyle
		{
			get
			{
				return this.labelDisplayStyle;
			}

			set
			{
				// Setting the same value again neither validates nor notifies.
				if ( this.labelDisplayStyle != value )
				{
					// Values outside the enum are rejected before the field changes, so a bad
					// value leaves the old one in place.
					if ( !Enum.IsDefined( typeof( LabelMenuDisplayStyle ), value ) )
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_128"));	

					this.labelDisplayStyle = value;
					this.NotifyPropChange( PropertyIds.LabelDisplayStyle );
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="LabelDisplayStyle"/> property should be serialized.
		/// </summary>
		protected internal bool ShouldSerializeLabelDisplayStyle( )
		{
			return LabelMenuDisplayStyle.Default != this.labelDisplayStyle;
		}

		/// <summary>
		/// Reset <see cref="LabelDisplayStyle"/> property to its default value of <b>Default</b>.
		/// </summary>
		/// <seealso cref="LabelMenuDisplayStyle"/>
		/// <seealso cref="LabelDisplayStyle"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLabelDisplayStyle() 
		{
			this.LabelDisplayStyle = LabelMenuDisplayStyle.Default;
		}				

		/// <summary>
		/// Specifies whether the icon area of the owning <see cref="ApplicationMenuAreaBase"/> should be visible.
		/// </summary>
		/// <seealso cref="ToolbarsManager.MenuSettings"/>
		/// <seealso cref="ApplicationMenuAreaSettingsResolved.ShowIconAreaResolved"/>
		/// <seealso cref="DefaultableBoolean"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ApplicationMenuAreaSettings_P_DefaultableBoolean")]
		public DefaultableBoolean ShowIconArea
		{
			get
			{
				return this.showIconArea;
			}
			set
			{
				if ( this.showIconArea != value )
				{
					// Runs before validation and only for a real change, so a repeated assignment
					// never calls it.
					VerifyCanBeModified( );

					if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
						throw new InvalidEnumArgumentException(SR.GetString("InvalidDefaultableBooleanValue"));

					this.showIconArea = value;

					this.NotifyPropChange( PropertyIds.ShowIconArea );
				}
			}
		}

        /// <summary>
        /// Consulted by the PropertyGrid to determine whether the <see cref="ShowIconArea"/> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeShowIconArea( )
        {
            // Reads through the property getter, which returns the field unchanged.
            return DefaultableBoolean.Default != this.ShowIconArea;
        }

		/// <summary>
		/// Resets the <see cref="ShowIconArea"/> property to its default value of <b>DefaultableBoolean.Default</b>.
		/// </summary>
		/// <seealso cref="ApplicationMenuAreaSettings"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetShowIconArea()
		{
			this.ShowIconArea = DefaultableBoolean.Default;
		}

		#endregion // Properties

		#region ISerializable Members

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The explicit interface call forwards to the overridable method so subclasses add
			// their own entries.
			this.GetObjectData( info, context );
		}

		#endregion // ISerializable Members

    }
}
