using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.Touch;

namespace Infragistics.Win
{
	/// <summary>
	/// FontNameEditor is an embeddable editor used to edit FontData.Name values.
	/// </summary>
	public class FontNameEditor 
		: EditorWithCombo
		, IEmbeddableTextBoxListener
		, System.ICloneable
	{
		private static readonly float defaultFontSize = 12.0f;

		private System.Collections.Generic.List<string> fontNameList;

		private EventHandler installedFontsChangedHandler;

		private System.Drawing.Bitmap						trueTypeFontImage			= null;

		private ValueList internalValueList = null;

		private DrawValueListItemEventHandler				drawValueListItemHandler;

		private bool showFontNamesInFont = true;

		private bool showFontTypeIndicator = true;
		private bool repopulateValueList = true;

		
		private int longestItemWidth = -1;
		
		private int selectedIndexBeforeDropDown = -1;
		/// <summary>
		/// Initializes a new <see cref="FontNameEditor"/>
		/// </summary>
		public FontNameEditor( )
		{
			this.Initialize( );

		}

		/// <summary>
		/// Initializes a new <see cref="FontNameEditor"/>
		/// </summary>
		public FontNameEditor( EmbeddableEditorOwnerBase defaultOwner )
			:base( defaultOwner )
		{
			this.Initialize( );
		}
		
		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			try
			{
                this.HookIntoInstalledFontsChangedEvent(false);
			}
			catch
			{
			}
            if (this.internalValueList != null)
            {
                this.internalValueList.InitializeValueListItems -= new EventHandler(this.OnInitializeValueListItems);
            }
            this.InternalValueList.DrawValueListItem -= this.DrawValueListItemHandler;
            this.drawValueListItemHandler = null;
			base.OnDispose();
		}

		internal System.Collections.Generic.List<string> GetFontNameList()
		{
			if (this.fontNameList == null)
			{
				this.fontNameList = new System.Collections.Generic.List<string>(50);

				System.Drawing.Text.InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();

				foreach(System.Drawing.FontFamily family in ifc.Families)
				{
					this.fontNameList.Add(family.Name);
				}
                
                this.fontNameList.Sort();
			}
            return this.fontNameList;
		}

		internal static int GetFontNameListCount()
		{
			System.Drawing.Text.InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();

			if (ifc != null)
			{
				return ifc.Families.GetLength(0);
			}

			return 0;
		}

		/// <summary>
		/// Runs only while repopulateValueList is set and clears it first. If the item count
		/// already equals the font count, the items are kept and only the contents version is
		/// bumped.
		/// </summary>
		internal void PopulateValueListWithFontNames()
		{
            if (this.repopulateValueList == false)
                return;

            this.repopulateValueList = false;
            System.Collections.Generic.List<string> fontNameList = this.GetFontNameList();

			// Only counts are compared, so a change in names with the count unchanged keeps the
			// old items.
			if (fontNameList.Count == this.InternalValueList.ValueListItems.Count)
			{
                this.InternalValueList.BumpContentsVersion();
				return;
			}
            this.InternalValueList.ValueListItems.Clear();
            ValueListItem item = null;
			foreach(string name in fontNameList)
			{
				item         = this.InternalValueList.ValueListItems.Add( name );

                // Giving each item its own face name is what lets the list show names in their
                // fonts.
                if (this.showFontNamesInFont)
                    item.Appearance.FontData.Name = name;
			}

            this.InternalValueList.BumpContentsVersion();
            
		}

        /// <summary>
        /// Asserts unmanaged-code permission where allowed before the readability check. If that
        /// throws, a font whose GDI charset is 2 counts as readable.
        /// </summary>
        internal static bool PermissionsSafeIsFontHumanReadable(string fontName)
        {
            try
            {
                System.Security.Permissions.SecurityPermission perm = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                if (Utilities.CanAssert)
                    perm.Assert();

                return DrawUtility.IsFontHumanReadable(fontName);
            }
            catch
            {
                using (System.Drawing.Font font = new System.Drawing.Font(fontName, 8.25f))
                {
                    return font != null && font.GdiCharSet == 2;
                }
            }
        }

        /// <summary>
        /// Scales the image by the zoom factor, then caps its height at bounds.Height - 2 while
        /// keeping the aspect ratio, e.g. a 16x16 icon at zoom 1.5 in a 20px row becomes 18x18. It
        /// is placed 1px in and centered vertically.
        /// </summary>
        private static Rectangle GetImageRect(Rectangle bounds, 
            ref System.Drawing.Image image,
			float zoomFactor )
        {
            if ( image == null )
                return System.Drawing.Rectangle.Empty;

			int width = (int)Math.Round(image.Width * zoomFactor);
			int height = (int)Math.Round(image.Height * zoomFactor);

			float ratio = (float)width / height;

			Size size = new Size( width, height);

            Size maxSize = new Size((int)((bounds.Height - 2) * ratio), bounds.Height - 2);
            size.Width = Math.Min(maxSize.Width, size.Width);
            size.Height = Math.Min(maxSize.Height, size.Height);

			return new Rectangle( bounds.Left + 1, 
                bounds.Top + bounds.Height / 2 - size.Height / 2,
                size.Width, size.Height );
			
        }


