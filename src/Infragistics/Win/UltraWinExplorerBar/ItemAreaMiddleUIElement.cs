#region Using directives
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
#endregion Using directives

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// A UIElement-derived class used to draw the a ItemAreaMiddleUIElement area of UltraExplorerBar.
	/// </summary>
	/// <remarks>
	/// <p class="body">For details of methods, events and properties, refer to the <see cref="Infragistics.Win.UIElement"/> class.</p>
	/// </remarks>
	public class ItemAreaMiddleUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The parent element which contains the group area.</param>
        /// <remarks>
        /// <p class="body">Refer to the constructor for the <see cref="Infragistics.Win.UIElement"/> class for details on how to initialize this class.</p>
        /// </remarks>
        public ItemAreaMiddleUIElement(UIElement parent)
			: base(parent)
		{}

		#endregion Constructor

		#region Methods
		#region Overridden Methods

		/// <summary>
		/// Method called when the element is requested to draw its back color.
		/// </summary>
		/// <param name="drawParams">An object describing how the element should draw itself.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Drawing is skipped in translucent draw phases.
			if (drawParams.DrawPhaseAlphaLevel < 1)
				return;

			if ((GradientStyle.Default != drawParams.AppearanceData.BackGradientStyle &&
				GradientStyle.None != drawParams.AppearanceData.BackGradientStyle))
			{
				Color color = drawParams.AppearanceData.BackColor2;
				if (!color.IsEmpty)
				{
					// The group's gradient is drawn once across the outer item area, so the middle
					// and outer areas blend as one surface. This only happens when the middle
					// element resolves the same back colors, style and alignment as the outer
					// element. Otherwise the base draws the gradient over this element alone.
					if (GradientAlignment.Default == drawParams.AppearanceData.BackGradientAlignment ||
						GradientAlignment.Element == drawParams.AppearanceData.BackGradientAlignment)
					{
						UltraExplorerBarGroup group = this.Group;
						ItemAreaOuterUIElement itemAreaOuterUIElement = this.Parent as ItemAreaOuterUIElement;

						if (null != itemAreaOuterUIElement && null != group)
						{
							AppearanceData appearanceBgResolved = new AppearanceData();
							AppearancePropFlags flags
								= AppearancePropFlags.BackColor
								| AppearancePropFlags.BackColor2
								| AppearancePropFlags.BackGradientStyle
								| AppearancePropFlags.BackGradientAlignment;
							itemAreaOuterUIElement.InternalInitAppearance(ref appearanceBgResolved, ref flags);

							// The alignment is only known after the call above, so the whole
							// background appearance is compared.
							//
							if (drawParams.AppearanceData.BackGradientAlignment == appearanceBgResolved.BackGradientAlignment &&
								drawParams.AppearanceData.BackGradientStyle == appearanceBgResolved.BackGradientStyle &&
								drawParams.AppearanceData.BackColor == appearanceBgResolved.BackColor &&
								drawParams.AppearanceData.BackColor2 == appearanceBgResolved.BackColor2)
							{
								// We need to pass in the rect that contains the block.
								//
								DrawUtility.DrawBackColor( group.ExplorerBar, drawParams.Graphics, ref drawParams.AppearanceData,
									itemAreaOuterUIElement.Rect, drawParams.InvalidRect,
									group.EnabledResolved, drawParams.AlphaBlendMode, false );

								// if we are painting the gradient based on the group, 
								// then we don't need to repaint the backcolor for each of the segmented
								// areas of the group.  i.e the background is the same.
								//
								return;
							}
						}
					}
				}
			}

			
			base.DrawBackColor(ref drawParams);
		}

		/// <summary>
		/// Method called when the element is requested to draw its image background.
		/// </summary>
		/// <param name="drawParams">An object describing how the element should draw itself.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			if (drawParams.DrawPhaseAlphaLevel < 1 || drawParams.AppearanceData.ImageBackground == null)
				return;

			// A default-origin background image is drawn relative to the outer item area when it
			// uses the same image, origin and style. This keeps the image continuous instead of
			// restarting in each segment.
			if (ImageBackgroundOrigin.Default == drawParams.AppearanceData.ImageBackgroundOrigin)
			{
				ItemAreaOuterUIElement itemAreaOuterUIElement = this.Parent as ItemAreaOuterUIElement;

				if (null != itemAreaOuterUIElement)
				{
					AppearanceData appearanceBgResolved = new AppearanceData();

					AppearancePropFlags flags
						= AppearancePropFlags.ImageBackgroundOrigin
						| AppearancePropFlags.ImageBackgroundStyle
						| AppearancePropFlags.ImageBackground
						| AppearancePropFlags.ImageBackgroundDisabled;

					itemAreaOuterUIElement.InternalInitAppearance(ref appearanceBgResolved, ref flags);
					bool enabled = this.Enabled;
					Image drawParamsImage = drawParams.AppearanceData.GetImageBackground(enabled);
					Image outerOldImage = appearanceBgResolved.GetImageBackground(enabled);

					if (drawParamsImage == outerOldImage &&
						drawParams.AppearanceData.ImageBackgroundOrigin == appearanceBgResolved.ImageBackgroundOrigin &&
						drawParams.AppearanceData.ImageBackgroundStyle == appearanceBgResolved.ImageBackgroundStyle)
					{
						// The element of the ItemAreaOuter is passed in, in order to draw it 
						// correctly.  
						// DrawParams.Rect is the entire rectangle... not just the ItemAreaMiddle.
						DrawUtility.DrawImageBackground(drawParams.Graphics, ref drawParams.AppearanceData, drawParams.AlphaBlendMode,
							drawParams.InvalidRect, itemAreaOuterUIElement);

						// if we are painting the gradient based on the group
						// then we don't need to repaint the image background for each of the segmented
						// areas of the ItemAreaMiddle.  i.e the background is the same.
						//
						return;
					}
				}
			}

			
			base.DrawImageBackground(ref drawParams);
		}

		/// <summary>
		/// Called to initialize the element's appearance.  This is called before drawing and positioning
		/// so the element should set any appearance properties which could affect its size or positioning.
		/// </summary>
		/// <param name="appearance">The AppearanceData instance that is to be modified.</param>
		/// <param name="requestedProps">Appearance properties which are being requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Without a group or explorer bar, nothing is resolved and the appearance is left
			// unchanged.
			if (null == this.Group || null == this.ExplorerBar)
				return;

			// The image must never be set on this element, so the image related
			// properties are left out of the resolution.
			// 
			requestedProps &= ~(AppearancePropFlags)0x3E00008L;

			// this will apply the appearance data from the group's ItemAreaInner element (as well
			// as the explorer bar, only if it hasn't already been set via the group).
			this.Group.ResolveInnerItemAreaAppearance( ref appearance, ref requestedProps );
		}

		#endregion Overriden Methods
		#endregion Methods

		#region Properties

		#region Public Properties


		/// <summary>
		/// The UIRole for this ItemAreaMiddleUIElement.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				// This element uses the group item area inner role for app styling, the same role
				// as the inner element's appearance.
				return StyleUtils.GetRole( this.ExplorerBar, StyleUtils.Role.GroupItemAreaInner );
			}
		}

		#endregion Public Properties

		#region Protected Properties

		#region PositionChildElements

		/// <summary>
		/// Positions the inner item area within the group's item area margins.
		/// </summary>
		protected override void PositionChildElements()
		{
			// do the border test here since the positionchildelements may not
			// be the way the element was originally positioned
			//
			Rectangle rcClient = RectInsideBorders;
			Rectangle rcItemRect = new Rectangle(0, 0, 0, 0);
			UIElementsCollection childElements = this.ChildElements;
			this.childElementsCollection = null;

			ItemAreaInnerUIElement elemItemArea = (ItemAreaInnerUIElement)UIElement.ExtractExistingElement(childElements, typeof(ItemAreaInnerUIElement), true);

			if (null == elemItemArea)
				elemItemArea = new ItemAreaInnerUIElement(this);

			rcItemRect = UltraExplorerBarUtility.RectMinusMargins(rcClient, this.Group.SettingsResolved.ItemAreaInnerMargins);

			elemItemArea.Rect = rcItemRect;
			this.ChildElements.Add(elemItemArea);
		}

		#endregion PositionChildElements

		#region Group
		internal UltraExplorerBarGroup Group
		{
			get
			{
                return (UltraExplorerBarGroup)this.GetContext(typeof(UltraExplorerBarGroup), true);
			}
		}
		#endregion Group

		#endregion Protected Properties

		#region Private Properties

		#region ExplorerBar
		internal UltraExplorerBar ExplorerBar
		{
			get
			{
                UltraExplorerBarGroup group = this.Group;
				return null != group && null != group.ExplorerBar ?
					this.ControlElement.UltraControl as UltraExplorerBar : null;
			}
		}
		
		#endregion ExplorerBar

		#endregion Private Properties

		#endregion Properties
	}
}
