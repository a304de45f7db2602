using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// ColSplitterBarUIElement derived UIElement
	/// </summary>
	public class ColSplitterBarUIElement : SplitterUIElement
	{
		// our scroll region
		//
		private ColScrollRegion colScrollRegion;
	
		/// <summary>
		/// This form leaves the region unset until initialize is called.
		/// </summary>
		internal ColSplitterBarUIElement(UIElement parent) : base(parent, true)
		{
		}

		/// <summary>
		/// Called when the element's appearance data is initialized.
		/// </summary>
		/// <param name="appearance">Reference to the AppearanceData being initialized</param>
		/// <param name="requestedProps">AppearancePropFlags specifying what values are being requested.</param> 
		protected override void InitAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps )
		{
			UltraGridLayout layout = this.ColScrollRegion == null ? null : this.ColScrollRegion.Layout;

			if ( layout != null )
			{
                layout.MergeLayoutAppearances(ref appearance, ref requestedProps, UltraGridLayout.LayoutAppearanceIndex.SplitterBarVerticalAppearance, StyleUtils.Role.ColScrollRegionSplitterBar, Infragistics.Win.AppStyling.RoleState.Normal);
            }
		}

		/// <summary>
		/// Creates an instance of the ColSplitterBarUIElement, taking as a parameter 
		/// the column scroll region.
		/// </summary>
		public ColSplitterBarUIElement(UIElement parent, ColScrollRegion colScrollRegion) : this( parent )
		{
			this.initialize ( colScrollRegion );
		}


		internal void initialize (ColScrollRegion colScrollRegion)
		{
			// store our scroll region
			//
			this.colScrollRegion = colScrollRegion;

			// cache the scroll region as our primary context
			//
			this.PrimaryContext = colScrollRegion;
		}

		#region ColScrollRegion

		/// <summary>
		/// Returns the ColScrollRegion associated with this UIElement
		/// </summary>
		public ColScrollRegion ColScrollRegion
		{
			get
			{
				return this.colScrollRegion;
			}
		}

		#endregion // ColScrollRegion

		#region BorderStyle

		/// <summary>
		/// Returns the border style from the Layout.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Throws if no region has been set.
				return this.colScrollRegion.Layout.BorderStyleSplitter;
			}
		}

		#endregion // BorderStyle

		#region SupportsLeftRightAdjustmentsFromPoint
		/// <summary>
		/// Returns true if the point is within the draggable area.
		/// </summary>
		/// <param name="point">Point in client coords</param>
		/// <returns>True if the point is within the draggable area.</returns>
		public override bool SupportsLeftRightAdjustmentsFromPoint( Point point )
		{
			// The check against the next region indexes Index + 1 directly, so a bar is expected
			// to have a region after its own.
			int cColScrollRegions = this.ColScrollRegion.Layout.ColScrollRegions.Count;
			int iColScrollRegion = this.ColScrollRegion.Index;

			// If the current column scroll region is fixed, then we need to
			// determine if it is allowed to move next column scroll region
			// so we need to look at the situation when gets dragged to the right,
			// so look at the next column scroll region and see if its fixed.
			// If it is fixed there is nowhere for this scroll region to move and 
            // tell the drag manager not to allow mouse drag
			//
			if ( ( this.ColScrollRegion.SizingMode == SizingMode.Fixed &&
				this.ColScrollRegion.Layout.ColScrollRegions[iColScrollRegion + 1].SizingMode == SizingMode.Fixed ) )
				return false;

			// see if there's another sizable region
			//
			for (int i = iColScrollRegion + 1; i < cColScrollRegions; i++)
			{
				if (SizingMode.Sizable == this.ColScrollRegion.Layout.ColScrollRegions[i].SizingMode)
				{
					for (int j = iColScrollRegion; j >=0; j--)
					{	if (SizingMode.Sizable == this.ColScrollRegion.Layout.ColScrollRegions[j].SizingMode)
                        {
							return true;
                        }
					}
				}
			}

			return false;
		}
		#endregion // SupportsLeftRightAdjustmentsFromPoint

		#region ApplyAdjustment
		/// <summary>
		/// Called when the UIElement receives a mouse drag of the UIElement.
		/// </summary>
		/// <param name="delta">The delta of the mouse movement.</param>
		/// <remarks>
		/// <p class="body">
		/// ApplyAdjustmentment should only be implemented when SupportsAdjustment is overridden to return true.
		/// </p>
		/// </remarks>
		public override void ApplyAdjustment( Point delta )
		{
			if (0 == delta.X)
				return;

			// A fixed region passes the drag to the nearest sizable region before it; every fixed
			// region walked on the way gets the same delta.
			if ( this.colScrollRegion.SizingMode == SizingMode.Fixed )
			{
				for ( int i = this.colScrollRegion.Index; i >= 0; i-- )
				{
					if ( this.colScrollRegion.Layout.ColScrollRegions[ i ].SizingMode == SizingMode.Sizable )
					{
						this.colScrollRegion.Layout.ColScrollRegions.OnResize( this.colScrollRegion.Layout.ColScrollRegions[ i ], delta.X);
						break;
					}
					else
					{
						this.colScrollRegion.Layout.ColScrollRegions.OnResize( this.colScrollRegion.Layout.ColScrollRegions[ i ], delta.X);
					}
				}
			}
			else
			{
				this.colScrollRegion.Layout.ColScrollRegions.OnResize( this.colScrollRegion, delta.X);
			}

			// Fixed regions after this one also get the same delta, up to the first sizable
			// region.
			for ( int i = this.colScrollRegion.Index + 1;
                i < this.colScrollRegion.Layout.ColScrollRegions.Count; i++ )
			{
				if ( this.colScrollRegion.Layout.ColScrollRegions[ i ].SizingMode == SizingMode.Sizable )
				{
					return;
				}
				else
				{
					this.colScrollRegion.Layout.ColScrollRegions.OnResize( this.colScrollRegion.Layout.ColScrollRegions[ i ], delta.X );
				}
			}
		}
		#endregion // ApplyAdjustment

		#region OnMouseDown
		/// <summary>
		/// Called when the mouse is pressed over the UIElement and SupportsLeftRightAdjustment is true.
		/// </summary>
		/// <param name="e">The mouse button that was pressed.</param>
		/// <param name="adjustableArea">Value indicating if point is within the adjustable section</param>
		/// <param name="captureMouseForElement">Return back the element to have DragManager capture the mouse for.  DragManager always clears this value.</param>
		/// <returns>Returns true if DragManager should take over mouse tracking.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool value = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement);

			if( null != this.ColScrollRegion )
				this.ColScrollRegion.Layout.ExitEditModeHelper(true, true);

			return value;
		}
		#endregion // OnMouseDown

		#region UIRole

		/// <summary>
		/// Returns the UIRole object.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				if ( null == this.colScrollRegion )
					return null;

				return StyleUtils.GetRole( this.colScrollRegion.Layout,
					StyleUtils.Role.ColScrollRegionSplitterBar );
			}
		}

		#endregion // UIRole
	}
}
