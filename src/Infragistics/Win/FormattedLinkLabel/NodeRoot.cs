namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Represents the root node in a tree of node-based XML content.
    /// </summary>
    /// <seealso cref="NodeBase"/>
    /// <seealso cref="FormattedTextConverter.Source"/>
    /// <seealso cref="FormattedTextSource"/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "0#")]
    internal class NodeRoot : NodeBlock
    {
		#region Member Variables
        /// <summary>
        /// The root has no element name of its own; XmlElementName below chooses the name at run
        /// time.
        /// </summary>
        public const string XML_ELEMENT_NAME = null;

        private StyleInfo.MarginsInfo defaultPadding;
        #endregion Member Variables

        #region Constructor(s)

        /// <summary>
        /// Initializes a <see cref="NodeRoot"/> instance.
        /// </summary>
        public NodeRoot()
        {
        }

        #endregion // Constructor(s)

		#region Base overrides

        #region Appearance

        internal const int DefaultLeftPadding = 2;
        internal const int DefaultRightPadding = 2;

        /// <summary>
        /// Gets the default padding around the object.
        /// </summary>
        public override StyleInfo.MarginsInfo DefaultPadding
        {
            get
            {
                // The padding object is created the first time it is read and then the same
                // instance is returned each time; it is 2 pixels on the left and right and 0 on
                // the top and bottom.
                if (this.defaultPadding == null)
                {
                    this.defaultPadding = new StyleInfo.MarginsInfo(DefaultLeftPadding, 
                                                                    0,
                                                                    DefaultRightPadding,
                                                                    0);                    
                }

                return this.defaultPadding;
            }            
        }

        #endregion //Appearance

        #region Xml 

        /// <summary>
        /// Returns the XML element for this node based on if it has any associated style or wrap text setting.  If it does, it returns p, if not it returns null.
        /// </summary>
        /// <remarks>
        ///	Subclasses should override this method and return the corresponding XML element.
        ///	For example, the image node will return &lt;img&gt;.
        /// </remarks>
        /// <seealso cref="FormattedTextConverter.WriteXml"/>
        public override string XmlElementName
        {
            get 
            {
                // The root is written as <p> only if at least one attribute is actually emitted.
                // Having a style object that produces no attributes still leaves the root without
                // a tag.
                if (this.HasStyle || this.WrapText != DefaultableBoolean.Default)
                {
                    StringBuilder sb = new StringBuilder();
                    this.GetAttributes(sb);

                    if (sb.Length > 0)
                        return NodeParagraph.XML_ELEMENT_NAME;
                }

                return null; 
            }
        }

        #endregion Xml

        #region ResolveAppearanceHelper
        /// <summary>
        /// Called by <see cref="ResolveAppearance(ref AppearanceData,ref ResolveAppearanceContext)" /> to allow subclasses to set 
        /// their specific properties into the appData parameter.
        /// </summary>
        /// <param name="appData">The AppearanceData that is modified to make the node that impelements this interface look a specific way.</param>
        /// <param name="info">Structure passed in by the caller that specifies metrics of the resolution.</param>
        protected override void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            base.ResolveSelfAppearance(ref appData, ref info);

            // This is a ui element and so has a ForeColorDisabled property but that usually wouldn't cascade since the 
            // ForeColor is usually explicitly set. However, there are some cases (e.g. OlapReportErrorsTip in editor office)
            // where we will not explicitly do that so we are ensuring that the ForeColorDisabled version is used instead of
            // the non-disabled version if the style lib requested that we do so.
            //
            if (info.UIStateInfo != null &&
                appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled) &&
                info.UIStateInfo.UseForeColorWhenDisabled && 
                (AppearancePropFlags.ForeColorDisabled & info.flags) != 0)
            {
                info.flags &= ~AppearancePropFlags.ForeColor;
                appData.ForeColorDisabled = appData.ForeColor;
            }
        }
        #endregion //ResolveAppearanceHelper

        #region ResetMeasurementCacheHelper
        internal override void ResetMeasurementCacheHelper(NodeBase.TextMeasureCacheCategory textMeasureCacheCategories)
        {
            // reset the cached measurements of every node that follows the root
            //
            for (NodeBase node = this.GetSuccessor(); node != null; node = node.GetSuccessor())
                node.ResetMeasurementCacheHelper(textMeasureCacheCategories);
        }
        #endregion //ResetMeasurementCacheHelper
		#endregion Base overrides

        #region Internal Members

        /// <summary>
        /// For debugging purposes; just exposes a string that represents the node tree (e.g. pre-order traversal) with indentation corresponding to tree depth.
        /// </summary>
        internal String Tree
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                int level = 0;
                DumpNodes(sb, this.ChildNodes, ref level);

                string text = sb.ToString();
                return text;
            }
        }

        private static void DumpNodes(StringBuilder sb, System.Collections.Generic.IEnumerable<NodeBase> nodes, ref int level)
        {
            // The indent is computed once for each call. level is passed by reference and is never
            // decreased, so later sibling lists are indented further than their real depth.
            string pad = string.Empty.PadRight(level, ' ');

            foreach (NodeBase node in nodes)
            {
                NodeParagraph np = node as NodeParagraph;
                NodeText nt = node as NodeText;
                NodeSpan ns = node as NodeSpan;

                string text = null;
                if (np != null)
                    text = string.Format("<p> ({0})", np.Style.GetStyleString());
                else if (nt != null)
                    text = string.Format("'{0}'", nt.Text);
                else if (ns != null)
                {
                    string style = ns.Style.GetStyleString();
                    if (string.IsNullOrEmpty(style))
                        style = "no style";
                    text = string.Format("<span> ({0})", style);
                }
                else
                    text = node.GetType().Name;

                sb.AppendLine(string.Format("{0}{1}", pad, text));

                if (node.HasChildNodes)
                {
                    ++level;
                    DumpNodes(sb, node.ChildNodes, ref level);
                }
            }
        }
        #endregion //Internal Members
    }
}
