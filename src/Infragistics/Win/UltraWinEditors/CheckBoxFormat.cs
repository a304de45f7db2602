/*
 * Implements a check box control on top of the toggle editor base. It creates a CheckEditor as its
 * editing logic, a CheckControlOwnerInfo that answers the editor's appearance queries, and a UI
 * element, accessible object and style role for drawing and accessibility. The ThreeState flag is
 * stored on the control's own CheckEditor and copied to the embeddable Editor by
 * SynchronizeEditorProperties, so each change to it passes through that call before child elements
 * are redrawn. Clicks advance CheckState through DoCheck. The owner info resolves appearances and
 * maps custom areas to CheckState values by their names.
 */
using Infragistics.Win.UltraWinEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
    [ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraCheckEditor.png")]
    [ComponentName("UltraCheckEditor")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [DefaultProperty("Checked")]
    [DefaultEvent("CheckedChanged")]
    [LocalizedDescription("LD_UltraCheckEditor")]
    [DefaultBindingProperty("CheckedValue")]
    [Designer("Infragistics.Win.UltraWinEditors.UltraCheckEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    public class UltraCheckEditor : UltraToggleEditorBase, IProvidesEmbeddableEditor, IUltraLicensedComponent, ISupportInitialize
    {
        /// <summary>
        /// Reports the control's AccessibleRole when one has been set, and CheckButton while it is
        /// still Default.
        /// </summary>
        protected class UltraCheckEditorAccessibleObject : UltraToggleEditorBase.UltraToggleEditorAccessibleObject
        {
            public override AccessibleRole Role
            {
                get
                {
                    if (Owner.AccessibleRole != AccessibleRole.Default)
                    {
                        return Owner.AccessibleRole;
                    }
                    return AccessibleRole.CheckButton;
                }
            }
            public UltraCheckEditorAccessibleObject(UltraCheckEditor ownerControl) : base(ownerControl)
            { }
        }

        /// <summary>
        /// Adds only a typed accessor that casts the base stub's toggle control back to
        /// UltraCheckEditor. If the cast fails, the accessor yields null.
        /// </summary>
        internal class UltraCheckEditorUIAutomationStub : UltraToggleEditorBase.UltraToggleEditorUIAutomationStub
        {
            private UltraCheckEditor UltraCheckEditor
            {
                get
                {
                    return this.UltraToggleEditorBase as UltraCheckEditor;
                }
            }
            internal UltraCheckEditorUIAutomationStub(UltraCheckEditor ultraCheckEditor, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner) : base(ultraCheckEditor, editor, editorOwner)
            {
            }
        }
        /// <summary>
        /// Matches the value ResetThreeState assigns and the value ShouldSerializeThreeState treats
        /// as not worth saving.
        /// </summary>
        private const bool defaultThreeState = false;
        /// <summary>
        /// Creates the UI element on first access and reuses it afterwards, so every later call
        /// returns the same instance.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (mainElement == null)
                {
                    mainElement = new UltraCheckControlUIElement(this);
                }
                return mainElement;
            }
        }
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new UltraCheckEditorAccessibleObject(this);
        }
        /// <summary>
        /// The CheckEditor property casts ToggleEditor to this type, so this override must keep
        /// returning a CheckEditor.
        /// </summary>
        internal override ToggleEditorBase CreateEditor()
        {
            return new CheckEditor();
        }
        internal override UltraToggleEditorOwnerInfoBase CreateEditorOwner()
        {
            return new CheckControlOwnerInfo(this);
        }
        protected override AppStyling.ComponentRole CreateComponentRole()
        {
            return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraCheckEditor);
        }
        /// <summary>
        /// Looks up a cached value first. On a miss it caches the result of resolving GlyphInfo
        /// through the style system. If that comes out null, it falls back to the built-in glyph
        /// for GlyphStyleResolved.
        /// </summary>
        internal override GlyphInfoBase GlyphInfoResolved
        {
            get
            {
                object val;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.CheckBoxGlyphInfo, out val))
                {
                    val = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.CheckBoxGlyphInfo, GlyphInfo, null, null);
                }
                if (val == null)
                {
                    GlyphStyle glyphStyle = GlyphStyleResolved;
                    switch (glyphStyle)
                    {
                        // Default, and any style not listed, leaves val null, so the property
                        // returns null.
                        case GlyphStyle.Default:
                            break;
                        case GlyphStyle.Standard:
                            val = UIElementDrawParams.StandardCheckBoxGlyphInfo;
                            break;
                        case GlyphStyle.Office2007:
                            val = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
                            break;
                        default:
                            break;
                    }
                }
                return (GlyphInfoBase)val;
            }
        }
        /// <summary>
        /// Throws InvalidCastException if ToggleEditor is not a CheckEditor.
        /// </summary>
        internal CheckEditor CheckEditor
        {
            get
            {
                return (CheckEditor)ToggleEditor;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool HasIndeterminateAppearance
        {
            get
            {
                return ToggleEditor.HasIndeterminateAppearance;
            }
        }
        [LocalizedCategory("LC_Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), LocalizedDescription("LD_UltraCheckEditor_P_IndeterminateAppearance")]
        public AppearanceBase IndeterminateAppearance
        {
            get
            {
                return ToggleEditor.IndeterminateAppearance;
            }
            set
            {
                // Returns early when the same object is already assigned, or when none exists and
                // null is assigned. In any other case, including assigning null over an existing
                // appearance, the editor is updated and a change is raised.
                if (
                    (HasIndeterminateAppearance && (IndeterminateAppearance == value)) ||
                    ((HasIndeterminateAppearance == false) && (value == null)))
                {
                    return;
                }
                ToggleEditor.IndeterminateAppearance = value;
                NotifyPropChange(PropertyID.IndeterminateAppearance);
            }
        }
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCheckEditor_P_ThreeState"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), RefreshProperties(RefreshProperties.All), Bindable(false)]
        public bool ThreeState
        {
            get
            {
                return CheckEditor.ThreeState;
            }
            set
            {
                if (ThreeState == value)
                {
                    return;
                }
                // Order matters. Store the flag on the control's editor first, so
                // SynchronizeEditorProperties can copy it to the embeddable Editor. Then dirty the
                // child elements so the glyph redraws, and only then notify listeners.
                CheckEditor.ThreeState = value;
                this.SynchronizeEditorProperties();
                ControlUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.ThreeState);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetThreeState()
        {
            this.ThreeState = false;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIndeterminateAppearance()
        {
            if (HasIndeterminateAppearance)
            {
                ToggleEditor.ResetIndeterminateAppearance();
                NotifyPropChange(PropertyID.IndeterminateAppearance);
            }
        }
        /// <summary>
        /// True only when ThreeState is on, because false is the default and needs no
        /// serialization.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeThreeState()
        {
            return this.ThreeState;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeIndeterminateAppearance()
        {
            return ToggleEditor.ShouldSerializeIndeterminateAppearance();
        }
        /// <summary>
        /// Click cycle: Unchecked goes to Checked and Indeterminate to Unchecked; Checked goes to
        /// Indeterminate only when ThreeState is on, otherwise back to Unchecked. So with
        /// ThreeState the order is Unchecked, Checked, Indeterminate, Unchecked.
        /// </summary>
        internal override void DoCheck()
        {
            if (CheckState == CheckState.Unchecked)
            {
                CheckState = CheckState.Checked;
                return;
            }
            if (CheckState == CheckState.Indeterminate)
            {
                CheckState = CheckState.Unchecked;
                return;
            }
            if (ThreeState)
            {
                CheckState = CheckState.Indeterminate;
                return;
            }
            CheckState = CheckState.Unchecked;
        }
        /// <summary>
        /// Copies ThreeState from the control's own CheckEditor (ToggleEditor) to the embeddable
        /// Editor.
        /// </summary>
        internal override void SynchronizeEditorProperties()
        {
            CheckEditor checkEditor = Editor as CheckEditor;
            // When Editor is not a CheckEditor, the method returns here and the base
            // synchronization is skipped as well.
            if (checkEditor == null)
            {
                return;
            }
            checkEditor.ThreeState = this.CheckEditor.ThreeState;
            base.SynchronizeEditorProperties();
        }
        /// <summary>
        /// With ThreeState on, maps the current state to a result: Unchecked gives Checked, Checked
        /// gives Indeterminate, and Indeterminate gives Unchecked. Without ThreeState it defers
        /// entirely to the base class.
        /// </summary>
        internal override CheckState UIAGetPreviousCheckState()
        {
            CheckState result = CheckState.Unchecked;
            if (this.ThreeState)
            {
                switch (CheckState)
                {
                    case CheckState.Unchecked:
                        result = CheckState.Checked;
                        break;
                    case CheckState.Checked:
                        result = CheckState.Indeterminate;
                        break;
                    case CheckState.Indeterminate:
                        result = CheckState.Unchecked;
                        break;
                }
            }
            else
            {
                return base.UIAGetPreviousCheckState();
            }
            return result;
        }
    }
    /// <summary>
    /// Lets the embeddable editor ask the hosting check control for its appearances. It delegates
    /// to the control's ResolveAppearance overloads.
    /// </summary>
    public class CheckControlOwnerInfo : UltraToggleEditorOwnerInfoBase
    {
        public CheckControlOwnerInfo(UltraCheckEditor checkEditor) : base(checkEditor)
        { }

        /// <summary>
        /// Always returns true. Hot-tracking data is merged before the regular resolution, and only
        /// when hotTracking is requested and the control has a hot-tracking appearance.
        /// </summary>
        public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
        {
            if (hotTracking && ToggleEditorBaseControl.HasHotTrackingAppearance)
            {
                ToggleEditorBaseControl.HotTrackingAppearance.MergeData(ref appearance, ref requestedProps);
            }
            if (area == EmbeddableEditorArea.Custom)
            {
                // customArea must be a CheckState name, such as "Checked". Any other string, or
                // null, makes Enum.Parse throw. The parsed state picks which state-specific
                // appearance the control resolves.
                CheckState customEditorArea = (CheckState)Enum.Parse(typeof(CheckState), customArea);
                ToggleEditorBaseControl.ResolveAppearance(ref appearance, ref requestedProps, customEditorArea);
                return true;
            }
            // The non-custom path resolves the control's appearance without a specific CheckState.
            ToggleEditorBaseControl.ResolveAppearance(ref appearance, ref requestedProps);
            return true;
        }
    }
}
