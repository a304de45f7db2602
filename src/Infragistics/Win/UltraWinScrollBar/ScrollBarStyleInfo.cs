/*
 * Resolves and caches the style-driven settings of one scroll bar element: button style, arrow
 * style, min/max visibility, minimum thumb size, view style, and bar and arrow sizes. It also
 * builds the appearance data for each piece of the bar. Every resolved getter calls VerifyCache
 * first. VerifyCache compares the component role's StyleManager reference and Version with the
 * stored pair, and on a change it empties both the ten property slots and the per-item role cache.
 * Roles come from GetRole, which maps a ScrollBarItem to a name from GetRoleNames and rewrites
 * vertical names for horizontal bars. ResolveAppearance stacks pressed, hot-tracked, view-style,
 * look and Windows 8 or Office 2013 layers in that order. Before writing, the view-style helpers
 * check HasPropertyBeenSet and requestedProps, or call AppearanceBase.ShouldResolve, so a property
 * filled by an earlier layer is kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Windows.Forms.VisualStyles;

using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinScrollBar
{
    /// <summary>
    /// Utility class that calculates and caches resolved properties
    /// </summary>
    internal class ScrollBarStyleInfo
    {
        // Instance fields
        private ScrollBarUIElement scrollBarElement;
        /// <summary>
        /// Captured once in the constructor. A role change on the element after construction is not
        /// picked up here; only StyleManager and Version changes on this role are.
        /// </summary>
        private ComponentRole componentRole;
        /// <summary>
        /// The StyleManager seen through componentRole when the cache was last rebuilt.
        /// IsCacheDirty compares it by reference. It starts as null, so when the role reports a
        /// non-null manager, the first getter call finds the cache dirty and VerifyCache records
        /// that manager.
        /// </summary>
        private StyleManager styleManager;
        /// <summary>
        /// The Version that styleManager had when the cache was last rebuilt. If the same manager
        /// object later reports a different Version, IsCacheDirty returns true and every slot and
        /// role is resolved again on the next read.
        /// </summary>
        private int styleManagerVersion;
        /// <summary>
        /// Indexed by (int)ScrollBarItem. It is sized to 16, the length of the GetRoleNames array,
        /// so every item value must stay below 16.
        /// </summary>
        private UIRole[] roleCache;
        /// <summary>
        /// Holds one boxed value per property constant below, at the constant's index.
        /// GetCachedProperty reports through its return value whether a slot has been filled. So
        /// each getter runs its resolver once per cache generation and then serves the stored
        /// object until the slot is emptied.
        /// </summary>
        private StylePropertyCache propertyCache;

        // Cached property enumeration
        private const int ButtonStyleProperty = 0;
        /// <summary>
        /// Each constant is the previous one plus one, so the slots follow declaration order:
        /// ButtonStyleProperty is 0, ArrowStyleProperty is 1, and so on. Inserting a constant in
        /// the middle shifts every later index, which is harmless only because nothing stores these
        /// numbers outside this class.
        /// </summary>
        private const int ArrowStyleProperty = ButtonStyleProperty + 1;
        private const int MinMaxVisibleProperty = ArrowStyleProperty + 1;
        private const int MinThumbWidthProperty = MinMaxVisibleProperty + 1;
        private const int MinThumbHeightProperty = MinThumbWidthProperty + 1;
        /// <summary>
        /// ViewStyleProperty is slot 5. ButtonStyleResolved reads ViewStyleResolved while computing
        /// slot 0, so a first read of the button style can fill both slot 0 and slot 5.
        /// </summary>
        private const int ViewStyleProperty = MinThumbHeightProperty + 1;
        private const int HorizontalScrollBarHeightProperty = ViewStyleProperty + 1;
        private const int VerticalScrollBarWidthProperty = HorizontalScrollBarHeightProperty + 1;
        private const int HorizontalScrollBarArrowWidthProperty = VerticalScrollBarWidthProperty + 1;
        /// <summary>
        /// Slot 9, the last property. PropertyCount is computed from it, so a new constant must be
        /// added after this one and PropertyCount moved to follow it.
        /// </summary>
        private const int VerticalScrollBarArrowHeightProperty = HorizontalScrollBarArrowWidthProperty + 1;
        /// <summary>
        /// Ten slots: indexes 0 through 9.
        /// </summary>
        private const int PropertyCount = VerticalScrollBarArrowHeightProperty + 1;

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ScrollBarStyleInfo(ScrollBarUIElement scrollBarElement)
        {
            // The element is kept for the lifetime of this object. Getters read ScrollInfo,
            // ScrollLook, Control and Orientation from it when they compute a value, not at
            // construction, so those members reflect the element's state at the time of the first
            // uncached read.
            this.scrollBarElement = scrollBarElement;
            // May be null. Members here either test it for null before use or pass it as is to the
            // static resolvers on ScrollBarInfo and ScrollBarLook, which then receive null as
            // their role argument.
            this.componentRole = this.scrollBarElement.GetComponentRole();
            // The cache is sized from PropertyCount. Adding a property constant without keeping
            // PropertyCount last would index past the end of the cache.
            this.propertyCache = new Infragistics.Win.AppStyling.StylePropertyCache(PropertyCount);
        }

        #region Properties

        #region IsCacheDirty

        /// <summary>
        /// Gets whether or not the current cache is valid.
        /// </summary>
        private bool IsCacheDirty
        {
            // Example: the stored manager has Version 3 and the same manager now reports 4. This
            // returns true, VerifyCache stores 4, and later checks return false until the
            // manager's Version moves again or the role points at another manager.
            get
            {
                // Without a component role there is no style source to change, so the cache is
                // never reported dirty. Values computed once then stay until ClearCachedValues is
                // called.
                if (null != this.componentRole)
                {
                    // Read fresh on every check. A new StyleManager assigned to the role is
                    // noticed on the next getter call without any notification reaching this
                    // class.
                    StyleManager current = this.componentRole.StyleManager;
                    // A reference comparison is used, so swapping in a different manager object
                    // dirties the cache even when its Version happens to match the stored one.
                    if (current != this.styleManager)
                        return true;
                    int version = current.Version;
                    if (this.styleManagerVersion != version)
                        return true;
                }

                // Reached when there is no component role, or when both the manager reference and
                // its Version match the values stored by the last rebuild.
                return false;
            }
        }
        #endregion //IsCacheDirty

        #region Orientation

        /// <summary>
        /// Not cached. Orientation is read live from the element, so MinThumbExtentResolved,
        /// GetRoleName and ResolveAppearance always use the element's current value.
        /// </summary>
        internal System.Windows.Forms.Orientation Orientation
        {
            get { return this.scrollBarElement.Orientation; }
        }

        /// <summary>
        /// Only Orientation.Vertical counts as vertical. GetRoleName therefore treats every other
        /// value, including Horizontal, as a horizontal bar and rewrites the role names
        /// accordingly.
        /// </summary>
        private bool IsVertical
        {
            get { return this.scrollBarElement.Orientation == System.Windows.Forms.Orientation.Vertical; }
        }
        #endregion //Orientation

        #region ButtonStyleResolved

        /// <summary>
        /// The value is cached in slot 0 and unboxed at the end of the getter. When there is no
        /// component role, no role lookup is attempted at all.
        /// </summary>
        public UIElementButtonStyle ButtonStyleResolved
        {
            get
            {
                // Every resolved getter validates the cache first, so a style change is seen on
                // the next read rather than serving a stale value.
                this.VerifyCache();

                object result;
                // A false return means the slot is empty. The value is then computed, stored and
                // returned, and later reads skip the resolver until VerifyCache or
                // ClearCachedValues empties the slot again.
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.ButtonStyleProperty, out result))
                {
                    // The button role is only looked up when a component role exists. Without one,
                    // the button style is resolved from the scroll info and the view style alone.
                    UIRole buttonRole = (null != this.componentRole) ? GetRole(ScrollBarItem.ScrollBarButton) : null;
                    // This reads ViewStyleResolved, which may fill its own cache slot as a side
                    // effect.
                    result = ScrollBarInfo.GetButtonStyleResolved(this.scrollBarElement.ScrollInfo, this.componentRole, buttonRole, this.ViewStyleResolved);
                    // Stores the computed style in slot 0. Its inputs include the view style read
                    // just above, so a view-style change is only seen here after the cache is
                    // emptied and both slots are recomputed.
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.ButtonStyleProperty, result);
                }

                return (UIElementButtonStyle)result;
            }
        }
        #endregion //ButtonStyleResolved

        #region ScrollBarArrowStyleResolved

        /// <summary>
        /// Resolved only from the element's ScrollLook and the component role. ScrollInfo is not
        /// consulted for the arrow style, and a null look is passed to the resolver as is.
        /// </summary>
        public ScrollBarArrowStyle ScrollBarArrowStyleResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.ArrowStyleProperty, out result))
                {
                    // A static resolver is used because the look itself may be null. The element's
                    // ScrollLook, null or not, is handed to it together with the role.
                    result = ScrollBarLook.GetScrollBarArrowStyleResolved(this.scrollBarElement.ScrollLook, this.componentRole);
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.ArrowStyleProperty, result);
                }

                return (ScrollBarArrowStyle)result;
            }
        }
        #endregion //ScrollBarArrowStyleResolved

        #region ShowMinMaxButtonsResolved

        /// <summary>
        /// Slot 2 holds the boxed bool. Like the other look-based getters, it takes only the look
        /// and the role as inputs.
        /// </summary>
        public bool ShowMinMaxButtonsResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.MinMaxVisibleProperty, out result))
                {
                    // The value comes from the look and the role alone. A min/max setting
                    // elsewhere on the scroll info is not consulted by this getter.
                    result = ScrollBarLook.GetShowMinMaxButtonsResolved(this.scrollBarElement.ScrollLook, this.componentRole);
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.MinMaxVisibleProperty, result);
                }

                return (bool)result;
            }
        }
        #endregion //ShowMinMaxButtonsResolved

        #region MinThumbWidthResolved

        /// <summary>
        /// Slot 3. MinThumbExtentResolved reads this getter when the bar is horizontal.
        /// </summary>
        public int MinThumbWidthResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.MinThumbWidthProperty, out result))
                {
                    result = ScrollBarLook.GetMinThumbWidthResolved(this.scrollBarElement.ScrollLook, this.componentRole);
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.MinThumbWidthProperty, result);
                }

                return (int)result;
            }
        }
        #endregion //MinThumbWidthResolved

        #region MinThumbHeightResolved

        /// <summary>
        /// Slot 4. MinThumbExtentResolved reads this getter for every orientation other than
        /// Horizontal.
        /// </summary>
        public int MinThumbHeightResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.MinThumbHeightProperty, out result))
                {
                    result = ScrollBarLook.GetMinThumbHeightResolved(this.scrollBarElement.ScrollLook, this.componentRole);
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.MinThumbHeightProperty, result);
                }

                return (int)result;
            }
        }
        #endregion //MinThumbHeightResolved

        #region MinThumbExtentResolved

        /// <summary>
        /// Has no slot of its own. It forwards to one of the two cached getters, and each of them
        /// verifies the cache, so the result follows style changes as they do.
        /// </summary>
        public int MinThumbExtentResolved
        {
            get
            {
                // A horizontal bar's thumb moves along the x axis, so its minimum extent is a
                // width; any other orientation uses the height.
                return this.Orientation == System.Windows.Forms.Orientation.Horizontal ? this.MinThumbWidthResolved : this.MinThumbHeightResolved;
            }
        }
        #endregion // MinThumbExtentResolved

        #region ViewStyleResolved

        /// <summary>
        /// ResolveAppearance and every view-style helper call this repeatedly during one appearance
        /// pass. After the first computation those calls are a single slot lookup until the cache
        /// is emptied.
        /// </summary>
        public ScrollBarViewStyle ViewStyleResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.ViewStyleProperty, out result))
                {
                    // Either source may be null. A null look gives a null lookViewStyle below, and
                    // a null scroll info makes the instance value Standard.
                    ScrollBarLook look = this.scrollBarElement.ScrollLook;
                    ScrollBarInfo scrollBar = this.scrollBarElement.ScrollInfo;

                    // An explicit "ViewStyle" property on the "ScrollBar" object of the
                    // application style takes precedence over the mapping from the role's general
                    // ViewStyle below.
                    object controlViewStyle = (null != this.componentRole) ? this.componentRole.GetProperty("ScrollBar", "ViewStyle") : null;
                    // The fallback mapping only runs when a component role exists but sets no
                    // scroll bar view style. Each Office style maps to a scroll bar style one step
                    // different in name, for example Office2013_2016 maps to
                    // ScrollBarViewStyle.Office2013.
                    if (null == controlViewStyle && null != this.componentRole)
                    {
                        // This is the role's general ViewStyle, distinct from the
                        // ScrollBar-specific property read above. It is consulted only when that
                        // property was not set.
                        switch (this.componentRole.ViewStyle)
                        {
                            // The Office 2007 role style maps to Outlook2007, not to
                            // ScrollBarViewStyle.Office2007, so the Office2007 scroll bar style
                            // can only come from an explicit setting.
                            case ViewStyle.Office2007:
                                // In high contrast the themed Office looks are replaced by
                                // Standard, so system colours govern the bar.
                                controlViewStyle = (Utilities.IsHighContrast) ? ScrollBarViewStyle.Standard : ScrollBarViewStyle.Outlook2007;
                                break;
                            // A role view style of Office2010 maps to the ScenicRibbon scroll bar
                            // style.
                            case ViewStyle.Office2010:
                                controlViewStyle = (Utilities.IsHighContrast) ? ScrollBarViewStyle.Standard : ScrollBarViewStyle.ScenicRibbon;
                                break;
                            // A role view style of Office2013 maps to the scroll bar's Office2010
                            // style, following the one-step mapping described above.
                            case ViewStyle.Office2013:
                                controlViewStyle = (Utilities.IsHighContrast) ? ScrollBarViewStyle.Standard : ScrollBarViewStyle.Office2010;
                                break;
                            case ViewStyle.Office2013_2016:
                                controlViewStyle = (Utilities.IsHighContrast) ? ScrollBarViewStyle.Standard : ScrollBarViewStyle.Office2013;
                                break;
                            default:
                                // Any other role view style leaves the control value at Default,
                                // which CalculateResolvedValue treats as unset.
                                controlViewStyle = ScrollBarViewStyle.Default;
                                break;
                        }
                    }
                    // With no look, null is passed for the look layer. Otherwise the look's
                    // ViewStyle is boxed into an object, the same form as the control value.
                    object lookViewStyle = (null != look) ? look.ViewStyle : null;
                    // With no component role only the control-level values count, matching
                    // GetResolutionOrder.
                    ResolutionOrder ro = (null != this.componentRole) ? this.componentRole.ResolutionOrder : ResolutionOrder.ControlOnly;
                    // An instance value of Default is mapped to Standard here. That way the final
                    // fallback is always a concrete style, and Default never reaches the cache
                    // from this branch.
                    ScrollBarViewStyle instanceViewStyle = (null != scrollBar && scrollBar.ViewStyle != ScrollBarViewStyle.Default) ? scrollBar.ViewStyle : ScrollBarViewStyle.Standard;

                    // Merges the application-style value, the look's value and the instance value
                    // in the order given by ro. ScrollBarViewStyle.Default is passed as the "not
                    // set" marker.
                    result = (ScrollBarViewStyle)StyleUtilities.CalculateResolvedValue(ro, controlViewStyle, lookViewStyle, ScrollBarViewStyle.Default, instanceViewStyle);
                    // Worked case: a role exists, sets no ScrollBar ViewStyle, has ViewStyle
                    // Office2013, and high contrast is off. Then controlViewStyle is Office2010
                    // and the instance value is Standard if the scroll info's ViewStyle is
                    // Default. The value cached here is whichever candidate ro ranks first among
                    // those not marked Default.
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.ViewStyleProperty, result);
                }

                return (ScrollBarViewStyle)result;
            }
        }
        #endregion //ViewStyleResolved

        #region HorizontalScrollBarHeightResolved

        /// <summary>
        /// Slot 6. The resolver's only inputs are the owning control, the look if one has already
        /// been created, and the role. A null ScrollInfo makes both the control and the look null.
        /// </summary>
        public int HorizontalScrollBarHeightResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.HorizontalScrollBarHeightProperty, out result))
                {
                    ScrollBarInfo scrollBar = this.scrollBarElement.ScrollInfo;
                    // GetScrollBarLookIfAllocated is used so that reading a size does not force a
                    // look object into existence. A null look is passed on to the resolver.
                    ScrollBarLook scrollBarLook = (null != scrollBar) ? scrollBar.GetScrollBarLookIfAllocated() : null;
                    Control Control = (null != scrollBar) ? scrollBar.OwningControl : null;

                    // No Default-to-Standard mapping happens here as it does for the view style.
                    // Any fallback size is decided by the static resolver.
                    result = ScrollBarLook.GetHorizontalScrollBarHeightResolved(Control, scrollBarLook, this.componentRole);
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.HorizontalScrollBarHeightProperty, result);
                }

                return (int)result;
            }
        }
        #endregion //HorizontalScrollBarHeightResolved

        #region VerticalScrollBarWidthResolved

        /// <summary>
        /// Slot 7. It uses the same three inputs as the horizontal height getter, from the same
        /// sources.
        /// </summary>
        public int VerticalScrollBarWidthResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.VerticalScrollBarWidthProperty, out result))
                {
                    ScrollBarInfo scrollBar = this.scrollBarElement.ScrollInfo;
                    // As in the height getter, only a look that already exists is used, so reading
                    // the width never creates a look.
                    ScrollBarLook scrollBarLook = (null != scrollBar) ? scrollBar.GetScrollBarLookIfAllocated() : null;
                    Control Control = (null != scrollBar) ? scrollBar.OwningControl : null;

                    result = ScrollBarLook.GetVerticalScrollBarWidthResolved(Control, scrollBarLook, this.componentRole);
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.VerticalScrollBarWidthProperty, result);
                }

                return (int)result;
            }
        }
        #endregion //VerticalScrollBarWidthResolved

        #region HorizontalScrollBarArrowWidthResolved

        /// <summary>
        /// Slot 8. The only size getter here that takes its control from the element rather than
        /// from the scroll info.
        /// </summary>
        public int HorizontalScrollBarArrowWidthResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.HorizontalScrollBarArrowWidthProperty, out result))
                {
                    ScrollBarInfo scrollBar = this.scrollBarElement.ScrollInfo;
                    ScrollBarLook scrollBarLook = (null != scrollBar) ? scrollBar.GetScrollBarLookIfAllocated() : null;
                    // Unlike the other size properties, the control comes from the element rather
                    // than from the scroll info's OwningControl, and the argument order of the
                    // resolver differs.
                    Control control = scrollBarElement.Control;

                    result = ScrollBarLook.GetHorizontalScrollBarArrowWidthResolved(scrollBarLook, this.componentRole, control);
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.HorizontalScrollBarArrowWidthProperty, result);
                }

                return (int)result;
            }
        }
        #endregion //HorizontalScrollBarArrowWidthResolved

        #region VerticalScrollBarArrowHeightResolved

        /// <summary>
        /// Slot 9. It takes its control from the scroll info's OwningControl, unlike the horizontal
        /// arrow width above, and passes the control first to its resolver.
        /// </summary>
        public int VerticalScrollBarArrowHeightResolved
        {
            get
            {
                this.VerifyCache();

                object result;
                if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.VerticalScrollBarArrowHeightProperty, out result))
                {
                    ScrollBarInfo scrollBar = this.scrollBarElement.ScrollInfo;
                    ScrollBarLook scrollBarLook = (null != scrollBar) ? scrollBar.GetScrollBarLookIfAllocated() : null;
                    Control Control = (null != scrollBar) ? scrollBar.OwningControl : null;

                    // With a null ScrollInfo the resolver receives a null control and a null look
                    // and relies on the role alone.
                    result = ScrollBarLook.GetVerticalScrollBarArrowHeightResolved(Control, scrollBarLook, this.componentRole);
                    this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.VerticalScrollBarArrowHeightProperty, result);
                }

                return (int)result;
            }
        }
        #endregion //VerticalScrollBarArrowHeightResolved

        #endregion //Properties	

        #region Methods

        #region ClearCachedValues

        /// <summary>
        /// IsCacheDirty only watches the style manager. After changing ScrollLook or ScrollInfo
        /// values, calling this is what makes the resolved getters recompute.
        /// </summary>
        public void ClearCachedValues()
        {
            // Clears only the property values. roleCache is kept, so a caller that needs role
            // lookups redone must go through VerifyCache with a dirty style manager.
            this.propertyCache.ClearCachedPropertyValues();
        }
        #endregion //ClearCachedValues

        #region GetResolutionOrder

        /// <summary>
        /// ResolveAppearance calls this once per call and hands the same ro to every look resolver
        /// in that call, so all pieces of one resolution share one order.
        /// </summary>
        private ResolutionOrderInfo GetResolutionOrder()
        {
            // With no component role, resolution falls back to ControlOnly. ResolveAppearance then
            // skips role lookups entirely, because neither UseStyleBefore nor UseStyleAfter is
            // set.
            return (null != this.componentRole) ? this.componentRole.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
        }
        #endregion //GetResolutionOrder

        #region VerifyCache

        /// <summary>
        /// Verifies the cache is valid.
        /// </summary>
        private void VerifyCache()
        {
            // The cache is rebuilt when the component role now points at a different StyleManager,
            // or when that manager's Version has changed since the last check. Dropping roleCache
            // together with the property values keeps role lookups from outliving the style they
            // were resolved against.
            if (this.IsCacheDirty)
            {
                // Set to null rather than cleared in place. GetRole allocates a fresh sixteen-slot
                // array on its next call, so roles found under the old style cannot be returned.
                this.roleCache = null;
                // Empties the ten property slots. The new manager and version are recorded after
                // this, but neither step reads the other's result, so the order between them does
                // not matter.
                this.ClearCachedValues();

                // Records the manager now in use, so the next IsCacheDirty call compares against
                // it instead of the one that dirtied the cache.
                this.styleManager = null != this.componentRole ? this.componentRole.StyleManager : null;
                // int.MinValue is stored when there is no style manager. IsCacheDirty only
                // compares versions when componentRole is non-null, so a null manager never
                // triggers a rebuild on its own.
                this.styleManagerVersion = null != this.styleManager ? this.styleManager.Version : int.MinValue;
            }
        }
        #endregion //VerifyCache

        #region GetRole

        /// <summary>
        /// Returns the <see cref="UIRole"/> for the specified item.
        /// </summary>
        internal UIRole GetRole(ScrollBarItem item)
        {
            // VerifyCache runs before roleCache is read, so a style change since the last call
            // discards roles resolved against the old style.
            VerifyCache();

            // The array is created lazily, on the first lookup and again after each rebuild sets
            // it to null.
            if (this.roleCache == null)
                this.roleCache = new UIRole[16];

            // The item's integer value indexes both roleCache and GetRoleNames. For example, an
            // item with value 1 uses slot 1 and the name "ScrollBarThumbVertical", or
            // "ScrollBarThumbHorizontal" on a horizontal bar.
            int index = (int)item;
            // A null result from componentRole.GetRole is not remembered as a miss, so that lookup
            // is repeated on every call.
            if (this.roleCache[index] == null && null != this.componentRole)
            {
                // The name depends on the orientation at the moment of this lookup. Slots are only
                // emptied by VerifyCache, so a role already cached keeps the name chosen then.
                string roleName = GetRoleName(item);
                // The result is stored even when GetRole returns null, but a null slot fails the
                // check above. So a missing role is looked up again on every call.
                this.roleCache[index] = this.componentRole.GetRole(roleName);
            }

            // Null when there is no component role, or when componentRole.GetRole returned null
            // for the name.
            return this.roleCache[index];
        }
        #endregion //GetRole

        #region GetRoleName

        /// <summary>
        /// Returns the role name for the specified item.
        /// </summary>
        private string GetRoleName(ScrollBarItem item)
        {
            // The array is rebuilt on each call. Its order must match the numeric values of
            // ScrollBarItem, because the item is used directly as the index.
            string result = GetRoleNames()[(int)item];

            // The table stores the vertical names. For a horizontal bar "Vertical" is replaced
            // textually, for example "ScrollBarThumbVertical" becomes "ScrollBarThumbHorizontal".
            // Names without "Vertical", such as "ScrollBarArrowUp", are unchanged.
            if (!this.IsVertical)
                result = result.Replace("Vertical", "Horizontal");

            // Entries 13 and 14 already say "Horizontal" and are never rewritten. On a horizontal
            // bar, entries 11 and 12 are rewritten to the same names, so items 11 and 13 resolve
            // to one role name, and items 12 and 14 to another.
            return result;
        }
        #endregion //GetRoleName

        #region GetRoleNames

        /// <summary>
        /// Returns the string array of role names.
        /// </summary>
        private static string[] GetRoleNames()
        {
            // Sixteen entries, matching the roleCache size in GetRole.
            string[] result = new string[]
                {
                    "ScrollBarVertical",
                    "ScrollBarThumbVertical",
                    "ScrollBarTrackVertical",
                    "ScrollBarTrackSectionTop",
                    "ScrollBarTrackSectionBottom",
                    "ScrollBarTrackSectionLeft",
                    "ScrollBarTrackSectionRight",
                    "ScrollBarArrowUp",
                    "ScrollBarArrowDown",
                    "ScrollBarArrowLeft",
                    "ScrollBarArrowRight",
                    "ScrollBarMinButtonVertical",
                    "ScrollBarMaxButtonVertical",
                    "ScrollBarMinButtonHorizontal",
                    "ScrollBarMaxButtonHorizontal",
                    "ScrollBarButton"     
                };

            // A new array is built on every call, so callers can index it without sharing state.
            // GetRole keeps this rare by caching the role for each slot.
            return result;
        }
        #endregion //GetRoleNames

        #region ResolveAppearance

        /// <summary>
        /// Resolves the appearance for the specified piece.
        /// </summary>
        public void ResolveAppearance(ScrollBarItem item, UIElementButtonState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            #region Preparation
            // Appearance is resolved in layers: pressed, then hot-tracked, then view-style
            // specific images, then the look, then Windows 8 and Office 2013 overrides. Every
            // helper only fills properties not yet set that are still in requestedProps, so
            // earlier layers win and this order sets precedence.
            System.Windows.Forms.Orientation orientation = this.Orientation;
            // The resolution order decides whether a role is fetched at all. It is also passed to
            // every look resolver below, which use it to rank role values against look values.
            ResolutionOrderInfo ro = this.GetResolutionOrder();
            // The role is only fetched when the resolution order uses application styling.
            // Otherwise every role-based step below is skipped.
            UIRole role = ro.UseStyleAfter || ro.UseStyleBefore ? this.GetRole(item) : null;
            // May be null. The look's pressed and hot-tracked defaults and the whole look section
            // are then skipped, while the role and view-style layers still run.
            ScrollBarLook scrollBarLook = this.scrollBarElement.ScrollLook;
            // mouseDown and mouseOver drive the look steps and the Windows 8 state. The role and
            // view-style steps use masked tests on MouseDownAndOver, which distinguish
            // pressed-and-over from hovered without a press.
            bool mouseDown = (state & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown;
            bool mouseOver = (state & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver;
            #endregion //Preparation

            #region Pressed State

            #region ResolveButtonRole - Pressed
            // The role's Pressed state applies only when the mouse is both down and over the
            // element. A button held down while the pointer has left it gets no pressed role
            // colours.
            if (null != role &&
                (state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);
            #endregion //ResolveButtonRole - Pressed

            #region ResolveButtonStyle - Pressed
            // Unlike the role step, the look's pressed defaults apply whenever the mouse is down,
            // whether or not it is over the element.
            if (null != scrollBarLook && mouseDown)
            {
                // This role name comes from Utilities.ToRoleName with the orientation, not from
                // GetRoleName, and is used only by the look's ultimate defaults.
                string roleName = Utilities.ToRoleName(item, orientation);
                // Fills the look's pressed defaults for whatever the role's pressed values left
                // unset and still requested.
                scrollBarLook.ResolveAppearanceUltimateDefaults(ref appearance, ref requestedProps, orientation, roleName, RoleState.Pressed);
            }
            #endregion //ResolveButtonStyle - Pressed

            #region ResolveOffice2007ScrollButtonAppearance - Pressed
            // Routes to the thumb, button or track-section helper for the Pressed state. For
            // ScrollBar, Track and ScrollBarButton items, ResolveViewStyleAppearance has no case
            // and changes nothing.
            if ((state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
                this.ResolveViewStyleAppearance(item, ref appearance, ref requestedProps, RoleState.Pressed, this.Orientation);
            #endregion //ResolveOffice2007ScrollButtonAppearance - Pressed

            #endregion //Pressed State		

            #region Mouse Over State

            #region ResolveButtonRole - MouseOver
            // This masked comparison is true only for MouseOver without MouseDown, so the
            // hot-tracked role never layers over a pressed one.
            if (null != role && (state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseOver)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);
            #endregion //ResolveButtonRole - MouseOver

            #region ResolveButtonStyle - MouseOver
            // Runs whenever MouseOver is set, including while pressed. The pressed values resolved
            // above already hold those properties, so only the remaining ones take hot-tracked
            // defaults.
            if (null != scrollBarLook && mouseOver)
            {
                // Trace for MouseDown and MouseOver together: the role and view-style steps run
                // only for Pressed, while the look runs for both Pressed and then HotTracked.
                string roleName = Utilities.ToRoleName(item, orientation);
                scrollBarLook.ResolveAppearanceUltimateDefaults(ref appearance, ref requestedProps, orientation, roleName, RoleState.HotTracked);
            }
            #endregion //ResolveButtonStyle - MouseOver

            #region ResolveOffice2007ScrollButtonAppearance
            // Trace for MouseDown alone, with the pointer dragged off the button: only the look's
            // pressed defaults apply, and every role and view-style step, pressed and hovered, is
            // skipped.
            if ((state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseOver)
                this.ResolveViewStyleAppearance(item, ref appearance, ref requestedProps, RoleState.HotTracked, this.Orientation);
            #endregion //ResolveOffice2007ScrollButtonAppearance

            #endregion //Mouse Over State

            #region Office2007 Scroll Thumb State

            #region Office2007 Style Scroll Thumb Images
            // Thumb images and the "mouse over the bar" button look apply only to these four
            // styles; Windows Vista is handled in the default branch.
            switch (this.ViewStyleResolved)
            {
                // ViewStyleResolved is served from slot 5 after its first computation, so this
                // switch costs a cache lookup and not a new resolution.
                case ScrollBarViewStyle.Office2007:
                case ScrollBarViewStyle.Outlook2007:
                case ScrollBarViewStyle.ScenicRibbon:
                case ScrollBarViewStyle.Office2010:
                    {
                        // Runs after the role and view-style state layers, so an Image set by them
                        // is kept. The helper only fills an Image that is unset and still
                        // requested.
                        if (item == ScrollBarItem.Thumb)
                            this.ResolveOffice2007ScrollThumbImage(ref appearance, ref requestedProps, this.Orientation);

                        // When the pointer is anywhere over the scroll bar, the arrow and min/max
                        // buttons get a hot-tracked role look plus a highlight, even if that
                        // button itself is not hovered.
                        if (this.scrollBarElement.IsMouseOverElement)
                        {
                            // Thumb and track pieces are not in this list, so they get no
                            // bar-hovered look. Only the arrow and min/max buttons are lit when
                            // the pointer is anywhere over the bar.
                            switch (item)
                            {
                                case ScrollBarItem.ArrowDown:
                                case ScrollBarItem.ArrowLeft:
                                case ScrollBarItem.ArrowRight:
                                case ScrollBarItem.ArrowUp:
                                case ScrollBarItem.MinMaxDown:
                                case ScrollBarItem.MinMaxLeft:
                                case ScrollBarItem.MinMaxRight:
                                case ScrollBarItem.MinMaxUp:
                                    {
                                        // A button that is itself hot-tracked already received
                                        // HotTracked above. The inequality avoids resolving that
                                        // role state a second time for it.
                                        if (null != role && (state & UIElementButtonState.MouseDownAndOver) != UIElementButtonState.MouseOver)
                                            role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

                                        // shouldResolveAsMouseOverScrollbar is true here, which
                                        // selects the "bar hovered" colours in
                                        // ResolveScrollButtonViewStyleAppearance rather than the
                                        // per-button state colours.
                                        this.ResolveScrollButtonViewStyleAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal, this.Orientation, true);
                                        break;
                                    }
                            }
                        }

                        break;
                    } 
                default:
                    {					
                        #region Windows Vista
                        // Reached for every view style outside the four Office cases above. Only
                        // WindowsVista acts in this branch; the others fall through to the look
                        // step with nothing added.
                        if (this.ViewStyleResolved == ScrollBarViewStyle.WindowsVista)
                        {
                            #region Windows Vista Style Scroll Thumb Images
                            // The Vista thumb image depends on the raw button state, unlike the
                            // Office thumb image, which is the same in every state.
                            if (item == ScrollBarItem.Thumb)
                                this.ResolveWindowsVistaScrollThumbImage(ref appearance, ref requestedProps, this.Orientation, state);
                            #endregion //Windows Vista Style Scroll Thumb Images

                            #region Remove transparent background color (belongs to ultimate default appearance)
                            switch (item)
                            {
                                case ScrollBarItem.ArrowDown:
                                case ScrollBarItem.ArrowLeft:
                                case ScrollBarItem.ArrowRight:
                                case ScrollBarItem.ArrowUp:
                                case ScrollBarItem.MinMaxDown:
                                case ScrollBarItem.MinMaxLeft:
                                case ScrollBarItem.MinMaxRight:
                                case ScrollBarItem.MinMaxUp:
                                    {
                                        // Only when the pointer is away from the bar do the Vista
                                        // buttons become see-through. Once the bar is hovered, the
                                        // later look step can fill in their back and border alpha.
                                        if (!this.scrollBarElement.IsMouseOverElement)
                                        {
                                            // Both alpha checks respect any value the caller or an
                                            // earlier layer has already set, and they only act
                                            // when the caller requested that alpha.
                                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha) && (requestedProps & AppearancePropFlags.BackColorAlpha) != 0)
                                            {
                                                appearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
                                                // The flag is removed so that later layers cannot
                                                // overwrite the transparent alpha.
                                                requestedProps = requestedProps & ~AppearancePropFlags.BackColorAlpha;
                                            }

                                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderAlpha) && (requestedProps & AppearancePropFlags.BorderAlpha) != 0)
                                            {
                                                appearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
                                                requestedProps = requestedProps & ~AppearancePropFlags.BorderAlpha;
                                            }
                                        }

                                        break;
                                    }
                            }
                            #endregion //Remove transparent background color (belongs to ultimate default appearance)
                        }
                        #endregion //Windows Vista
                        break;
                    }
            }
            #endregion //Office2007 Style Scroll Thumb Images

            #endregion //Office2007 Scroll Thumb State

            #region ResolveScrollAppearance
            // The look step runs after every state and view-style layer, so it supplies only what
            // those layers left unset and still requested.
            if (null != scrollBarLook)
            {
                switch (item)
                {
                    case ScrollBarItem.ScrollBar:
                        {
                            // Whatever earlier layers left unset in requestedProps is passed to
                            // the look's resolvers, which supply the remaining values per piece.
                            scrollBarLook.ResolveAppearance(ref appearance, ref requestedProps, orientation, role, ro, false, this.ViewStyleResolved, true);
                            break;
                        }
                    case ScrollBarItem.Thumb:
                        {
                            // The whole-bar role is passed alongside the item's own role so the
                            // look can fall back to the bar's styling.
                            scrollBarLook.ResolveScrollThumbAppearance(ref appearance, ref requestedProps, orientation, role, this.GetRole(ScrollBarItem.ScrollBar), ro, this.ViewStyleResolved);
                            break;
                        }
                    // Track and each sub-track share one case. The plain track goes to the track
                    // resolver, while the sections go to the section resolver, which also receives
                    // the button state and the item.
                    case ScrollBarItem.Track:
                    case ScrollBarItem.SubTrackDown:
                    case ScrollBarItem.SubTrackLeft:
                    case ScrollBarItem.SubTrackRight:
                    case ScrollBarItem.SubTrackUp:
                        {
                            if (item == ScrollBarItem.Track)
                                scrollBarLook.ResolveScrollTrackAppearance(ref appearance, ref requestedProps, orientation, role, this.GetRole(ScrollBarItem.ScrollBar), ro, this.ViewStyleResolved);
                            else
                                scrollBarLook.ResolveScrollTrackSectionAppearance(ref appearance, ref requestedProps, orientation, role, this.GetRole(ScrollBarItem.ScrollBar), ro, state, item);

                            break;
                        }
                    case ScrollBarItem.ArrowUp:
                    case ScrollBarItem.ArrowDown:
                    case ScrollBarItem.ArrowLeft:
                    case ScrollBarItem.ArrowRight:
                    case ScrollBarItem.MinMaxUp:
                    case ScrollBarItem.MinMaxDown:
                    case ScrollBarItem.MinMaxLeft:
                    case ScrollBarItem.MinMaxRight:
                        {
                            // The arrow and min/max buttons share one look resolver. It is told
                            // which item it is drawing, along with the item's role and the
                            // whole-bar role.
                            scrollBarLook.ResolveButtonAppearance(ref appearance, ref requestedProps, orientation, role, this.GetRole(ScrollBarItem.ScrollBar), ro, false, this.ViewStyleResolved, item);
                            break;
                        }
                    // ScrollBarButton and any other unlisted item get nothing from the look step.
                    default:
                        {
                            break;
                        }
                }
            }
            #endregion //ResolveScrollAppearance

            #region Windows 8 - Last
            // Windows 8
            if (this.ViewStyleResolved == ScrollBarViewStyle.Windows8)
            {
                // set the app colors
                RoleState state3 = RoleState.Normal;

                // state3 starts as Normal and gains flags. When the mouse is both down and over,
                // it carries Pressed and HotTracked together, which the Windows 8 helpers read
                // with bit masks, so pressed wins in their choices.
                if (mouseDown)
                    state3 |= RoleState.Pressed;

                if (mouseOver)
                    state3 |= RoleState.HotTracked;

                // The Windows 8 layer runs after the look step, so wherever the look has already
                // set a property, the look's value is the one that remains.
                switch (item)
                {
                    case ScrollBarItem.ArrowUp:
                    case ScrollBarItem.ArrowDown:
                    case ScrollBarItem.ArrowLeft:
                    case ScrollBarItem.ArrowRight:
                    case ScrollBarItem.MinMaxUp:
                    case ScrollBarItem.MinMaxDown:
                    case ScrollBarItem.MinMaxLeft:
                    case ScrollBarItem.MinMaxRight:
                    // ScrollBarButton is handled here although the look step above skips it, so
                    // under Windows 8 it gets the button colours from this step alone.
                    case ScrollBarItem.ScrollBarButton:
                        this.ResolveScrollButtonViewStyleAppearance(ref appearance, ref requestedProps, state3, orientation, false);
                        break;

                    case ScrollBarItem.Track:
                    case ScrollBarItem.SubTrackUp:
                    case ScrollBarItem.SubTrackDown:
                    case ScrollBarItem.SubTrackLeft:
                    case ScrollBarItem.SubTrackRight:
                        // The whole track is routed here as well. The helper's item check then
                        // makes it transparent, while the sections receive a colour.
                        this.ResolveScrollTrackSectionViewStyleAppearance(ref appearance, ref requestedProps, state3, orientation, item);
                        break;

                    case ScrollBarItem.Thumb:
                        // The thumb gets the Windows 8 thumb colours for the combined state3,
                        // which can hold Pressed and HotTracked at once.
                        this.ResolveScrollThumbViewStyleAppearance(item, ref appearance, ref requestedProps, state3, orientation);
                        break;

                    case ScrollBarItem.ScrollBar:
                        {
                            // The ScrollBar element should have the System.Windows.SystemColors.Control backcolor set as well as 
                            // the transparent bordercolor and the other ultimate default logic will be skipped. 
                            if (AppearanceBase.ShouldResolve(AppearancePropFlags.BackColor, ref appearance, ref requestedProps, true))
                                appearance.BackColor = System.Drawing.SystemColors.Control;

                            if (AppearanceBase.ShouldResolve(AppearancePropFlags.BorderColor, ref appearance, ref requestedProps, true))
                                appearance.BorderColor = System.Drawing.Color.Transparent;
                            break;
                        }
                }
            }

            // Office 2013
            if (this.ViewStyleResolved == ScrollBarViewStyle.Office2013)
            {
                // Office 2013 gives an unset second border colour a transparent value on every
                // piece.
                if (AppearanceBase.ShouldResolve(AppearancePropFlags.BorderColor2, ref appearance, ref requestedProps, true))
                    appearance.BorderColor2 = Color.Transparent;
            }
            #endregion //Windows 8 - Last

        }
        #endregion //ResolveAppearance

        #region ResolveViewStyleAppearance

        /// <summary>
        /// Routes a state to the per-piece view-style helper. The whole bar, the track and the
        /// generic button have no case here and are left unchanged.
        /// </summary>
        internal void ResolveViewStyleAppearance(ScrollBarItem item, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state, System.Windows.Forms.Orientation orientation)
        {
            // ResolveAppearance calls this with single state values only, Pressed or HotTracked,
            // never a combination. That matters to the Office branches of the helpers, which
            // compare the state for equality.
            switch (item)
            {
                case ScrollBarItem.Thumb:
                    this.ResolveScrollThumbViewStyleAppearance(item, ref appearance, ref requestedProps, state, orientation);
                    break;

                case ScrollBarItem.ArrowUp:
                case ScrollBarItem.ArrowDown:
                case ScrollBarItem.ArrowLeft:
                case ScrollBarItem.ArrowRight:
                case ScrollBarItem.MinMaxUp:
                case ScrollBarItem.MinMaxDown:
                case ScrollBarItem.MinMaxLeft:
                case ScrollBarItem.MinMaxRight:
                    this.ResolveScrollButtonViewStyleAppearance(ref appearance, ref requestedProps, state, orientation, false);
                    break;

                // Only the four sub-track sections are routed. ScrollBarItem.Track has no case
                // here, so the Windows 8 track transparency comes only from ResolveAppearance's
                // Windows 8 step.
                case ScrollBarItem.SubTrackUp:
                case ScrollBarItem.SubTrackDown:
                case ScrollBarItem.SubTrackLeft:
                case ScrollBarItem.SubTrackRight:
                    this.ResolveScrollTrackSectionViewStyleAppearance(ref appearance, ref requestedProps, state, orientation, item);
                    break;
            }
        }
        #endregion //ResolveViewStyleAppearance

        #region ResolveScrollThumbViewStyleAppearance

        /// <summary>
        /// Each view style fills back colours, border, gradient direction and themed alpha for the
        /// thumb, only for properties still unset and requested. Each property it fills is then
        /// removed from requestedProps, so lower layers leave it alone.
        /// </summary>
        internal void ResolveScrollThumbViewStyleAppearance(ScrollBarItem item, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state, System.Windows.Forms.Orientation orientation)
        {
            // One branch runs per view style. WindowsVista, Standard and any other style have no
            // branch, and the thumb is left untouched here.
            ScrollBarViewStyle viewStyle = this.ViewStyleResolved;
            // State is compared for equality in the Office branches, so a combined
            // Pressed|HotTracked value matches neither colour set there.
            if (viewStyle == ScrollBarViewStyle.Office2007)
            {
                // Office 2007 back colour: HotTracked takes the highlight colour and Pressed the
                // pressed colour, each split by orientation. Normal sets nothing and leaves the
                // flag requested for the look.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                            appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalHighlightBackColor;

                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                            appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalPressedBackColor;

                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                }
                // BackColor2, the gradient's second colour, follows the same state and orientation
                // split as BackColor above.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                            appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor2;
                        else
                            appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalHighlightBackColor2;

                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                            appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor2;
                        else
                            appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalPressedBackColor2;

                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }
                }
                // In Office 2007 a single border colour serves both HotTracked and Pressed. A
                // Normal thumb keeps BorderColor requested for later layers.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    if (state == RoleState.HotTracked || state == RoleState.Pressed)
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.ScrollbarThumbHotTrackBorderColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                {
                    if (state == RoleState.HotTracked || state == RoleState.Pressed)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        {
                            // The glass gradient runs across the thumb: top-to-bottom on a
                            // horizontal bar, left-to-right on a vertical one.
                            appearance.BackGradientStyle = GradientStyle.GlassTop50;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                        else if (orientation == System.Windows.Forms.Orientation.Vertical)
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassLeft50;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                    }
                }
                // ThemedElementAlpha is made transparent so the operating system theme does not
                // draw over the custom colours.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;
                    requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                }
            }
            else if (viewStyle == ScrollBarViewStyle.Outlook2007)
            {
                // Outlook 2007 puts the dark tone in BackColor and the light tone in BackColor2,
                // for each state and orientation.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalHotTrackGradientDark;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalHotTrackGradientDark;

                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalPressedGradientDark;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalPressedGradientDark;

                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalHotTrackGradientLight;
                        else
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalHotTrackGradientLight;

                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalPressedGradientLight;
                        else
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalPressedGradientLight;

                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    if (state == RoleState.HotTracked || state == RoleState.Pressed)
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarThumbHotTrackBorderColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }
                }
                // The same glass directions as Office 2007, but in the Bright variants, with the
                // same orientation rule.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                {
                    if (state == RoleState.HotTracked || state == RoleState.Pressed)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                        else if (orientation == System.Windows.Forms.Orientation.Vertical)
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;
                    requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                }
            }
            else if (viewStyle == ScrollBarViewStyle.ScenicRibbon)
            {
                // ScenicRibbon thumb colours are fixed ARGB values rather than colour-table
                // entries, and none of them depend on orientation.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        appearance.BackColor = Color.FromArgb(169, 219, 246);
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        appearance.BackColor = Color.FromArgb(111, 202, 240);
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        appearance.BackColor2 = Color.FromArgb(156, 202, 227);
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        appearance.BackColor2 = Color.FromArgb(102, 186, 221);
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }
                }
                // Unlike Office 2007 and Outlook 2007, the ScenicRibbon border differs between
                // HotTracked and Pressed.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        appearance.BorderColor = Color.FromArgb(60, 127, 177);
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        appearance.BorderColor = Color.FromArgb(24, 89, 138);
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                {
                    if (state == RoleState.HotTracked || state == RoleState.Pressed)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                        }
                        else if (orientation == System.Windows.Forms.Orientation.Vertical)
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;
                        }
                        // The flag is cleared even if orientation matched neither branch, which
                        // stops other layers from supplying a gradient.
                        requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;
                    requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                }
            }
            else if (viewStyle == ScrollBarViewStyle.Office2010)
            {
                // Office 2010 also uses fixed values. The hot-tracked thumb runs to White in
                // BackColor2, while the pressed thumb uses one value for both back colours.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        appearance.BackColor = Color.FromArgb(244, 244, 245);
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        appearance.BackColor = Color.FromArgb(225, 226, 227);
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        appearance.BackColor2 = Color.White;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        appearance.BackColor2 = Color.FromArgb(225, 226, 227);
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    if (state == RoleState.HotTracked || state == RoleState.Pressed)
                    {
                        appearance.BorderColor = Color.FromArgb(174, 179, 184);
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }
                }
                // Hot-tracked gets a linear gradient across the bar: Vertical on a horizontal bar
                // and Horizontal on a vertical one.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        {
                            appearance.BackGradientStyle = GradientStyle.Vertical;
                        }
                        else if (orientation == System.Windows.Forms.Orientation.Vertical)
                        {
                            appearance.BackGradientStyle = GradientStyle.Horizontal;
                        }
                        requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        // Pressed thumbs are drawn flat, with no gradient.
                        if (orientation == System.Windows.Forms.Orientation.Horizontal ||
                            orientation == System.Windows.Forms.Orientation.Vertical)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                        }
                        requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;
                    requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                }
            }
            else if (viewStyle == ScrollBarViewStyle.Office2013)
            {
                // Office 2013 sets no BackColor2. Its gradient style below is None in every state,
                // so one back colour fills the thumb.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        appearance.BackColor = Office2013ColorTable.Colors.ScrollbarButtonHotTrackedGradientDark;
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        appearance.BackColor = Office2013ColorTable.Colors.ScrollbarButtonPressedGradientLight;    
                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                    }
                }
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    if (state == RoleState.HotTracked)
                    {
                        appearance.BorderColor = Office2013ColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }
                    else if (state == RoleState.Pressed)
                    {
                        appearance.BorderColor = Office2013ColorTable.Colors.ScrollbarButtonPressedBorderColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }
                }
                // Runs regardless of state, so even a Normal thumb gets a flat fill under Office
                // 2013, unless a gradient is already set or not requested.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                {
                    appearance.BackGradientStyle = GradientStyle.None;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                }
                // As in every Office branch of this helper, the theme alpha is made transparent
                // for any state, not only for HotTracked or Pressed.
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;
                    requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                }
            }
            // Windows 8
            else if (viewStyle == ScrollBarViewStyle.Windows8)
            {
                ScrollBarLook look = scrollBarElement == null ? null : scrollBarElement.ScrollLook;
                // Without a look, the system high contrast setting decides; otherwise the look's
                // own HighContrast value does.
                bool highContrast = look == null ? SystemInformation.HighContrast : look.HighContrast;

                // These are bit tests, not equality, so the combined Pressed|HotTracked state from
                // ResolveAppearance counts as both, and the pressed colour is chosen first below.
                bool isRollover = (state & RoleState.HotTracked) == RoleState.HotTracked;
                bool isPressed = (state & RoleState.Pressed) == RoleState.Pressed;

                if (AppearanceBase.ShouldResolve(AppearancePropFlags.BackColor, ref appearance, ref requestedProps, true))
                {
                    // Example: without high contrast, Pressed|HotTracked gives White96, HotTracked
                    // alone gives White166, and Normal gives White205. With high contrast, the
                    // choices are Black, the hot-tracking colour, and White.
                    if (highContrast)
                        appearance.BackColor = isPressed ? System.Drawing.Color.Black : isRollover ? ScrollBarLook.HighContrastHotTrackingColor : System.Drawing.Color.White;
                    else
                        appearance.BackColor = isPressed ? ScrollBarUIElement.White96 : isRollover ? ScrollBarUIElement.White166 : ScrollBarUIElement.White205;
                }
                
                // The Windows 8 thumb border is transparent in every state and in high contrast.
                if (AppearanceBase.ShouldResolve(AppearancePropFlags.BorderColor, ref appearance, ref requestedProps, true))
                    appearance.BorderColor = System.Drawing.Color.Transparent;
                
                if (AppearanceBase.ShouldResolve(AppearancePropFlags.ThemedElementAlpha, ref appearance, ref requestedProps, true))
                    appearance.ThemedElementAlpha = Alpha.Transparent;
            }
        }
        #endregion //ResolveScrollThumbViewStyleAppearance

        #region ResolveOffice2007ScrollThumbImage

        /// <summary>
        /// ResolveAppearance calls this for the thumb only when the resolved style is Office2007,
        /// Outlook2007, ScenicRibbon or Office2010.
        /// </summary>
        internal void ResolveOffice2007ScrollThumbImage(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, System.Windows.Forms.Orientation orientation)
        {
            // Only one image is chosen. ScenicRibbon, Office2010 and Office2013 have their own
            // images, and every other view style, including Outlook2007, uses the Office 2007
            // image.
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.Image) && (requestedProps & AppearancePropFlags.Image) != 0)
            {
                // The images are read from the element's ScrollInfo without a null check, so this
                // path requires a non-null ScrollInfo.
                if (this.ViewStyleResolved == ScrollBarViewStyle.ScenicRibbon)
                {
                    if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        appearance.Image = this.scrollBarElement.ScrollInfo.ScenicRibbonHorizontalScrollThumbImage;
                    else
                        appearance.Image = this.scrollBarElement.ScrollInfo.ScenicRibbonVerticalScrollThumbImage;
                }
                else if (this.ViewStyleResolved == ScrollBarViewStyle.Office2010)
                {
                    if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        appearance.Image = this.scrollBarElement.ScrollInfo.Office2010HorizontalScrollThumbImage;
                    else
                        appearance.Image = this.scrollBarElement.ScrollInfo.Office2010VerticalScrollThumbImage;
                }
                else if (this.ViewStyleResolved == ScrollBarViewStyle.Office2013)
                {
                    if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        appearance.Image = this.scrollBarElement.ScrollInfo.Office2013HorizontalScrollThumbImage;
                    else
                        appearance.Image = this.scrollBarElement.ScrollInfo.Office2013VerticalScrollThumbImage;
                }
                else
                {
                    if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        appearance.Image = this.scrollBarElement.ScrollInfo.Office2007HorizontalScrollThumbImage;
                    else
                        appearance.Image = this.scrollBarElement.ScrollInfo.Office2007VerticalScrollThumbImage;
                }

                // The Image flag is cleared even if the chosen image is null, so no later layer
                // supplies a thumb image.
                requestedProps = requestedProps & ~AppearancePropFlags.Image;
            }
        }
        #endregion //ResolveOffice2007ScrollThumbImage

        #region ResolveWindowsVistaScrollThumbImage

        /// <summary>
        /// ResolveAppearance calls this only for the thumb under WindowsVista. It takes the raw
        /// UIElementButtonState rather than a RoleState, so it can tell pressed-and-over from
        /// pressed alone.
        /// </summary>
        private void ResolveWindowsVistaScrollThumbImage(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, System.Windows.Forms.Orientation orientation, UIElementButtonState state)
        {
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.Image) && (requestedProps & AppearancePropFlags.Image) != 0)
            {
                // Pressed wins over hover. A thumb held down with the pointer off it falls to the
                // hover image if MouseOver is set, or to the normal one otherwise.
                if ((state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
                {
                    if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        appearance.Image = this.scrollBarElement.ScrollInfo.WindowsVistaHorizontalScrollThumbPressedImage;
                    else
                        appearance.Image = this.scrollBarElement.ScrollInfo.WindowsVistaVerticalScrollThumbPressedImage;
                }
                else if ((state & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
                {
                    if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        appearance.Image = this.scrollBarElement.ScrollInfo.WindowsVistaHorizontalScrollThumbHotTrackedImage;
                    else
                        appearance.Image = this.scrollBarElement.ScrollInfo.WindowsVistaVerticalScrollThumbHotTrackedImage;
                }
                else
                {
                    if (orientation == System.Windows.Forms.Orientation.Horizontal)
                        appearance.Image = this.scrollBarElement.ScrollInfo.WindowsVistaHorizontalScrollThumbNormalImage;
                    else
                        appearance.Image = this.scrollBarElement.ScrollInfo.WindowsVistaVerticalScrollThumbNormalImage;
                }

                // Cleared after any of the three choices, so once this fills Image, no later layer
                // replaces the Vista thumb image.
                requestedProps = requestedProps & ~AppearancePropFlags.Image;
            }
        }
        #endregion //ResolveWindowsVistaScrollThumbImage

        #region ResolveScrollTrackSectionViewStyleAppearance

        /// <summary>
        /// Only the Pressed state changes sections for the Office and Vista styles. The Windows 8
        /// branch applies to every state and distinguishes the whole track from its sections.
        /// </summary>
        internal void ResolveScrollTrackSectionViewStyleAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state, System.Windows.Forms.Orientation orientation, ScrollBarItem item)
        {
            // One case runs per view style. Standard and any style without a case leave the
            // section unchanged.
            ScrollBarViewStyle viewStyle = this.ViewStyleResolved;
            switch (viewStyle)
            {
                case ScrollBarViewStyle.Office2007:
                    {
                        #region Office2007
                        // An equality test. The Windows 8 step passes combined flags but reaches
                        // only the Windows8 case, so these Office cases only ever see the single
                        // Pressed value from ResolveViewStyleAppearance.
                        if (state == RoleState.Pressed)
                        {
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                // Office 2007 puts the light tone in BackColor and the dark tone
                                // in BackColor2, the reverse of Outlook 2007 below.
                                appearance.BackColor = Office2007ColorTable.Colors.ScrollBarTrackSectionGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarTrackSectionGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            // A glass gradient across the bar, as on the Office 2007 thumb. Here,
                            // an orientation that matches neither branch leaves the flag
                            // requested.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    appearance.BackGradientStyle = GradientStyle.GlassTop50;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.GlassLeft50;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                            {
                                appearance.ThemedElementAlpha = Alpha.Transparent;
                                requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                            }
                        }
                        #endregion //Office2007
                        break;
                    }
                // Outlook 2007 sections use a linear gradient, Vertical on a horizontal bar and
                // Horizontal on a vertical one, rather than glass.
                case ScrollBarViewStyle.Outlook2007:
                    {
                        #region Outlook2007
                        if (state == RoleState.Pressed)
                        {
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarTrackPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarTrackPressedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    appearance.BackGradientStyle = GradientStyle.Vertical;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.Horizontal;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                            {
                                appearance.ThemedElementAlpha = Alpha.Transparent;
                                requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                            }
                        }
                        #endregion //Outlook2007
                        break;
                    }
                // Vista sets only the back colour. Gradient, second colour and theme alpha are
                // left to later layers.
                case ScrollBarViewStyle.WindowsVista:
                    {
                        #region WindowsVista
                        if (state == RoleState.Pressed)
                        {
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = WindowsVistaColorTable.Colors.ScrollbarTrackPressedBackColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                        }
                        #endregion //WindowsVista
                        break;
                    }
                // From this case on, the gradient flag is cleared even when the orientation
                // matches neither branch, unlike the Office 2007 and Outlook 2007 cases above.
                case ScrollBarViewStyle.ScenicRibbon:
                    {
                        #region ScenicRibbon
                        if (state == RoleState.Pressed)
                        {
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = ScenicRibbonColorTable.Colors.ScrollBarTrackPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = ScenicRibbonColorTable.Colors.ScrollBarTrackPressedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    appearance.BackGradientStyle = GradientStyle.Vertical;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.Horizontal;
                                }
                                requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                            {
                                appearance.ThemedElementAlpha = Alpha.Transparent;
                                requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                            }
                        }
                        #endregion //ScenicRibbon
                        break;
                    }
                // The same shape as the ScenicRibbon case, using Office 2010 colour-table entries.
                case ScrollBarViewStyle.Office2010:
                    {
                        #region Office2010
                        if (state == RoleState.Pressed)
                        {
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = Office2010ColorTable.Colors.ScrollBarTrackPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = Office2010ColorTable.Colors.ScrollBarTrackPressedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    appearance.BackGradientStyle = GradientStyle.Vertical;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.Horizontal;
                                }
                                requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                            {
                                appearance.ThemedElementAlpha = Alpha.Transparent;
                                requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                            }
                        }
                        #endregion //Office2010
                        break;
                    }
                // The same shape again, with Office 2013 table colours. Sections keep a linear
                // gradient here, while the Office 2013 thumb and buttons are flat.
                case ScrollBarViewStyle.Office2013:
                    {
                        #region Office2013
                        if (state == RoleState.Pressed)
                        {
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = Office2013ColorTable.Colors.ScrollBarTrackPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = Office2013ColorTable.Colors.ScrollBarTrackPressedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    appearance.BackGradientStyle = GradientStyle.Vertical;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.Horizontal;
                                }
                                requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                            {
                                appearance.ThemedElementAlpha = Alpha.Transparent;
                                requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                            }
                        }
                        #endregion //Office2013
                        break;
                    }
                // Windows 8 applies in every state, and state is not read at all. Only high
                // contrast and the item decide the result.
                case ScrollBarViewStyle.Windows8:
                {
                    ScrollBarLook look = this.scrollBarElement == null ? null : this.scrollBarElement.ScrollLook;
                    bool highContrast = look == null ? SystemInformation.HighContrast : look.HighContrast;

                    if (AppearanceBase.ShouldResolve(AppearancePropFlags.ThemedElementAlpha, ref appearance, ref requestedProps, true))
                        appearance.ThemedElementAlpha = Alpha.Transparent;
                    
                    // The full track stays transparent in Windows 8, so only the sections on
                    // either side of the thumb paint a colour.
                    if (item == ScrollBarItem.Track)
                    {
                        if (AppearanceBase.ShouldResolve(AppearancePropFlags.BackColor, ref appearance, ref requestedProps, true))
                            appearance.BackColor = System.Drawing.Color.Transparent;

                        if (AppearanceBase.ShouldResolve(AppearancePropFlags.BorderColor, ref appearance, ref requestedProps, true))
                            appearance.BorderColor = System.Drawing.Color.Transparent;
                    }
                    else
                    {
                        if (AppearanceBase.ShouldResolve(AppearancePropFlags.BackColor, ref appearance, ref requestedProps, true))
                            appearance.BackColor = highContrast ? System.Drawing.Color.Black : ScrollBarUIElement.White240;
                    
                        if (AppearanceBase.ShouldResolve(AppearancePropFlags.BorderColor, ref appearance, ref requestedProps, true))
                            appearance.BorderColor = highContrast ? System.Drawing.Color.White : System.Drawing.Color.Transparent;
                    }
                    break;
                }
            }
        }
        #endregion //ResolveScrollTrackSectionViewStyleAppearance

        #region ResolveScrollButtonViewStyleAppearance
        /// <summary>
        /// When shouldResolveAsMouseOverScrollbar is set, some styles paint a "bar hovered" look on
        /// buttons that are not themselves hot. A disabled element never gets that look.
        /// </summary>
        internal void ResolveScrollButtonViewStyleAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state, System.Windows.Forms.Orientation orientation, bool shouldResolveAsMouseOverScrollbar)
        {
            // Read on each call. A disabled bar never gets the hovered-bar look, and for Outlook
            // 2007 and ScenicRibbon it gets no state gradient from this helper either.
            bool isEnabled = this.scrollBarElement.Enabled;

            ScrollBarViewStyle viewStyle = this.ViewStyleResolved;
            switch (viewStyle)
            {
                // Office 2007 buttons reuse the thumb's colour-table entries instead of having
                // button-specific colours.
                case ScrollBarViewStyle.Office2007:
                    {
                        #region Office2007
                        // The hovered-bar look takes the place of per-state colours for Office
                        // 2007, even for a button that is pressed.
                        if (shouldResolveAsMouseOverScrollbar && isEnabled)
                        {
                            // The hovered-bar look uses the thumb's normal colours, split by
                            // orientation, rather than its highlight colours.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalBackColor;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                                }
                                else
                                {
                                    appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalBackColor;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                                }
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalBackColor2;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                                }
                                else
                                {
                                    appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalBackColor2;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                                }
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                            {
                                // Bright glass in the hovered-bar look, and plain glass in the
                                // per-state path below, with the same orientation rule.
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                            }
                            // A border is set only in the hovered-bar look. The per-state path
                            // sets no Office 2007 button border.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = Office2007ColorTable.Colors.ScrollbarThumbBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else
                        {
                            // The per-state path. It is reached when the hovered-bar flag is false
                            // or the element is disabled. A Normal state sets no colours here.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    if (state == RoleState.Pressed)
                                    {
                                        appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalPressedBackColor;
                                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                                    }
                                    else if (state == RoleState.HotTracked)
                                    {
                                        appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalHighlightBackColor;
                                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                                    }
                                }
                                else
                                {
                                    if (state == RoleState.Pressed)
                                    {
                                        appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor;
                                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                                    }
                                    else if (state == RoleState.HotTracked)
                                    {
                                        appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor;
                                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                                    }
                                }
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    if (state == RoleState.Pressed)
                                    {
                                        appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalPressedBackColor2;
                                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                                    }
                                    else if (state == RoleState.HotTracked)
                                    {
                                        appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalHighlightBackColor2;
                                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                                    }
                                }
                                else
                                {
                                    if (state == RoleState.Pressed)
                                    {
                                        appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor2;
                                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                                    }
                                    else if (state == RoleState.HotTracked)
                                    {
                                        appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor2;
                                        requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                                    }
                                }
                            }
                            // The gradient style in this path is set whatever the state, including
                            // Normal, so a plain Office 2007 button still gets glass.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    appearance.BackGradientStyle = GradientStyle.GlassTop50;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.GlassLeft50;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                            }
                        }
                        // ForeColor and theme alpha are filled after either path, so every Office
                        // 2007 button gets the button fore colour.
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = Office2007ColorTable.Colors.ScrollBarButtonForeColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                        }
                        #endregion //Office2007
                        break;
                    }
                case ScrollBarViewStyle.Outlook2007:
                    {
                        #region Outlook2007
                        // The Outlook 2007 hovered-bar look uses semi-highlight colours with no
                        // orientation split.
                        if (shouldResolveAsMouseOverScrollbar && isEnabled)
                        {					
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarButtonSemiHighlightGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarButtonSemiHighlightGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarThumbBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else
                        {
                            // Outlook 2007 state colours do not depend on orientation. Normal sets
                            // nothing here.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                if (state == RoleState.Pressed)
                                {
                                    appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarButtonPressedGradientDark;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                                }
                                else if (state == RoleState.HotTracked)
                                {
                                    appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarButtonHighlightGradientDark;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                                }
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                if (state == RoleState.Pressed)
                                {
                                    appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarButtonPressedGradientLight;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                                }
                                else if (state == RoleState.HotTracked)
                                {
                                    appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarButtonHighlightGradientLight;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                                }
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                // One hot-track border serves both Pressed and HotTracked in
                                // Outlook 2007.
                                if (state == RoleState.Pressed || state == RoleState.HotTracked)
                                {
                                    appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarButtonHotTrackBorderColor;
                                    requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                                }
                            }
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            // Gradient direction swaps for the Blue Office 2007 colour scheme. For
                            // example, a horizontal bar gets GlassLeft50Bright under Blue and
                            // GlassTop50Bright under the other schemes.
                            if (isEnabled && (state == RoleState.HotTracked || state == RoleState.Pressed || shouldResolveAsMouseOverScrollbar))
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    if (Infragistics.Win.Office2007ColorTable.ColorSchemeResolved == Infragistics.Win.Office2007ColorScheme.Blue)
                                        appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;
                                    else
                                        appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;

                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    if (Infragistics.Win.Office2007ColorTable.ColorSchemeResolved == Infragistics.Win.Office2007ColorScheme.Blue)
                                        appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                    else
                                        appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;

                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                            }
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = Office2007ColorTable.Colors.OutlookScrollbarButtonForeColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                        }
                        #endregion //Outlook2007
                        break;
                    }
                case ScrollBarViewStyle.ScenicRibbon:
                    {
                        #region ScenicRibbon
                        // Pressed is checked before HotTracked and before the hovered-bar look, so
                        // pressing wins over both.
                        if (state == RoleState.Pressed)
                        {					
                            // The ScenicRibbon pressed colours come from the ScenicRibbon colour
                            // table and include a border.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = ScenicRibbonColorTable.Colors.ScrollbarButtonPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = ScenicRibbonColorTable.Colors.ScrollbarButtonPressedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = ScenicRibbonColorTable.Colors.ScrollbarButtonPressedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else if (state == RoleState.HotTracked)
                        {					
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = ScenicRibbonColorTable.Colors.ScrollbarButtonHotTrackedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = ScenicRibbonColorTable.Colors.ScrollbarButtonHotTrackedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = ScenicRibbonColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else if (isEnabled && shouldResolveAsMouseOverScrollbar)
                        {					
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = ScenicRibbonColorTable.Colors.ScrollbarButtonScrollbarHotTrackedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = ScenicRibbonColorTable.Colors.ScrollbarButtonScrollbarHotTrackedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = ScenicRibbonColorTable.Colors.ScrollbarButtonScrollbarHotTrackedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        // For enabled buttons that are hot-tracked, pressed or bar-hovered:
                        // GlassLeft50Bright on a horizontal bar and GlassTop50Bright on a vertical
                        // one. A disabled button gets no gradient from this step.
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            if (isEnabled && (state == RoleState.HotTracked || state == RoleState.Pressed || shouldResolveAsMouseOverScrollbar))
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                {
                                    appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;
                                }
                                else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                }
                                requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                            }
                        }
                        // The fore colour applies in every state, enabled or not.
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = ScenicRibbonColorTable.Colors.ScrollbarButtonForeColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                        }
                        #endregion //ScenicRibbon
                        break;
                    }
                // Office 2010: Pressed sets back and border colours but no BackColor2.
                case ScrollBarViewStyle.Office2010:
                    {
                        #region Office2010
                        if (state == RoleState.Pressed)
                        {					
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = Office2010ColorTable.Colors.ScrollbarButtonPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = Office2010ColorTable.Colors.ScrollbarButtonPressedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else if (state == RoleState.HotTracked || isEnabled && shouldResolveAsMouseOverScrollbar)
                        {
                            // Shared by the hot-tracked and hovered-bar cases. Because && binds
                            // tighter than ||, a hot-tracked button gets these colours even when
                            // the element is disabled.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = Office2010ColorTable.Colors.ScrollbarButtonHotTrackedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
                            {
                                appearance.BackColor2 = Office2010ColorTable.Colors.ScrollbarButtonHotTrackedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = Office2010ColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            if (isEnabled)
                            {
                                // When enabled, only HotTracked or the hovered-bar flag sets a
                                // gradient here: Vertical on a horizontal bar and Horizontal on a
                                // vertical one.
                                if (state == RoleState.HotTracked || shouldResolveAsMouseOverScrollbar)
                                {
                                    if (orientation == System.Windows.Forms.Orientation.Horizontal)
                                    {
                                        appearance.BackGradientStyle = GradientStyle.Vertical;
                                    }
                                    else if (orientation == System.Windows.Forms.Orientation.Vertical)
                                    {
                                        appearance.BackGradientStyle = GradientStyle.Horizontal;
                                    }
                                    requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                                }
                            }
                            else if (state == RoleState.Pressed)
                            {
                                if (orientation == System.Windows.Forms.Orientation.Horizontal ||
                                    orientation == System.Windows.Forms.Orientation.Vertical)
                                {
                                    appearance.BackGradientStyle = GradientStyle.None;
                                }
                                requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                            }
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = Office2010ColorTable.Colors.ScrollbarButtonForeColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                        }
                        #endregion //Office2010
                        break;
                    }
                // Office 2013 has no hovered-bar colours. Neither
                // shouldResolveAsMouseOverScrollbar nor isEnabled is read in this case.
                case ScrollBarViewStyle.Office2013:
                    {
                        #region Office2013
                        if (state == RoleState.Pressed)
                        {
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = Office2013ColorTable.Colors.ScrollbarButtonPressedGradientDark;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = Office2013ColorTable.Colors.ScrollbarButtonPressedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else if (state == RoleState.HotTracked)
                        {
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = Office2013ColorTable.Colors.ScrollbarButtonHotTrackedGradientLight;
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                appearance.BorderColor = Office2013ColorTable.Colors.ScrollbarButtonPressedBorderColor;
                                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                            }
                        }                        
                        // A flat fill for every state, unless a gradient style is already set or
                        // not requested.
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = Office2013ColorTable.Colors.ScrollbarButtonForeColor;
                            requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                        }
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
                        }
                        #endregion //Office2013
                        break;
                    }
                // Windows 8 buttons ignore both the hovered-bar flag and isEnabled. Only the state
                // bits and high contrast decide.
                case ScrollBarViewStyle.Windows8:
                {
                    ScrollBarLook look = this.scrollBarElement == null ? null : this.scrollBarElement.ScrollLook;
                    bool highContrast = look == null ? SystemInformation.HighContrast : look.HighContrast;
                    bool isRollover = (state & RoleState.HotTracked) == RoleState.HotTracked;
                    bool isPressed = (state & RoleState.Pressed) == RoleState.Pressed;

                    // Example without high contrast: HotTracked alone gives back White218 with a
                    // Black fore colour. Pressed gives back White96 with a White fore colour.
                    // Normal gives back White240 with fore White96.
                    if (AppearanceBase.ShouldResolve(AppearancePropFlags.BackColor, ref appearance, ref requestedProps, true))
                    {
                        if (highContrast)
                            appearance.BackColor = isPressed ? System.Drawing.Color.White : isRollover ? ScrollBarLook.HighContrastHotTrackingColor : System.Drawing.Color.Black;
                        else
                            appearance.BackColor = isPressed ? ScrollBarUIElement.White96 : isRollover ? ScrollBarUIElement.White218 : ScrollBarUIElement.White240;
                    }

                    if (AppearanceBase.ShouldResolve(AppearancePropFlags.ForeColor, ref appearance, ref requestedProps, true))
                    {
                        // In high contrast, pressed or hot buttons draw a Black glyph on White or
                        // on the hot-tracking colour, and normal buttons draw a White glyph on
                        // Black.
                        if (highContrast) 
                            appearance.ForeColor = isPressed || isRollover  ? System.Drawing.Color.Black : System.Drawing.Color.White;
                        else
                            appearance.ForeColor = isPressed ? System.Drawing.Color.White : isRollover ? System.Drawing.Color.Black : ScrollBarUIElement.White96;
                        
                    }

                    // The Windows 8 button border is transparent in every state and in high
                    // contrast.
                    if (AppearanceBase.ShouldResolve(AppearancePropFlags.BorderColor, ref appearance, ref requestedProps, true))
                        appearance.BorderColor = System.Drawing.Color.Transparent;
                    
                    if (AppearanceBase.ShouldResolve(AppearancePropFlags.ThemedElementAlpha, ref appearance, ref requestedProps, true))
                        appearance.ThemedElementAlpha = Alpha.Transparent;
                    break;
                }
            }
        }
        #endregion //ResolveScrollButtonViewStyleAppearance
        #endregion //Methods
    }
}
