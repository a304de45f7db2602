using System;
using System.ComponentModel;
using System.Diagnostics;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win;
namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    /// <summary>
    /// The UI role for an <see cref="UltraDesktopAlert"/> when using the ApplicationStyling infrastructure.
    /// </summary>
    /// <seealso cref="UIRole"/>
    /// <seealso cref="UltraDesktopAlert.ComponentRole"/>
    /// <seealso cref="ComponentRoleDefinition"/>
    public class UltraDesktopAlertRole : ComponentRole
    {
        /// <summary>
        /// Name passed to the base ComponentRole and to the ComponentRoleDefinition, so both
        /// describe the same component role.
        /// </summary>
        internal const string ultraDesktopAlertRoleName = "UltraDesktopAlert";

        private UltraDesktopAlert desktopAlert;
        private string[] cachedRoleNames;

        /// <summary>
        /// Shared by every alert instance and built lazily on first access; the getters take no
        /// lock, so two threads touching them first could each build a collection.
        /// </summary>
        private static UltraDesktopAlertRoleInfoCollection roles;
        private static UltraDesktopAlertCustomPropertyInfoCollection customProperties;

        /// <summary>
        /// Captured once per role at construction, so every alert marshals style changes through
        /// the same shared object.
        /// </summary>
        private ISynchronizeInvoke synchronizingObject = DrawUtility.SynchronizingObject;

        /// <summary>
        /// Initializes a new instance of an <see cref="UltraDesktopAlertRole"/>
        /// </summary>
        /// <param name="desktopAlert">The owning <see cref="UltraDesktopAlert"/></param>
        public UltraDesktopAlertRole(UltraDesktopAlert desktopAlert)
            : base(desktopAlert, ultraDesktopAlertRoleName)
        {
            this.desktopAlert = desktopAlert;

            // One cache slot per custom property; GetPropertyValue passes the property's integer
            // value as the slot index, so the enum values must stay dense from zero.
            this.PropertiesCacheCount = UltraDesktopAlertRole.CustomProperties.Count;
        }

        /// <summary>
        /// Returns a reference to the owning <see cref="UltraDesktopAlert"/> control.
        /// </summary>
        /// <value>An <see cref="UltraDesktopAlert"/> object.</value>
        public UltraDesktopAlert DesktopAlert
        {
            get { return this.desktopAlert; }
        }

        /// <summary>
        /// Returns a collection of known <see cref="UltraDesktopAlertRoleInfo"/> instances.
        /// </summary>
        internal static UltraDesktopAlertRoleInfoCollection Roles
        {
            // The first call runs Populate, which enumerates every role value and sorts the list.
            get
            {
                if (UltraDesktopAlertRole.roles == null)
                {
                    UltraDesktopAlertRole.roles = new UltraDesktopAlertRoleInfoCollection();
                }

                return UltraDesktopAlertRole.roles;
            }
        }

        /// <summary>
        /// Returns a collection of known <see cref="UltraDesktopAlertCustomPropertyInfo"/> instances.
        /// </summary>
        internal static UltraDesktopAlertCustomPropertyInfoCollection CustomProperties
        {
            get
            {
                if (UltraDesktopAlertRole.customProperties == null)
                {
                    UltraDesktopAlertRole.customProperties = new UltraDesktopAlertCustomPropertyInfoCollection();
                }


                return UltraDesktopAlertRole.customProperties;
            }
        }

        /// <summary>
        /// The <see cref="SynchronizingObject"/> is used to marshal style changes to <see cref="System.Windows.Forms.Control"/> that do not natively support
        /// <see cref="ComponentRole">ApplicationStyling</see>. By default, this is a static instance of the<see cref="System.Windows.Forms.Control"/> class that is not
        /// associated with an <see cref="IntPtr"/>.
        /// </summary>
        protected override ISynchronizeInvoke SynchronizingObject
        {
            get { return this.synchronizingObject; }
        }

        /// <summary>
        /// Raises the <see cref="ComponentRole.StyleChanged"/> event.
        /// </summary>
        protected override void OnStyleChanged()
        {
        }

        /// <summary>
        /// Built once per role instance and reused, so roles added to the enum after the first call
        /// are not reflected in this array.
        /// </summary>
        protected override string[] GetRoleNames()
        {
            if (this.cachedRoleNames == null)
            {
                this.cachedRoleNames = UltraDesktopAlertRole.Roles.RoleNames;
            }

            return this.cachedRoleNames;
        }

        /// <summary>
        /// Only HotTracked is mapped; any other flag, or none, yields RoleState.Normal.
        /// </summary>
        internal static RoleState ToRoleState(FormattedTextUIState state)
        {
            RoleState roleState = RoleState.Normal;
            if ((state & FormattedTextUIState.HotTracked) == FormattedTextUIState.HotTracked)
                roleState = RoleState.HotTracked;

            return roleState;
        }

        /// <summary>
        /// Only HotTracked is mapped, so a pressed button without hot tracking still resolves as
        /// Normal.
        /// </summary>
        internal static RoleState ToRoleState(ButtonUIState state)
        {
            RoleState roleState = RoleState.Normal;
            if ((state & ButtonUIState.HotTracked) == ButtonUIState.HotTracked)
                roleState = RoleState.HotTracked;

            return roleState;
        }

        /// <summary>
        /// Any value other than Caption or Text falls through to the footer link role; in release
        /// builds the assert is gone and no error is raised.
        /// </summary>
        internal static UltraDesktopAlertApplicationStylingRole ToRoleId(DesktopAlertLinkType linkType)
        {
            switch (linkType)
            {
                case DesktopAlertLinkType.Caption:
                    return UltraDesktopAlertApplicationStylingRole.DesktopAlertCaptionLink;
                case DesktopAlertLinkType.Text:
                    return UltraDesktopAlertApplicationStylingRole.DesktopAlertTextLink;
            }

            Debug.Assert(linkType == DesktopAlertLinkType.FooterText, "An unsupportedAnimationStyle was specified.");
            return UltraDesktopAlertApplicationStylingRole.DesktopAlertFooterTextLink;
        }


        /// <summary>
        /// Any value other than the three listed falls through to the pin button role, including
        /// unexpected values in release builds.
        /// </summary>
        internal static UltraDesktopAlertApplicationStylingRole ToRoleId(DesktopAlertButtonType buttonType)
        {
            switch (buttonType)
            {
                case DesktopAlertButtonType.AlertButton:
                    return UltraDesktopAlertApplicationStylingRole.DesktopAlertButton;
                case DesktopAlertButtonType.CloseButton:
                    return UltraDesktopAlertApplicationStylingRole.DesktopAlertCloseButton;
                case DesktopAlertButtonType.DropDownButton:
                    return UltraDesktopAlertApplicationStylingRole.DesktopAlertDropDownButton;
            }

            Debug.Assert(buttonType == DesktopAlertButtonType.PinButton, "An unsupportedAnimationStyle was specified.");
            return UltraDesktopAlertApplicationStylingRole.DesktopAlertPinButton;
        }


        /// <summary>
        /// Returns the resolved value of the specified AppStyling custom property.
        /// </summary>
        /// <param name="property">The custom property whose value is being requested</param>
        /// <param name="actualPropertyValue">The actual property value (for complexity).</param>
        /// <returns>An object that represents the resolved value of the custom property.</returns>
        /// <remarks>Setting this to a value of null will revert back to the ultimate default value.</remarks>
        /// <exception cref="IndexOutOfRangeException">Property is not a valid member of the <see cref="UltraDesktopAlertApplicationStylingCustomProperty"/> enumeration.</exception>
        internal object GetPropertyValue(UltraDesktopAlertApplicationStylingCustomProperty property, object actualPropertyValue)
        {
            object val = null;

            // A cache hit returns at once; only a miss asks the component role to resolve the
            // value and store it in the slot for this property.
            if (this.GetCachedProperty(UltraDesktopAlertCustomPropertyInfo.ToInteger(property), out val))
            {
                return val;
            }
            else
            {
                // Indexing by enum value assumes the sorted list position equals the enum's
                // integer value; see the collection's Populate.
                UltraDesktopAlertCustomPropertyInfo info = UltraDesktopAlertRole.CustomProperties[property];
                return info.CacheProperty(this.desktopAlert, actualPropertyValue);
            }
        }

        /// <summary>
        /// Initializes a static instance of <see cref="ComponentRoleDefinition"/> for use populating role metadata.
        /// </summary>
        /// <returns>An populated <see cref="ComponentRoleDefinition"/> object.</returns>
        internal static ComponentRoleDefinition GetComponentRoleDefinition()
        {
            // Scrollbars are declared unused and tooltips used, so the styling infrastructure
            // offers only the matching settings for this component.
            ComponentRoleDefinition def = new ComponentRoleDefinition(
                ultraDesktopAlertRoleName, typeof(UltraDesktopAlert));
            def.RelatedRoles = UltraDesktopAlertRole.Roles.RoleNames;
            def.UsesScrollbars = false;
            def.UsesToolTips = true;

            def.CustomProperties = UltraDesktopAlertRole.CustomProperties.AppStyleProperties;

            // Only these component-level settings are exposed to style libraries; the remaining
            // ones are left out of the definition.
            def.SupportedProperties = SupportedComponentProperties.ButtonStyle
                | SupportedComponentProperties.UseOsThemes
                | SupportedComponentProperties.UseFlatMode
                | SupportedComponentProperties.ResolutionOrder;
            
            return def;
        }
    }
}
