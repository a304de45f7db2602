using System;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win;
namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    /// <summary>
    /// Metadata describing a UI Role.
    /// </summary>
    internal class UltraDesktopAlertRoleInfo : IComparable
    {
        private UltraDesktopAlertApplicationStylingRole identifier;
        private string roleName = String.Empty;
        private string baseRoleName = String.Empty;
        /// <summary>
        /// Null for roles that Populate does not list; UIRoleDefinition then throws, because
        /// ToRoleState rejects a null array.
        /// </summary>
        private RoleState[] roleStates;
        private SupportedRoleProperties supportedRoleProperties;
        private UIRoleDefinition uiRoleDefinition;

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraDesktopAlertRoleInfo"/> class.
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="roleName"></param>
        /// <param name="baseRoleName"></param>
        /// <param name="roleStates"></param>
        /// <param name="supportedRoleProperties"></param>
        public UltraDesktopAlertRoleInfo(UltraDesktopAlertApplicationStylingRole identifier, string roleName, string baseRoleName, RoleState[] roleStates, SupportedRoleProperties supportedRoleProperties)
        {
            this.identifier = identifier;
            this.roleName = roleName;
            this.baseRoleName = baseRoleName;
            this.roleStates = roleStates;
            this.supportedRoleProperties = supportedRoleProperties;
        }

        /// <summary>
        /// Returns the role identifer.
        /// </summary>
        public UltraDesktopAlertApplicationStylingRole Identifier
        {
            get { return this.identifier; }
        }

        /// <summary>
        /// Returns the name of the rold.
        /// </summary>
        public string Name
        {
            get { return this.roleName; }
        }

        /// <summary>
        /// Returns the name of the UI role from which these UI role properties will be inherited.
        /// </summary>
        public string BaseName
        {
            get { return this.baseRoleName; }
        }

        /// <summary>
        /// Returns a collection of <see cref="RoleState"/> types.
        /// </summary>
        public RoleState[] States
        {
            get { return this.roleStates; }
        }

        /// <summary>
        /// Returns a <see cref="UIRoleDefinition"/> that can be used to create a <see cref="UIRole"/>
        /// </summary>
        public UIRoleDefinition UIRoleDefinition
        {
            get 
            {
                // Created once and reused, so later reads return the same definition object.
                if (this.uiRoleDefinition == null)
                {
                    this.uiRoleDefinition = new UIRoleDefinition(this.Name,
                        this.BaseName, UltraDesktopAlertRoleInfo.ToRoleState(this.States),
                        this.SupportedRoleProperties);
                }

                return this.uiRoleDefinition; 
            }
        }

        /// <summary>
        /// Returns flags indicating the properties that are supported.
        /// </summary>
        public SupportedRoleProperties SupportedRoleProperties
        {
            get { return this.supportedRoleProperties; }
        }


        /// <summary>
        /// Converts a value to its friendly name counterpart.
        /// </summary>
        public static string ToName(UltraDesktopAlertApplicationStylingRole value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Converts a value to its integral counterpart.
        /// </summary>
        public static int ToInteger(UltraDesktopAlertApplicationStylingRole value)
        {
            return (int)value;
        }

        /// <summary>
        /// Returns a default <see cref="RoleState"/> based on the specified collection.
        /// </summary>
        /// <param name="roleStates"></param>
        /// <returns></returns>
        public static RoleState ToRoleState(RoleState[] roleStates)
        {
            // An empty array is allowed and gives a state of 0, meaning no states are flagged.
            if (roleStates == null)
                throw new ArgumentNullException();

            RoleState result = 0;

            // The states are combined as flags, e.g. Normal and HotTracked give Normal |
            // HotTracked.
            for (int i = 0; i < roleStates.Length; i++)
            {
                result |= roleStates[i];
            }

            return result;
        }  


        #region IComparable Members

        int IComparable.CompareTo(object value)
        {
            UltraDesktopAlertRoleInfo info = value as UltraDesktopAlertRoleInfo;
            if (null == info)
                throw new ArgumentException("UltraDesktopAlertRoleInfo's IComparable.CompareTo method called with an invalid object");

            // Reference equality is the only way to get 0; two distinct infos with the same
            // identifier compare as 1, so sorting order between duplicates is undefined.
            if (value == this)
                return 0;

            int rightVal = UltraDesktopAlertRoleInfo.ToInteger(info.Identifier);
            int leftVal = UltraDesktopAlertRoleInfo.ToInteger(this.Identifier);

            if (leftVal < rightVal)
                return -1;
            else
                return 1;
        }

        #endregion
    }
}
