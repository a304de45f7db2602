/*
 * Resolves the appearance of the press-and-hold indicator and the pan selection rectangle, first
 * from a component role's app styling and then from built-in defaults for whatever is still
 * requested. GetRole maps each of the two element types to a fixed role name, fetches that UIRole
 * from the component role and caches it in a two-slot array. VerifyCache empties that array
 * whenever the component role reports a different StyleManager or that manager's Version changes,
 * so a theme change leads to fresh lookups. ResolveAppearance applies the role only when the
 * resolution order uses styling, then runs the matching default method.
 */
using Infragistics.Win.AppStyling;
using System;
using System.Diagnostics;

namespace Infragistics.Win.Touch
{
    internal class GestureElementStyleInfo
    {
        /// <summary>
        /// Slot indexes into roleCache; RoleCount must stay one more than the highest index.
        /// </summary>
        private const int PressAndHoldIndicatorIndex = 0;
        private const int DragSelectionRectIndex = 1;
        private const int RoleCount = 2;

        private ComponentRole componentRole;

        // detect theme change
        private StyleManager styleManager;
        /// <summary>
        /// Snapshot of styleManager.Version taken when the cache was last reset, or int.MinValue
        /// when there was no manager.
        /// </summary>
        private int styleManagerVersion;

        /// <summary>
        /// Allocated lazily. Each slot stays null until its role is found, and the whole array is
        /// dropped when the style manager changes.
        /// </summary>
        private UIRole[] roleCache;

        #region Constructor

        internal GestureElementStyleInfo(ComponentRole componentRole)
        {
            this.componentRole = componentRole;
        }
        #endregion //Constructor

        #region Properties

        /// <summary>
        /// The cache is dirty when the role's current StyleManager differs from the stored one, or
        /// when the same manager's Version has moved. Example: the stored version is 3 and the
        /// manager now reports 4, so the cache is dirty.
        /// </summary>
        private bool IsCacheDirty
        {
            get
            {
                ComponentRole role = this.componentRole;

                if (role != null)
                {
                    // detect theme change
                    if (role.StyleManager != this.styleManager)
                        return true;

                    return this.styleManager != null && this.styleManagerVersion != this.styleManager.Version;
                }
                
                // Without a component role there is nothing to compare against, so the cache is
                // never reset.
                return false;
            }
        }
        #endregion //Properties

        #region Methods

        #region GetResolutionOrder
        private ResolutionOrderInfo GetResolutionOrder()
        {
            ComponentRole role = this.componentRole;

            // With no component role, the order falls back to ControlOnly.
            if (role == null)
                return new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

            return role.GetResolutionOrderInfo();
        }
        #endregion //GetResolutionOrder

        #region VerifyCache
        private void VerifyCache()
        {
            // Runs on every GetRole call, so a role cached under an earlier theme is not returned.
            if (this.IsCacheDirty)
            {
                this.roleCache = null;

                this.styleManager = this.componentRole != null ? this.componentRole.StyleManager : null;
                // Storing the new manager and version here keeps IsCacheDirty false until the next
                // change.
                this.styleManagerVersion = this.styleManager != null ? this.styleManager.Version : int.MinValue;
            }
        }
        #endregion //VerifyCache

        #region GetRole

        internal UIRole GetRole(Type elementType)
        {
            this.VerifyCache();

            // Allocated here rather than in VerifyCache, so both the first call and every reset
            // get a fresh array.
            if (this.roleCache == null)
                this.roleCache = new UIRole[RoleCount];

            int index;

            // Matching uses exact type equality, so a subclass of either element gets null here.
            if (elementType == typeof(PressAndHoldIndicatorUIElement))
                index = PressAndHoldIndicatorIndex;
            else
            if (elementType == typeof(SelectionRectangleUIElement))
                index = DragSelectionRectIndex;
            else
                return null; // not a supported element type

            // If a lookup yields null, the slot stays empty and the lookup is repeated on the next
            // call; with no component role the slot also stays null.
            if (this.roleCache[index] == null)
            {
                if (this.componentRole != null)
                {
                    string roleName = this.GetRoleName(index);
                    this.roleCache[index] = this.componentRole.GetRole(roleName);
                }
            }

            return this.roleCache[index];
        }

        private string GetRoleName(int index)
        {
            string name = null;
            switch (index)
            {
                case PressAndHoldIndicatorIndex:
                    name = "PressAndHoldGestureIndicator";
                    break;
                case DragSelectionRectIndex:
                    name = "PanGestureDragSelectionRectangle";
                    break;
                default:
                    // Reached only with an index other than the two slots; null is still returned
                    // as the name.
                    Debug.Fail("Unknown role type");
                    break;
            }

            return name;
        }
        #endregion //GetRole

