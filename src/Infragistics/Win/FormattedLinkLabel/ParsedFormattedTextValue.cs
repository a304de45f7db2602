namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A value of formatted text read into its node tree: the markup (&lt;b&gt;, &lt;a href&gt;,
    /// &lt;span style&gt;, ... see <see cref="Parser"/>) or plain text (each line break a
    /// &lt;br/&gt;, runs of spaces kept). The elements that draw formatted text lay out its
    /// <see cref="RootNode"/>.
    /// </summary>
    public partial class ParsedFormattedTextValue
    {
        #region ValueType enum

        /// <summary>
        /// How <see cref="Parse"/> reads a value: as markup, as plain text, or as markup when it
        /// reads as such and else as plain text.
        /// </summary>
        public enum ValueType
        {
            FormattedText,
            Raw,
            AutoDetect,
        }

        #endregion ValueType enum

        #region LinkLabelOwnerAdapter class

        /// <summary>
        /// An owner of formatted text that answers as a plain label: no appearance of its own, the
        /// default font, enabled, links shown but not visited, text wrapped as the blocks say,
        /// images loaded from absolute addresses and cached. Owners override what they set.
        /// </summary>
        internal abstract class LinkLabelOwnerAdapter : IFormattedLinkLabelOwner
        {
            private ImageCache imageCache;

            public virtual void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
            {
            }

            public virtual void OnLinkClicked(NodeAnchor node, MouseButtons mouseButtons)
            {
            }

            public virtual bool IsLinkVisited(NodeAnchor node)
            {
                return false;
            }

            public virtual Font BaseFont
            {
                get { return Control.DefaultFont; }
            }

            public virtual bool IsEnabled
            {
                get { return true; }
            }

            public virtual bool AreLinksSupported
            {
                get { return true; }
            }

            public virtual GdiDrawStringFlags GdiDrawStringFlags
            {
                get { return GdiDrawStringFlags.None; }
            }

            public virtual ImageCache ImageCache
            {
                get
                {
                    if (this.imageCache == null)
                        this.imageCache = new ImageCache();
                    return this.imageCache;
                }
            }

            public virtual DefaultableBoolean WrapText
            {
                get { return DefaultableBoolean.Default; }
            }

            public virtual string BaseURL
            {
                get { return null; }
            }

            public virtual bool ShouldIncludeSpaceAfterParagraph
            {
                get { return true; }
            }
        }

        #endregion LinkLabelOwnerAdapter class

        #region MeasuringOwner class

        /// <summary>
        /// The owner a value is measured for: the given font, appearance, wrapping and text rendering.
        /// </summary>
        private class MeasuringOwner : LinkLabelOwnerAdapter
        {
            private readonly Font font;
            private readonly AppearanceData appearance;
            private readonly DefaultableBoolean wrapText;
            private readonly GdiDrawStringFlags drawStringFlags;

            internal MeasuringOwner(Font font, AppearanceData appearance, DefaultableBoolean wrapText, GdiDrawStringFlags drawStringFlags)
            {
                this.font = font;
                this.appearance = appearance;
                this.wrapText = wrapText;
                this.drawStringFlags = drawStringFlags;
            }

            public override void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
            {
                AppearanceData.MergeAppearance(ref appData, this.appearance, ref info.flags);
            }

            public override Font BaseFont
            {
                get { return this.font ?? base.BaseFont; }
            }

            public override DefaultableBoolean WrapText
            {
                get { return this.wrapText; }
            }

            public override GdiDrawStringFlags GdiDrawStringFlags
            {
                get { return this.drawStringFlags; }
            }
        }

        #endregion MeasuringOwner class

        #region Member Variables

        private NodeRoot rootNode;

        #endregion Member Variables

        #region Constructor(s)

        /// <summary>
        /// Reads <paramref name="formattedText"/> as markup. Throws when it is not well formed.
        /// </summary>
        public ParsedFormattedTextValue(string formattedText)
            : this(Parser.Parse(formattedText))
        {
        }

        private ParsedFormattedTextValue(NodeRoot rootNode)
        {
            this.rootNode = rootNode;
        }

        #endregion Constructor(s)

        #region Properties

        internal NodeRoot RootNode
        {
            get { return this.rootNode; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads <paramref name="value"/> as <paramref name="valueType"/> says. On failure returns
        /// null with the reason in <paramref name="error"/>.
        /// </summary>
        public static ParsedFormattedTextValue Parse(string value, ValueType valueType, out Exception error)
        {
            error = null;

            switch (valueType)
            {
                case ValueType.Raw:
                    return ParseRawText(value);

                case ValueType.AutoDetect:
                    {
                        ParsedFormattedTextValue parsed = ParseFormattedText(value, out error);
                        if (error == null)
                            return parsed;

                        error = null;
                        return ParseRawText(value);
                    }

                default:
                    return ParseFormattedText(value, out error);
            }
        }

        /// <summary>
        /// Reads <paramref name="formattedText"/> as markup. On failure returns null with the
        /// reason in <paramref name="error"/>.
        /// </summary>
        public static ParsedFormattedTextValue ParseFormattedText(string formattedText, out Exception error)
        {
            error = null;
            try
            {
                return new ParsedFormattedTextValue(formattedText);
            }
            catch (Exception e)
            {
                error = e;
                return null;
            }
        }

        private static ParsedFormattedTextValue ParseRawText(string text)
        {
            NodeRoot root = new NodeRoot();

            if (!string.IsNullOrEmpty(text))
            {
                List<NodeBase> nodes = FormattedTextUtils.CreateNodesForTextList(text, false);
                if (nodes != null)
                {
                    foreach (NodeBase node in nodes)
                        root.AddChildNode(node);
                }
            }

            return new ParsedFormattedTextValue(root);
        }

        /// <summary>
        /// The size the value takes drawn in the font and appearance, wrapped within <paramref name="maxWidth"/> unless
        /// <paramref name="wrapText"/> is False.
        /// </summary>
        internal Size CalcSize(Graphics graphics, Font font, ref AppearanceData appearance, int maxWidth, DefaultableBoolean wrapText, GdiDrawStringFlags drawStringFlags)
        {
            MeasuringOwner owner = new MeasuringOwner(font, appearance, wrapText, drawStringFlags);

            return this.rootNode.CalcSize(owner, graphics, wrapText == DefaultableBoolean.False ? int.MaxValue : maxWidth);
        }

        /// <summary>
        /// A copy with its own node tree.
        /// </summary>
        public ParsedFormattedTextValue Clone()
        {
            return new ParsedFormattedTextValue((NodeRoot)this.rootNode.CloneSubtree());
        }

        /// <summary>
        /// The plain text (<paramref name="raw"/>) or the markup of the value.
        /// </summary>
        public string GetText(bool raw)
        {
            return this.rootNode.GetText(raw);
        }

        /// <summary>
        /// The markup of the value.
        /// </summary>
        public override string ToString()
        {
            return this.GetText(false);
        }

        /// <summary>
        /// Whether the value is one link: it holds one anchor and all of its text is in it.
        /// </summary>
        public bool IsLink
        {
            get
            {
                int anchors = 0;
                foreach (NodeBase node in new NodeBase.NodeEnumerable(this.rootNode, false))
                {
                    if (node is NodeAnchor)
                        anchors++;
                    else if (node is NodeText && !IsInAnchor(node))
                        return false;
                }

                return anchors == 1;
            }
        }

        /// <summary>
        /// Whether the value holds a link.
        /// </summary>
        public bool ContainsLink
        {
            get
            {
                foreach (NodeBase node in new NodeBase.NodeEnumerable(this.rootNode, false))
                {
                    if (node is NodeAnchor)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Measures the value as the control shows it with the given appearance, wrapped at the constraining
        /// width when it is constrained (True), else on unwrapped lines.
        /// </summary>
        public Size CalcSize(Control control, ref AppearanceData appearance, int constrainingWidth, DefaultableBoolean constrained = DefaultableBoolean.Default)
        {
            Graphics graphics = DrawUtility.GetCachedGraphics(control);
            try
            {
                DefaultableBoolean wrapText = constrained == DefaultableBoolean.True ? DefaultableBoolean.True : DefaultableBoolean.False;
                return this.CalcSize(graphics, control != null ? control.Font : null, ref appearance, constrainingWidth, wrapText, GdiDrawStringFlags.None);
            }
            finally
            {
                DrawUtility.ReleaseCachedGraphics(graphics);
            }
        }

        private static bool IsInAnchor(NodeBase node)
        {
            for (NodeBase parent = node.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is NodeAnchor)
                    return true;
            }

            return false;
        }

        #endregion Methods
    }
}
