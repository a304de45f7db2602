using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
    #region StyleSetSettings

    /// <summary>
    /// Represents the container for the styles.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class StyleSetSettings : KeyedSubObjectBase
    {
        #region Nested Types

        #region BasedOnTypeConverter

        /// <summary>
        /// Type converter for BasedOn: lists only the other style sets the raw data accepts as a
        /// base, so the grid cannot choose the set itself.
        /// </summary>
        private class BasedOnTypeConverter : TypeConverter
        {
            /// <summary>
            /// A list is offered only when a StyleSetSettings is being edited.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                if (context != null)
                    // if they are based on another style library let them specify the style set
                    if (context.Instance as StyleSetSettings != null)
                        return true;

                return false;
            }

            /// <summary>
            /// Exclusive, so only names from the list can be entered.
            /// </summary>
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            /// <summary>
            /// Skips a disposed set, whose owner may no longer hold it.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                List<String> list = new List<String>();
                StyleSetSettings styleSet = context == null ? null : context.Instance as StyleSetSettings;
                ApplicationStyleLibrary appStyle = styleSet == null ? null : styleSet.Owner;

                if (styleSet != null && appStyle != null && !styleSet.Disposed)
                {
                    // cycle the style sets looking for those that are OK to use
                    for (int i = 0; i < appStyle.StyleSets.Count; i++)
                    {
                        StyleSetSettings settings = appStyle.StyleSets[i];
                        // The set is excluded, and CanUseBasedOn makes the final decision on
                        // whether another set may serve as its base.
                        if (settings != styleSet && appStyle.Info.CanUseBasedOn(styleSet.Info, settings.Key))
                            list.Add(settings.Key);
                    }

                    list.Sort(StyleUtilities.StringComparer);
                }

                // there is always a null key
                list.Add(null);

                // The null entry goes last, unlike DefaultStyleSetNameConverter, which puts it
                // first.
                return new StandardValuesCollection(list);
            }
        }

        #endregion BasedOnTypeConverter

        #endregion Nested Types

        #region Member Variables
        private StyleSetInfo info;
        private ComponentStyleSettingsCollection componentStyles;
        private StyleSettingsCollection styles;
        private ApplicationStyleLibrary owner;
        private SharedObjectSettingsCollection sharedObjects;
		#endregion Member Variables

        #region Constructor
        /// <summary>
        /// The key starts as the raw name; from then on the Key setter keeps the two in step.
        /// </summary>
        internal StyleSetSettings(ApplicationStyleLibrary owner, StyleSetInfo info)
            : base(info.Name)
        {
            this.owner = owner;
            this.info = info;
        }
        #endregion Constructor

        #region Base Class Overrides
        /// <summary>
        /// Indicates the unique key that identifies this instance in the <see cref="StyleLibraryInfoCollection"/>.
        /// </summary>
        public override String Key
        {
            get { return base.Key; }

            // Setting the key also renames the raw set, so the saved document uses the new name.
            set
            {
                // The raw name is set first; if it throws, the key is left unchanged.
                this.info.Name = value;
                base.Key = value; 
            }
        }

        /// <summary>
        /// Left empty so a reset in the grid cannot clear the key and leave the raw name out of
        /// step with it.
        /// </summary>
        public override void ResetKey()
        {
            // prevent the key from being reset
        }

        /// <summary>
        /// Hidden from the grid and from IntelliSense; the value is kept only on the wrapper and is
        /// not written to the raw data.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override object Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        /// <summary>
        /// Returns the string representation for this instance.
        /// </summary>
        /// <returns>Returns the string representation for this instance.</returns>
        public override String ToString() { return this.Key; }
        #endregion Base Class Overrides

        #region Properties

        /// <summary>
        /// Gets the underlying information carrier.
        /// </summary>
        internal StyleSetInfo Info { get { return this.info; } }

        #region BasedOn
        /// <summary>
        /// Returns or sets the <see cref="StyleSetInfo.Name"/> of a <see cref="StyleSetInfo"/> this style uses as is base style.
        /// </summary>
        /// <remarks>This property is used to specify the <see cref="StyleSetInfo"/> this instance uses as its base.<br/>Any settings that are not explicitly specified in this instance default to the settings of the <see cref="BasedOn"/> instance.</remarks>
        [TypeConverter(typeof(BasedOnTypeConverter))]
        [DefaultValue(null)]
        public String BasedOn
        {
            get { return this.info.BasedOn; }
            set { this.info.BasedOn = value; }
        }
        #endregion BasedOn

        #region ComponentStyles
		/// <summary>
		/// Returns a collection of component styles contained in this <see cref="StyleSetSettings"/>.
		/// </summary>
		public ComponentStyleSettingsCollection ComponentStyles
		{
            // Component style wrappers are created on first use; Flush and ShouldSerialize skip
            // them while the collection is still null.
            get 
            { 
                if ( null == this.componentStyles)
                    this.componentStyles = new ComponentStyleSettingsCollection( this );

                return this.componentStyles;
            }
		}
		/// <summary>
		/// Determines if the ComponentStyles should be serialized.
		/// </summary>
		/// <returns>True if there are component styles defined.</returns>
		protected bool ShouldSerializeComponentStyles()
		{
			// A collection that was never created has nothing to write.
			if (this.componentStyles != null)
				return this.componentStyles.ShouldSerialize();
			return false;
		}

		/// <summary>
		/// Reset the ComponentStyles collection.
		/// </summary>
		public void ResetComponentStyles()
		{
			// Reset only clears a collection that already exists; it never creates one.
			if (this.componentStyles != null)
				this.componentStyles.Clear();
		}
		#endregion ComponentStyles
        
        #region Owner
		/// <summary>
		/// Returns the underlying <see cref="StyleLibraryInfo"/>.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ApplicationStyleLibrary Owner
		{
			get { return this.owner; }
		}
        #endregion Owner

        #region Generic

        #region ButtonStyle

		/// <summary>
		/// Indicates the <see cref="UIElementButtonStyle"/> to be applied to buttons that don't have a specific border style set. This property enables control of the overall look of the buttons.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the <b>ButtonStyle</b> property is set to one of the values other than <b>Default</b>, its value overrides that specified by the .NET Framework <see cref="System.Windows.Forms.Button.FlatStyle"/> property unless the <b>ButtonStyle</b> property is uses the <b>Default</b> value.</p>
		/// <p class="body">Note that this property is set on the root containing style and affects all components wherein the <see cref="StyleSetInfo"/> participates if its value is <b>Default</b>, however this can be overriden by setting the <see cref="UltraButton.ButtonStyle"/> appropriately.</p>
		/// </remarks>
		[DefaultValue(UIElementButtonStyle.Default), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_StyleSetSettings_P_ButtonStyle")]
        public UIElementButtonStyle ButtonStyle
		{
			get { return this.Info.ButtonStyle; }
			set { this.Info.ButtonStyle = value; }
		}
        #endregion ButtonStyle

        #region HeaderStyle

		/// <summary>
		/// Indicates the <see cref="HeaderStyle"/> to be applied to headers that do not have a specific border style set. This property enables control of the overall look of the headers.
		/// </summary>
		/// <remarks>
		/// <p class="body">Note that this property is set on the root containing role and affects all components wherein the Style participates if its value is <b>Default</b>, however this can be overriden by setting the <see cref="UltraButton.ButtonStyle"/> appropriately.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance"), DefaultValue(HeaderStyle.Default), LocalizedDescription("LD_StyleSetSettings_P_HeaderStyle")]
		public HeaderStyle HeaderStyle
		{
			get { return this.Info.HeaderStyle; }
			set { this.Info.HeaderStyle = value; }
		}
        #endregion HeaderStyle

        #region ResolutionOrder
        /// <summary>
        /// Returns or sets the <see cref="ResolutionOrder"/> for the specified resources or <see cref="ComponentRoleInfo"/> to be resolved from.
        /// </summary>
        /// <remarks>This property is used to specify whether a specific <see cref="ComponentRoleInfo"/> uses the parent <see cref="ComponentRoleInfo.RoleName"/> style if a specified resource can not be found.</remarks>
        [DefaultValue(ResolutionOrder.Default), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_StyleSetSettings_P_ResolutionOrder")]
        public ResolutionOrder ResolutionOrder
        {
            get { return this.Info.ResolutionOrder; }
            set { this.Info.ResolutionOrder = value; }
        }
        #endregion ResolutionOrder

        #region RoleStyles
		/// <summary>
		/// Returns a collection of role styles contained in this <see cref="StyleSetSettings"/>.
		/// </summary>
		public StyleSettingsCollection RoleStyles
		{
            get 
            {
                // Created on first use, like ComponentStyles.
                if ( null == this.styles )
                    this.styles = new StyleSettingsCollection( this );

                return this.styles;
            }
		}

		/// <summary>
		/// Determines if the RoleStyles should be serialized.
		/// </summary>
		/// <returns>True if there are role styles defined.</returns>
		protected bool ShouldSerializeRoleStyles()
		{
			if (this.styles != null)
				return this.styles.ShouldSerialize();
			return false;
		}

		/// <summary>
		/// Reset the RoleStyles collection.
		/// </summary>
		public void ResetRoleStyles()
		{
			if (this.styles != null)
				this.styles.Clear();
		}
		#endregion RoleStyles

        #region SharedObjects
		/// <summary>
		/// Returns the collection of <see cref="SharedObjectInfo"/> objects to share.
		/// </summary>
		public SharedObjectSettingsCollection SharedObjects
		{
			get
			{
				// Created on first use.
				if (this.sharedObjects == null)
					this.sharedObjects = new SharedObjectSettingsCollection(this);

				return this.sharedObjects;
			}
		}

		/// <summary>
		/// Determines if the SharedObjects should be serialized.
		/// </summary>
		/// <returns>True if there are shared objects defined.</returns>
		protected bool ShouldSerializeSharedObjects()
		{
			if (this.sharedObjects != null)
				return this.sharedObjects.ShouldSerialize();
			return false;
		}

		/// <summary>
		/// Reset the SharedObjects collection.
		/// </summary>
		public void ResetSharedObjects()
		{
			if (this.sharedObjects != null)
				this.sharedObjects.Clear();
		}
		#endregion SharedObjects

        #region UseFlatMode

		/// <summary>
		/// Indicates how the user interface appearance should be determined.
		/// </summary>
		/// <remarks>
		/// <p class="body">The UltraButton control supports hot-tracking Xp style, multi-state buttons that can be configured to show appropriate visual feedback for different states. When a button uses the hot-tracking (Xp) feature, and the mouse hovers over the button, the picture changes to image feedback that indicates that the button was pressed. In addition, when the mouse is moved over a button, the border and text of buttons that have the <b>UseFlatMode</b> property of the button set to <b>True</b> will be highlighted and a focusrect will be drawn around the edge of the button. Changes to color and border appearance of a control when the mouse hovers over it is an effect we refer to as <i>hover</i>. <mentionedItems><see cref="StyleSettingsBase.UIElementState"/></mentionedItems></p>
		/// </remarks>
		[DefaultValue(DefaultableBoolean.Default), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_StyleSetSettings_P_UseFlatMode")]
		public DefaultableBoolean UseFlatMode
		{
			get { return this.info.UseFlatMode; }
			set { this.info.UseFlatMode = value; }
		}
        #endregion UseFlatMode

        #region UseOsThemes

		/// <summary>
		/// Indicates whether controls should apply a user interface appearance using XP Themes when XP themes are enabled. When the <b>UseOSThemes</b> property is set to <b>False</b>, the control will not draw appearance using XP visual styles.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>When controls use XP visual styles, some content may be drawn by the OS and not where a component has been placed in the <see cref="ApplicationStyleLibrary"/>.</p>
		/// </remarks>
		[DefaultValue(DefaultableBoolean.Default), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_StyleSetSettings_P_UseOsThemes")]
		public DefaultableBoolean UseOsThemes
		{
			get { return this.info.UseOsThemes; }
			set { this.info.UseOsThemes = value; }
		}
        #endregion UseOsThemes

        #region ViewStyle

		/// <summary>
		/// Returns or sets a value that determines the appearance of controls and components that support Microsoft Office 2000 and Microsoft Office XP style UI features.
		/// </summary>
		/// <remarks>This property is used to specify the level of Microsoft Office 2000 or XP style UI look is used in UI elements such as tabs in the <see cref="Infragistics.Win.UltraWinTabControl.UltraTabControl"/>.</remarks>
		[DefaultValue(ViewStyle.Default), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_StyleSetSettings_P_ViewStyle")]
		public ViewStyle ViewStyle
		{
			get { return this.Info.ViewStyle; }
			set { this.Info.ViewStyle = value; }
		}
        #endregion ViewStyle

		#region CheckBoxGlyphInfo

		/// <summary>
		/// Determines the glyph that will be used to draw the CheckBoxes when CheckBox are embedded into components.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="CheckBoxGlyphInfo"/> property allows for specifying the look of the CheckBox when they're embedded.</p>
		/// <p class="body">Also, when set to <b>Null(Nothing in VB)</b>, the <see cref="CheckBoxGlyphInfo"/> defaults to the one that is assigned to the <b>Office2007UltraWinToolbars.ThemeGlyphs.CheckBoxGlyphInfo</b> property of the export component.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance"), DefaultValue(null), LocalizedDescription("LD_StyleSetSettings_P_CheckBoxGlyphInfo"), Editor("Infragistics.Win.SupportDialogs.Glyphs.Design.CheckBoxGlyphInfoUITypeEditor, Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public GlyphInfoBase CheckBoxGlyphInfo
		{
			get
			{
				return this.Info.CheckBoxGlyphInfo;
			}

			set
			{
				this.Info.CheckBoxGlyphInfo = value;
			}
		}
		#endregion //CheckBoxGlyphInfo
		


		#region RadioButtonGlyphInfo

		/// <summary>
		/// RadioButtonGlyph.
		/// </summary>
		/// <seealso cref="RadioButtonGlyphInfo"/>
		[LocalizedCategory("LC_Appearance"), DefaultValue(null), LocalizedDescription("LD_StyleSetSettings_P_RadioButtonGlyphInfo"), Editor("Infragistics.Win.SupportDialogs.Glyphs.Design.RadioButtonGlyphInfoUITypeEditor, Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public GlyphInfoBase RadioButtonGlyphInfo
		{
			get
			{
				return this.Info.RadioButtonGlyphInfo;
			}

			set
			{
				this.Info.RadioButtonGlyphInfo = value;
			}
		}
		#endregion //RadioButtonGlyphInfo
        
		#endregion Generic

        #endregion Properties

        #region Methods

        #region AddTargetComponent

        /// <summary>
        /// Registers a <see cref="ComponentRoleInfo"/> to have the style set applied.
        /// </summary>
        /// <param name="componentRoleName">Name of a <see cref="ComponentRoleInfo"/>.</param>
        /// <remarks>
        /// <p class="body">Once registered to be styled by a component role (e.g. Grid), the style set will be used on all instances of the registered <see cref="ComponentRoleInfo"/>. Multiple style sets can be registered to a single <see cref="ComponentRoleInfo"/>.</p>
        /// <p class="body">Inheritance works in the following way. If more than one style set registers itself for the same <see cref="ComponentRoleInfo"/>, the style set with the highest <see cref="StyleSetSettings"/> will be used. An example would be if both Office2003 and Office2007 registered themselves for the UltraGrid, and Office2007 had a higher priority, the UltraGrid would be styled using the Office2007 style set. Styles specified at sub levels in the design hierarchy will override those specified at higher levels.</p>
        /// </remarks>
        public void AddTargetComponent(String componentRoleName)
        {
            // Only the raw data is changed; the wrapper keeps no copy of its targets.
            this.Info.AddTargetComponent(componentRoleName);
        }
        #endregion AddTargetComponent

	
        #region Flush

        /// <summary>
        /// Writes pending edits from the child collections into the raw set; collections never
        /// created have nothing pending.
        /// </summary>
        internal void Flush()
        {
            // write pending changes
            if (this.componentStyles != null)
                this.componentStyles.Flush();

            if (this.styles != null)
                this.styles.Flush();

            if (this.sharedObjects != null)
                this.sharedObjects.Flush();
        }

        #endregion Flush

        #region GetTargetComponents

        /// <summary>
        /// Returns the set of components this <see cref="StyleSetSettings"/> has been associated with.
        /// </summary>
        /// <returns>Array of names of <see cref="ComponentRoleInfo"/>.</returns>
        /// <remarks>
        /// <p class="body">Once registered to be styled by a component role (e.g. Grid), the style set will be used on all instances of the registered <see cref="ComponentRoleInfo"/>.</p>
        /// <p class="body">Inheritance works in the following way. If more than one style set registers itself for the same <see cref="ComponentRoleInfo"/>, the style set with the highest <see cref="StyleSetSettings"/> will be used. An example would be if both Office2003 and Office2007 registered themselves for the UltraGrid, and Office2007 had a higher priority, the UltraGrid would be styled using the Office2007 style set. Styles specified at sub levels in the design hierarchy will override those specified at higher levels.</p>
        /// </remarks>
        public String[] GetTargetComponents()
        {
            // The array comes straight from the raw data.
            return this.Info.GetTargetComponents();
        }
        #endregion GetTargetComponents

        #region RemoveAllTargetComponents
        /// <summary>
        /// Removes an association with a <see cref="ComponentRoleInfo"/> to have the style set applied.
        /// </summary>
        /// <remarks>
        /// <p class="body">Once registered to be styled by a component role (e.g. Grid), the style set will be used on all instances of the registered component role.</p>
        /// <p class="body">Inheritance works in the following way. If more than one style set registers itself for the same <see cref="ComponentRoleInfo"/>, the style set with the highest <see cref="StyleSetSettings"/> will be used. An example would be if both Office2003 and Office2007 registered themselves for the UltraGrid, and Office2007 had a higher priority, the UltraGrid would be styled using the Office2007 style set. Styles specified at sub levels in the design hierarchy will override those specified at higher levels.</p>
        /// </remarks>
        public void RemoveAllTargetComponents()
        {
            this.Info.RemoveAllTargetComponents();
        }
        #endregion RemoveAllTargetComponents

        #region RemoveTargetComponent
        /// <summary>
        /// Removes an association with a <see cref="ComponentRoleInfo"/> to have the style set applied.
        /// </summary>
        /// <param name="componentRoleName">Name of a <see cref="ComponentRoleInfo"/>.</param>
        /// <remarks>
        /// <p class="body">Once registered to be styled by a component role (e.g. Grid), the style set will be used on all instances of the registered <see cref="ComponentRoleInfo"/>.</p>
        /// <p class="body">Inheritance works in the following way. If more than one style set registers itself for the same <see cref="ComponentRoleInfo"/>, the style set with the highest <see cref="StyleSetSettings"/> will be used. An example would be if both Office2003 and Office2007 registered themselves for the UltraGrid, and Office2007 had a higher priority, the UltraGrid would be styled using the Office2007 style set. Styles specified at sub levels in the design hierarchy will override those specified at higher levels.</p>
        /// </remarks>
        public void RemoveTargetComponent(String componentRoleName)
        {
            this.Info.RemoveTargetComponent(componentRoleName);
        }
        #endregion RemoveTargetComponent

        #region ShouldSerialize
        /// <summary>
        /// Returns true if any of the properties have a value that needs to be serialized.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method is used to optimize the size of serialized file by only writing values that have been set to a value other than that assigned at design-time.</p>
        /// </remarks>
        /// <returns>Returns true if any of the properties have a value that needs to be serialized.</returns>
        public Boolean ShouldSerialize()
        {
            // Looks only at the raw data; edits still pending in the child collections are not
            // counted until Flush.
            return this.info.ShouldSerialize();
        }
        #endregion ShouldSerialize

        #endregion Methods

    }
    #endregion StyleSetSettings
}
