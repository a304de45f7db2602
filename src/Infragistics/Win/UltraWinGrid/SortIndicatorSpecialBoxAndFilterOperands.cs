using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel.Design;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	#region SortIndicatorUIElement Class

	/// <summary>
	/// Element that draws the sort indicator of a column header.
	/// </summary>
	public class SortIndicatorUIElement : UIElement
	{
		private bool ascending;

		/// <summary>
		/// Initializes a new instance of the <see cref="SortIndicatorUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="ascending">Whether the sort should draw ascending or descending.</param>
		public SortIndicatorUIElement(UIElement parent, bool ascending)
            : base(parent)
		{
			this.ascending = ascending;
		}

		internal void InitAscending( bool ascending )
		{
			this.ascending = ascending;
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// no borders
		}

		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
			// no focus rect
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// don't paint background
		}

		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// Prevent the image background color from getting drawn as well. This
			// causes a speckled look and it causes problems in place custom painting
			// scenarios.
			//
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// Bail out if we have a custom sort image for some reason.
			//
			if ( drawParams.AppearanceData.Image != null )
			{
				base.DrawForeground (ref drawParams );
				return;
			}

			Rectangle drawRect = drawParams.ElementDrawingRect;

			// The column comes from the header context if there is one. Otherwise it is taken
			// directly from the column context.
			ColumnHeader headerTarget = this.GetContext( typeof( ColumnHeader ) ) as ColumnHeader;
			UltraGridColumn column = 
				null != headerTarget 
				? headerTarget.Column
				: this.GetContext( typeof( UltraGridColumn ) ) as UltraGridColumn;

			UltraGridBand band = null != column ? column.Band : null;
			UltraGridLayout layout = null != band ? band.Layout : null;
			UltraGridBase grid = null != layout ? layout.Grid : null;

			UltraControlBase control = null != grid ? grid.ControlForGridDisplay as UltraControlBase : null;

			float zoomFactor = null != control ? control.ZoomFactor : 1.0f;
			// Without a layout, a default of 13x13 is used. The size is then scaled by the
			// control's zoom, which is 1 when no control is found.
			int width = null != layout ? layout.SORT_INDICATOR_ELEMENT_WIDTH : 13;
			int height = null != layout	? layout.SORT_INDICATOR_ELEMENT_HEIGHT	: 13;
			
			int indicatorWidth  = Utilities.GetZoomedValue( width,	 zoomFactor, false );
			int indicatorHeight = Utilities.GetZoomedValue( height, zoomFactor, false );
	
			if ( grid != null )
			{
				Size toDraw = 
					new Size( 
					indicatorWidth , 
					indicatorHeight 
					);

				// The grid may draw the indicator itself. A true result means it did, and the
				// built-in arrow is skipped.
				bool customIndicator = grid.DrawSortIndicator( column, drawRect, toDraw, ref drawParams );

				if ( customIndicator )
				{
					return;
				}
			}

			Rectangle imageRect = GridDrawUtilities.GetImageRectForElement( ref drawParams, layout, true);

			Color foreColor = drawParams.AppearanceData.GetForeColor ( drawParams.Element.Enabled );
			GridDrawUtilities.DrawSortIndicator( ref drawParams, ascending, imageRect, foreColor );
			
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Make sure the sort indicators can be custom theme images.
			// This must take place before setting up the background color;
			// therefore before base.InitAppearance() call
			if ( ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image )
			{
				UltraGridColumn column = null;
				ColumnHeader columnHeader = this.GetContext( typeof(ColumnHeader) ) as ColumnHeader;
				if ( columnHeader != null )
					column = columnHeader.Column;
				
				if ( column != null )
				{
					// A layout image replaces the drawn arrow. DrawForeground then sees a non-null
					// Image and defers to the base class.
					if ( ascending && column.Band.Layout.SortIndicatorAscendingImage != null )
					{
						appearance.Image = column.Band.Layout.SortIndicatorAscendingImage;
					}
					else if ( ! ascending && column.Band.Layout.SortIndicatorDescendingImage != null )
					{
						appearance.Image = column.Band.Layout.SortIndicatorDescendingImage;
					}
				}
				// Don't draw the Image because we are drawing our own custom sort indicator.
				// 
				requestedProps &= ~AppearancePropFlags.Image;
			}

			base.InitAppearance (ref appearance, ref requestedProps);
			
		}

		//==============================================================

		/// <summary>
		/// Override for DrawImage.  We have to handle this here because our base class
		/// performs all of its foreground drawing BEFORE we may draw our image.
		/// </summary>
		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Image img = drawParams.AppearanceData.Image as Image;

			Rectangle imageRect = this.RectInsideBorders;

			if ( img != null )
			{
				int newWidth = img.Width;
				int newHeight = img.Height;

				// Check to see if the image needs to be shrunk
				// to fit in the area we have allocated
				//
				if ( newWidth > imageRect.Width ||
					newHeight > imageRect.Height )
				{
					double scale = Math.Min( imageRect.Width / (double)newWidth , imageRect.Height / (double)newHeight );
					
					newWidth = (int)(scale * newWidth);
					newHeight = (int)(scale * newHeight);
				}
				
				Rectangle dstImageRect = new Rectangle(
					imageRect.X + ( imageRect.Width - newWidth ) / 2,
					imageRect.Y + ( imageRect.Height - newHeight ) / 2,
					newWidth,
					newHeight );
						
				// This registers the element so that animated images (such as GIFs) repaint it
				// frame by frame.
				AnimatedImageManager.AnimateImage( img, this );

				drawParams.DrawImage( img, dstImageRect, new Rectangle( Point.Empty, img.Size ), null );
			}

			// Call our base class to allow it to draw the text's image if it
			// has one specified for it.
			//
			base.DrawImage (ref drawParams);
		}
	}

	#endregion SortIndicatorUIElement Class

	#region SpecialBoxBase Class

	/// <summary>
	/// SpecialBoxBase base class
	/// </summary>
	/// <seealso cref="UltraGridBase.DisplayLayout"/>
	/// <seealso cref="UltraGridLayout.SpecialRowSeparator"/>
	/// <seealso cref="UltraGridLayout.GroupByBox"/>
	/// <seealso cref="UltraGridLayout.TabFolderStyle"/>
	[Serializable()]
	[System.Security.Permissions.StrongNameIdentityPermissionAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey = "002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
	[ TypeConverter(typeof( ExpandableObjectConverter ) ) ]
    public abstract class SpecialBoxBase : Infragistics.Shared.SubObjectBase
	{
		#region Properties

		#region BorderStyle
		
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;

		/// <summary>
		/// Returns or sets the border style used for the rows/cells in a group by box.
		/// </summary>
		[ LocalizedDescription("LD_SpecialBoxBase_P_BorderStyle") ]
		[LocalizedCategory("LC_Display")]
		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set 
			{
				if ( value != this.borderStyle )
				{
					if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					{
						throw new ArgumentException(SR.GetString("LE_ArgumentException_163"));
					}
				
					this.borderStyle = value;
					this.NotifyPropChange( PropertyIds.BorderStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the BorderStyle property should be persisted.
		/// </summary>
		/// <returns>True if the BorderStyle property is not in its default state; otherwise false.</returns>
		protected bool  ShouldSerializeBorderStyle() 
		{
			return UIElementBorderStyle.Default != this.borderStyle;
		}

		/// <summary>
		/// Resets the BorderStyle property to its default value.
		/// </summary>
		public void ResetBorderStyle() 
		{
			this.BorderStyle = UIElementBorderStyle.Default;
		}
		#endregion // BorderStyle

		#region ButtonConnectorStyle
		private UIElementBorderStyle buttonConnectorStyle = UIElementBorderStyle.Default;

		/// <summary>
		/// Gets or sets the border style of the connectors. This property is ignored if 
		/// <see cref="Infragistics.Win.UltraWinGrid.GroupByRowConnectorStyle">GroupByRowConnectorStyle</see> 
		/// or <see cref="Infragistics.Win.UltraWinGrid.RowConnectorStyle">RowConnectorStyle</see> is 
		/// set to 'NoLines'.
		/// </summary>
		[ LocalizedDescription("LD_SpecialBoxBase_P_ButtonConnectorStyle") ]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle ButtonConnectorStyle
		{
			get { return this.buttonConnectorStyle; }
			set
			{
				if ( value != this.buttonConnectorStyle )
				{
					if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					{
						throw new ArgumentException(SR.GetString("LE_ArgumentException_268"));
					}			

					this.buttonConnectorStyle = value;

					// We need to reset the cached values, otherwise the button connector style resolved won't get picked up
					//
					StyleUtils.DirtyCachedPropertyVals( this.Layout );

					this.NotifyPropChange( PropertyIds.ButtonConnectorStyle );
				}
			}
		}

		internal UIElementBorderStyle ButtonConnectorStyleResolved
		{
			get
			{
				object moduleTransientCachedProp;
				// The cache key differs for GroupByBox so that its resolved value cannot be
				// returned for other boxes on the same layout, or the reverse.
				if (StyleUtils.GetCachedPropertyVal(this.Layout, this is GroupByBox ? StyleUtils.CustomProperty.GroupByBoxButtonConnectorStyle : StyleUtils.CustomProperty.ButtonConnectorStyle, out moduleTransientCachedProp))
					return (UIElementBorderStyle)moduleTransientCachedProp;

				// The Default value resolves to Solid, and the result is cached on the layout
				// until DirtyCachedPropertyVals is called.
				return (UIElementBorderStyle)StyleUtils.CachePropertyValue(this.Layout, this is GroupByBox ? StyleUtils.CustomProperty.GroupByBoxButtonConnectorStyle : StyleUtils.CustomProperty.ButtonConnectorStyle, this.buttonConnectorStyle, UIElementBorderStyle.Default, UIElementBorderStyle.Solid);
			}
		}

		/// <summary>
		/// This method returns if the property is changed from its default value.
		/// </summary>
		protected bool ShouldSerializeButtonConnectorStyle()
		{
			return this.buttonConnectorStyle != UIElementBorderStyle.Default;
		}

		/// <summary>
		/// This method resets the property to its default value.
		/// </summary>
		public void ResetButtonConnectorStyle() 
		{
			// This goes through the setter, so the resolved-value cache is dirtied and a
			// property change is raised.
			this.ButtonConnectorStyle = UIElementBorderStyle.Default;
		}
		#endregion // ButtonConnectorStyle

		#endregion // Properties
	
		/// <summary>
		/// Copies specified property from the source object to this object.
		/// </summary>
		/// <param name="source">Source to copy from</param>
		/// <param name="propertyCategories">Property categories to copy</param>
		internal virtual void InitializeFrom( SpecialBoxBase source, PropertyCategories propertyCategories )
		{
			// Only the General category copies anything. Any other set of flags leaves this box
			// unchanged.
			if ( ( propertyCategories & PropertyCategories.General ) == 0 )
				return;

			// The source fields are read directly. Reading the Prompt property instead would copy
			// the source's DefaultPrompt as if it were an explicit value.
			this.Hidden = source.hidden;
			this.BorderStyle = source.borderStyle;
			this.ButtonConnectorStyle = source.buttonConnectorStyle;
			this.ButtonConnectorColor = source.buttonConnectorColor;

			// The appearance should only be copied if there was one.
			// Otherwise resolution of appearance in some cases will cause 
			// unwanted resolution.
			// 
			if ( source.appearanceHolder != null && source.appearanceHolder.HasAppearance )
			{
				// Be sure that the appearance holder is created by the call
				// to the Appearance getter property below.
				AppearanceBase dummyCheck = this.Appearance;

				this.appearanceHolder.InitializeFrom( source.appearanceHolder );
			}
			else if ( this.appearanceHolder != null && this.appearanceHolder.HasAppearance )
				this.appearanceHolder.Reset();

			this.Prompt = source.prompt;

			if ( source.ShouldSerializeTag() )
				this.tagValue = source.Tag;
		}

		#region Hidden
		private bool hidden = true;

		/// <summary>
		/// Gets or sets a value indicating whether the box should be hidden or visible.
		/// </summary>
		///<remarks>
		///<para class="body">The Hidden property returns or sets a value indicating whether the box should be hidden or visible. Check the help for the derived type (GroupByBox, SpecialRowSeparator or TabFolders) for address of where in the grid layout, this 'Special Element' is located.</para>
		///</remarks>
		///<example>
		///<para class="body">This code example will hide the Special Row Separator.</para>
		///<code>
		/// // Get ultraGrid1's current layout.
		/// UltraGridLayout gridLayout = ultraGrid1.DisplayLayout;
		///
		/// // Hide the SpecialRowSeparator
		/// gridLayout.SpecialRowSeparator.Hidden = true;
		///</code>
		///</example>
		///<seealso cref="UltraGridBase.DisplayLayout"/>
		///<seealso cref="Infragistics.Win.UltraWinGrid.UltraGridLayout.SpecialRowSeparator"/>
		///<seealso cref="Infragistics.Win.UltraWinGrid.UltraGridLayout.GroupByBox"/>
		///<seealso cref="Infragistics.Win.UltraWinGrid.UltraGridLayout.TabFolderStyle"/>
		[ LocalizedDescription("LD_SpecialBoxBase_P_Hidden") ]
		[LocalizedCategory("LC_Display")]
		public bool Hidden
		{
			get
			{
				return this.hidden;
			}

			set
			{
				if ( this.hidden != value )
				{
					this.hidden = value;
					this.NotifyPropChange( PropertyIds.Hidden );
				}
			}
		}
		
		/// <summary>
		/// Returns true if the Hidden property should be persisted.
		/// </summary>
		/// <returns>True if the Hidden property is not in its default state; otherwise false.</returns>
		protected bool  ShouldSerializeHidden() 
		{
			return this.hidden != this.DefaultHidden;
		}

		/// <summary>
		/// Resets the Hidden property to its default value.
		/// </summary>
		public void ResetHidden() 
		{
			this.Hidden = this.DefaultHidden;
		}
		#endregion //Hidden

		#region Appearance Holder 

		// Appearance holder instance.
		private AppearanceHolder appearanceHolder = null;

		/// <summary>
		/// Returns or sets the appearance associated with the <b>SpecialBoxBase</b> object.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_SpecialBoxBase_P_Appearance") ]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder( );
					
					this.appearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

                // The holder is pointed at the layout's shared Appearances collection on every
                // access, because the layout may be assigned after the holder was created (see
                // InitLayout).
                if ( this.Layout != null )
                    appearanceHolder.Collection = this.layout.Appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// A change notification is raised only when there was no appearance before, or
				// when the value really differs.
				if ( null == this.appearanceHolder || false == this.appearanceHolder.HasAppearance || this.appearanceHolder.Appearance != value )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

                    if ( this.Layout != null )
                        appearanceHolder.Collection = this.layout.Appearances;

					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance, null );
				}
			}
		}

		/// <summary>
		/// Called when the Appearance property needs to be persisted.
		/// </summary>
		protected bool ShouldSerializeAppearance() 
		{
			if ( this.HasAppearance )
				return this.appearanceHolder.ShouldSerialize( );
			else
				return false;
		}

		/// <summary>
		/// Returns whether the SpecialBoxBase object has an Appearance object.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasAppearance
		{
			get
			{
				if ( this.appearanceHolder != null )
					return this.appearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Resets the appearance
		/// </summary>
		public void    ResetAppearance() 
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}
		#endregion // Appearance Holder 
		
		#region Refactoring - Inheritting a bunch of methods into this base class

		#region Layout

		internal UltraGridLayout Layout
		{
			get
			{
				return this.layout;
			}
		}

		private UltraGridLayout layout = null;
			
		#endregion // Layout

		#region OnSubObjectPropChanged

		/// <summary>
		/// Internal helper method for the derived calsses to call delegate the notification to this base class.
		/// </summary>
		internal bool OnSubObjectPropChangedHelper( Infragistics.Shared.PropChangeInfo propChange )
		{
			// It returns true only when the change came from this box's own appearance, so derived
			// classes can handle other sources themselves.
			if ( this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.Appearance, propChange );
			else
				return false;
			
			return true;
		}
		#endregion // OnSubObjectPropChanged

		#region OnDispose
		
		protected override void OnDispose( )
		{
			// Dispose the appearance wrapper
			//
			if ( this.appearanceHolder != null )
			{
				// Unhook the listener
				//
				this.appearanceHolder.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

				// It's probably a good idea to make sure that no one else is
				// holding onto the appearance as well...
				//
				this.appearanceHolder.Reset( );

				this.appearanceHolder = null;
			}

			base.OnDispose( );
		}

		#endregion // OnDispose

		#region ResolveAppearance

		/// <summary>
		/// Resolves all render and cursor appearance properties of the box.
		/// </summary>
		/// <param name="appData">The appearance data to resolve into.</param>
		public void ResolveAppearance( ref AppearanceData appData )
		{
			this.ResolveAppearance( ref appData, AppearancePropFlags.AllRenderAndCursor );
		}

		/// <summary>
		/// Resolves the requested appearance properties of the box.
		/// </summary>
		/// <param name="appData">The appearance data to resolve into.</param>
		/// <param name="requestedProps">The properties to resolve.</param>
		public void ResolveAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps )
		{
			this.ResolveAppearance( ref appData, ref requestedProps );
		}

		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( UltraGridLayout ), requestedProps );
			// Every box that is not a GroupByBox resolves through the AddNewBox role.
			StyleUtils.Role role = this is GroupByBox ? StyleUtils.Role.GroupByBox : StyleUtils.Role.AddNewBox;
			context.Role = StyleUtils.GetRole( this.Layout, role, out context.ResolutionOrder );

			// The order is style-before, then the box's own appearance, then style-after.
			// Whichever step sets a property first keeps it, because MergeData and style
			// resolution fill only unresolved properties.
			if ( context.ResolutionOrder.UseStyleBefore )
				StyleUtils.ResolveAppearance( RoleState.Normal, ref appData, ref context );

			if ( this.HasAppearance && context.ResolutionOrder.UseControlInfo )
				this.Appearance.MergeData( ref appData, ref context.UnresolvedProps );

			if ( context.ResolutionOrder.UseStyleAfter )
				StyleUtils.ResolveAppearance( RoleState.Normal, ref appData, ref context );

			// The fallback colors test HasPropertyBeenSet instead of UnresolvedProps, so a color
			// set by any earlier step (style or control appearance) wins.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				appData.BackColor = SystemColors.ControlDark;

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				appData.ForeColor = SystemColors.Highlight;

			if ( ( context.UnresolvedProps & AppearancePropFlags.TextHAlign ) != 0 )
				appData.TextHAlign = HAlign.Left;

			if ( ( context.UnresolvedProps & AppearancePropFlags.TextVAlign ) != 0 )
				appData.TextVAlign = VAlign.Middle;

			// The two alignments were just given defaults if unresolved, so they are cleared from
			// the unresolved set. If nothing else remains, the font step is skipped.
			context.UnresolvedProps &= ~( AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign );

			if ( context.UnresolvedProps == 0 )
				return;

			if ( ( context.UnresolvedProps & AppearancePropFlags.FontData ) != 0 )
			{
				if ( appData.FontData.SizeInPoints == 0f )
					appData.FontData.SizeInPoints = this.Layout.Grid.Font.SizeInPoints * 110f / 100f;

				// This makes sure FontData stays marked unresolved after a size has been filled
				// in, so callers still merge the rest of the font data.
				context.UnresolvedProps |= AppearancePropFlags.FontData;
			}
		}

		#endregion // ResolveAppearance

		#region Refresh

		/// <summary>
		/// Invalidates the element that displays the box.
		/// </summary>
		public void Refresh( )
		{
			// Only the descendant element whose type and context are this box is invalidated.
			// Nothing happens when the layout has no element yet.
			UIElement element = this.Layout.UIElementInternal;
			if ( element != null )
			{
				element = element.GetDescendant( this.GetType( ), this );
				if ( element != null )
					element.Invalidate( true );
			}
		}

		#endregion // Refresh

		#region GetCursor

		/// <summary>
		/// Returns the cursor of the parent of the specified header element.
		/// </summary>
		/// <param name="element">The header element.</param>
		/// <returns>The cursor to use for the element.</returns>
		public Cursor GetCursor( HeaderUIElement element )
		{
			return element.Parent.Cursor;
		}

		#endregion // GetCursor

		#endregion // Refactoring - Inheritting a bunch of methods into this base class

		#region MarkerAppearance (Appearance)

		#region ButtonConnectorColor

		private Color buttonConnectorColor = Color.Empty;

		/// <summary>
		/// Gets or sets the color used to draw the connectors between the band 'outline button' and the boundary of the grid. This property is ignored if 
		/// <see cref="Infragistics.Win.UltraWinGrid.GroupByRowConnectorStyle">GroupByRowConnectorStyle</see> 
		/// or <see cref="Infragistics.Win.UltraWinGrid.RowConnectorStyle">RowConnectorStyle</see> is 
		/// set to 'NoLines'.
		/// </summary>
		[ LocalizedDescription("LD_SpecialBoxBase_P_ButtonConnectorColor") ]
		[LocalizedCategory("LC_Appearance")]		
		public Color ButtonConnectorColor
		{
			get
			{
				return this.buttonConnectorColor;
			}

			set
			{
				if ( value != this.buttonConnectorColor )
				{
					this.buttonConnectorColor = value;

					// We need to reset the cached values, otherwise the button connector color resolved won't get picked up
					//
					StyleUtils.DirtyCachedPropertyVals( this.Layout );

					this.NotifyPropChange( PropertyIds.ButtonConnectorColor );
				}
			}
		}

		internal Color ButtonConnectorColorResolved
		{
			get
			{
				object moduleTransientCachedProp;
				if (StyleUtils.GetCachedPropertyVal(this.Layout, this is GroupByBox ? StyleUtils.CustomProperty.GroupByBoxButtonConnectorColor : StyleUtils.CustomProperty.ButtonConnectorColor, out moduleTransientCachedProp))
					return (Color)moduleTransientCachedProp;

				// Color.Empty resolves to DarkBlue and is cached per layout like the connector
				// style. The setter dirties the cache so a new color is seen.
				return (Color)StyleUtils.CachePropertyValue(this.Layout, this is GroupByBox ? StyleUtils.CustomProperty.GroupByBoxButtonConnectorColor : StyleUtils.CustomProperty.ButtonConnectorColor, this.buttonConnectorColor, Color.Empty, Color.DarkBlue);
			}
		}

		/// <summary>
		/// This method returns if the property is changed from its default value.
		/// </summary>
		protected bool ShouldSerializeButtonConnectorColor() 
		{
			return Color.Empty != this.buttonConnectorColor;
		}

		/// <summary>
		/// This method resets the property to its default value.
		/// </summary>
		public void ResetButtonConnectorColor() 
		{
			this.ButtonConnectorColor = Color.Empty;
		}
		#endregion // ButtonConnectorColor

		#region ShouldSerialize

		/// <summary>
		/// Determines whether one or more non-default property values should be serialized.
		/// </summary>
		public virtual bool ShouldSerialize( )
		{
			return
				this.ShouldSerializeBorderStyle( ) ||
				this.ShouldSerializeButtonConnectorColor( ) ||
				this.ShouldSerializeButtonConnectorStyle( ) ||
				this.ShouldSerializeHidden( ) ||
				this.ShouldSerializePrompt( ) ||
				this.ShouldSerializeTag( ) ||
				this.ShouldSerializeAppearance( );
		}

		#endregion // ShouldSerialize
		#region Reset

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public virtual void Reset( )
		{
			this.ResetBorderStyle( );
			this.ResetButtonConnectorColor();
			this.ResetButtonConnectorStyle();
			this.ResetHidden();
			this.ResetPrompt( );
			this.ResetAppearance();
		}

		#endregion // Reset
		#endregion // MarkerAppearance (Appearance)

		#region Prompt

		#region DefaultPrompt
		internal abstract string DefaultPrompt
		{
			get;
		}
		#endregion // DefaultPrompt

		#region InternalResolvePromptAppearance
		internal virtual void InternalResolvePromptAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			ResolutionOrderInfo orderInfo;
			UIRole role = StyleUtils.GetRole( this.Layout, StyleUtils.Role.AddNewBoxPrompt, out orderInfo );

			// Get the auto-created role's properties.
			// 
			if ( orderInfo.UseStyleBefore || orderInfo.UseStyleAfter )
			{
				const RoleState roleState = RoleState.Normal;
				StyleUtils.ResolveAppearance( role, roleState, ref appData, ref flags );
			}

			this.ResolveAppearance( ref appData, ref flags );
		}
		#endregion // InternalResolvePromptAppearance

		#region PromptSize
		internal Size PromptSize
		{
			get
			{
				Size promptSize = Size.Empty;
				// A blank prompt (such as the stored " ") trims to nothing and gives Size.Empty,
				// so no space is measured for it.
				if ( this.Prompt.Trim( ).Length > 0 )
				{
					AppearanceData appearance = new AppearanceData( );
					AppearancePropFlags flags = AppearancePropFlags.FontData;
					
					// Get the appearance for the prompt.
					// 
					this.InternalResolvePromptAppearance( ref appearance, ref flags );

					promptSize = this.Layout.CalculateFontSize( ref appearance, this.Prompt );
					// Two pixels are added to the measured text width. For example, measured 80x14
					// becomes 82x14.
					promptSize.Width += 2;
				}

				return promptSize;
			}
		}
		#endregion // PromptSize

		#region Prompt implementation
		internal virtual bool DefaultHidden
		{
			get { return true; }
		}
		private  string prompt = null;

		/// <summary>
		/// Returns or sets the prompt text displayed by the box. When no prompt is set, the default prompt of the box is returned.
		/// </summary>
		[ LocalizedDescription("LD_SpecialBoxBase_P_Prompt")]
		[LocalizedCategory("LC_Display")]
		[Localizable(true)]
		public  string Prompt 
		{
			get
			{
				// A stored empty string never reaches here through the setter, which turns it into
				// a single space. An explicit empty value therefore shows as a blank prompt rather
				// than falling back to DefaultPrompt. Only null, after ResetPrompt, yields the
				// default.
				return this.prompt != null && this.prompt.Length >= 1 ? this.prompt : this.DefaultPrompt;
			}

			set
			{
				if ( this.prompt != value )
				{
					// Null and "" are stored as " " so the prompt stays blank and
					// ShouldSerializePrompt reports it as set. Storing null here would bring
					// DefaultPrompt back instead.
					if ( value == null || value.Length < 1 )
						this.prompt = " ";
					else
						this.prompt = value;

					this.NotifyPropChange( PropertyIds.Prompt );
				}
			}
		}

		/// <summary>
		/// Returns true if the Prompt property should be persisted.
		/// </summary>
		/// <returns>True if the Prompt property is not in its default state; otherwise false.</returns>
		protected bool  ShouldSerializePrompt() 
		{
			// True for any stored prompt, including the single space from a cleared value. Only
			// the reset state (null) is left unpersisted.
			return null == this.prompt ? false : this.prompt.Length > 0;
		}

		/// <summary>
		/// Resets the Prompt property to its default value.
		/// </summary>
		public void ResetPrompt() 
		{
			this.prompt = null;
			this.NotifyPropChange( PropertyIds.Prompt );
		}
		#endregion // Prompt implementation

		#endregion // Prompt

		/// <summary>
		/// Returns a string representation of the row sep's settings.
		/// </summary>
		/// <returns>A string representation of the row sep's settings.</returns>
		public override string ToString()
		{
			return string.Empty;
		}

		#region Serialization

		internal void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// NOTE: Only properties exposed via CodeDOM can be
			// serialized. If a property's type is an Infragistics
			// type, then it must support the TypeConverter which expands
			// it. Follow this pattern for the objects shown.

			if ( ShouldSerializeBorderStyle() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "BorderStyle", this.BorderStyle );
			if ( this.ShouldSerializeAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AppearanceHolder", this.appearanceHolder);
			if ( ShouldSerializeButtonConnectorStyle() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ButtonConnectorStyle", this.ButtonConnectorStyle);
			if ( ShouldSerializeButtonConnectorColor() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ButtonConnectorColor", this.ButtonConnectorColor);
			if ( ShouldSerializeHidden() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Hidden", this.hidden);
			if ( ShouldSerializePrompt() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Prompt", this.Prompt);

			this.SerializeTag( info );
		}		
		#endregion // Serialization

		#region Constructor
		/// <summary>
		/// Initializes a new instance of a UltraGridSepcialRowSeperator
		/// </summary>		
		protected SpecialBoxBase( UltraGridLayout layout )
		{
			this.layout = layout;

			// Reset runs through the property setters. Those raise change notifications and dirty
			// the layout cache, so the layout must be set before this call.
			this.Reset( );
		}

		#region Silverlight
		/// <summary>
		/// Initializes a new instance of a UltraGridSepcialRowSeperator through deserialization
		/// </summary>
		protected SpecialBoxBase(SerializationInfo info, StreamingContext context)
		{
			// We have call reset now because serialization
			// is going to set values directly in the private variables
			//
			this.Reset();

			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while(enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				switch(entry.Name)
				{
					case "BorderStyle":
						// Deserialized values go through the setters, so BorderStyle and
						// ButtonConnectorStyle are checked with Enum.IsDefined and can throw on an
						// unknown value.
						this.BorderStyle = (UIElementBorderStyle)(
							Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.borderStyle ));
						break;
					case "AppearanceHolder":
						// The holder is deserialized without hooking SubObjectPropChanged or
						// attaching a collection. OnInitLayout attaches the collection later, once
						// a layout is known.
						this.appearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "ButtonConnectorStyle":
						this.ButtonConnectorStyle = (UIElementBorderStyle)(
							Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.buttonConnectorStyle ));
						break;
					case "ButtonConnectorColor":
						this.ButtonConnectorColor = (Color)(
							Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Color), this.buttonConnectorColor ));
						break;
					case "Hidden":
						this.Hidden = (bool)(
							Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.hidden ));
						break;
					case "Prompt":
						this.Prompt = (string)(
							Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.prompt ));
						break;

					default:
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
				
						break;
				}
			}
		}
		#endregion //Silverlight

		#endregion // Constructor

		#region Layout
		internal void InitLayout( UltraGridLayout layout )
		{
			this.layout = layout;
			this.OnInitLayout( );
		}

		/// <summary>
		/// The collection can only be attached once a layout exists, and here only when an
		/// appearance holder has already been created.
		/// </summary>
		internal virtual void OnInitLayout( )
		{
			if ( this.layout != null &&
				this.appearanceHolder != null )
			{
				this.appearanceHolder.Collection = layout.Appearances;
			}
		}
		#endregion // Layout
	}
	#endregion SpecialBoxBase Class

	#region SpecialFilterOperand Class

	/// <summary>
	/// Base class for operands which are not regular value filters and require custom
	/// logic on top of the Greater Than, Less Than, Equal To, Like, etc... operators.
	/// </summary>
	/// <remarks>
	/// <para class="body">The About the Special Row Filters topic provides a discussion about the special row filters like Custom, TopN, and Next N Days which work off of this class.</para>
	/// </remarks>
	[Serializable]
	public abstract class SpecialFilterOperand : ISerializable
	{
		#region Private Vars

		private string name;
		private string displayText;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes new instance of SpecialFilterOperand class.
		/// </summary>
		/// <param name="name">Name of the special filter</param>
		public SpecialFilterOperand(string name)
			: this(name, null)
		{
		}

		/// <summary>
		/// Initializes new instance of SpecialFilterOperand class.
		/// </summary>
		/// <param name="name">Name of the special filter</param>
		/// <param name="displayText">Display text for the special operand</param>
		public SpecialFilterOperand(string name, string displayText)
		{
			this.name = name;
			this.displayText = displayText;
		}

        #region Silverlight

        /// <summary>
        /// Initializes a new instance of a SpecialFilterOperand through deserialization.
        /// </summary>
        protected SpecialFilterOperand(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                switch (entry.Name)
                {
                    case "name":
                        // A stored entry that deserializes to null would throw here, because
                        // ToString is called on it. Any entry name not listed is ignored.
                        this.name = Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), string.Empty).ToString();
                        break;

                    case "displayText":
                        this.displayText = Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), string.Empty).ToString();
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion //Silverlight

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Name of the filter operand.
		/// </summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// Display text for the operand that is shown in the drop-down in a filter row.
		/// </summary>
		public string DisplayText
		{
			get
			{
				string retVal = this.displayText;
				// Only null falls back to the name. An empty display text is returned as it is.
				if (retVal == null)
				{
					retVal = this.name;
				}

				return retVal;
			}
			set
			{
				if (this.displayText == value)
				{
					return;
				}

				this.displayText = value;
			}
		}

		#endregion // Properties

		#region Methods

		#region GetObjectData

		/// <summary>
		/// Populates a serialization information object with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for tis serialization.</param>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, SerializationFormatter = true)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		#endregion // GetObjectData

		#region Match

		/// <summary>
		/// Returns true if the filter operand supports the specified comparison operation with the specified value.
		/// </summary>
		/// <param name="comparisonOperator">The comparison operation to perform.</param>
		/// <param name="value">The value to check.</param>
		/// <returns>True if it supports the comparison operation and the value data type.</returns>
		public virtual bool Match(FilterComparisionOperator comparisonOperator, object value)
		{
			// A null value matches any supported data type. Derived classes may narrow this, as
			// DateOperand does.
			return this.SupportsOperator(comparisonOperator) 
				&& ( null == value || this.SupportsDataType(value.GetType()) );
		}

		#endregion // Match

		#region SupportsDataType

		/// <summary>
		/// Abstract method for checking if the filter operand supports the specified data type
		/// </summary>
		/// <param name="dataType">Data type</param>
		/// <returns>True if the specials filter supports comparing the specified data type.</returns>
		public abstract bool SupportsDataType(Type dataType);

		#endregion // SupportsDataType

		#region SupportsOperator

		/// <summary>
		/// Abstract method which returns true if the filter operand supports the specified comparison operator.
		/// </summary>
		/// <param name="comparisonOperator">The operator which when true signifies a filter match when doing operand comparisons.</param>
		/// <returns>True if the filter operand can be used with the comparison operator.</returns>
		public abstract bool SupportsOperator(FilterComparisionOperator comparisonOperator);

		#endregion // SupportsOperator

		#region ToString

		/// <summary>
		/// Returns the name of the filter operand if the name property isn't empty.
		/// </summary>
		public override string ToString()
		{
			if (string.IsNullOrEmpty(this.Name) == false)
			{
				return this.Name;
			}

			return base.ToString();
		}

		#endregion // ToString

		#endregion // Methods

		#region ISerializable Members

		#region GetObjectData

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Empty values are left out. On deserialization, a missing entry leaves the field
			// null, so DisplayText falls back to Name.
			if (string.IsNullOrEmpty(this.Name) == false)
			{
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "name", this.Name);
			}

			if (string.IsNullOrEmpty(this.displayText) == false)
			{
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "displayText", this.displayText);
			}

			// Derived classes add their own entries after name and displayText.
			this.GetObjectData(info, context);
		}

		#endregion // GetObjectData

		#endregion // ISerializable Members
	}

	#endregion // SpecialFilterOperand Class

	#region DateOperand Class

	/// <summary>
	/// Represent special operands to be used in the Filter Row UI. Used for compare column which are of the type DateTime
	/// </summary>
	internal class DateOperand : SpecialFilterOperand
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of SpecialFilterOperand 
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="displayName">Display text</param>
		public DateOperand( string name, string displayName )
			: base( name, displayName )
		{
		}

        #region Silverlight

        /// <summary>
        /// Initializes a new instance of a SpecialFilterOperand through deserialization.
        /// </summary>
        protected DateOperand(SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
        }

        #endregion //Silverlight

        #endregion // Constructor

		#region Methods

		#region Match

		/// <summary>
		/// Returns true if the filter operand supports the specified comparison operation with the specified value.
		/// </summary>
		/// <param name="comparisonOperator">The comparison operation to perform.</param>
		/// <param name="value">The value to check.</param>
		/// <returns>True if it supports the comparison operation and the value data type.</returns>
		public override bool Match(FilterComparisionOperator comparisonOperator, object value)
		{
			if ( false == base.Match( comparisonOperator, value ) )
				return false;

			// Rejects null and DBNull even though the base Match accepts a null value, so a date
			// operand never matches an empty cell. Nullable DateTime passes because the underlying
			// type is compared.
			if ( value == null || value == System.DBNull.Value || Utilities.GetUnderlyingType( value.GetType( ) ) != typeof( DateTime ) )
				return false;

			return true;
		}

		#endregion // Match

		#region SupportsDataType

		/// <summary>
		/// Abstract method for checking if the filter operand supports the specified data type
		/// </summary>
		/// <param name="dataType">Data type</param>
		/// <returns>True if the specials filter supports comparing the specified data type.</returns>
		public override bool SupportsDataType(Type dataType)
		{
			// Compares the underlying type so that both DateTime and Nullable<DateTime> columns
			// are accepted.
			return Utilities.GetUnderlyingType( dataType ) == typeof( DateTime );
		}

		#endregion // SupportsDataType

		#region SupportsOperator

		/// <summary>
		/// Abstract method which returns true if the filter operand supports the specified comparison operator.
		/// </summary>
		/// <param name="comparisonOperator">The operator which when true signifies a filter match when doing operand comparisons.</param>
		/// <returns>True if the filter operand can be used with the comparison operator.</returns>
		public override bool SupportsOperator(FilterComparisionOperator comparisonOperator)
		{
			switch ( comparisonOperator )
			{
				case FilterComparisionOperator.Equals:
				case FilterComparisionOperator.NotEquals:
				case FilterComparisionOperator.LessThan:
				case FilterComparisionOperator.LessThanOrEqualTo:
				case FilterComparisionOperator.GreaterThan:
				case FilterComparisionOperator.GreaterThanOrEqualTo:
					return true;
				default:
					return false;
			}
		}

		#endregion // SupportsOperator

		#endregion // Methods
	}

	#endregion // DateOperand Class

}