        /// <summary>
        /// Cached widest item width in pixels; -1 means not yet measured, and
        /// OnInstalledFontsChanged resets it to -1. Returns -1 when the owner has no control.
        /// </summary>
        private int LongestItemWidth
        {
            get
            {
                if (this.longestItemWidth >= 0)
                    return this.longestItemWidth;

				Control c = this.InternalValueList.Owner.Control;
				if ( c == null ) return -1;

				Graphics g = DrawUtility.GetCachedGraphics(c);
                System.Drawing.Font fontInNameFont = new Font(FontFamily.GenericSansSerif.Name, 8.25f);
                System.Drawing.Font font = null;

                int height = 0;
                int xoffset = 0;
                

                foreach (ValueListItem item in this.InternalValueList.ValueListItems)
                {
                    xoffset = 0;
                    height = 0;
                    string str = item.DisplayString;
                    // Unreadable fonts add the width of their name in a sans-serif face plus a 2px
                    // gap, then measure the sample string, mirroring OnDrawValueListItem.
                    if (this.ShowFontNamesInFont && !PermissionsSafeIsFontHumanReadable(str))
                    {
						SizeF dimensions1 = DrawUtility.MeasureString(g, str, fontInNameFont, DrawUtility.GetGdiDrawStringFlags(
                            this.InternalValueList.Owner));

                        Size size = dimensions1.ToSize();
                        xoffset += size.Width + 2;

                        str = "AbCdEfGhIj";
                        height = size.Height;
                    }

					// Resolve the item's font through the value list so that the
					// measured size matches the size used when drawing.
					// 
					AppearanceData apprData = item.Appearance.Data;
					AppearancePropFlags flags = AppearancePropFlags.FontData;
					this.InternalValueList.Owner.ResolveValueListAppearance( ref apprData, flags );

					if ( apprData.HasFontData ) 
					{
						// A zero size is replaced by the 12pt default so the measured width
						// matches the drawn width.
						if ( apprData.FontData.SizeInPoints == 0 )
							apprData.FontData.SizeInPoints = FontNameEditor.defaultFontSize;

						font = apprData.FontData.CreateFont( c.Font );
					}

					SizeF dimensions = DrawUtility.MeasureString(g, str, null != font ? font : c.Font);

                    Size sz = dimensions.ToSize();
                    xoffset += sz.Width;

                    height = Math.Max(height, sz.Height);

					if ( null != font )
					{
						font.Dispose( );
						font = null;
					}
					
					this.longestItemWidth = Math.Max(xoffset, this.longestItemWidth);

                }

                if (this.ShowFontTypeIndicator)
                {
                    int width = this.GetTrueTypeFontImage(c).Width;
                    // The icon is drawn no taller than the row minus 2px, so its width is capped
                    // the same way; height is the last item measured.
                    width = Math.Min(width, height + 2);
                    this.longestItemWidth += width;
                }
                
				DrawUtility.ReleaseCachedGraphics(g);
				fontInNameFont.Dispose();

                // A vertical scroll bar appears only when items exceed MaxDropDownItems, so only
                // then is its width added.
                if ( null != this.InternalValueList && this.InternalValueList.ValueListItems.Count > this.InternalValueList.MaxDropDownItems )
                {
                    IUltraControl uctl = ((IValueListOwner)this).UltraControl;
                    if ( null != uctl )
						this.longestItemWidth += Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved( c, this.ScrollBarLook, uctl.ComponentRole ); 
                    else
                        this.longestItemWidth += ScaledSystemInformation.GetVerticalScrollBarWidth( c );
                }

                return this.longestItemWidth;
            }
        }

        /// <summary>
        ///  Called from EmbeddableTextBox's keydown
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        protected internal override void InternalOnEmbeddableTextBoxListenerKeyDown(KeyEventArgs e)
        {

            // An empty list means the drop-down has not opened yet, so navigation keys fill it
            // first so there are items to move through.
            if (this.InternalValueList.ValueListItems.Count == 0)
            {
                //the ValueListItems is null because we are editing the text in the combo
                //and haven't dropped down the editor.
                //we need to refresh the list here
                if (this.DropDownStyle == DropDownStyle.DropDownList)
                {
                    if ((e.KeyData == System.Windows.Forms.Keys.Right) || (e.KeyData == System.Windows.Forms.Keys.Left))
                    {
                        this.RefreshList();
                    }
                }

                if ((e.KeyData == System.Windows.Forms.Keys.Up) || (e.KeyData == System.Windows.Forms.Keys.Down) ||
                    (e.KeyData == System.Windows.Forms.Keys.Next) || (e.KeyData == System.Windows.Forms.Keys.Prior) ||
                    (e.KeyData == System.Windows.Forms.Keys.Home) || (e.KeyData == System.Windows.Forms.Keys.End))
                {
                    this.RefreshList();
                }

            }

            // Escape restores the selection from before the drop-down opened and closes the list,
            // so browsing the list does not change the value.
            if (e.KeyData == System.Windows.Forms.Keys.Escape && this.IsDroppedDown && this.ValueList != null)
            {
                this.ValueList.SelectedItemIndex = this.selectedIndexBeforeDropDown;
                this.ValueList.CloseUp();
                e.Handled = true;
                return;
            }

            // The MRU list is only updated when the dropdown is closed.
            //
            if (e.KeyData == System.Windows.Forms.Keys.Return && this.HasMRUList && !this.IsDroppedDown)
            {
                IMRUListProvider mruListProvider = this;
                ValueListItem item = this.InternalValueList.SelectedItem;
                if (mruListProvider != null && item != null)
                {
                    // notify the list provider
                    mruListProvider.OnSelectionChangeCommitted(item);
                    this.InternalValueList.BumpContentsVersion();
                    e.Handled = true;
                    return;
                }
            }

            base.InternalOnEmbeddableTextBoxListenerKeyDown(e);
        }



