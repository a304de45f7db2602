/*
 * Drives a spin-button element for a SpinEditorButton. Arrow clicks become SpinButtonItem values
 * that are raised through the button. Arrow availability comes from the button's CanSpin flags.
 * The drawn style comes from the enclosing editor element's display style, the button and the
 * editor owner. The Button setter ties the two together: it subscribes to the button's property
 * changes so the element re-creates its children, and it resets the cached UI role that UIRole
 * later rebuilds from the button.
 */
namespace Infragistics.Win.UltraWinEditors
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class EditorButtonSpinButtonUIElement : SpinButtonUIElement
    {
        private SpinEditorButton spinEditorButton;
        private Infragistics.Win.AppStyling.UIRoleCache roleCache;

        /// <summary>
        /// Forwards every argument to the base constructor. The three acceleration values are
        /// passed in the reverse of their order here.
        /// </summary>
        public EditorButtonSpinButtonUIElement(System.Windows.Forms.Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay, SpinButtonTypes spinButtons, bool accelerationEnabled = false, int accelerationThreshold = 5, int acceleratedInterval = 1) : base(orientation, parent, autoRepeatDelay, initialDelay, spinButtons, acceleratedInterval, accelerationThreshold, accelerationEnabled)
        {
        }

        /// <summary>
        /// Marks the child elements dirty and tells the parent, but only on the first change.
        /// Further changes before the next layout skip the parent call.
        /// </summary>
        protected virtual void OnButtonPropChanged(PropChangeInfo propChangeInfo)
        {
            if (!base.childElementsCollectionDirty)
            {
                base.childElementsCollectionDirty = true;
                if (this.Parent != null)
                {
                    this.Parent.DirtyChildElements(true);
                }
            }
        }

        /// <summary>
        /// Turns an arrow click into a spin event on the button. Nothing is raised when there is no
        /// button. Nothing is raised when the editor is not in edit mode, an editor ancestor
        /// exists, and its owner does not ask for events always. With no editor ancestor, the event
        /// is raised even outside edit mode.
        /// </summary>
        protected override void SpinButtonClick(System.Windows.Forms.ScrollButton direction, SpinButtonTypes buttonType)
        {
            if (this.Button == null)
            {
                return;
            }
            EmbeddableUIElementBase highestEditorElement = this.HighestEditorElement;
            if (!this.Button.Editor.IsInEditMode && (highestEditorElement != null) && !highestEditorElement.Owner.AlwaysRaiseEditorButtonEvents(highestEditorElement.OwnerContext))
            {
                return;
            }
            // Left and Down count as moving toward the start. For example, Down on a
            // NextPreviousPage button yields PreviousPage, and Right on a FirstLast button yields
            // Last.
            bool towardsStart = (direction == System.Windows.Forms.ScrollButton.Left) || (direction == System.Windows.Forms.ScrollButton.Down);
            SpinButtonItem item;
            switch (buttonType)
            {
                case SpinButtonTypes.FirstLast:
                    item = towardsStart ? SpinButtonItem.First : SpinButtonItem.Last;
                    break;

                case SpinButtonTypes.NextPreviousPage:
                    item = towardsStart ? SpinButtonItem.PreviousPage : SpinButtonItem.NextPage;
                    break;

                default:
                    item = towardsStart ? SpinButtonItem.PreviousItem : SpinButtonItem.NextItem;
                    break;
            }
            // Owner and context stay null when the element is not inside an embeddable editor
            // element.
            EmbeddableEditorOwnerBase owner = (highestEditorElement != null) ? highestEditorElement.Owner : null;
            object ownerContext = (highestEditorElement != null) ? highestEditorElement.OwnerContext : null;
            SpinButtonClickEventArgs e = new SpinButtonClickEventArgs(this.Button, owner, ownerContext, item);
            this.Button.OnSpinButtonClick(e);
        }

        /// <summary>
        /// Uses the same direction mapping as SpinButtonClick to report whether an arrow is
        /// available. With no button, every arrow reports false.
        /// </summary>
        protected override bool CanSpin(System.Windows.Forms.ScrollButton direction, SpinButtonTypes buttonType)
        {
            if (this.ButtonResolved == null)
            {
                return false;
            }
            switch (buttonType)
            {
                case SpinButtonTypes.FirstLast:
                    if ((direction == System.Windows.Forms.ScrollButton.Left) || (direction == System.Windows.Forms.ScrollButton.Down))
                    {
                        return this.ButtonResolved.CanSpinFirst;
                    }
                    return this.ButtonResolved.CanSpinLast;

                case SpinButtonTypes.NextPreviousPage:
                    if ((direction == System.Windows.Forms.ScrollButton.Left) || (direction == System.Windows.Forms.ScrollButton.Down))
                    {
                        return this.ButtonResolved.CanSpinPreviousPage;
                    }
                    return this.ButtonResolved.CanSpinNextPage;
            }
            if ((direction == System.Windows.Forms.ScrollButton.Left) || (direction == System.Windows.Forms.ScrollButton.Down))
            {
                return this.ButtonResolved.CanSpinPreviousItem;
            }
            return this.ButtonResolved.CanSpinNextItem;
        }

        /// <summary>
        /// Makes each arrow an editor-specific scroll button whose parent is this element.
        /// </summary>
        protected override SpinScrollButtonUIElement CreateSpinScrollButton(System.Windows.Forms.ScrollButton direction, int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType)
        {
            return new EditorButtonSpinScrollButtonUIElement(this, direction, autoRepeatDelay, initialDelay, buttonType);
        }

        protected override void PositionChildElements()
        {
            base.PositionChildElements();
        }

        /// <summary>
        /// Returns the same field as Button. Other members of this class read it for style, role
        /// and availability.
        /// </summary>
        internal SpinEditorButton ButtonResolved
        {
            get
            {
                return this.spinEditorButton;
            }
        }

        public SpinEditorButton Button
        {
            get
            {
                return this.spinEditorButton;
            }
            // Does nothing when the same button is assigned again, so the role cache and event
            // hookup stay intact.
            set
            {
                if (value != this.spinEditorButton)
                {
                    // The cached role is built from the button's UIRoleName, so it is cleared
                    // before the button changes.
                    this.roleCache.Reset();
                    if (this.spinEditorButton != null)
                    {
                        // Unhooking the old button stops its property changes from dirtying this
                        // element.
                        this.spinEditorButton.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnButtonPropChanged);
                    }
                    this.spinEditorButton = value;
                    // PrimaryContext follows the button, including when the button becomes null.
                    this.PrimaryContext = this.spinEditorButton;
                    if (this.spinEditorButton != null)
                    {
                        this.spinEditorButton.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnButtonPropChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the nearest embeddable editor ancestor and climbs to its highest-level embeddable
        /// element. Returns null when there is no such ancestor.
        /// </summary>
        private EmbeddableUIElementBase HighestEditorElement
        {
            get
            {
                EmbeddableUIElementBase ancestor = base.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
                if (ancestor != null)
                {
                    ancestor = ancestor.HighestLevelEmbeddableElement;
                }
                return ancestor;
            }
        }

        /// <summary>
        /// Resolves the style in this order. First, a non-Standard display style from the editor
        /// wins: Vista, Office2010 and Office2013 map to their own styles, and any other value
        /// gives Flat. Next comes a non-Default style from the button. Then comes the owner's
        /// style, if the owner supplies one. Last comes the base style.
        /// </summary>
        protected internal override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UIElementButtonStyle buttonStyle;
                EmbeddableUIElementBase highestEditorElement = this.HighestEditorElement;
                SpinEditorButton buttonResolved = this.ButtonResolved;
                if (buttonResolved == null)
                {
                    buttonStyle = UIElementButtonStyle.Default;
                }
                else
                {
                    buttonStyle = buttonResolved.GetButtonStyleHelper(this);
                }
                if (highestEditorElement != null)
                {
                    // The display style is worked out from the editor element and the button's own
                    // style. For example, a Standard result with a button style of Default leads
                    // on to the owner lookup.
                    EmbeddableElementDisplayStyle displayStyle = Utilities.GetButtonDisplayStyle(highestEditorElement, buttonStyle);
                    switch (displayStyle)
                    {
                        case EmbeddableElementDisplayStyle.WindowsVista:
                            return UIElementButtonStyle.WindowsVistaButton;

                        case EmbeddableElementDisplayStyle.Office2010:
                            return UIElementButtonStyle.Office2010Button;

                        case EmbeddableElementDisplayStyle.Office2013:
                            return UIElementButtonStyle.Office2013Button;

                        case EmbeddableElementDisplayStyle.Standard:
                            break;

                        default:
                            return UIElementButtonStyle.Flat;
                    }
                }
                if (buttonStyle != UIElementButtonStyle.Default)
                {
                    return buttonStyle;
                }
                if (highestEditorElement != null)
                {
                    UIElementButtonStyle ownerButtonStyle;
                    if (highestEditorElement.Owner.GetButtonStyle(highestEditorElement.OwnerContext, out ownerButtonStyle))
                    {
                        return ownerButtonStyle;
                    }
                }
                return base.ButtonStyle;
            }
        }

        /// <summary>
        /// Builds the role cache lazily from the button's role name. When there is no button, the
        /// base role is returned and nothing is cached, so the button is checked again on the next
        /// call.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                if (this.roleCache.IsEmpty)
                {
                    SpinEditorButton buttonResolved = this.ButtonResolved;
                    if (buttonResolved == null)
                    {
                        return base.UIRole;
                    }
                    this.roleCache = new Infragistics.Win.AppStyling.UIRoleCache(this, buttonResolved.UIRoleName);
                }
                return this.roleCache.Role;
            }
        }
    }
}
