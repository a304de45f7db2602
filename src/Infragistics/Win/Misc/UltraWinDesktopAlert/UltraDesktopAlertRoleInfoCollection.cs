/*
 * Builds metadata for every member of UltraDesktopAlertApplicationStylingRole: its role name, the
 * role it inherits from, its allowed states and its supported properties. The entries are kept in
 * ascending order of each member's integer value. The constructor calls Populate, which fills the
 * list and sorts it with this class as the comparer. UltraDesktopAlertRole keeps one lazily
 * created instance. RoleNames feeds both that role's GetRoleNames and the RelatedRoles of the
 * ComponentRoleDefinition, while UIRoleDefinitions turns each entry into the definition used to
 * create a UIRole.
 */
using System;
using System.Collections;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win;
namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    /// <summary>
    /// A collection of <see cref="UltraDesktopAlertRoleInfo"/> elements that are sortable by <see cref="UltraDesktopAlertApplicationStylingRole"/>.
    /// </summary>
    internal class UltraDesktopAlertRoleInfoCollection : CollectionBase, IComparer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UltraDesktopAlertRoleInfoCollection"/> class.
        /// </summary>
        public UltraDesktopAlertRoleInfoCollection()
        {
            // Populate must finish before any indexer runs, because the indexers read InnerList
            // without any checks.
            this.Populate();
        }

        /// <summary>
        /// Indexer accepting a <see cref="UltraDesktopAlertApplicationStylingRole"/>.
        /// </summary>
        /// <param name="role"><see cref="UltraDesktopAlertApplicationStylingRole"/> to resolve to a <see cref="UltraDesktopAlertRoleInfo"/> instance.</param>
        /// <returns>A <see cref="UltraDesktopAlertRoleInfo"/> element.</returns>
        public UltraDesktopAlertRoleInfo this[UltraDesktopAlertApplicationStylingRole role]
        {
            get
            {
                // The position equals the role's integer value, which is correct only while the
                // members are numbered 0, 1, 2 and so on with no gaps. A value out of range throws
                // from ArrayList.
                int val = UltraDesktopAlertRoleInfo.ToInteger(role);
                return this.InnerList[val] as UltraDesktopAlertRoleInfo;
            }
        }

        /// <summary>
        /// Indexer accepting a <see cref="UltraDesktopAlertRoleInfo"/> index.
        /// </summary>
        /// <param name="index">The index of the <see cref="UltraDesktopAlertRoleInfo"/> to return.</param>
        /// <returns>A <see cref="UltraDesktopAlertRoleInfo"/> element.</returns>
        public UltraDesktopAlertRoleInfo this[int index]
        {
            get
            {
                return this.InnerList[index] as UltraDesktopAlertRoleInfo;
            }
        }

        /// <summary>
        /// Sorts the collection elements using the <see cref="IComparer"/> interface.
        /// </summary>
        private void Sort()
        {
            this.InnerList.Sort(this);
        }

        /// <summary>
        /// Fills the collection with known elements 
        /// </summary>
        private void Populate()
        {
            Array values = Enum.GetValues(typeof(UltraDesktopAlertApplicationStylingRole));
            int count = values.Length;

            this.InnerList.Clear();
            for (int i = 0; i < count; i++)
            {
                UltraDesktopAlertApplicationStylingRole role = (UltraDesktopAlertApplicationStylingRole)values.GetValue(i);
                string name = UltraDesktopAlertRoleInfo.ToName(role);
                // Every role starts out deriving from Base, with no states and no supported
                // properties. The switch below changes only the base and the states, so
                // SupportedRoleProperties stays None for every role built here.
                string baseRole = "Base";
                // A member that has no case keeps null states, and reading UIRoleDefinitions would
                // then throw ArgumentNullException from ToRoleState, so each new enum member needs
                // a case.
                RoleState[] roleStates = null;
                SupportedRoleProperties supproledProps = SupportedRoleProperties.None;

                switch (role)
                {
                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertLink:
                        // DesktopAlertLink derives from the shared Link role. The caption, text
                        // and footer link roles below derive from DesktopAlertLink, which forms a
                        // chain such as DesktopAlertCaptionLink to DesktopAlertLink to Link.
                        baseRole = "Link";
                        roleStates = new RoleState[] { RoleState.Normal, RoleState.HotTracked };
                        break;

                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertCaptionLink:
                        UltraDesktopAlertApplicationStylingRole baseRoleValue = UltraDesktopAlertApplicationStylingRole.DesktopAlertLink;
                        // ToString gives the member name, which is the same name ToName gives the
                        // DesktopAlertLink entry itself, so this base name points at an entry in
                        // this same collection.
                        baseRole = baseRoleValue.ToString();
                        roleStates = new RoleState[] { RoleState.Normal, RoleState.HotTracked };
                        break;
                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertTextLink:
                        UltraDesktopAlertApplicationStylingRole baseRoleValue2 = UltraDesktopAlertApplicationStylingRole.DesktopAlertLink;
                        baseRole = baseRoleValue2.ToString();
                        roleStates = new RoleState[] { RoleState.Normal, RoleState.HotTracked };
                        break;
                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertFooterTextLink:
                        UltraDesktopAlertApplicationStylingRole baseRoleValue3 = UltraDesktopAlertApplicationStylingRole.DesktopAlertLink;
                        baseRole = baseRoleValue3.ToString();
                        roleStates = new RoleState[] { RoleState.Normal, RoleState.HotTracked };
                        break;

                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertButton:
                        baseRole = "Button";
                        // Buttons accept Pressed as well as Normal and HotTracked; ToRoleState
                        // later ORs these into one flags value for the UIRoleDefinition.
                        roleStates = new RoleState[] { RoleState.Normal, RoleState.HotTracked, RoleState.Pressed };
                        break;
                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertCloseButton:
                        baseRole = "Button";
                        roleStates = new RoleState[] { RoleState.Normal, RoleState.HotTracked, RoleState.Pressed };
                        break;
                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertDropDownButton:
                        // The drop-down button derives from DropDownButton, while the alert, close
                        // and pin buttons derive from Button.
                        baseRole = "DropDownButton";
                        roleStates = new RoleState[] { RoleState.Normal, RoleState.HotTracked, RoleState.Pressed };
                        break;
                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertPinButton:
                        baseRole = "Button";
                        roleStates = new RoleState[] { RoleState.Normal, RoleState.HotTracked, RoleState.Pressed };
                        break;

                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertGripArea:
                        baseRole = "Base";
                        // The grip, caption and control area roles accept only the Normal state.
                        roleStates = new RoleState[] { RoleState.Normal };
                        break;

                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertCaptionArea:
                        baseRole = "Base";
                        roleStates = new RoleState[] { RoleState.Normal };
                        break;

                    case UltraDesktopAlertApplicationStylingRole.DesktopAlertControlArea:
                        baseRole = "ControlArea";
                        roleStates = new RoleState[] { RoleState.Normal };
                        break;
                }

                this.InnerList.Add(new UltraDesktopAlertRoleInfo(role, name, baseRole, roleStates, supproledProps));
            }

            // Sorting by identifier integer is what lets the enum indexer use that value as the
            // list position.
            this.Sort();
        }

        /// <summary>
        /// Returns an array of role names.
        /// </summary>
        public string[] RoleNames
        {
            get 
            {
                int count = this.Count;
                string[] roles = new string[count];

                for (int i = 0; i < count; i++)
                {
                    // Names come out in sorted order, and a new array is built on each call;
                    // UltraDesktopAlertRole caches the first array it receives.
                    roles[i] = this[i].Name;
                }

                return roles;
            }
        }

        /// <summary>
        /// Returns an array of <see cref="UIRoleDefinition"/> instances
        /// </summary>
        public UIRoleDefinition[] UIRoleDefinitions
        {
            get
            {
                int count = this.Count;
                UIRoleDefinition[] roleDefinitions = new UIRoleDefinition[count];

                for (int i = 0; i < count; i++)
                {
                    // Each entry creates its UIRoleDefinition on the first read and reuses it
                    // after that, so repeated calls return the same definition objects.
                    roleDefinitions[i] = this[i].UIRoleDefinition;
                }

                return roleDefinitions;
            }
        }

        #region IComparer Members
        int IComparer.Compare(object x, object y)
        {
            IComparable comparableX = x as UltraDesktopAlertRoleInfo;
            IComparable comparableY = y as UltraDesktopAlertRoleInfo;

            // Anything that is not an entry compares as equal. Otherwise the entry's CompareTo
            // orders by identifier integer and returns 0 only for the same instance.
            if (comparableX == null || comparableY == null)
                return 0;

            return comparableX.CompareTo(comparableY);
        }
        #endregion
    }
}
