namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Text;
    using System.Drawing;

    /// <summary>
    /// Represents an image (i.e., an &lt;img&gt; element) within the XML contents.
    /// </summary>
    /// <seealso cref="FormattedTextConverter.Source"/>
    /// <seealso cref="FormattedTextSource"/>
    /// <seealso cref="NodeInline"/>
    /// <seealso cref="NodeNBSP"/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
    internal class NodeImage : NodeInline
    {
        #region Member Variables

        public const string XML_ELEMENT_NAME = "img";

        private Image cachedImage;
        private DefaultableBoolean shadow;
        private string altText;
        private string imageURI;
        private bool imageEmbedded;
        private bool imageRetrievalFailedLastTime;

        #endregion Member Variables

        #region Public Properties

        /// <summary>
        /// Gets/sets the <i>cached</i> image for this image node.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// After the node is pxulated, this will contain the last loaded/ret, rather than specified, image.
        /// In other words, if the exception <see cref="FormattedTextConverter.Exception"/> corresponds
        /// to a failure to get the specified image, then the image associated with this node will be the image specified
        /// in the <see cref="FormattedTextConverter.ImageNotAvailablePath"/> and the image Uri specified in the XML
        /// source will be provided in the exception's <b>Data</b> collection.
        /// </p>
        /// </remarks>
        /// <seealso cref="FormattedTextConverter.RequestImage"/>
        /// <seealso cref="FormattedTextConverter.ImageRetrievalFailed"/>
        /// <seealso cref="FormattedTextConverter.Exception"/>
        /// <seealso cref="FormattedTextConverter.ImageNotAvailablePath"/>
        /// <seealso cref="BackColor"/>
        public Image Image
        {
            set
            {
                // The failure flag is cleared only when a different image is assigned, so
                // assigning the same instance again does not trigger a new retrieval.
                if (this.cachedImage != value)
                {
                    this.cachedImage = value;

                    // clear the failure flag
                    //
                    this.imageRetrievalFailedLastTime = false;
                }
            }
            get
            {
                return this.cachedImage;
            }
        }

        /// <summary>
        /// Gets/sets the URL of the formatted image.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// An image cannot have both a source <see cref="ImageURI"/> <i>and</i> a base-64-encoded source <see cref="Image"/>.
        /// Hence, setting this property will clear the <see cref="Image"/> property.
        /// </p>
        /// </remarks>
        public string ImageURI
        {
            set
            {
                // Assigning a new URI drops the cached image, so the next layout pass loads from
                // the new URI instead of drawing the old picture.
                if (this.imageURI != value)
                {
                    this.imageURI = value;

                    // clear the cached image
                    //
                    this.cachedImage = null;

                    // clear the failure flag
                    //
                    this.imageRetrievalFailedLastTime = false;
                }
            }
            get
            {
                return this.imageURI;
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether the image is embedded within the XML contents via a base-64 encoded string.
        /// </summary>
        public bool ImageEmbedded
        {
            set
            {
                this.imageEmbedded = value;
            }
            get
            {
                return this.imageEmbedded;
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether a shadow is drawn underneath the image.
        /// </summary>
        /// <seealso cref="FormattedTextConverter.DrawImageShadow"/>
        public DefaultableBoolean Shadow
        {
            get
            {
                return this.shadow;
            }
            set
            {
                this.shadow = value;
            }
        }

        #endregion Public Properties

        #region Base overrides

        #region Attributes

        internal const string ATTRIBUTE_SRC             = "src";

        internal const string ATTRIBUTE_SRC_EMBEDDED    = "data";


        internal const string ATTRIBUTE_ALIGN           = "align";
        internal const string ATTRIBUTE_ALT             = "alt";
        internal const string ATTRIBUTE_BORDER          = "border";
        internal const string ATTRIBUTE_WIDTH = "width";
        internal const string ATTRIBUTE_HEIGHT = "height";
        internal const string ATTRIBUTE_HSPACE          = "hspace";
        internal const string ATTRIBUTE_VSPACE          = "vspace";
        internal const string ATTRIBUTE_SHADOW          = "shadow";

        /// <summary>
        /// Reads the specified attribute into the appropriate structure.
        /// </summary>
        /// <param name="nv">Attribute as name/value pair.</param>
        /// <returns>True if the attribute is known.</returns>
        /// <remarks>
        /// Subclasses should override this method and generally call the base class' implementation first.
        /// </remarks>
        public override bool ReadAttribute(ref AttributeNameValue nv)
        {
            #region Documentation on IE's default, by attribute

            //  align
            //
            //      Specifies how the object is aligned with the text following it. Possible values for this attribute are described in the following table. 
            //          IMG, INPUT (type=image), and OBJECT elements only. 
            //      Also applies to the text alignment in TH, TD, TR, THEAD, TFOOT, TBODY, COL, and COLGROUP elements.
            //
            //      HTML 4.01 Previous Next Contents Index 
            //
            //      Left         Default: Places this object on the left margin 
            //                            and wraps subsequent text to the right of this object.
            //
            //      Right                 Places this object on right margin 
            //                            and wraps subsequent text to the left of this object.
            //
            //      Top                   Aligns the top of this object with the 
            //                            top of the current text line.
            //
            //      Texttop               Aligns the top of this object with the 
            //                            top of the tallest object in the current text line.
            //
            //      Middle                Aligns the vertical center of this object with the current baseline.
            //
            //      AbsMiddle             Aligns the vertical middle of this object with the middle of the current text line.
            //
            //      NOTE: Aligns the middle of this object with the middle of the 
            //      largest object on that line. Netscape-specific but has no effect on display. 
            //      Retained for backward compatibility.
            //
            //      Baseline              Aligns the bottom of this object with the baseline of the current text line.
            //
            //      NOTE: Stacks ALIGN="TOP", ALIGN="TEXTTOP", and ALIGN="ABSMIDDLE" images at the left margin. 
            //      Images with other alignments are positioned left-to-right in order of their natural height 
            //      as they are encountered in the HTML file. Images taller than the browser window width are 
            //      constrained to the window width.
            //
            //      NOTE: When you specify left, right, or center alignment for images, 
            //      subsequent text does not wrap around them. To wrap text around images, 
            //      place the images at the left or right margin without using tables. 
            //      You can surround an image with space on all four sides by using the 
            //      HSPACE and VSPACE attributes for padding.
            //
            //      Bottom                Aligns the bottom of this object with the bottom of the current text line.
            //
            //      NOTE: Because IE 3 supports vertical alignment of images within the current text line, 
            //      you can also specify the following ALIGN options for that version of the browser.
            //
            //      NOTE: Netscape-specific ALIGN= values also apply to the HR element.

            //  alt
            //
            //      Provides a text alternative to the graphical content of an element, 
            //      or a description of the element when no text alternative exists.

            //  border
            //
            //      Specifies the width of a border to draw around the object. APPLET, IMG, and OBJECT elements only. 
            //      Netscape-specific ATTRIBUTE; no effect on IE unless used with the USEMAP attribute.
            //
            //      NOTE: The HTML 4.01 recommendation says that the BORDER attribute 
            //      of the object element is deprecated, and that stylesheets should be 
            //      used instead.

            //  height
            //
            //      When included, inherits from the parent FIELDSET object.
            //
            //      Designates the height of the object in pixels or as a percentage of the total available height. 
            //      IE-specific. May be used with the EMBED tag only if the height is part of a source file such as a video or animated GIF, and not for plug-ins.
            //
            //      When using an image map, it is good practice to specify HEIGHT and WIDTH attributes for the object 
            //      to cut down on the fetching/parsing process by the browser.

            //  hspace
            //
            //      Specifies the horizontal margin to maintain clear of text wrap to the right and left of an object. 
            //      IMG, APPLET, and OBJECT elements only.
            //
            //      NOTE: Netscape-specific ATTRIBUTE; no effect on IE.

            //  vspace
            //
            //      Specifies the vertical margin to maintain clear of text wrap above and below an object. 
            //      IMG, APPLET, and OBJECT elements only.
            //
            //      NOTE: Netscape-specific ATTRIBUTE; no effect on IE.

            //  width
            //
            //      When included, inherits from the parent FIELDSET OBJECT.
            //
            //      Designates the width of the object in pixels or as a percentage of the total available width. IE-specific ATTRIBUTE.
            //
            //      NOTE: May be used with the EMBED tag only if the width is part of a source file such as a video 
            //      or animated GIF, and not for plug-ins.
            //
            //      When using an image map, it is good practice to specify HEIGHT and WIDTH attributes for the object 
            //      to cut down on the fetching/parsing process by the browser.

            #endregion Documentation on IE's default, by attribute

            switch (nv.NameLower)
            {
                case ATTRIBUTE_SRC:
                    // The field is written directly rather than through ImageURI, so any image
                    // already decoded from the data attribute is kept when both attributes appear.
                    this.imageURI = nv.Value;
                    break;
                case ATTRIBUTE_SRC_EMBEDDED:
                    // The decoded image goes straight into the cache and ImageEmbedded is set, so
                    // GetAttributes writes it back as data rather than as src.
                    this.cachedImage = Parser.DecodeImage(nv.Value);
                    this.imageEmbedded = true;
                    break;

                // CSS:vertical-align Attribute; Alignment
                //
                case ATTRIBUTE_ALIGN:
                    // Only the listed values are mapped; any other align value is dropped, yet the
                    // attribute still counts as read because the switch falls through to return
                    // true.
                    switch (nv.ValueLower)
                    {
                        // Vertical values become vertical-align, while left and right below become
                        // float, which lets text flow beside the image.
                        case "top":
                        case "middle":
                        case "baseline":
                        case "bottom":
                            // map 'align' to 'vertical-align'
                            this.Style.SetAttribute("vertical-align", nv.ValueLower);
                            break;
                        case "left":
                        case "right":
                            // map 'align' to 'float'
                            this.Style.SetAttribute("float", nv.ValueLower);
                            break;
                    }
                    break;

                // CSS:alt Text equivalent
                //
                case ATTRIBUTE_ALT:
                    this.altText = nv.Value;
                    break;

                // CSS:border Attribute (Borders)
                //
                case ATTRIBUTE_BORDER:	// map 'border' to 'border-style' rather than 'border' if possible (possible that they specified their own style)
                    // The raw border value is stored as border-style, not as a border width.
                    this.Style.SetAttribute("border-style", nv.Value);
                    break;

                // CSS:width/height Attribute (Cascading Style Sheets)
                //
                case ATTRIBUTE_WIDTH:
                    this.Style.SetAttribute(ATTRIBUTE_WIDTH, nv.Value);
                    break;
                case ATTRIBUTE_HEIGHT:
                    this.Style.SetAttribute(ATTRIBUTE_HEIGHT, nv.Value);
                    break;

                // CSS:margin-left / margin-right Attribute (Cascading Style Sheets)
                //
                case ATTRIBUTE_HSPACE:	// map hspace="10" to margin-left="10"; margin-right="10";
                    this.Style.SetAttribute("margin-left", nv.Value);
                    this.Style.SetAttribute("margin-right", nv.Value);
                    break;

                // CSS:margin-top / margin-bottom Attribute (Cascading Style Sheets)
                //
                case ATTRIBUTE_VSPACE:	// map vspace="10" to margin-top="10"; margin-bottom="10";
                    this.Style.SetAttribute("margin-top", nv.Value);
                    this.Style.SetAttribute("margin-bottom", nv.Value);
                    break;

                // new; shadow
                //
                case ATTRIBUTE_SHADOW:
                    // Only "true" and "false" are accepted. Any other value returns false and
                    // leaves the shadow setting unchanged, so the attribute is reported as
                    // unknown.
                    if (Parser.StringEquals("true", nv.ValueLower))
                        this.shadow = DefaultableBoolean.True;
                    else if (Parser.StringEquals("false", nv.ValueLower))
                        this.shadow = DefaultableBoolean.False;
                    else
                        return false;
                    break;

                // Attributes this node does not know are passed to the base class, which handles
                // shared attributes such as style, class and id.
                default:
                    return base.ReadAttribute(ref nv);
            }

            return true;
        }

        /// <summary>
        /// Gets the XML attributes of this node.
        /// </summary>
        /// <param name="appendStringBuilder">StringBuilder to append to.</param>
        public override void GetAttributes(System.Text.StringBuilder appendStringBuilder)
        {
            // let base class emit style=, class=, id= attributes
            //
            base.GetAttributes(appendStringBuilder);

            // add our member attributes
            //
            if (this.ImageEmbedded)
            {
                // An embedded image with nothing cached writes no source attribute at all.
                if (this.Image != null)
                    Parser.AppendAttribute(appendStringBuilder, ATTRIBUTE_SRC_EMBEDDED, Parser.EncodeImage(this.Image));
            }
            else
            {
                // When the image is not embedded, the URI is written even if it is null. What that
                // produces is decided by Parser.AppendAttribute.
                Parser.AppendAttribute(appendStringBuilder, ATTRIBUTE_SRC, this.imageURI);
            }
            Parser.AppendAttribute(appendStringBuilder, ATTRIBUTE_ALT, this.altText);

            // The shadow attribute is written only when it was set explicitly, so an unset value
            // is not written out as Default.
            if (this.shadow != DefaultableBoolean.Default)
                Parser.AppendAttribute(appendStringBuilder, ATTRIBUTE_SHADOW, Parser.ToString(this.shadow));
        }

        #endregion Attributes

        /// <summary>
        /// Called by <see cref="ResolveAppearance(ref AppearanceData,ref ResolveAppearanceContext)" /> to allow subclasses to set their specific properties
        /// into the appData parameter.
        /// </summary>
        /// <param name="appData">The AppearanceData that is modified to make the node that impelements this interface look a specific way.</param>
        /// <param name="info">Structure passed in by the caller that specifies metrics of the resolution.</param>
        protected override void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            // Bold is applied only while the bold flag is still pending. Clearing the flag with
            // XOR marks bold as resolved, so the base class and outer nodes do not override it.
            if ((long)AppearancePropFlags.FontBold == ((long)AppearancePropFlags.FontBold & (long)info.flags))
            {
                appData.FontData.Bold = DefaultableBoolean.True;
                info.flags ^= AppearancePropFlags.FontBold;
            }

            base.ResolveSelfAppearance(ref appData, ref info);
        }

        private Image GetCachedImage(PositionElementsCache cache)
        {
            // The URI is fetched only while nothing is cached, the URI is non-empty and the last
            // fetch did not fail. A failed fetch sets the flag, so layout does not retry on every
            // pass; setting Image or ImageURI clears the flag and allows one more attempt.
            if (null == this.cachedImage && null != this.imageURI && 0 < this.imageURI.Length && !this.imageRetrievalFailedLastTime)
            {
                Exception ex;
                // The exception reported by ImageFromURI is ignored here; a failure only shows up
                // as a null image and a set failure flag.
                this.cachedImage = FormattedTextUtils.ImageFromURI(cache.Owner, this.imageURI, out ex);
                this.imageRetrievalFailedLastTime = null == this.cachedImage;
            }

            return this.cachedImage;
        }

        /// <summary>
        /// Creates the UIElement for an item based on this node used in drawing
        /// </summary>
        /// <param name="info">Context information used to position lines and create UIElements based on the node.</param>
        /// <param name="item">The item just positioned for this node.</param>
        public override void CreateUIElement(ref PositionElementsInfo info, ItemBase item)
        {
            // The item size includes margins, border and padding from PositionSelf. Only the
            // margins are removed here, so the element rectangle still covers border and padding.
            Rectangle rect = new Rectangle(0, 0, item.size.Width, item.size.Height);
            StyleInfo.AdjustForMargins(ref rect, this, false);

            // Nothing is created when margins use up the whole size, for example when there is no
            // image and no style size. In that case item.Elem stays unset.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            // An element from the previous layout is reused if one exists for this node, which
            // avoids creating a new element on every pass.
            ImageSectionUIElement imgSecEl = (ImageSectionUIElement)info.ContainerElemInfo.ExtractOldElem(typeof(ImageSectionUIElement), this);

            if (null == imgSecEl)
                imgSecEl = new ImageSectionUIElement(info.ContainerElemInfo.ContainerElem);

            imgSecEl.Initialize(this);
            imgSecEl.Rect = rect;

            // store it to our item
            item.Elem = imgSecEl;

            FormattedTextEditInfo editInfo = info.Cache.EditInfo;
            if (editInfo != null)
            {
                // NOTE: We do this for outlook to work around a problem described below in NodeText/NodeBold
                // but we are not sure if want this breaking change for our formatted text editor so we
                // only do it when the Edit control is used.
                imgSecEl.CaretRange = new FormattedTextEditInfo.Range(0, this.PrefixCaretPositionCount);
            }
        }

        /// <summary>
        /// Positions this node (and its children/siblings) into the layout stack managed by the specified positioning info structure.
        /// </summary>
        /// <param name="info">Structure used to track state during positioning.</param>
        protected override void PositionSelf(ref PositionElementsInfo info)
        {
            // see if node has already been positioned from previous pxulation.
            //
            if (this.PositionSelfFromCache(ref info))
                // node successfully positioned from cached values.
                //
                return;

            // StyleIfAllocated is used so that reading the style during layout does not allocate
            // an empty one.
            StyleInfo style = this.StyleIfAllocated;

            // see if an image has been specified; e.g. is the image (node size) currently available?
            // first, see if image has already been downloaded
            //
            Image img = this.GetCachedImage(info.Cache);
            // A missing image gives a zero size, so the item's size comes only from style
            // width/height and from margins, border and padding.
            Size imgSize = (null != img ? img.Size : Size.Empty);

            // apply node's style to image size (e.g. width/height); the style size constraint is included in image size
            //
            if (null != style)
                imgSize = style.CalcSizeHelper(imgSize, ref info);

            // adjust image size to include node's margins, border and padding
            //
            StyleInfo.AdjustForMarginsBorderAndPadding(ref imgSize, this, true);

            LineItem item = new LineItem(this, imgSize, null);
            info.AddLineItem(item);
        }

        /// <summary>
        /// Returns the XML element for this node.
        /// </summary>
        /// <remarks>
        /// Subclasses should override this method and return the corresponding XML element.
        /// For example, the image node will return &lt;img&gt;.
        /// </remarks>
        /// <seealso cref="FormattedTextConverter.WriteXml"/>
        public override string XmlElementName { get { return XML_ELEMENT_NAME; } }

        /// <summary>
        /// An image takes up exactly one caret position in the editor.
        /// </summary>
        internal override int PrefixCaretPositionCount
        {
            get { return 1; }
        }
        #endregion // Base overrides
    }
}