        /// <summary>
        /// Every step is guarded by an empty catch, so a failure leaves the editor partly set up
        /// rather than failing construction.
        /// </summary>
        internal void Initialize()
        {
            try
            {
                // Setting fontname lets the sharedprops subobject be shared across all 
                // fontname editors used throughout an app so that the user only has to
                // set up the properties on one editor.
                this.EditorSharedObjectName = "FontNameEditor";

                try
                {
                    this.HookIntoInstalledFontsChangedEvent(true);
                    // The idle hook polls the font count until no repopulation is pending, then
                    // unhooks itself.
                    this.HookIntoApplicationIdleEvent(true);
                }
                catch
                {
                }

                // By default, we have MRU values listed
                this.HasMRUList = true;

                this.InternalValueList.MaxDropDownItems = 12;
                this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
                this.InternalValueList.DrawMode = this.DrawMode;

                this.MaxMRUItems = 10;

                // -1 means the drop-down width is computed from LongestItemWidth; see
                // DropDownListWidthResolved.
                this.InternalValueList.DropDownListWidth = -1;
                this.InternalValueList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
                this.InternalValueList.DropDownListAlignment = DropDownListAlignment.Left;

                // set IMRUListProvider interface for list to be self
                this.InternalValueList.MRUListProvider = this;

                // set this control for drawing owner draw items
                this.InternalValueList.DrawValueListItem += this.DrawValueListItemHandler;
            }
            catch
            {
            }
        }

        private void HookIntoInstalledFontsChangedEvent(bool hook)
        {
            if (hook)
            {
                Microsoft.Win32.SystemEvents.InstalledFontsChanged += this.InstalledFontsChangedHandler;
            }
            else
            {
                Microsoft.Win32.SystemEvents.InstalledFontsChanged -= this.InstalledFontsChangedHandler;
                // The handler is cleared so a later hook makes a new delegate; unhooking must run
                // before this or the subscribed delegate stays attached.
                this.installedFontsChangedHandler = null;
            }
        }

        private void HookIntoApplicationIdleEvent(bool hook)
        {
            if (hook)
            {
                Application.Idle += new EventHandler(this.OnApplicationIdle);
            }
            else
            {
                Application.Idle -= new EventHandler(this.OnApplicationIdle);
            }
        }