        #region ResolveAppearance

        /// <summary>
        /// Called to resolve the appearance for a gesture related element using the styling information provided.
        /// </summary>
        /// <param name="element">The element for which to resolve the appearance</param>
        /// <param name="appearance">The data that has been resolved so far</param>
        /// <param name="requestedProps">The properties that should be resolved</param>
        public void ResolveAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (element == null)
                return;

            Type elementType = element.GetType();
            // A null role, from an unsupported element type or a missing component role, ends
            // resolution here, and the defaults are not applied either.
            UIRole role = this.GetRole(elementType);

            if (role == null)
                return;

            ResolutionOrderInfo info = this.GetResolutionOrder();

            // The role runs first, so any property it sets counts as already set and the default
            // methods below leave it alone.
            if(info.UseStyleBefore || info.UseStyleAfter)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Defaults are chosen by the same exact type checks that GetRole uses.
            if (elementType == typeof(PressAndHoldIndicatorUIElement))
                ResolveDefaultPressAndHoldIndicatorAppearance(ref appearance, ref requestedProps);
            else
            if (elementType == typeof(SelectionRectangleUIElement))
                ResolveDefaultSelectionRectangleAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Resolves the appearance info for the element using our default appearance
        /// </summary>
        /// <param name="appearance">The data that has been resolved so far</param>
        /// <param name="requestedProps">The properties that should be resolved</param>
        public static void ResolveDefaultPressAndHoldIndicatorAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Each block fills a property only when it is both requested and not yet set, and then
            // clears its request flag. Example: BackColor and BorderColor are requested and
            // BorderColor is already set. BackColor becomes FillColorLight and its flag is
            // cleared, while BorderColor keeps its value and stays in requestedProps.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = PressAndHoldIndicatorUIElement.FillColorLight;
                requestedProps &= ~(AppearancePropFlags.BackColor);
            }

            if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
            {
                appearance.BackColor2 = PressAndHoldIndicatorUIElement.FillColorDark;
                requestedProps &= ~(AppearancePropFlags.BackColor2);
            }

            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
            {
                appearance.BackGradientStyle = GradientStyle.Circular;
                requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
            }

            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = PressAndHoldIndicatorUIElement.BorderColor;
                requestedProps &= ~(AppearancePropFlags.BorderColor);
            }

            if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
            {
                // BackColorAlpha is set to UseAlphaLevel together with the AlphaLevel default
                // below, FillColorOpacity (96), so both transparency settings come from these
                // defaults.
                appearance.BackColorAlpha = Alpha.UseAlphaLevel;
                requestedProps &= ~(AppearancePropFlags.BackColorAlpha);
            }

            if ((requestedProps & AppearancePropFlags.AlphaLevel) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel))
            {
                appearance.AlphaLevel = PressAndHoldIndicatorUIElement.FillColorOpacity;
                requestedProps &= ~(AppearancePropFlags.AlphaLevel);
            }
        }

        /// <summary>
        /// Resolves the appearance info for the element using our default appearance
        /// </summary>
        /// <param name="appearance">The data that has been resolved so far</param>
        /// <param name="requestedProps">The properties that should be resolved</param>
        public static void ResolveDefaultSelectionRectangleAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Follows the same rule as the press-and-hold defaults, but with no second back color
            // and no gradient style.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = SelectionRectangleUIElement.SelectionRectFillColor;
                requestedProps &= ~(AppearancePropFlags.BackColor);
            }

            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = SelectionRectangleUIElement.SelectionRectBorderColor;
                requestedProps &= ~(AppearancePropFlags.BorderColor);
            }

            // As with the indicator, BackColorAlpha and AlphaLevel are set as a pair, here with
            // SelectionRectFillColorOpacity (96) as the level.
            if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
            {
                appearance.BackColorAlpha = Alpha.UseAlphaLevel;
                requestedProps &= ~(AppearancePropFlags.BackColorAlpha);
            }

            if ((requestedProps & AppearancePropFlags.AlphaLevel) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel))
            {
                appearance.AlphaLevel = SelectionRectangleUIElement.SelectionRectFillColorOpacity;
                requestedProps &= ~(AppearancePropFlags.AlphaLevel);
            }
        }
        #endregion //ResolveAppearance
        #endregion //Methods
    }
}
