using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Infragistics.Win.Notifications;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A node in an UltraTree.
	/// </summary>
	public partial class UltraTreeNode : KeyedSubObjectBase, ISerializable, ICloneable, IComparable, ISelectableItem, IDeserializationCallback, INotificationBadgeProvider
    {
		#region Private/Internal Methods


		private void VerifyHScrollbar()
		{
			if ( null == owningControl )
				return;
			
			if ( owningControl.IsUpdating )
				return;
			
			if (owningControl.IsHorizontalScrollShown)
			{
				// if we're currently showing the scrollbar, the new node might force a change
				// so recalc and call RecalcHScroll
				this.RecalcSize = true;
				owningControl.ScrollbarControl.RecalcHScroll();
			}
		}

		#endregion Private/Internal Methods

		#region Public Methods

        /// <summary>
        /// Determines whether to serialize the text.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public virtual bool ShouldSerializeText()
		{
			return !Text.Equals( defaultText );
		}

		/// <summary>
		/// Resets the Text to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetText()
		{
			this.Text = defaultText;
		}
		

		/// <summary>
		/// Returns the description of the object as a string.
		/// </summary>
		/// <returns>A string representing the node.</returns>
		public override string ToString()
		{
			return Text;
		}

		#endregion Public Methods
		
		#region Public Properties

		/// <summary>
		/// Returns a boolean value indicating if this node is the active node in a tree.
		/// </summary>
		[ LocalizedDescription( "LD_UltraTreeNode_P_IsActive" )]
		[ LocalizedCategory( "LC_Data" )]
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsActive
		{
			get
			{
				if (null != owningControl && owningControl.ActiveNode == this)
					return true;
				return false;
			}
		}

		

		/// <summary>
		/// Returns the bounding boundary of the associated node's element.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_Bounds" )]
		[ LocalizedCategory( "LC_Appearance" )]
		public System.Drawing.Rectangle Bounds
		{
			get
			{
                
                // The positions come without the viewable area offset, and the offset is then
                // added from ViewableArea. That keeps both axes measured from the same origin.
                int vPos = this.GetVerticalPosition(false);
                int hPos = this.GetHorizontalPosition(false);
                int width, height;
                this.CalcItemSizeInternal(out height, out width);
                // Height is replaced by ItemHeightResolved, so a fixed item height set through an
                // override or at control level takes precedence over the measured height.
                height = this.ItemHeightResolved;

                // owningControl may be null, so guard against that
                System.Drawing.Rectangle viewableArea = this.owningControl != null ? this.owningControl.ViewableArea : System.Drawing.Rectangle.Empty;

                hPos += viewableArea.Left;
                vPos += viewableArea.Top;

                return new System.Drawing.Rectangle(hPos, vPos, width, height);
            }
		}
		
		

		/// <summary>
		/// This property provides access to the internal size. WARNING: Do not access this property, or the CalculatedSize as they will
		/// cache internally until the metricsversion changes. In certain situations, the control will call the CalcItemSize when the
		/// internal size is out of date. This property is exposed for performance reasons. In most cases developers should use the
		/// Bounds property instead.
		/// </summary>
		internal System.Drawing.Size Size
		{
			get
			{ 
				// The size is recomputed only when there is no owning control or the metrics
				// version has changed. In both of those cases CalcItemSizeInternal returns the
				// cached size unchanged.
				if (owningControl == null || metricsVersion != owningControl.MetricsVersion)
				{
					int height,width;
					this.CalcItemSizeInternal(out height,out width);
					this.size = new Size(width,height);
				}

				return this.size;  
			}
		}
		
		internal int GetHorizontalPosition(bool offset)
		{
			if (owningControl == null)
			{
				return 0;
			}

			// Subtracting the horizontal scroll position gives the left edge relative to the
			// scrolled view. The result can be negative once the node has scrolled off to the
			// left.
			int hPos = (this.OverallLeft - owningControl.GetScrollPosition(ScrollBarType.horizontal));
			if (offset)
			{
				hPos += owningControl.ViewableArea.Left;
			}

			return hPos;
		}

		internal int HorizontalPosition
		{
			get { return this.GetHorizontalPosition(true); }
		}

		internal int GetVerticalPosition(bool offset)
		{
			if (null == this.owningControl)
				return 0;

			int offsetValue = offset ? this.owningControl.UIElement.RectInsideBorders.Top : 0;
			
			UltraTreeNode topNode = owningControl.TopNode;
			if (topNode == null)
			{
				return 0;
			}
							
			if (this == topNode)
			{
				// The top node sits just below the border, shifted by its own spacing before.
				return offsetValue + this.NodeSpacingBeforeResolved;
			}

			int topValue = this.OverallTop;
			// An OverallTop of -1 is reported as position 0.
			if (topValue == -1)
				return 0;
			// Position is relative to the current top node, so nodes above it get negative values.
			return topValue - topNode.OverallTop + offsetValue;
		}

		
		internal int VerticalPosition
		{
			get { return this.GetVerticalPosition(true); }
		}

		internal int OverallLeft
		{
			get
			{
				if ( null == owningControl )
					return 0;

				// In the Outlook Express view style there is no indentation, so every level starts
				// at 0.
				if (owningControl.IsViewStyleOutlookExpress)
					return 0;
				
				int left = this.level * owningControl.IndentResolved;
				
				// With root indenting off, one indent is removed for every level of 1 or more. For
				// example, with an indent of 16, level 2 gives 32 - 16 = 16.
				if (owningControl.ShouldIndentRootLevel == false)
				{
					if (this.level >= 1)
						left-=owningControl.IndentResolved;
				}

				return left;
			}
		}
		
		internal int OverallTop
		{
			get
			{
				if ( null != owningControl )
					return owningControl.GetOverallTop(this);

				return 0;
			}
		}
		
		
		
		/// <summary>
		/// Returns the resolved value of the ItemHeight (read-only).
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_ItemHeightResolved" )]
		[ LocalizedCategory( "LC_Data" )]
		public int ItemHeightResolved
		{
			get
			{
				// Lookup order is the node's own override, then the override of the collection the
				// node belongs to, then the level override, then the control. The first one with
				// an explicitly set value wins.
				if ( HasOverride && overrideObj.ShouldSerializeItemHeight() )
				{
					return overrideObj.ItemHeight;
				}

				Override tempOverride= GetNodesOverride();

				if(null != tempOverride)
				{
					if ( tempOverride.ShouldSerializeItemHeight() )	
					{
						return tempOverride.ItemHeight;
					}
				}
	
				if (	owningControl != null	)
				{
					if ( this.owningControl.HasNodeLevelOverride( level ) 
						&& this.owningControl.NodeLevelOverrides[level].ShouldSerializeItemHeight() )
					{
						return this.owningControl.NodeLevelOverrides[level].ItemHeight;
					}
				}

				int itemHeight = -1;
				
				if ( owningControl != null)
				{
					itemHeight = owningControl.ItemHeightResolved;
				}

				// An item height of -1 means none was set, so the node's own measured height is
				// used.
				if ( itemHeight == -1 )
				{
					Size size = this.Size;
					itemHeight = size.Height;
				}

				return itemHeight;
			}
		}
	

		internal int Indentation
		{
			get 
			{
				int indentation = 0;

				// The same rule as the root level indent in CalcItemSizeInternal. The two must
				// agree, or hit testing and sizing will drift apart.
				if (! this.IsRootLevelNode || (null !=  owningControl && owningControl.ShouldIndentRootLevel))
				{
					if (null != owningControl && !owningControl.IsViewStyleOutlookExpress)
						indentation = owningControl.IndentResolved;
				}
				return indentation;
			}
		}

		/// <summary>
		/// This method is maintained for compatibility across version but should not be used directly. Use the Bounds property instead.
		/// <para>Returns a Size object that contains the actual height and width in pixels of the Item at the specified index.</para>
		/// </summary>
		/// <param name="height">Returns a height.</param>
		/// <param name="width">Returns a width.</param>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
        [Obsolete("Use Bounds property instead.", false)]
        public void CalcItemSize( out int height, out int width )
		{					
			this.CalcItemSizeInternal( out height, out width );
		}

        /// <summary>
        /// Returns the cached size when there is no owning control or the metrics version is
        /// unchanged, so repeated calls stay cheap. Every path that measures fresh must store size
        /// and metricsVersion together, or the cache would hand back stale values.
        /// </summary>
        private void CalcItemSizeInternal(out int height, out int width)
        {
            height = width = 0;

            // With no owning control the cached size is returned as is. The code below
            // dereferences owningControl without checks, so this guard must stay first.
            if (this.owningControl == null || this.owningControl.MetricsVersion == this.metricsVersion)
            {
                height = size.Height;
                width = size.Width;
                return;
            }				

            // Get the border and padding width.
            UIElementBorderStyle borderStyle = this.BorderStyleNodeResolved;
            UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(borderStyle, System.Windows.Forms.Border3DSide.All);
            // This first border height is discarded on the non-column path, because height is
            // reassigned from the glyph, image and label sizes before the borders are added again
            // near the end.
            height += borderWidths.Top + borderWidths.Bottom;

            if (this.ShowColumnsResolved)
            {
                UltraTreeColumnSet columnSet = this.DisplayColumnSetResolved;

                System.Drawing.Size preferredSize = columnSet.LayoutManager.PreferredNodeSize;

                width = preferredSize.Width;
                width += borderWidths.Left + borderWidths.Right;

                height += preferredSize.Height;

                width += this.Indentation;

                // The column layout path caches its result and stamps the metrics version here, so
                // it skips the text, glyph and image measuring below.
                this.size = new System.Drawing.Size(width, height);
                this.metricsVersion = this.owningControl.MetricsVersion;
                return;
            }	                

            // an editor will call the CalcItemSize() method to get the space needed.
            // in a standard TreeView the space needed for a node includes the
            // CheckBox (if visible) and Image (if visible)
            // w0 - total width

            // Get the size we need for the glyph. Use Size.Empty as the max size so the
            // glyph can use all the space it needs.
            //
            UltraTree ctrl = this.Control;
            System.Drawing.Size glyphSize = ctrl != null ? UIElementDrawParams.GetGlyphSize(this.IsStyleOptionButton ? GlyphType.RadioButton : GlyphType.CheckBox, null, null, ctrl.UIElement)
                                                        : GlyphInfoBase.DefaultGlyphSize;
            // The glyph size is scaled for touch mode before it feeds the checkbox and option
            // button widths. Scaling it again later would enlarge it twice.
            glyphSize = owningControl.AdjustForTouchMode(glyphSize);


            // While a label edit box is active and no embeddable editor is in use, its size is
            // taken as the starting width and height. For a text under two characters, room for
            // the glyph plus 3 pixels is added.
            if (!this.UseEditorResolved && IsEditing && owningControl != null && owningControl.LabelEditNode.Active)
            {
                // Get the prefered text height and width from the edit control
                height = owningControl.LabelEditNode.Height;
                width = owningControl.LabelEditNode.Width;

                if (this.IsStyleCheckBox || this.IsTriStateCheckBox || this.IsStyleOptionButton)
                {
                    // w3 - increase the width if we have a checkbox and there isn't enough text to cover where it goes
                    if (Text.Length < 2)
                        width += (glyphSize.Width + 3);

                }
            }

            Graphics gr = TreeUtils.GetCachedGraphics(owningControl);

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;

            bool isEditing = this.IsEditing;
            EmbeddableEditorBase editor = this.EditorResolved;

            // An edit in progress with an editor measures with the label edit appearance, so the
            // size matches the font shown in the edit box.
            if (isEditing && editor != null)
            {
                this.ResolveLabelEditAppearance(ref appData, ref flags);                    
            }
            else
            {
                this.ResolveAppearance(ref appData, ref flags, this.IsHotTracking, this.IsActive, this.Selected, this.Expanded);
            }

            Font controlFont = owningControl.Font;
            Font font = null;

            // The created font is used only for measuring and is disposed below. controlFont is
            // never disposed because it belongs to the control.
            if (appData.HasFontData)
            {
                font = appData.CreateFont(controlFont);

                if (font != null)
                    controlFont = font;
            }

            
            // The resolved multiline value is cached here because CalculateLabelSize reads
            // multilineCached and not MultilineResolved.
            this.multilineCached = this.MultilineResolved;

            // w1 - width of checkbox (if visible)

            width = imageHeight = imageWidth = 0;

            if (this.IsStyleCheckBox || this.ReserveCheckBoxSpaceResolved || this.IsStyleOptionButton)
            {
                width +=  (glyphSize.Width + 3);
                // Height starts from the glyph plus 3 pixels. For example, a 13x13 glyph gives a
                // width of 16 and a height of 16.
                height = glyphSize.Height + 3;
            }

            // w2 - width of image (if visible)

            if (owningControl.ImageList != null && isImageFromImageList)
            {
                this.imageHeight = owningControl.ImageList.ImageSize.Height;
                this.imageWidth = owningControl.ImageList.ImageSize.Width;
            }
            else
            {
                // Use ImageSizeResolved to get the image size
                Size size = this.ImageSizeResolved;
                this.imageHeight = size.Height;
                this.imageWidth = size.Width;
            }

            if (this.imageWidth > 0)
            {
                width += (imageWidth + 3);
            }

            if (this.NodeStyleResolved != NodeStyle.Standard)
                width += this.GlyphPaddingResolved;


            // The row must be at least as tall as the image, whichever of the glyph or the image
            // is larger.
            height = Math.Max(height, imageHeight);

            if (this.HasLeftImages)
                width += (owningControl.LeftImagesSize.Width + owningControl.ImagePadding) * this.LeftImages.Count;

            // w3 - increase the width if this is a root level node and we indent root level nodes
            if (!this.IsRootLevelNode || owningControl.ShouldIndentRootLevel)
                width += owningControl.IndentResolved;

            width += borderWidths.Left;

            // textOffset marks where the label starts: checkbox, image, padding, left images,
            // indent and left border all come before it. CalculateLabelSize reads this value while
            // editing to limit the editor width.
            this.textOffset = width;


            // w4 - label width

            Size labelSize = this.CalculateLabelSize(gr, controlFont, this.TextToRender, this.multilineCached, editor != null, 0, 0, true);

            this.textWidth = labelSize.Width;
            // The unconstrained text size is cleared, so any later measurement done without limits
            // starts from nothing.
            this.unconstrainedTextSize = System.Drawing.Size.Empty;

            height = Math.Max(height, labelSize.Height);

            width += labelSize.Width;

            if (font != null)
                font.Dispose();

            // The cached Graphics is released only after every measurement that uses gr has
            // finished.
            TreeUtils.ReleaseCachedGraphics(owningControl, gr);


            // Check the left and right image heights against the height
            // that is based on the text
            if ( this.HasLeftImages )
            {
                if ( owningControl.LeftImagesSize.Height > height )
                    height = owningControl.LeftImagesSize.Height;
            }

            if ( this.HasRightImages )
            {
                if ( owningControl.RightImagesSize.Height > height )
                    height = owningControl.RightImagesSize.Height;
                // w6 - add image width
                width += (owningControl.RightImagesSize.Width + owningControl.ImagePadding) * this.RightImages.Count;
            }

            width += borderWidths.Right;

            height += borderWidths.Top + borderWidths.Bottom;

            // The version is stamped before the minimums and the touch adjustment are applied, so
            // the size and the version are saved as one pair.
            this.metricsVersion = this.owningControl.MetricsVersion;
            if (height < owningControl.ExpansionIndicatorSizeResolved.Height)
                height = owningControl.ExpansionIndicatorSizeResolved.Height;

            // The floors are 4 pixels wide and 16 pixels tall. For example, a measured height of
            // 12 becomes 16.
            width = Math.Max(4, width);
            height =  Math.Max(16, height);

            this.size = new System.Drawing.Size(width, height);

            // The touch mode adjustment is applied last, to the final size and not to its parts.
            size = owningControl.AdjustForTouchMode(size);
        }
 		/// <summary>
 		/// Measures the label text. A zero maxWidth or maxHeight means no caller limit. When
 		/// constrained is set, MaxLabelWidthResolved and MaxLabelHeightResolved also apply, and the
 		/// smaller nonzero limit wins. For example, a max label width of 200 and a maxWidth of 150
 		/// give 150.
 		/// </summary>
 		internal System.Drawing.Size CalculateLabelSize( Graphics gr, Font font, string text, bool multiline, bool addExtraSpaceWhileEditing, int maxWidth, int maxHeight, bool constrained )
		{
			int containerMaxHeight = 0, containerMaxWidth = 0;

			if ( constrained )
			{
				containerMaxHeight = this.MaxLabelHeightResolved;
				containerMaxWidth = this.MaxLabelWidthResolved;

				if ( containerMaxWidth == 0 )
					containerMaxWidth = maxWidth;
				else if ( maxWidth > 0 )
					containerMaxWidth = Math.Min( containerMaxWidth, maxWidth );

				if ( containerMaxHeight == 0 )
					containerMaxHeight = maxHeight;
				else if ( maxHeight > 0 )
					containerMaxHeight = Math.Min( containerMaxHeight, maxHeight );
			}

			// allow space at the end of the text so the blinking cursor to fill in
			string extraChar = null;

			if ( this.IsEditing )
			{
				if ( this.owningControl != null )
				{
					// We should limit the max width to the viewable area so 
					// our editor doesnt get clipped
					//
					System.Drawing.Rectangle tmp = this.owningControl.ViewableArea;
					// The edit width is limited to the space between the text start and the right
					// edge of the viewable area. The start is never placed left of the area's own
					// left edge.
					int left = OverallLeft - this.owningControl.GetScrollPosition(ScrollBarType.horizontal);
					left += tmp.Left + this.textOffset;
					left = Math.Max(left, tmp.Left);

					if (containerMaxWidth < 1 || containerMaxWidth > tmp.Right - left)
						containerMaxWidth = tmp.Right - left;
				}

				// Only add the extra space when we are actually editing.
				//
				if (addExtraSpaceWhileEditing)
				{
					// reserve some extra room for the caret when editing just so we
					// dont get a lot of jumping when the user first starts typing.
					// 2 chars should cover it on most fonts
					//
					extraChar = "Wj";

					// Multiline text gets the padding characters appended to the text itself.
					// extraChar is then cleared, so they are not measured a second time below.
					if ( multilineCached )
					{
						if ( text == null || text.Length == 0 )
							text = extraChar;
						else
							text += extraChar;

						extraChar = null;
					}
				}
			}

            
            EmbeddableEditorBase editor = this.EditorResolved;
		    Size size;                     

            if (editor != null)
            {
                size = editor.GetSize(this.owningControl.EditorOwner, this, false, true, this.IsEditing, containerMaxWidth);
            }
            else
            {
                GdiDrawStringFlags flags = DrawUtility.GetGdiDrawStringFlags(this.owningControl);

                if (this.owningControl != null && this.owningControl.RightToLeft == RightToLeft.Yes)
                    flags = (flags | GdiDrawStringFlags.GDI) & ~GdiDrawStringFlags.RTL;

                if (string.IsNullOrEmpty(text))
                    size = MINIMUM_SIZE;

                // Apply MaxWidth before doing measurement
                else if (0 < containerMaxWidth && multilineCached)
                    size = Size.Ceiling(DrawUtility.MeasureString(gr, text, font, containerMaxWidth, flags));
                else
                    size = Size.Ceiling(DrawUtility.MeasureString(gr, text, font, flags));

                if (null != this.owningControl)
                    size = this.owningControl.AdjustForTouchMode(size);
            }

			// Bold text is given 2 extra pixels of width.
			if ( font != null && font.Bold )
				size = new Size ( size.Width + 2, size.Height );

			if ( constrained )
			{
				// While editing, the first constrained size is kept, so the stored size does not
				// change as the user types.
				if ( ( !this.IsEditing || this.constrainedTextSize.IsEmpty ) )
					this.constrainedTextSize = size;
			}

			if ( this.IsEditing && addExtraSpaceWhileEditing )
            {
                if (editor == null || editor is EditorWithText)
                {
                    if (extraChar != null)
                    {
                        Size extraSize = Size.Ceiling(DrawUtility.MeasureString(gr, extraChar, font, DrawUtility.GetGdiDrawStringFlags(this.owningControl)));
                        size.Width += extraSize.Width;
                        size.Height = Math.Max(size.Height, extraSize.Height);
                    }
                }

				// The 4 pixels of extra height are added only when nothing was appended, or when
				// the text rectangle has not been laid out yet.
				if (multilineCached && editor == null )
					if (this.textRectangle.IsEmpty || extraChar == null)
						size.Height += 4;
            }

			if ( containerMaxWidth > 0 )
			{
				// The width cap applies only when there is no editor. The editor's GetSize has
				// already been given containerMaxWidth.
				if (null == editor)
					size.Width = Math.Min(size.Width, containerMaxWidth);

                if ( this.IsEditing && addExtraSpaceWhileEditing)
                    size.Width += 2;
            }


			if ( containerMaxHeight > 0 )
				size.Height = Math.Min( size.Height, containerMaxHeight );

			return size;
		}
 

		/// <summary>
		/// Returns a boolean value indicating if space is reserved for a check box next to the node.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_ReserveCheckBoxSpaceResolved" )]
		[ LocalizedCategory( "LC_Data" )]
		public bool ReserveCheckBoxSpaceResolved
		{
			get
			{
				// This follows the same resolution order as ItemHeightResolved. Only an explicit
				// True counts as true, so Default counts as false once it has been serialized.
				if ( HasOverride && overrideObj.ShouldSerializeReserveCheckBoxSpace() )
				{
					if(DefaultableBoolean.True ==overrideObj.ReserveCheckBoxSpace)
						return true;
					else
						return false;
				}

				Override tempOverride= GetNodesOverride();
			
				if(null != tempOverride)
				{
					if ( tempOverride.ShouldSerializeReserveCheckBoxSpace() )
					{
						if( DefaultableBoolean.True != tempOverride.ReserveCheckBoxSpace)
							return false;
						else
							return true;
					}
				}


				if (	owningControl != null	)
				{
					if ( this.owningControl.HasNodeLevelOverride( level ) 
						&& this.owningControl.NodeLevelOverrides[level].ShouldSerializeReserveCheckBoxSpace() )
					{
						if ( this.owningControl.NodeLevelOverrides[level].ReserveCheckBoxSpace == DefaultableBoolean.True )
							return true;
						else
							return false;
					}
				}

				if ( owningControl != null )
					return owningControl.ReserveCheckBoxSpaceResolved;

				return false;
			}
		}


		/// <summary>
		/// Returns a boolean value indicating if space is reserved for an image next to the node.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_ReserveImageSpaceResolved" )]
		[ LocalizedCategory( "LC_Data" )]
		public bool ReserveImageSpaceResolved
		{
			get
			{
				if ( HasOverride && overrideObj.ShouldSerializeReserveImageSpace() )
				{
					if(DefaultableBoolean.True ==overrideObj.ReserveImageSpace)
						return true;
					else
						return false;
				}

				Override tempOverride= GetNodesOverride();
			
				if(null != tempOverride)
				{
					if ( tempOverride.ShouldSerializeReserveImageSpace() )
					{
						if( DefaultableBoolean.True != tempOverride.ReserveImageSpace)
							return false;
						else
							return true;
					}
				}


				if (	owningControl != null	)
				{
					if ( this.owningControl.HasNodeLevelOverride( level ) 
						&& this.owningControl.NodeLevelOverrides[level].ShouldSerializeReserveImageSpace() )
					{
						if ( this.owningControl.NodeLevelOverrides[level].ReserveImageSpace == DefaultableBoolean.True )
							return true;
						else
							return false;
					}
				}

				if ( owningControl != null )
					return owningControl.ReserveImageSpaceResolved;

				return false;
			}
		}


		/// <summary>
		/// Returns the full path to the node (read-only).
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_FullPath" )]
		[ LocalizedCategory( "LC_Data" )]
		public string FullPath
		{
			get { return GetFullPathName(); }
		}
		

		/// <summary>
		/// Returns the unique integer identifier of this node which can subsequently be used to retrieve the node.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_Handle" )]
		[ LocalizedCategory( "LC_Data" )]
		public IntPtr Handle 
		{
			get
			{
				// is this an unassigned node? 
				if ( this.handle == (IntPtr)0 && null != owningControl )
				{
					// assign a unique number to this instance
					this.handle = (IntPtr) owningControl.NextHandle;
				}

				return handle;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating if the node is being edited.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [LocalizedDescription("LD_UltraTreeNode_P_IsEditing")]
        [LocalizedCategory("LC_Data")]
        public bool IsEditing

		{
			get { return editing; }
		}


		/// <summary>
		/// Indicates whether the node is expanded.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public  bool Expanded 
		{
			get { return expanded; }
			// internalExpand runs only when the value actually changes.
			set { if ( value != expanded ) internalExpand( value ); }
		}

		/// <summary>
		/// Determines if the node is currently in a hot-tracking state or not.
		/// </summary>
		/// <seealso cref="UltraTree.HotTrackingNode" />
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_IsHotTracking" )]
		[ LocalizedCategory( "LC_Data" )]
		public bool IsHotTracking
		{
			get
			{
				if (null != owningControl && owningControl.HotTrackingNode == this)
					return true;
				return false;
			}
		}
		

		/// <summary>
		/// Determines whether the node is visible or not
		/// </summary>
		[ LocalizedDescription( "LD_UltraTreeNode_P_Visible" )]
		[ LocalizedCategory( "LC_Appearance" )]
		public virtual bool Visible
		{
			get{ return visible; }
			set 
			{
				if (value != visible)
				{
					visible = value;

					// Save the top node's visible index for the VerifyTopNode method
					int savedTopTopVisIndex = -1;
					// Nodes manager processing is skipped while the control is updating. The
					// property change notification still fires in every case.
					if ( null != owningControl && !owningControl.IsUpdating )
					{
						VisibleNodesManager nodesManager = owningControl.VisibleNodesManager;

						// Whether the manager was dirty on entry is recorded here and compared
						// after the top index has been read.
						bool wasDirty = nodesManager.IsDirty;

						if ( !owningControl.IsOnNodePropertyEditor )
						{
							if (owningControl.TopNode != null)
								savedTopTopVisIndex = owningControl.TopNode.VisibleIndex;
						

							// skip processing the visible state change if the nodes manager
							// was dirty when the setter was entered but no longer is
							bool skipIsDirtyChecking = wasDirty && !nodesManager.IsDirty;

							// When the incremental update fails, the visible list is marked dirty
							// so it is rebuilt in full.
							if ( !skipIsDirtyChecking && !nodesManager.ProcessVisibleStateChanged( this, this.visible ) )
								nodesManager.IsDirty = true;

							// A hidden active node hands activation to the next visible node, or
							// the previous one if there is no next. The new active node may be
							// null.
							if ( owningControl.ActiveNode == this )
							{
								UltraTreeNode newActiveNode = this.NextVisibleNode;

								if ( null == newActiveNode )
									newActiveNode = this.PrevVisibleNode;

								// Since this node has been hidden we will
								// make the next or previous node the active one
								owningControl.SetActiveNode( newActiveNode );
							}

							// The saved top visible index lets the manager keep the scroll
							// position stable.
							nodesManager.VerifyTopNode(savedTopTopVisIndex);
						}


					}
					
					// Notify of a visibility change
					this.NotifyPropChange( PropertyIds.Visible, null );
				}
			}
		}

		/// <summary>
		/// Determines whether to serialize the visibility.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public virtual bool ShouldSerializeVisible()
		{
			// Only a hidden node is serialized, because true is the default.
			return !visible;
		}

		/// <summary>
		/// Resets the visible property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetVisible()
		{
			this.Visible = true;
		}
	
		/// <summary>
		/// Returns a boolean value indicating if the node is within the tree's display area.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_IsInView" )]
		[ LocalizedCategory( "LC_Data" )]
		public bool IsInView
		{
			get
			{
				if ( null == owningControl )
					return false;

				if ( null == owningControl || !owningControl.HasPainted )
					return false;

				if ( this.VisibleResolved )
				{
					// Only nodes that are fully inside the viewable area count. A partly clipped
					// node returns false.
					if ( Bounds.Top >= owningControl.ViewableArea.Top &&
						Bounds.Bottom <= owningControl.ViewableArea.Bottom )
						return true;
				}

				return false;
			}
		}


		/// <summary>
		/// This method is used to populate the new node with values copied from the 
		/// source node. It is called to initialize a node being cloned. The Clone() 
		/// method creates a new instance of the node and then calls this method.
		/// </summary>
		/// <param name="source">The node from which this node is being cloned.</param>
		/// <seealso cref="UltraTreeNode.Clone"/>
		protected internal virtual void InitializeFrom(UltraTreeNode source)
		{
			// copy over the simple properties
			//
			this.size = source.Size;
			this.CheckedState = source.CheckedState;
            this.Enabled = source.Enabled;
			this.Key = source.Key;
			this.Tag = source.Tag;
			this.DataKey = source.DataKey;

			this.Text = source.Text;

			// Now let's copy over the subobjects. Each of these sub objects are
			// themselves cloneable.
			//
			if ( source.HasLeftImages )
				this.LeftImages.CloneFrom( source.LeftImages );
			else
				this.leftImages = null;

			this.LeftImagesAlignment = source.LeftImagesAlignment;

			if ( source.HasRightImages )
				this.RightImages.CloneFrom( source.RightImages );
			else
				this.rightImages = null;

			this.RightImagesAlignment = source.RightImagesAlignment;
		
			level = source.Level;

			// if the node has an override then clone it too
			if (source.HasOverride)
				this.Override.CloneFrom(source.Override);
			else
				overrideObj = null;
			visible = source.Visible;
            	
			// The notification badge text is copied from the field, not through a property.
			this.notificationBadgeText = source.notificationBadgeText;			

			if (null != source.cellValues)
			{
				TreeColumnsCollection columns = source.DataColumns;

				if (null != columns)
				{
					// Cell values are stored by column key and not by column object, since the
					// clone may later attach to a different column set. Null values and duplicate
					// keys are skipped.
					this.clonedCellValues = new Dictionary<string, object>(columns.Count);

					foreach (UltraTreeNodeColumn column in columns)
					{
						object cellValue = source.cellValues[column];

						if (null != cellValue)
						{
							if (!this.clonedCellValues.ContainsKey(column.Key))
								this.clonedCellValues.Add(column.Key, cellValue);
						}
					}
				}
			}


			// now allocate the nodes object of our clone
			if (source.HasNodes)
			{
				// Child nodes are cloned last, after this node's level and override have been set.
				this.Nodes.CloneFrom( source.Nodes );
			}
		}

		#endregion Public Properties

		#region Internal Properties


		/// <summary>
		/// Returns the next visible node (read-only).
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_NextVisibleNode" )]
		[ LocalizedCategory( "LC_Data" )]
		public UltraTreeNode NextVisibleNode
		{
			get { return GetNextVisibleNode( true); }
		}

		

		/// <summary>
		/// Retrieves the parent node.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [LocalizedDescription("LD_UltraTreeNode_P_Parent")]
        [LocalizedCategory("LC_Data")]
        public UltraTreeNode Parent
		{
			get { return parent;}
		}

		internal void SetParent( UltraTreeNode node )
		{
			parent = node;
		}
		

		/// <summary>
		/// Returns the parent node collection.
		/// </summary>
		[ LocalizedDescription( "LD_UltraTreeNode_P_ParentNodesCollection" )]
		[ LocalizedCategory( "LC_Data" )]
		[ Browsable( false ) ]
		public TreeNodesCollection ParentNodesCollection
		{
			get
			{
				if( null != parent )
					return parent.Nodes;
				else if ( this.owningControl != null )
					return owningControl.Nodes;
				return null;
			}
		}


		/// <summary>
		/// Returns the previous visible node (read-only).
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_PrevVisibleNode" )]
		[ LocalizedCategory( "LC_Data" )]
		public UltraTreeNode PrevVisibleNode
		{
			get { return GetPrevVisibleNode( true );}
		}


		/// <summary>
		/// Returns the override object. If the object doesn't exist it will be created.
		/// </summary>
		/// <seealso cref="HasOverride"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_Override" )]
		[ LocalizedCategory( "LC_Data" )]
		public Override Override
		{
			get
			{
				if ( null == overrideObj )
				{
					// create a new override object if we don't have one
					overrideObj = new Override( this.owningControl );
					// The handler is attached on lazy creation so that override changes propagate.
					// The setter detaches it from the old object before attaching to the new one.
					overrideObj.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return overrideObj;
			}

			set
			{
				if ( value != overrideObj )
				{
					if ( null != overrideObj )
						overrideObj.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

					overrideObj = value;

					if ( null != overrideObj )
						overrideObj.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

					this.NotifyPropChange( PropertyIds.Override, null );
				}
			}
		}

		/// <summary>
		/// Indicates if the object is using an override.
		/// </summary>
		/// <seealso cref="Override"/>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription( "LD_UltraTreeNode_P_HasOverride" )]
		[ LocalizedCategory( "LC_Data" )]
		public bool HasOverride
		{
			get
			{
				return null != overrideObj;	
			}
		}

		/// <summary>
		/// Returns true if the override object was serialized.
		/// </summary>
		protected bool ShouldSerializeOverride()
		{
			if ( HasOverride )
				return overrideObj.ShouldSerialize();
			
			return false;
		}

		/// <summary>
		/// Resets the override to its default values.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetOverride()
		{
			if ( HasOverride )
				overrideObj.Reset();
		}
		#endregion Public Properties


		#region Private Methods

		internal string GetFullPathName()
		{
			// The path is built from the root down, with the control's separator or a backslash
			// when there is no control. For example, parent A and child B with separator "\" give
			// A\B.
			string pathName="";

			UltraTreeNode node = parent;

			while ( null != node )
			{
				pathName = node.Text + ( null != this.owningControl ? owningControl.PathSeparator : "\\" ) + pathName;

				node = node.Parent;
			}
			pathName += Text;
			return pathName;
		}

		internal UltraTreeNode GetNextVisibleNode(bool disregardEnabledStatus )
		{
			int index = VisibleIndex;

			if ( owningControl == null )
				return null;

			// This scans forward through the flat visible list. With disregardEnabledStatus false,
			// disabled nodes are skipped.
			int count = owningControl.VisibleNodesArray.Count - 1;
            UltraTreeNode node = this;

            for (int i=index+1; i<=count; i++)
			{
				node = (UltraTreeNode)owningControl.VisibleNodesArray[i];

				if (disregardEnabledStatus || node.EnabledResolved)
					return node;
			}
			return null;
		}

		internal UltraTreeNode GetPrevVisibleNode(bool disregardEnabledStatus)
		{
			int index = VisibleIndex;

			UltraTreeNode node = this;

			// Unlike the forward search, owningControl is not checked for null here.
			for (int i=index-1; i>=0; i--)
			{
                node = (UltraTreeNode)owningControl.VisibleNodesArray[i];

                if (disregardEnabledStatus || node.EnabledResolved)
					return node;
			}
			return null;
		}
		#endregion Private Methods


		internal UltraTreeNode LastVisibleNode
		{
			get
			{
				UltraTreeNode node = this;
                int count;

                // The last visible descendant is found only through expanded children. The search
                // recurses into the last visible child, so a collapsed node returns itself.
                if (nodes != null && (count = nodes.Count) > 0 && node.Expanded)
				{
					for (int i = count - 1; i >= 0; i--)
					{
						if (nodes.GetNodeWithoutVerification(i).VisibleResolved)
						{
							node = nodes.GetNodeWithoutVerification(i);
							node = node.LastVisibleNode;
                            break;
						}
					}
				}
				return node;
			}
		}

		
        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="appData">AppearanceData that is being resolved.</param>
        /// <remarks>
        /// <p class="body">The ResolveAppearance method resolves the appearance of an UltraTreeNode based on the
        /// properties set in the node and the current state of the node. For example a node that is selected
        /// may have different properties set than a node that is not selected. By calling the ResolveAppearance
        /// method you are getting the actual settings that the node will have when painted in its current state.</p>
        /// </remarks>
		/// <param name="requestedProps">Properties being requested for resolution. These properties can be OR'd 
		/// together to specify the resolution of multiple at a time.</param>
		/// <seealso cref="Override"/>
        public  void ResolveAppearance(ref AppearanceData appData, 
            ref AppearancePropFlags requestedProps )
		{
			// Get the active, selected, hottracking and expanded flags once and
			// pass them on to the overload that does the actual resolution.
			//
			bool hotTracking = this.IsHotTracking;
			// The state is read once, so one resolution sees a consistent set of flags. This
			// overload uses ShouldDrawSelected where CalcItemSizeInternal passes Selected.
			bool active = this.IsActive;
			bool expanded = this.Expanded;
            bool shouldDrawSelected = this.ShouldDrawSelected;

            this.ResolveAppearance(ref appData, ref requestedProps, hotTracking, active, shouldDrawSelected, expanded);
		}
	}
}
