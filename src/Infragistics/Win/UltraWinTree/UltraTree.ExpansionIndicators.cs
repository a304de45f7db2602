using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Infragistics.Shared;

using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UIAutomation;


using Infragistics.Win.Touch;

using System.Configuration;

namespace Infragistics.Win.UltraWinTree
{
	#region UltraTree Class

	/// <summary>
	/// UltraTree control, provides a hierarchical navigation mechanism for end-users.
	/// </summary>
	public partial class UltraTree : UltraControlBase, Shared.IUltraLicensedComponent, ISelectionManager,
		System.ComponentModel.ISupportInitialize, IScrollableControl, ISilentTextBoxOwner, IImageListProvider,
		Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo, System.Configuration.IPersistComponentSettings,
		Infragistics.Win.IValidatorClient, Infragistics.Win.Touch.IGestureConsumer

	{
		#region DisplayStyle

		/// <summary>
		/// Returns true if the <see cref="DisplayStyle"/> property is set to a non-default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeDisplayStyle( )
		{
			return UltraTreeDisplayStyle.Default != this.displayStyle;
		}

		/// <summary>
		/// Resets <see cref="DisplayStyle"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDisplayStyle( )
		{
			this.DisplayStyle = UltraTreeDisplayStyle.Default;
		}

		#endregion // DisplayStyle

		#region DrawsFocusRect

		/// <summary>
		/// Gets or sets a value that indicates if we draw the focus rect around the selected nodes.
		/// </summary>
		/// <remarks>
		/// <p class="body">When set to True, a rectangle is drawn around the text of the selected node
		/// to indicate that the node has focus. <b>DrawsFocusRect</b> is true by default. </p>
		/// <p class="body">Although this property can be turned off, end-users are usually accustomed to 
		/// seeing selected items highlighted with a rectangle to indicate the active item.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraTree_P_DrawsFocusRect")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean DrawsFocusRect
		{
			get
			{
				return this.drawsFocusRect;
			}

			set
			{
				if (value != this.drawsFocusRect)
				{
					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
					{
						throw new System.ComponentModel.InvalidEnumArgumentException("DrawsFocusRect", (int)value, typeof(DefaultableBoolean));
					}

					this.drawsFocusRect = value;

					this.NotifyPropChange(PropertyIds.DrawsFocusRect);
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="DrawsFocusRect"/> property is set to a non-default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeDrawsFocusRect( )
		{
			return DefaultableBoolean.Default != this.drawsFocusRect;
		}

		/// <summary>
		/// Resets <see cref="DrawsFocusRect"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDrawsFocusRect( )
		{
			this.DrawsFocusRect = DefaultableBoolean.Default;
		}

		#endregion // DrawsFocusRect

		#region ExpansionIndicatorImageCollapsed

		/// <summary>
		/// Gets or sets an image to show in expansion indicators when nodes are collapsed. If not set defaults get used.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_ExpansionIndicatorImageCollapsed")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Image ExpansionIndicatorImageCollapsed
		{
			get
			{
				return this.expansionIndicatorImageCollapsed;
			}

			set
			{
				if ( value != this.expansionIndicatorImageCollapsed )
				{
					this.expansionIndicatorImageCollapsed = value;

					this.NotifyPropChange( PropertyIds.ExpansionIndicatorImageCollapsed );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ExpansionIndicatorImageCollapsed"/> property is set.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeExpansionIndicatorImageCollapsed( )
		{
			return null != this.expansionIndicatorImageCollapsed;
		}

		/// <summary>
		/// Resets <see cref="ExpansionIndicatorImageCollapsed"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetExpansionIndicatorImageCollapsed( )
		{
			this.ExpansionIndicatorImageCollapsed = null;
		}

		#endregion // ExpansionIndicatorImageCollapsed

		#region ExpansionIndicatorImageExpanded

		/// <summary>
		/// Gets or sets an image to show in expansion indicators when nodes are expanded. If not set defaults get used.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_ExpansionIndicatorImageExpanded")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Image ExpansionIndicatorImageExpanded
		{
			get
			{
				return this.expansionIndicatorImageExpanded;
			}

			set
			{
				if ( value != this.expansionIndicatorImageExpanded )
				{
					this.expansionIndicatorImageExpanded = value;

					this.NotifyPropChange( PropertyIds.ExpansionIndicatorImageExpanded );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ExpansionIndicatorImageExpanded"/> property is set.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeExpansionIndicatorImageExpanded( )
		{
			return null != this.expansionIndicatorImageExpanded;
		}

		/// <summary>
		/// Resets <see cref="ExpansionIndicatorImageExpanded"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetExpansionIndicatorImageExpanded( )
		{
			this.ExpansionIndicatorImageExpanded = null;
		}

		#endregion // ExpansionIndicatorImageExpanded

		#region ExpansionIndicatorImageCollapsedHotTracked

		/// <summary>
		/// Gets or sets an image to show in expansion indicators when nodes are collapsed and moused over. If not set defaults get used.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_ExpansionIndicatorImageCollapsedHotTracked")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Image ExpansionIndicatorImageCollapsedHotTracked
		{
			get
			{
				return this.expansionIndicatorImageCollapsedHotTracked;
			}

			set
			{
				if ( value != this.expansionIndicatorImageCollapsedHotTracked )
				{
					this.expansionIndicatorImageCollapsedHotTracked = value;

					this.NotifyPropChange( PropertyIds.ExpansionIndicatorImageCollapsedHotTracked );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ExpansionIndicatorImageCollapsedHotTracked"/> property is set.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeExpansionIndicatorImageCollapsedHotTracked( )
		{
			return null != this.expansionIndicatorImageCollapsedHotTracked;
		}

		/// <summary>
		/// Resets <see cref="ExpansionIndicatorImageCollapsedHotTracked"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetExpansionIndicatorImageCollapsedHotTracked( )
		{
			this.ExpansionIndicatorImageCollapsedHotTracked = null;
		}

		#endregion // ExpansionIndicatorImageCollapsedHotTracked

		#region ExpansionIndicatorImageExpandedHotTracked

		/// <summary>
		/// Gets or sets an image to show in expansion indicators when nodes are expanded and moused over. If not set defaults get used.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_ExpansionIndicatorImageExpandedHotTracked")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Image ExpansionIndicatorImageExpandedHotTracked
		{
			get
			{
				return this.expansionIndicatorImageExpandedHotTracked;
			}

			set
			{
				if ( value != this.expansionIndicatorImageExpandedHotTracked )
				{
					this.expansionIndicatorImageExpandedHotTracked = value;

					this.NotifyPropChange( PropertyIds.ExpansionIndicatorImageExpandedHotTracked );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ExpansionIndicatorImageExpandedHotTracked"/> property is set.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeExpansionIndicatorImageExpandedHotTracked( )
		{
			return null != this.expansionIndicatorImageExpandedHotTracked;
		}

		/// <summary>
		/// Resets <see cref="ExpansionIndicatorImageExpandedHotTracked"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetExpansionIndicatorImageExpandedHotTracked( )
		{
			this.ExpansionIndicatorImageExpandedHotTracked = null;
		}

		#endregion // ExpansionIndicatorImageExpandedHotTracked

		#region ExpansionIndicatorPadding

		/// <summary>
		/// Gets or sets the padding around expansion indicators. The padding is around all four sides of the expansion indicator.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_ExpansionIndicatorPadding")]
		[LocalizedCategory("LC_Appearance")]
		public int ExpansionIndicatorPadding
		{
			get
			{
				return this.expansionIndicatorPadding;
			}

			set
			{
				if ( value != this.expansionIndicatorPadding )
				{
					this.expansionIndicatorPadding = value;

					this.BumpMetricsVersion( );

					this.NotifyPropChange( PropertyIds.ExpansionIndicatorPadding );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ExpansionIndicatorPadding"/> property is set to a non-default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeExpansionIndicatorPadding( )
		{
			return ! ( -1 == this.expansionIndicatorPadding );
		}

		/// <summary>
		/// Resets <see cref="ExpansionIndicatorPadding"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetExpansionIndicatorPadding( )
		{
			this.ExpansionIndicatorPadding = -1;
		}

		#endregion // ExpansionIndicatorPadding

		#region ExpansionIndicatorSize

		/// <summary>
		/// Gets or sets the size of the expansion indicators.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_ExpansionIndicatorSize")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Size ExpansionIndicatorSize
		{
			get
			{
				return this.expansionIndicatorSize;
			}

			set
			{
				if ( value != this.expansionIndicatorSize )
				{
					this.expansionIndicatorSize = value;

					this.BumpMetricsVersion( );

					this.NotifyPropChange( PropertyIds.ExpansionIndicatorSize );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ExpansionIndicatorSize"/> property is set to a non-default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeExpansionIndicatorSize( )
		{
			return ! Size.Equals( this.expansionIndicatorSize, UltraTree.defaultExpansionIndicatorSize );
		}

		/// <summary>
		/// Resets <see cref="ExpansionIndicatorSize"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetExpansionIndicatorSize( )
		{
			this.ExpansionIndicatorSize = UltraTree.defaultExpansionIndicatorSize;
		}

		#endregion // ExpansionIndicatorSize

		#region HideExpansionIndicators

		/// <summary>
		/// Gets or sets when expansion indicators are hidden.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_HideExpansionIndicators")]
		[LocalizedCategory("LC_Appearance")]
		public HideExpansionIndicators HideExpansionIndicators
		{
			get
			{
				return this.hideExpansionIndicators;
			}

			set
			{
				if ( value != this.hideExpansionIndicators )
				{
					if ( !Enum.IsDefined( typeof( HideExpansionIndicators ), value ) )
						throw new InvalidEnumArgumentException( "value", (int)value, typeof( HideExpansionIndicators ) );

					this.hideExpansionIndicators = value;

					this.NotifyPropChange( PropertyIds.HideExpansionIndicators );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="HideExpansionIndicators"/> property is set to a non-default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeHideExpansionIndicators( )
		{
			return HideExpansionIndicators.Default != this.hideExpansionIndicators;
		}

		/// <summary>
		/// Resets <see cref="HideExpansionIndicators"/> to its default value.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHideExpansionIndicators( )
		{
			this.HideExpansionIndicators = Infragistics.Win.UltraWinTree.HideExpansionIndicators.Default;
		}

		#endregion // HideExpansionIndicators
		
		#region IndentResolved
		
		/// <summary>
		/// Resolved value for the <see cref="Indent"/> property.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_IndentResolved")]
		[LocalizedCategory("LC_Appearance")]
		public int IndentResolved
		{
			get
			{
				int indent = this.Indent;

				// In the WindowsVista style the indent is derived only from the indicator, and
				// Indent is ignored. For example, a 9-pixel-wide indicator with padding 4 gives 9
				// + 4*2 = 17.
				if ( UltraTreeDisplayStyle.WindowsVista == this.DisplayStyleResolved )
				{
					Size indicatorSize = this.ExpansionIndicatorSizeResolved;
					indent = indicatorSize.Width + this.ExpansionIndicatorPaddingResolved * 2;
				}
				else if ( this.ShouldSerializeExpansionIndicatorSize( ) || this.ShouldSerializeExpansionIndicatorPadding( ) )
				{
					// If the indicator size or the indicator padding is set on the tree,
					// make sure the indent is wide enough for the indicator.
					// 
					Size indicatorSize = this.ExpansionIndicatorSizeResolved;
					int expansionIndicatorWidth = indicatorSize.Width + this.ExpansionIndicatorPaddingResolved * 2;
					// Here the explicit Indent is a minimum. It is widened only when the indicator
					// plus padding on both sides would not fit.
					indent = Math.Max( indent, expansionIndicatorWidth );
				}

				// DPI scaling and the touch adjustment are applied after the choice above, so both
				// branches are scaled in the same way.
				indent = DpiUtilities.ConvertToScaledDpi(this, indent);
				indent = this.AdjustForTouchMode(indent);


				return indent;
			}
		}

		#endregion // IndentResolved

		#region AutoScrollHorizontalResolved

		internal bool AutoScrollHorizontalResolved
		{
			get
			{
				if ( DefaultableBoolean.True == this.AutoScrollHorizontal )
					return true;
				else if ( DefaultableBoolean.False == this.AutoScrollHorizontal )
					return false;

				// Only the WindowsVista style combined with the Standard view style scrolls
				// horizontally automatically by default. Every other combination returns false.
				switch ( this.DisplayStyleResolved )
				{
					case UltraTreeDisplayStyle.Standard:
						return false;
					case UltraTreeDisplayStyle.WindowsVista:
						switch ( this.ViewStyleResolved )
						{
							case ViewStyle.Standard:
								return true;
							case ViewStyle.OutlookExpress:
							case ViewStyle.Grid:
							case ViewStyle.FreeForm:
								return false;
						}
						break;
				}

				return false;
			}
		}
		#endregion // AutoScrollHorizontalResolved

		#region DisplayStyleResolved
		
		// Checks the application styling role first with the tree's own setting as the
		// default and falls back to Standard when nothing specific is resolved.
		// 
		internal UltraTreeDisplayStyle DisplayStyleResolved
		{
			// The role lookup is given the tree's own DisplayStyle as its default value. A role
			// result of Default, or a result that is not a display style, resolves to Standard.
			get
			{
				UltraTreeDisplayStyle displayStyle = this.DisplayStyle;
				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				// The cast result is dereferenced without a null check, so this requires
				// ComponentRole to be an UltraTreeRole. The same requirement applies to every
				// Resolved property below.
				object roleValue = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.DisplayStyle, displayStyle );

				if ( roleValue is UltraTreeDisplayStyle )
				{
					displayStyle = (UltraTreeDisplayStyle)roleValue;
					if ( UltraTreeDisplayStyle.Default != displayStyle )
						return displayStyle;
				}

				return UltraTreeDisplayStyle.Standard;
			}
		}

		#endregion // DisplayStyleResolved

		#region DrawsFocusRectResolved
		
		// The Resolved properties look at the property on the control, get a default value
		// depending on the DisplayStyleResolved property of the tree and then consult the
		// application styling role.
		// 
		internal bool DrawsFocusRectResolved
		{
			get
			{
				DefaultableBoolean drawsFocusRect = this.DrawsFocusRect;

				// An explicit True or False is not replaced by the style default, but it is still
				// passed through the role lookup and can be changed there.
				if ( DefaultableBoolean.Default == drawsFocusRect )
				{
					switch ( this.DisplayStyleResolved )
					{
						case UltraTreeDisplayStyle.Standard:
							drawsFocusRect = DefaultableBoolean.True;
							break;
						case UltraTreeDisplayStyle.WindowsVista:
							drawsFocusRect = DefaultableBoolean.False;
							break;
						default:
							drawsFocusRect = DefaultableBoolean.True;
							break;
					}
				}

				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				object roleValue = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.DrawsFocusRect, drawsFocusRect );

				if ( roleValue is DefaultableBoolean )
				{
					drawsFocusRect = (DefaultableBoolean)roleValue;
					switch ( drawsFocusRect )
					{
						case DefaultableBoolean.True:
							return true;
						case DefaultableBoolean.False:
							return false;
					}
				}

				// A role value that is not a DefaultableBoolean, or that is Default, resolves to
				// true.
				return true;
			}
		}
		#endregion // DrawsFocusRectResolved

		#region ExpansionIndicatorAnimationTimer

		private System.Windows.Forms.Timer ExpansionIndicatorAnimationTimer
		{
			get
			{
				// The timer is created lazily on first use and ticks every 50 ms.
				if ( null == this.expansionIndicatorAnimationTimer )
				{
					this.expansionIndicatorAnimationTimer = Utilities.CreateTimer( );
					this.expansionIndicatorAnimationTimer.Interval = 50;

					this.expansionIndicatorAnimationTimer.Tick += new EventHandler( this.expansionIndicatorAnimationTimer_Tick );
				}

				return this.expansionIndicatorAnimationTimer;
			}
		}

		#endregion // ExpansionIndicatorAnimationTimer

		#region ExpansionIndicatorImageCollapsedResolved

		internal Image ExpansionIndicatorImageCollapsedResolved
		{
			get
			{
				Image expansionIndicatorImage;

				if ( null != this.ExpansionIndicatorImageCollapsed )
					expansionIndicatorImage = this.ExpansionIndicatorImageCollapsed;
				else
				{
					switch ( this.DisplayStyleResolved )
					{
						case UltraTreeDisplayStyle.Standard:
							expansionIndicatorImage = null;
							break;
						case UltraTreeDisplayStyle.WindowsVista:
							expansionIndicatorImage = this.GetCachedBitmap( CachedBitmapIndex.WindowsVistaExpansionIndicatorCollapsed );
							break;
						default:
							expansionIndicatorImage = null;
							break;
					}
				}

				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				object image = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorImageCollapsed, expansionIndicatorImage );
				// A role value that is an Image takes priority over the tree's own image and the
				// style's default image. Otherwise the locally resolved image is used, which may
				// be null, and null means the indicator is drawn without an image.
				if ( image is Image )
					return (Image)image;

				if ( null == image && null == expansionIndicatorImage )
					return null;

				return expansionIndicatorImage;
			}
		}

		#endregion // ExpansionIndicatorImageCollapsedResolved

		#region ExpansionIndicatorImageExpandedResolved

		internal Image ExpansionIndicatorImageExpandedResolved
		{
			get
			{
				Image expansionIndicatorImage;

				if ( null != this.ExpansionIndicatorImageExpanded )
					expansionIndicatorImage = this.ExpansionIndicatorImageExpanded;
				else
				{
					switch ( this.DisplayStyleResolved )
					{
						case UltraTreeDisplayStyle.Standard:
							expansionIndicatorImage = null;
							break;
						case UltraTreeDisplayStyle.WindowsVista:
							expansionIndicatorImage = this.GetCachedBitmap( CachedBitmapIndex.WindowsVistaExpansionIndicatorExpanded );
							break;
						default:
							expansionIndicatorImage = null;
							break;
					}
				}

				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				object image = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorImageExpanded, expansionIndicatorImage );
				if ( image is Image )
					return (Image)image;

				if ( null == image && null == expansionIndicatorImage )
					return null;
				return expansionIndicatorImage;
			}
		}

		#endregion // ExpansionIndicatorImageExpandedResolved

		#region ExpansionIndicatorImageCollapsedHotTrackedResolved

		internal Image ExpansionIndicatorImageCollapsedHotTrackedResolved
		{
			get
			{
				Image expansionIndicatorImage;

				if ( null != this.ExpansionIndicatorImageCollapsedHotTracked )
					expansionIndicatorImage = this.ExpansionIndicatorImageCollapsedHotTracked;
				else
				{
					switch ( this.DisplayStyleResolved )
					{
						case UltraTreeDisplayStyle.Standard:
							expansionIndicatorImage = null;
							break;
						case UltraTreeDisplayStyle.WindowsVista:
							expansionIndicatorImage = this.GetCachedBitmap( CachedBitmapIndex.WindowsVistaExpansionIndicatorCollapsedHotTracked );
							break;
						default:
							expansionIndicatorImage = null;
							break;
					}
				}

				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				object image = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorImageCollapsedHotTracked, expansionIndicatorImage );
				if ( image is Image )
					return (Image)image;

				// Fall back to the non-hot-tracked collapsed image.
				// 
				if ( null == image && null == expansionIndicatorImage )
					return this.ExpansionIndicatorImageCollapsedResolved;

				return expansionIndicatorImage;
			}
		}

		#endregion // ExpansionIndicatorImageCollapsedHotTrackedResolved

		#region ExpansionIndicatorImageExpandedHotTrackedResolved

		internal Image ExpansionIndicatorImageExpandedHotTrackedResolved
		{
			get
			{
				Image expansionIndicatorImage;

				if ( null != this.ExpansionIndicatorImageExpandedHotTracked )
					expansionIndicatorImage = this.ExpansionIndicatorImageExpandedHotTracked;
				else
				{
					switch ( this.DisplayStyleResolved )
					{
						case UltraTreeDisplayStyle.Standard:
							expansionIndicatorImage = null;
							break;
						case UltraTreeDisplayStyle.WindowsVista:
							expansionIndicatorImage = this.GetCachedBitmap( CachedBitmapIndex.WindowsVistaExpansionIndicatorExpandedHotTracked );
							break;
						default:
							expansionIndicatorImage = null;
							break;
					}
				}

				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				object image = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorImageExpandedHotTracked, expansionIndicatorImage );
				if ( image is Image )
					return (Image)image;

				// Fall back to the non-hot-tracked expanded image.
				// 
				if ( null == image && null == expansionIndicatorImage )
					return this.ExpansionIndicatorImageExpandedResolved;

				return expansionIndicatorImage;
			}
		}

		#endregion // ExpansionIndicatorImageExpandedHotTrackedResolved

		#region ExpansionIndicatorPaddingResolved

		internal int ExpansionIndicatorPaddingResolved
		{
			get
			{
				int indicatorPadding;

				// Use the actual property rather than the resolved value because we don't have
				// the resolved value until later in the layout cycle.
				//
				if ( this.ShouldSerializeExpansionIndicatorPadding( ) )
					indicatorPadding = this.ExpansionIndicatorPadding;
				else
				{
					switch ( this.DisplayStyleResolved )
					{
						case UltraTreeDisplayStyle.Standard:
							indicatorPadding = 5;
							break;
						case UltraTreeDisplayStyle.WindowsVista:
							indicatorPadding = 4;
							break;
						default:
							indicatorPadding = 5;
							break;
					}
				}

				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				object padding = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorPadding, indicatorPadding );
				if ( padding is int )
				{
					indicatorPadding = (int)padding;
					// A role value of -1, or a role value that is not an int, falls back to 5.
					// That is the Standard value even when the WindowsVista style is active.
					if ( -1 != indicatorPadding )
						return indicatorPadding;
				}

				return 5;
			}
		}
		#endregion // ExpansionIndicatorPaddingResolved

		#region ExpansionIndicatorSizeResolved

		internal Size ExpansionIndicatorSizeResolved
		{
			get
			{
				Size indicatorSize;

				if ( this.ShouldSerializeExpansionIndicatorSize() )
					indicatorSize = this.ExpansionIndicatorSize;
				else
				{
					switch ( this.DisplayStyleResolved )
					{
						case UltraTreeDisplayStyle.Standard:
							indicatorSize = UltraTree.defaultExpansionIndicatorSizeStandard;
							break;
						case UltraTreeDisplayStyle.WindowsVista:
							indicatorSize = UltraTree.defaultExpansionIndicatorSizeWindowsVista;
							break;
						default:
							indicatorSize = UltraTree.defaultExpansionIndicatorSizeStandard;
							break;
					}                    
				}

				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				object size = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorSize, indicatorSize );
				if ( size is System.Drawing.Size )
				{
					Size sizeFromRole = (System.Drawing.Size)size;

					// The role size is used only when the locally resolved size differs from
					// defaultExpansionIndicatorSize. A -1 in either dimension keeps the local
					// value for that dimension, e.g. a role size of (-1, 12) with a local size of
					// (9, 9) gives (9, 12). Only this path is DPI-scaled.
					if ( indicatorSize != UltraTree.defaultExpansionIndicatorSize )
					{
						int width = sizeFromRole.Width;
						if ( -1 == width )
							width = indicatorSize.Width;

						int height = sizeFromRole.Height;
						if ( -1 == height )
							height = indicatorSize.Height;

						Size customIndicatorSize = new Size(width, height);
							
						customIndicatorSize = DpiUtilities.ConvertToScaledDpi(this, customIndicatorSize);


						return customIndicatorSize;
					}
				}

				// Every other case returns the unscaled Standard default, including a WindowsVista
				// size that was resolved above.
				return UltraTree.defaultExpansionIndicatorSizeStandard;
			}
		}
		#endregion // ExpansionIndicatorSizeResolved

		#region HideExpansionIndicatorsResolved

		internal HideExpansionIndicators HideExpansionIndicatorsResolved
		{
			get
			{
				HideExpansionIndicators hideIndicators = this.HideExpansionIndicators;

				// Explicit settings are kept. Default is resolved from the style: WindowsVista
				// hides indicators on lost focus when not moused over, but never hides them when
				// touch metrics are enabled.
				switch ( hideIndicators )
				{
					case HideExpansionIndicators.Never:
					case HideExpansionIndicators.OnLostFocus:
					case HideExpansionIndicators.OnMouseLeave:
					case HideExpansionIndicators.OnLostFocusAndNotMouseOver:
						hideIndicators = this.HideExpansionIndicators;
						break;
					default:
						{
							switch ( this.DisplayStyleResolved )
							{
							case UltraTreeDisplayStyle.Standard:
								{
									hideIndicators = HideExpansionIndicators.Never;
									break;
								}

							case UltraTreeDisplayStyle.WindowsVista:
								{
									if ( this.AreTouchMetricsEnabled )
										hideIndicators = HideExpansionIndicators.Never;
									else
										hideIndicators = HideExpansionIndicators.OnLostFocusAndNotMouseOver;

									break;
								}
							default:
								{
									hideIndicators = HideExpansionIndicators.Never;
									break;
								}
							}
							break;
						}
				}

				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				object hideIndicatorsResolved = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.HideExpansionIndicators, hideIndicators );
				if ( hideIndicatorsResolved is HideExpansionIndicators )
				{
					hideIndicators = (HideExpansionIndicators)hideIndicatorsResolved;
					switch ( hideIndicators )
					{
						case HideExpansionIndicators.Never:
						case HideExpansionIndicators.OnLostFocus:
						case HideExpansionIndicators.OnMouseLeave:
						case HideExpansionIndicators.OnLostFocusAndNotMouseOver:
							return hideIndicators;
					}
				}

				// A role value outside the four concrete settings resolves to Never.
				return HideExpansionIndicators.Never;
			}
		}

		#endregion // HideExpansionIndicatorsResolved

		#region HorizontalScrollAnimationTimer

		private System.Windows.Forms.Timer HorizontalScrollAnimationTimer
		{
			get
			{
				// The timer is created lazily on first use and ticks every 30 ms. Each tick moves
				// the position at most 6, as described at the tick handler.
				if ( null == this.horizontalScrollAnimationTimer )
				{
					this.horizontalScrollAnimationTimer = Utilities.CreateTimer( );
					this.horizontalScrollAnimationTimer.Interval = 30;

					this.horizontalScrollAnimationTimer.Tick += new EventHandler(this.horizontalScrollAnimationTimer_Tick);
				}

				return this.horizontalScrollAnimationTimer;
			}
		}

		#endregion // HorizontalScrollAnimationTimer

		#region IsMouseOverControl

		private bool IsMouseOverControl
		{
			get
			{
				return this.isMouseOverControl;
			}
			set
			{
				// An unchanged value returns early, so the expansion indicators are refreshed only
				// on a real enter or leave.
				if ( value == this.isMouseOverControl )
					return;

				this.isMouseOverControl = value;

				// When you mouse over the tree refresh so that if the hide indicators setting
				// is set to something other than the default value, then it needs to update 
				// accordin to that.
				// 
				this.RefreshExpansionIndicators( );
			}
		}

		#endregion // IsMouseOverControl

		#region IsTooTipElement

		/// <summary>
		/// Selects which elements can show a tooltip: the node text element in the Standard style,
		/// and the node's selectable area in the WindowsVista style. Embeddable elements qualify in
		/// every style.
		/// </summary>
		private bool IsTooTipElement(UIElement element)
		{
			switch ( this.DisplayStyleResolved )
			{
				case UltraTreeDisplayStyle.Standard:
					{
						return element is NodeTextUIElement
							|| element is EmbeddableUIElementBase;
					}
				case UltraTreeDisplayStyle.WindowsVista:
					{
						return element is NodeSelectableAreaUIElement
							|| element is EmbeddableUIElementBase;
					}
				default:
				case UltraTreeDisplayStyle.Default:
					{
						return element is NodeTextUIElement
							|| element is EmbeddableUIElementBase;
					}
			}           
		}
		#endregion IsTooTipElement

		#region ScrollableResolved

		private Scrollbar ScrollableResolved
		{
			get
			{
				Scrollbar scrollbar = this.Scrollable;

				// Explicit values are returned unchanged. Default depends on the display style and
				// view style. Any value not listed, including ShowIfNeeded itself, ends at
				// ShowIfNeeded.
				switch ( scrollbar )
				{
					case Scrollbar.HorizontalOnly:
					case Scrollbar.Never:
					case Scrollbar.Show:
					case Scrollbar.ShowHorizontalIfNeeded:
					case Scrollbar.ShowVerticalIfNeeded:
						return this.Scrollable;
					case Scrollbar.Default:
						switch ( this.DisplayStyleResolved )
						{
							case UltraTreeDisplayStyle.Standard:
								return Scrollbar.ShowIfNeeded;
							case UltraTreeDisplayStyle.WindowsVista:
								switch ( this.ViewStyleResolved )
								{
									case ViewStyle.Standard:
										return Scrollbar.ShowVerticalIfNeeded;
									case ViewStyle.Grid:
									case ViewStyle.FreeForm:
									case ViewStyle.OutlookExpress:
										return Scrollbar.ShowIfNeeded;
								}
								break;
						}
						break;
				}

				return Scrollbar.ShowIfNeeded;
			}
		}

		#endregion // ScrollableResolved

		#region ScrollBoundsResolved

		internal ScrollBounds ScrollBoundsResolved
		{
			get
			{
				if ( ScrollBounds.Default != this.ScrollBounds )
					return this.ScrollBounds;

				// An explicit ScrollBounds wins. Otherwise the Standard style scrolls only to the
				// last item, while the WindowsVista style scrolls to fill.
				switch ( this.DisplayStyleResolved )
				{
					case UltraTreeDisplayStyle.Standard:
						return ScrollBounds.ScrollToLastItem;
					case UltraTreeDisplayStyle.WindowsVista:
						return ScrollBounds.ScrollToFill;
				}
                
				return ScrollBounds.ScrollToLastItem;
			}
		}
		#endregion ScrollBoundsResolved

		#region expansionIndicatorAnimationTimer_Tick

		/// <summary>
		/// Steps expansionIndicatorAlpha toward expansionIndicatorAlphaTarget and repaints the
		/// indicators each tick. The timer stops only when the clamped alpha lands exactly on the
		/// target.
		/// </summary>
		private void expansionIndicatorAnimationTimer_Tick( object sender, System.EventArgs e )
		{
			if ( expansionIndicatorAlpha > expansionIndicatorAlphaTarget )
			{
				// Fading out subtracts expansionIndicatorAlphaFadeOutIncrement per tick, while fading
				// in adds a fixed 60, e.g. 0, 60, 120, 180, 240, 255.
				expansionIndicatorAlpha = (short)( expansionIndicatorAlpha - UltraTree.expansionIndicatorAlphaFadeOutIncrement );
			}
			else
			{
				expansionIndicatorAlpha += 60;
			}

			// Alpha is kept within 0..255 so it stays a valid colour alpha. This clamp also lets a
			// fade-in that overshoots land on 255.
			expansionIndicatorAlpha = Math.Min( Math.Max( expansionIndicatorAlpha, (short)0 ), (short)255 );

			this.InvalidateExpansionIndicators( );

			if ( expansionIndicatorAlpha == expansionIndicatorAlphaTarget )
			{
				this.StopExpansionIndicatorAlphaAnimationTimer( );
			}
		} 
		#endregion expansionIndicatorAnimationTimer_Tick

		#region horizontalScrollAnimationTimer_Tick

		/// <summary>
		/// Moves the horizontal scroll position toward horizontalScrollPositionTarget by at most 6
		/// per tick, e.g. from 100 to a target of 115 it goes 106, 112, 115. A target of
		/// int.MinValue means no target and stops the timer at once.
		/// </summary>
		private void horizontalScrollAnimationTimer_Tick( object sender, System.EventArgs e )
		{
			if ( int.MinValue == horizontalScrollPositionTarget )
			{
				this.StopHorizontalScrollAnimationTimer( );
				return;
			}
			
			int diff = horizontalScrollPositionTarget - this.ScrollbarControl.HScrollPosition;
			if ( diff == 0 )
			{
				this.StopHorizontalScrollAnimationTimer( );
				return;
			}

			int sign = diff >= 0 ? 1 : -1;
			int shift = Math.Min( 6, Math.Abs( diff ) ) * sign;
			int newPos = this.ScrollbarControl.HScrollPosition + shift;
			// An overshoot pulls the target back to the new position, so the animation ends on
			// this tick instead of reversing direction on the next one.
			if ( sign < 0 )
			{
				if ( newPos < horizontalScrollPositionTarget )
					horizontalScrollPositionTarget = newPos;

				// Clamp to the scrollbar range so the position is never set outside
				// Minimum..Maximum.
				newPos = Math.Max( this.ScrollbarControl.HorizontalScroll.Minimum, newPos );
			}
			else
			{
				if ( newPos > horizontalScrollPositionTarget )
					horizontalScrollPositionTarget = newPos;

				newPos = Math.Min( this.ScrollbarControl.HorizontalScroll.Maximum, newPos );
			}
			
			this.ScrollbarControl.HScrollPosition = newPos;

			// Stop when the target is reached, or when the scrollbar did not accept newPos (for
			// example because it clamped the value), so the timer does not keep ticking with no
			// progress.
			if ( horizontalScrollPositionTarget == this.ScrollbarControl.HScrollPosition || this.ScrollbarControl.HScrollPosition != newPos )
				this.StopHorizontalScrollAnimationTimer( );
		}

		#endregion horizontalScrollAnimationTimer_Tick

		#region IValidatorClient Implementation

		#region IsValidatorSupported

		bool IValidatorClient.IsValidatorSupported
		{
			get
			{
				return true;
			}
		}

		#endregion // IsValidatorSupported

		#endregion // IValidatorClient Implementation

		/// <summary>
		/// Returns true, indicating that the control supports the formatted link editor.
		/// </summary>
		protected override bool SupportsFormattedLinkEditor
		{
			get
			{
				return true;
			}
		}

		internal int BorderStyleNodeVersion
		{
			get
			{
				return this.borderStyleNodeVersion;
			}
		}

		/// <summary>
		/// Bumps a version number that callers can compare against. If the increment wraps past
		/// int.MaxValue, the unchecked add gives a negative value and the Max call resets it to 0,
		/// so the version is never negative.
		/// </summary>
		internal void DirtyBorderStyleNodeVersion()
		{
			this.borderStyleNodeVersion = unchecked( this.borderStyleNodeVersion + 1 );
			this.borderStyleNodeVersion = Math.Max( this.borderStyleNodeVersion, 0 );
		}

		/// <summary>
		/// Sets keyMessageType only for the duration of the call so the key handlers can see which
		/// kind of message is being routed. If several flags are set, KeyDown wins over KeyPress,
		/// and KeyPress wins over KeyUp.
		/// </summary>
		internal void ProcessKeyMessage( KeyMessageType keyMessageType, EventArgs eventArgs )
		{
			bool isKeyDown = ( keyMessageType & KeyMessageType.KeyDown ) == KeyMessageType.KeyDown;
			bool isKeyUp = ( keyMessageType & KeyMessageType.KeyUp ) == KeyMessageType.KeyUp;
			bool isKeyPress = ( keyMessageType & KeyMessageType.KeyPress ) == KeyMessageType.KeyPress;

			try
			{
				this.keyMessageType = keyMessageType;

				// The 'as' casts pass null to the handler when eventArgs does not match the
				// message type.
				if ( isKeyDown )
					this.OnKeyDown( eventArgs as KeyEventArgs );
				else if ( isKeyPress )
					this.OnKeyPress( eventArgs as KeyPressEventArgs );
				else if ( isKeyUp )
					this.OnKeyUp( eventArgs as KeyEventArgs );
			}
			finally
			{
				// Cleared in finally so an exception thrown by a handler cannot leave a stale
				// message type behind.
				this.keyMessageType = KeyMessageType.None;
			}
		}

		#region EndUpdate

		// Refresh the scrollbars after painting is resumed in case the tree was
		// scrolled while it was suspended.
		// 
		/// <summary>
		/// Resumes normal processing of the UltraTree(not applicable to Tree styles).
		/// </summary>
        /// <param name="invalidate">if set to <c>true</c> invalidates the control.</param>
		public override void EndUpdate( bool invalidate )
		{
			// Both dirty flags are set before base.EndUpdate so any layout done as painting
			// resumes rebuilds the visible nodes and the scroll size.
			VisibleNodesManager vm = this.VisibleNodesManager;
			vm.IsDirty = true;
			vm.IsScrollSizeDirty = true;

			base.EndUpdate( invalidate );

			// Also call Reinitialize on the VisibleNodesManager because Reinitialize does a
			// number of things in addition to just dirtying the visible nodes manager.
			// 
			vm.Reinitialize( );

			// The horizontal scrollbar is recalculated only when invalidating. Pending
			// bring-into-view requests are always checked, after the visible nodes are rebuilt.
			if ( invalidate )
				this.ScrollbarControl.RecalcHScroll( );

			this.VerifyPendingBringIntoViewInfo( );
		} 

		#endregion // EndUpdate
	}

	#endregion // UltraTree
}
