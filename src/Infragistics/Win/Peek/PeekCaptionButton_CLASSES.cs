/*
 * Supplies the caption-button collection and the button type used by a peek control's caption
 * editor. The collection calls EditorButtonRemoved on the button's PeekControl.PeekCaptionEditor
 * when a button leaves it, whether one item is removed or the whole collection is disposed. The
 * button fills in appearance defaults that the caller requested but nothing has set yet. It
 * centers content vertically, and horizontally when it shows only text or only an image. It makes
 * the border transparent for the Office2013Button and Default styles. It also describes itself to
 * design-time code serialization through one of its two constructors.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Win.Peek
{
    #region PeekCaptionButtonsCollection Class

    /// <summary>
    /// Names the design-time collection editor by an assembly-qualified type string, which is
    /// resolved as a UITypeEditor.
    /// </summary>
    [Editor(
        "Infragistics.Win.Peek.PeekCaptionButtonsCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
        typeof(UITypeEditor))]
    public class PeekCaptionButtonsCollection : Infragistics.Win.UltraWinEditors.EditorButtonsCollection
    {
        /// <summary>
        /// Returns true at the first visible button it finds. An empty collection, or one holding
        /// only hidden buttons, returns false.
        /// </summary>
        internal bool HasVisibleButtons()
        {
            // The Count check only skips the loop, since an empty list would also fall through to
            // false.
            if (this.Count > 0)
            {
                foreach (Infragistics.Win.UltraWinEditors.EditorButtonBase button in this.List)
                {
                    if (button.Visible)
                        return true;
                }
            }

            return false;
        }

        protected override void OnItemRemoving(Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // The base handling runs before the caption editor is told about the removal.
            base.OnItemRemoving(e);

            // The as-cast skips any button whose Editor is not a PeekCaptionEditor, including a
            // button with no editor.
            PeekControl.PeekCaptionEditor caption = e.Button.Editor as PeekControl.PeekCaptionEditor;
            if (caption != null)
                caption.EditorButtonRemoved(e.Button);
        }

        protected override void OnDispose()
        {
            // Every button still in the list is reported to its caption editor before base
            // disposal runs, the same way a single removal is reported.
            foreach (Infragistics.Win.UltraWinEditors.EditorButtonBase button in this.List)
            {
                PeekControl.PeekCaptionEditor caption = button.Editor as PeekControl.PeekCaptionEditor;
                if (caption != null)
                    caption.EditorButtonRemoved(button);
            }

            base.OnDispose();
        }
    }

    #endregion //PeekCaptionButtonsCollection Class

    #region PeekCaptionEditorButton Class

    public class PeekCaptionEditorButton : Infragistics.Win.UltraWinEditors.EditorButton
    {
        /// <summary>
        /// Passes Key as the constructor argument when it is non-empty, so Key "Pin" yields new
        /// PeekCaptionEditorButton("Pin"). A null or empty Key uses the parameterless constructor.
        /// The false argument marks the description as incomplete, so the serializer also writes
        /// the remaining properties.
        /// </summary>
        protected override System.ComponentModel.Design.Serialization.InstanceDescriptor CreateInstanceDescriptor(System.ComponentModel.ITypeDescriptorContext context)
        {
            System.Type type = typeof(PeekCaptionEditorButton);

            if (this.Key != null && this.Key.Length > 0)
            {
                MemberInfo minfo = type.GetConstructor(new Type[] { typeof(string) });
                return new InstanceDescriptor(minfo, new object[] { this.Key }, false);
            }
            else
            {
                MemberInfo minfo = type.GetConstructor(new Type[] { });
                return new InstanceDescriptor(minfo, new object[] { }, false);
            }
        }

        #region Base Class Overrides

        protected internal override void ResolveAppearance(UIElementButtonState state, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, Infragistics.Win.AppStyling.UIRole role, Infragistics.Win.AppStyling.ComponentRole componentRole)
        {
            // The base resolves first. Each default below applies only when the property is still
            // unset and was requested, and it then clears that requested flag so later resolution
            // does not overwrite it.
            base.ResolveAppearance(state, ref appearance, ref requestedPropFlags, role, componentRole);

            bool hasText = this.HasText;
            bool hasImage = this.HasImage;

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign) && requestedPropFlags.HasFlag(AppearancePropFlags.ImageVAlign))
            {
                appearance.ImageVAlign = VAlign.Middle;
                requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.ImageVAlign;
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) && requestedPropFlags.HasFlag(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.TextVAlign;
            }

            // This is true when exactly one of text and image exists, so an image-only button
            // centers horizontally. With both or with neither, horizontal alignment is left to
            // later resolution.
            if (hasImage != hasText )
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) && requestedPropFlags.HasFlag(AppearancePropFlags.ImageHAlign))
                {
                    appearance.ImageHAlign = HAlign.Center;
                    requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.ImageHAlign;
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) && requestedPropFlags.HasFlag(AppearancePropFlags.TextHAlign))
                {
                    appearance.TextHAlign = HAlign.Center;
                    requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.TextHAlign;
                }
            }

            // With no component role the role's style counts as Default. CalculateResolvedValue
            // then picks among the role style, this button's ButtonStyle and the Default fallback.
            UIElementButtonStyle roleButtonStyle = componentRole == null ? UIElementButtonStyle.Default : role.GetButtonStyle(componentRole);
            UIElementButtonStyle resolvedButtonStyle = Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(componentRole, roleButtonStyle, this.ButtonStyle, UIElementButtonStyle.Default);

            if (resolvedButtonStyle == UIElementButtonStyle.Office2013Button || resolvedButtonStyle == UIElementButtonStyle.Default)
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderAlpha) && requestedPropFlags.HasFlag(AppearancePropFlags.BorderAlpha))
                {
                    appearance.BorderAlpha = Alpha.Transparent;
                    requestedPropFlags = requestedPropFlags & ~AppearancePropFlags.BorderAlpha;
                }
            }
        }

        #endregion // Base Class Overrides

        #region Properties

            #region Protected

        /// <summary>
        /// App styling looks up this role name, which differs from the class name.
        /// </summary>
        protected internal override string UIRoleName { get { return "PaneCaptionEditorButton"; } }

            #endregion // Protected

        #endregion // Properties

        #region Constructor
        public PeekCaptionEditorButton()
            :base()
        { }

        /// <summary>
        /// The serializer's instance descriptor uses this constructor whenever Key is non-empty.
        /// </summary>
        public PeekCaptionEditorButton(string key)
            :base(key)
        { }
        #endregion //Constructor
    }

    #endregion //PeekCaptionEditorButton Class
}