        /// <summary>
        /// Returns the valuelist item font.
        /// </summary>
        /// <param name="fontData">Resolved fontdata for the item.</param>
        /// <param name="args">DrawValueListItem's eventargs</param>
        /// <param name="font">returned font.</param>
        /// <param name="itemWidth">Item's width</param>
        /// <returns>Is the user supplied font actuallyl used or is control its own.</returns>
        private bool GetItemFont(FontData fontData, DrawValueListItemEventArgs args, out Font font, out int itemWidth)
        {
            // A null result means the font data cannot produce a font; the control's font is used
            // and measured once, with no shrinking.
            Font itemFont = fontData.CreateFont( this.InternalValueList.Owner.Control.Font );
            if (null == itemFont)
            {
                font = this.InternalValueList.Owner.Control.Font;

                Graphics graphics = DrawUtility.GetCachedGraphics(this.InternalValueList.Owner.Control);
				SizeF dimensions = DrawUtility.MeasureString(graphics, args.ValueListItem.DisplayText, font, DrawUtility.GetGdiDrawStringFlags(
                    this.InternalValueList.Owner));
                Size size = dimensions.ToSize();
                itemWidth = size.Width;
                DrawUtility.ReleaseCachedGraphics(graphics);
                return false;
            }
            //keep decreasing the font size until its width is not more
            //than the width of an item.
            Graphics graphics2 = DrawUtility.GetCachedGraphics(this.InternalValueList.Owner.Control);
            bool done = false;
            itemWidth = 0;
			float originalSizeInPoints = itemFont.SizeInPoints;
            while (!done)
            {
				SizeF dimensions2 = DrawUtility.MeasureString(graphics2, args.ValueListItem.DisplayText, itemFont, DrawUtility.GetGdiDrawStringFlags(
                    this.InternalValueList.Owner));
                Size size = dimensions2.ToSize();
                 
                itemWidth = size.Width;

                float sizeInPoints = itemFont.SizeInPoints;
                FontStyle style = itemFont.Style;
                string name = itemFont.Name;

                // Shrinks by 0.5pt per pass until the text height is below the row height, with a
                // floor of 1pt so the loop always ends.
                if (size.Height >= args.DrawItemEventArgs.Bounds.Height)
                {

                    sizeInPoints = itemFont.SizeInPoints;
                    sizeInPoints = sizeInPoints - 0.5f;
                    if (sizeInPoints < 1.0f)
                    {
                        sizeInPoints = 1;
                        done = true;
                    }
                    if (null != itemFont)
                    {
                        itemFont.Dispose();
                    }
                    itemFont = new Font(name, sizeInPoints, style);

                    continue;
                }
                
                done = true;

                // now, loop up while settling the size down so we can get a larger size text if possible
                // but don't go past the original size
				if ( originalSizeInPoints != sizeInPoints )
				{
					for (float currentSize = sizeInPoints; currentSize < sizeInPoints + 0.5f; currentSize += 0.05f)
					{
						if (null != itemFont)
							itemFont.Dispose();

						itemFont = new Font(name, currentSize, style);

						dimensions2 = DrawUtility.MeasureString(graphics2, args.ValueListItem.DisplayText, itemFont, DrawUtility.GetGdiDrawStringFlags(
							this.InternalValueList.Owner));
					
						size = dimensions2.ToSize();
					
						if (size.Height >= args.DrawItemEventArgs.Bounds.Height)
						{
							if (null != itemFont)
								itemFont.Dispose();

							// The first size that reaches the row height is one step too large, so
							// the previous step is used.
							itemFont = new Font(name, currentSize - 0.05f, style);
							break;
						}
					}
				}
            }

            font = itemFont;

            if (graphics2 != null)
            {
                DrawUtility.ReleaseCachedGraphics(graphics2);
            }
			

            return true;
        }

        /// <summary>
        /// Drops down the editor.
        /// </summary>
        /// <returns></returns>
        protected override bool DoDropDown()
        {
            // Saved so Escape can restore the selection.
            this.selectedIndexBeforeDropDown = this.ValueList.SelectedItemIndex;
            this.ValueList.Activate(this);

            this.PopulateValueListWithFontNames( );

            this.InternalValueList.DropDownListWidth =
                this.DropDownListWidthResolved;

			int additionalWidth = this.ElementBeingEdited.Owner.GetDropDownListAdditionalWidth(this.ElementBeingEdited.OwnerContext);
			
            // Ensure that added width accounts valuelist's fixed item width.
			//
			additionalWidth += this.ElementBeingEdited.Rect.Width;

            this.InternalValueList.DropDown.Parent = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);

            this.InternalValueList.DropDownListWidth = Math.Max(this.InternalValueList.DropDownListWidth, additionalWidth);

            // With names drawn in their own fonts, the list font is a sans-serif face at the
            // resolved size (12pt if unset), and the item height follows from it.
            if (this.ShowFontNamesInFont)
            {
                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.FontSize;

                IValueListOwner valueListOwner = this;
                valueListOwner.ResolveValueListAppearance(ref appearance, flags);

                if (appearance.FontData.SizeInPoints == 0)
                    appearance.FontData.SizeInPoints = FontNameEditor.defaultFontSize;

                this.InternalValueList.DropDown.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif,
                    appearance.FontData.SizeInPoints);

                this.InternalValueList.ItemHeight = this.GetItemHeight(this.InternalValueList.DropDown);
            }
            else
            {
                IValueListOwner owner = this;
                if (owner != null)
                {
                    AppearanceData appearance = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.FontData;
                    owner.ResolveValueListAppearance(ref appearance, flags);

                    if (appearance.HasFontData)
                    {
                        System.Drawing.Font valuelistFont = appearance.CreateFont(this.InternalValueList.DropDown.Font);
                        if (valuelistFont != null)
                        {
                            this.InternalValueList.DropDown.Font = valuelistFont;
                        }
                    }
                    else
                    {
                        Control parent = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);
                        if (parent != null)
                        {
                            this.InternalValueList.DropDown.Font = parent.Font;
                        }
                    }
                }
            }
            return base.DoDropDown();
        }
        /// <summary>
        /// Resolves the appearance ultimate defaults.
        /// </summary>
        /// <param name="appData">The appearance data.</param>
        /// <param name="requestedProps">The requested props.</param>
        protected internal override void ResolveAppearanceUltimateDefaults(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            if (appData.FontData.SizeInPoints == 0)
                appData.FontData.SizeInPoints = this.GetDefaultvalueListItemFontSize();
        }

        /// <summary>
        /// Calls a method on the element. This method is overridden by controls that expose
        /// dropdown lists on child elements or controls that embed other Ultra controls. The code
        /// that resolves appearances expects the control to call its owner's ResolveAppearance method.
        /// For subobjects that aren't exposed as UIElements, this method allows the control to pass
        /// along the ResolveAppearance call.
        /// </summary>
        /// <param name="appData">The AppearanceData structure that will be used to return the resolved properties.</param>
        /// <param name="requestedProps">The list of properties that are being requested.</param>
        protected internal override void InternalResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
        {
            // If an element is being edited, let its owner resolve the appearance first;
            // the remaining defaults are resolved here in all cases.
            // 
			EmbeddableUIElementBase element = this.ElementBeingEdited;
			if ( null != element )
				element.Owner.ResolveAppearance( element.OwnerContext, ref appData, ref requestedProps );

			this.ResolveRemainingDefaults( ref appData, requestedProps );
        }

        /// <summary>
        /// Indicates wether the font names are rendered in the font itself.
        /// </summary>
        /// <value>default is true</value>
        /// <seealso cref="ShowFontTypeIndicator"/>
        public bool ShowFontNamesInFont
        {
            get
            {
                return this.showFontNamesInFont;
            }
            set
            {
                if (value != this.showFontNamesInFont)
                {
                    this.showFontNamesInFont = value;
                    // Turning off name fonts resets each item's font; turning it on sets each
                    // item's face name to its text. Either way a repopulation is flagged.
                    if (!this.showFontNamesInFont)
                    {
                        foreach (ValueListItem item in this.InternalValueList.ValueListItems)
                        {
                            item.Appearance.FontData.Reset();
                        }
                    }
                    else
                    {
                        foreach (ValueListItem item in this.InternalValueList.ValueListItems)
                        {
                            item.Appearance.FontData.Name = item.DisplayText;
                        }
                    }
                    this.repopulateValueList = true;
                }
            }
        }

        /// <summary>
        /// Determines wether the true type font image is displayed next to the font names
        /// </summary>
        /// <value>default is true</value>
        public bool ShowFontTypeIndicator
        {
            get
            {
                return this.showFontTypeIndicator;
            }
            set
            {
                if (value != this.showFontTypeIndicator)
                {
                    this.showFontTypeIndicator = value;
                    this.repopulateValueList = true; // widths can vary based on the indicator placement
                }
            }
        }

		internal System.Drawing.Bitmap GetTrueTypeFontImage( System.Windows.Forms.Control control )
        {
			int dpi = DpiUtilities.GetControlDpi( control );
            VerifyDpi( dpi );
			
			// The icon is cached; NotifyDpiChanged disposes it so the next call builds one for the
			// new dpi.
			if ( this.trueTypeFontImage == null )
			{
				// At 96 dpi the embedded icon is used as is; otherwise a scaled image is created.
				// 
				if ( dpi == 96 )
				{
					System.IO.Stream stm = this.GetType().
						Module.Assembly.GetManifestResourceStream( this.GetType( ), "TrueTypeFont.ico" );

					this.trueTypeFontImage = (System.Drawing.Bitmap)(System.Drawing.Image.FromStream( stm ));
					stm.Close( );
				}
				else
				{
					this.trueTypeFontImage = ScaledImageDrawingHelper.GetTrueTypeFontImage( control );
				}
			}

			return this.trueTypeFontImage;
        }

		/// <summary>
		/// Internal value list used to populate the value list items.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)]
		public override ValueList InternalValueList
		{
			get 
			{
				// Created lazily and activated with this editor; item filling is deferred to the
				// InitializeValueListItems event.
				if ( null == this.internalValueList )
				{
					this.internalValueList = new ValueList( );
					IValueList list = this.internalValueList;
					list.Activate( this );
					this.internalValueList.InitializeValueListItems += new EventHandler(this.OnInitializeValueListItems);
				}
				return this.internalValueList;
			}
		}

		private void OnInitializeValueListItems(object sender, EventArgs e)
		{
			this.PopulateValueListWithFontNames();
		}

		/// <summary>
		/// Overridden. Returns the appropriate embeddable ValueList based on the current DropDownStyle.
		/// </summary>
		public override IValueList ValueList
		{
			get 
			{
				return this.InternalValueList;
			}
		}

        /// <summary>
        /// Resolved drop down width
        /// </summary>
        internal int DropDownListWidthResolved
        {
            get
            {
                if (this.InternalValueList.DropDownListWidth == -1)
                {
                    return this.LongestItemWidth;
                }
				else
				{
					return this.InternalValueList.DropDownListWidth;
				}
            }
        }

		/// <summary>
		/// Returns true if the specified font appears to be a symbol font.
		/// </summary>
		/// <param name="fontName">Name of the font to iterrogate</param>
		/// <returns>True if it appears to be a symbol font.</returns>
		public bool IsSymbolFont(string fontName)
		{
            return !PermissionsSafeIsFontHumanReadable(fontName);
		}


		/// <summary>
		/// Releases all internally cached fonts and forces a refresh before the next use.
		/// </summary>
		public void RefreshList()
		{
            this.repopulateValueList = true;
            this.PopulateValueListWithFontNames();
		}


		/// <summary>
		/// Overridden. If the editor is editing an item in a grid-based control, e.g. a cell or datarow in 
		/// a UltraGrid control or a record in an UltraDockManager control, then this property is set to
		/// a non-null value by the element that's about to put this ValueList on the display. If this is a properly
		/// embeddable list, e.g. a CellList or a RecordSelectorList, then these lists take this opportunity to 
		/// either create a new or return an existing appearance and typically set ValueList.Appearance.  Also, 
		/// global lists that want to take advantage of this functionality may override this method in the
		/// same way.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		protected internal override IValueList GetValueList( EmbeddableUIElementBase element )
		{
			return this.ValueList;
		}

		/// <summary>
		/// Overridden. Used to determine if the editor can be used to edit values of the specified type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanEditType ( System.Type type)
		{

			if (this.DataFilter != null)
				return true;

			return	 (type == typeof(System.String) ||
				type == typeof(System.Object));
		}

		/// <summary>
		/// Overridden. Used to determine if the editor can be used to render values of the specified type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanRenderType( System.Type type )
		{
			if (this.DataFilter != null)
				return true;

			return	 (type == typeof(System.String) ||
				type == typeof(System.Object));
		}

        internal int GetItemHeight(Control control)
        {

            if (control == null)
                return 0;

            Font font = control.Font;
            int height = 0;
            try
            {
                using (Graphics graphics = control.CreateGraphics())
                {
                    // "Wj" covers ascent and descent to give a full line height; if measuring
                    // fails the height is 0 unless touch metrics raise it.
                    Size size = Size.Ceiling(
						DrawUtility.MeasureString(graphics, "Wj", font, DrawUtility.GetGdiDrawStringFlags(
                        this.InternalValueList.Owner)));
                    height = size.Height;
                }
            }
            catch
            {
            }

			// Adjust the height based on the touch adjustments.
			// 
			bool useTouchAdjustments = TouchProviderManager.AreTouchMetricsEnabled( control );
			if ( useTouchAdjustments )
			{
				int origHeight = height;
				Size size = TouchUtilities.GetTouchElementSize( control, TouchElementSizes.InfrequentUse );
				height = Math.Max( origHeight, size.Height );
			}

            return height;
        }

        /// <summary>
        /// Gets the EventHandler that is hooked into the InstalledFontsChanged event.
        /// </summary>
        protected EventHandler InstalledFontsChangedHandler
        {
            get
            {
                if (this.installedFontsChangedHandler == null)
                {
                    this.installedFontsChangedHandler = new EventHandler(this.OnInstalledFontsChanged);
                }

                return this.installedFontsChangedHandler;
            }
        }

        private void OnInstalledFontsChanged(object sender, EventArgs e)
        {
            this.OnInstalledFontsChanged();
        }

        /// <summary>
        /// Handles notification that the installed fonts has changed.
        /// </summary>
        protected virtual void OnInstalledFontsChanged()
        {
            // Drops the cached names and width so the next fill and measurement read the installed
            // fonts again.
            if (this.fontNameList != null)
                this.fontNameList.Clear();
            this.fontNameList = null;

            this.repopulateValueList = true;
            this.longestItemWidth = -1;
        }

        private void OnApplicationIdle(object sender, EventArgs e)
        {
            this.OnApplicationIdle();
        }

        /// <summary>
        /// Handles hooking the finding out when the font names list has changed
        /// </summary>
        /// <remarks>We can't do grid notification because we can't ref-count whether anywhere on the system may editors are using this shared properties object. 
        /// Also we can't display a valuelist that has invalid fonts so so we then need to get the total count of typefamilies (without actually
        /// creating a collection of the names) and check if our count has changed.</remarks>
        protected virtual void OnApplicationIdle()
        {
            // if we know we dont need to do anything, disconnect from the idle event
            if (!this.repopulateValueList)
            {
                try
                {
                    this.HookIntoApplicationIdleEvent(false);
                }
                catch
                {
                }
            }
            else
            {
                int newcount = FontNameEditor.GetFontNameListCount();
                if (this.InternalValueList != null &&
                    this.InternalValueList.ValueListItems.Count != newcount)
                {
                    this.PopulateValueListWithFontNames();
                }
                else
                    this.repopulateValueList = false;
            }
        }

		/// <summary>
		/// Returns <see cref="DrawValueListItemEventHandler"/> for <see cref="ValueList"/>
		/// </summary>
		protected DrawValueListItemEventHandler DrawValueListItemHandler
		{
			get 
			{
				if (this.drawValueListItemHandler == null)
				{
					this.drawValueListItemHandler = new DrawValueListItemEventHandler(this.OnDrawValueListItem);
				}
				return this.drawValueListItemHandler;
			}
		}

		internal void OnDrawValueListItem(object sender, DrawValueListItemEventArgs args)
		{
			// The resolved appearance is modified directly; there is no need to clone it.
			// 
			if (!this.ShowFontNamesInFont)
				return;

			int xoffset = 0;

			args.DoDefaultDrawing = false;

			DrawItemEventArgs itemArgs = args.DrawItemEventArgs;
			AppearanceData appData = args.ResolvedAppearance;
			bool isSelected = 0 != (itemArgs.State & DrawItemState.Selected);
			Graphics dc = itemArgs.Graphics;			

			DrawUtility.DrawBackColor(sender as Control, itemArgs.Graphics, ref appData, itemArgs.Bounds, itemArgs.Bounds, true);

            UltraControlBase ultraControl = sender as UltraControlBase;

            if (ultraControl == null)
            {
                ValueList valuelist = sender as ValueList;
                if (valuelist != null &&
                    valuelist.Owner != null)
                {
                    ultraControl = valuelist.Owner.UltraControl as UltraControlBase;
                }
            }

            AlphaBlendMode mode = ultraControl == null ? AlphaBlendMode.Disabled : ultraControl.AlphaBlendMode;
            float zoom = null == ultraControl ? 1 : ultraControl.ZoomFactor;

            DrawUtility.DrawImageBackground(itemArgs.Graphics, ref appData, mode, itemArgs.Bounds, ultraControl, itemArgs.Bounds, null);

            int imageXoffset = 1;
			System.Drawing.Image image = null;
			            
			//draw true type font image
			if ( this.ShowFontTypeIndicator )
			{
				image = this.GetTrueTypeFontImage(ultraControl);
			}
            else if (appData.Image != null)
            {
                image = appData.GetImage(this == null ? null : (this as IValueListOwner).ImageList);
            }
			
			Rectangle imageTextSeparatorRect = args.TextAndImageAreaBounds;

            UIElementDrawParams drawParams = args.DrawParams;
            bool rtl = drawParams.RightToLeft;

			if (image != null)
			{
                Rectangle imageRect = GetImageRect(args.TextAndImageAreaBounds, ref image, zoom);

				drawParams.MirrorRectIfNeeded(args.TextAndImageAreaBounds, ref imageRect, false);

				ImageAttributes ia = new ImageAttributes();
				
				itemArgs.Graphics.DrawImage( image, imageRect, 0, 0, imageRect.Width, imageRect.Height, GraphicsUnit.Pixel, ia );

                if (!rtl)
                    imageXoffset = imageRect.Right + 1;
                else
                {
                    imageTextSeparatorRect.Width -= imageRect.Width + 1;
                    imageXoffset = args.TextAndImageAreaBounds.X + 1;
                }

                xoffset += imageRect.Width + 1;
			}
			
			System.Drawing.Font fontInNameFont = null;
            System.Drawing.SolidBrush b = Utilities.CreateSolidBrush(appData.ForeColor);
			int itemYoffset = 0;

            string str = args.ValueListItem.DisplayString;

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Near;

            if (rtl)
                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

            // Scale the font name
            appData.FontData.Name = str;
            // The resolved appearance is altered in place, so the zoomed size and the item's own
            // face name apply only to this draw call's copy; zoom is 1 when no UltraControlBase
            // owns the list.
            appData.FontData.SizeInPoints *= zoom;

            Rectangle workingRect = args.TextAndImageAreaBounds;

            // A font that fails the readability check is drawn twice: its name in an 8.25pt
            // sans-serif face, then a fixed sample string in the font itself, so the entry stays
            // legible.
            if (!FontNameEditor.PermissionsSafeIsFontHumanReadable(str))
			{
                fontInNameFont = new Font(FontFamily.GenericSansSerif.Name, 8.25f * zoom);
                
                SizeF dimensions1 = DrawUtility.MeasureString(dc, args.ValueListItem.DisplayString, fontInNameFont, DrawUtility.GetGdiDrawStringFlags(
                    this.InternalValueList == null ? null : this.InternalValueList.Owner));

				Size size = dimensions1.ToSize();

                itemYoffset = itemArgs.Bounds.Top + workingRect.Height / 2 - size.Height / 2;

                DrawUtility.DrawString(
                    dc,
                    args.ValueListItem.DisplayString,
                    fontInNameFont,
                    b,
                    new Rectangle(imageXoffset, itemYoffset, imageTextSeparatorRect.Width - 2, size.Height),
                    sf,
                    DrawUtility.GetGdiDrawStringFlags(
                        this.InternalValueList == null ? null : this.InternalValueList.Owner));

                if (!rtl)
                    imageXoffset += size.Width + 2;
                else
                    imageTextSeparatorRect.Width -= size.Width + 2;
               
                // From here the sample string, not the font name, is drawn in the item's font;
                // LongestItemWidth measures the same string so widths agree.
                str = "AbCdEfGhIj";

                xoffset += size.Width + 2;
            }
            
			// A zero size would give no usable font; 12pt is the fallback, matching
			// LongestItemWidth.
			if (0 == appData.FontData.SizeInPoints)
				appData.FontData.SizeInPoints = FontNameEditor.defaultFontSize;

			Font itemFont = null;
			int itemWidth = 0;
			// createdFont is true only when GetItemFont made a new Font; the control's own font is
			// returned otherwise and must not be disposed below.
			bool createdFont = this.GetItemFont(appData.FontData, args, out itemFont, out itemWidth);

            // Centers the text vertically, e.g. a 20px row and a 14px font height give Top + 10 -
            // 7 = Top + 3.
            itemYoffset = workingRect.Top + workingRect.Height / 2 - itemFont.Height / 2;
            
            DrawUtility.DrawString(
                dc,
                str,
                itemFont,
                b,
                new Rectangle(imageXoffset, itemYoffset, imageTextSeparatorRect.Width - 2, workingRect.Height),
                sf,
                DrawUtility.GetGdiDrawStringFlags(
                    this.InternalValueList == null ? null : this.InternalValueList.Owner));
           
			xoffset += itemWidth;
			
			// Only the selected item gets the style-specific border; display styles not listed get
			// none.
			if (isSelected)
			{
                IValueListOwner valueListOwner = args.ValueListItem.ValueList == null ? null : args.ValueListItem.ValueList.Owner;
                IValueListOwner owner = valueListOwner;
				if (owner != null)
				{
					EmbeddableElementDisplayStyle displayStyle = owner.DisplayStyle;
					switch (displayStyle)
					{
						case EmbeddableElementDisplayStyle.Office2007:
							DrawUtility.DrawOffice2007RibbonButtonBorders(dc, itemArgs.Bounds, itemArgs.Bounds, Corners.All, args.ResolvedAppearance.BorderColor, args.ResolvedAppearance.BorderColor2, args.ResolvedAppearance.BorderColor3DBase);
							break;

						case EmbeddableElementDisplayStyle.ScenicRibbon:
							DrawUtility.DrawScenicRibbonButtonBorders(dc, itemArgs.Bounds, itemArgs.Bounds, Corners.All, args.ResolvedAppearance.BorderColor);
							break;

						case EmbeddableElementDisplayStyle.Office2010:
							DrawUtility.DrawOffice2010ButtonBorders(dc, itemArgs.Bounds, itemArgs.Bounds, Corners.All, args.ResolvedAppearance.BorderColor, args.ResolvedAppearance.BorderColor3DBase);
							break;
							
                        case EmbeddableElementDisplayStyle.Office2013:
							DrawUtility.DrawOffice2013ButtonBorders(dc, itemArgs.Bounds, itemArgs.Bounds, Corners.All, args.ResolvedAppearance.BorderColor, args.ResolvedAppearance.BorderColor3DBase);
							break;
					}
				}
			}

			if (fontInNameFont != null)
			{
				fontInNameFont.Dispose();
				fontInNameFont = null;
			}

			// Disposing the shared control font would break later drawing, hence the check.
			if (createdFont)
			{
				itemFont.Dispose();
				itemFont = null;
			}

			if (b != null)
			{
				b.Dispose();
				b = null;
			}
		}

        #region Non StatusBarPanel version of clone

        object ICloneable.Clone()
        {      
            FontNameEditor editor = new FontNameEditor();
            editor.InitializeFrom(this);
            return editor;
        }

		/// <summary>
		/// Initializes this editor with the property values of the specified source editor.
		/// </summary>
		/// <param name="source">Source editor.</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			// Call base to initialize all the shared props object properties
			//
			base.InitializeFrom( source );

			FontNameEditor sourceFontNameEditor = source as FontNameEditor;
			if ( null != sourceFontNameEditor )
			{
                // The value list is shared with the source rather than copied, so both editors use
                // the same items.
                this.internalValueList = sourceFontNameEditor.internalValueList;
				this.showFontNamesInFont = sourceFontNameEditor.showFontNamesInFont;
				this.showFontTypeIndicator = sourceFontNameEditor.showFontTypeIndicator;
			}
		}
    
        /// <summary>
		/// Returns a copy of the editor using the specific owner. 
		/// </summary>
		/// <param name="defaultOwner">Owner of the cloned editor.</param>
		/// <returns>A new editor associated with the specified editor owner.</returns>
        public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner ) 
        {
            FontNameEditor navEditor = new FontNameEditor(defaultOwner);
            navEditor.InitializeFrom(this);
            return navEditor;
        }
        #endregion //Non StatusBarPanel version of clone

		private float GetDefaultvalueListItemFontSize( )
		{
            EmbeddableUIElementBase element = this.ElementBeingEdited;
            if (element != null)
            {
                EmbeddableEditorOwnerBase owner = element.Owner;
                Object context = element.OwnerContext;
                Control control = owner.GetControl(context);

                // The 12pt default is scaled to the edited control's dpi; without an element the
                // unscaled value is used.
                return DpiUtilities.ConvertToScaledDpi(control, FontNameEditor.defaultFontSize);
            }

            return FontNameEditor.defaultFontSize;
		}


		internal override void NotifyDpiChanged( )
		{
			base.NotifyDpiChanged( );

			if (this.trueTypeFontImage != null)
			{
				this.trueTypeFontImage.Dispose();
				this.trueTypeFontImage = null;
			}
		}
    }
}
