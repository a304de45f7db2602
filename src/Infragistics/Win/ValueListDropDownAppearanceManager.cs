/*
 * Resolves appearances for a value list drop-down: the list as a whole and each item element. A
 * highlighted item first takes the selected state of the ValueListItem role, then the Office
 * button look for the owner's display style, then system highlight colours, before its remaining
 * properties come from the item and its value list. Each resolve step fills a property only when
 * it is still requested and not yet set, then clears that flag from requestedProps so later steps
 * leave it alone. The static flag groups let the drop-down's UI element narrow what it asks for.
 * ResolveAppearanceUltimateDefaults supplies last-resort window colours and alignment, and two
 * static helpers place an inner rectangle inside an outer one by alignment.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// Appearance manager for ValueListDropDown.
	/// </summary>
	internal class ValueListDropDownAppearanceManager
	{
		#region Private Members

		/// <summary>
		/// The drop-down whose HighlightItemIndex and ValueList drive the resolution; set once in
		/// the constructor.
		/// </summary>
		private ValueListDropDown	control;
	
		#endregion Private Members

		#region Constructor
		
		internal ValueListDropDownAppearanceManager( ValueListDropDown control )
		{
            this.control = control;
		}

		#endregion Constructor

		#region Properties

		#region BackgroundPropFlags

		/// <summary>
		/// Flags for background related properties.
		/// </summary>
		public static AppearancePropFlags BackgroundPropFlags
		{
			get 
			{
				// Combined with BorderPropFlags, this is the set the drop-down's UI element keeps
				// for Office display styles; other display styles keep only the border flags.
				return AppearancePropFlags.BackColor |
					AppearancePropFlags.BackColorAlpha |
					AppearancePropFlags.BackColorDisabled |
					AppearancePropFlags.BackColor2 | 
					AppearancePropFlags.BackColorDisabled2 |
					AppearancePropFlags.BackGradientStyle | 
					AppearancePropFlags.BackHatchStyle |
					AppearancePropFlags.BackGradientAlignment;
			}
		}

		#endregion BackgroundPropFlags

		#region ForegroundPropFlags

		/// <summary>
		/// Flags for foreground related properties.
		/// </summary>
		public static AppearancePropFlags ForegroundPropFlags
		{
			get 
			{
				return	AppearancePropFlags.ForeColor |
					AppearancePropFlags.ForegroundAlpha |
					AppearancePropFlags.ForeColorDisabled;
			}
		}

		#endregion ForegroundPropFlags
		
		#region ImageBackgroundPropFlags

		/// <summary>
		/// Flags for image background related appearance properties
		/// </summary> 
		public static AppearancePropFlags ImageBackgroundPropFlags
		{
			get 
			{
				return AppearancePropFlags.AllImageBackgroundProps;			
			}
		}

		#endregion ImageBackgroundPropFlags

		#region ImagePropFlags

		/// <summary>
		/// Flags for image related appearance properties
		/// </summary> 
		public static AppearancePropFlags ImagePropFlags
		{
			get 
			{
				return	AppearancePropFlags.ImageHAlign | 
						AppearancePropFlags.ImageVAlign |
						AppearancePropFlags.Image |
						AppearancePropFlags.ImageAlpha;
								
			}
		}

		#endregion ImagePropFlags

		#region TextPropFlags

		/// <summary>
		/// Flags for the text related appearance properties
		/// </summary> 
		public static AppearancePropFlags TextPropFlags
		{
			get 
			{
				return  AppearancePropFlags.TextHAlign |
						AppearancePropFlags.TextVAlign |
						AppearancePropFlags.TextTrimming;
			}
		}

		#endregion TextPropFlags

		#region BorderPropFlags

		/// <summary>
		/// Flags for the border related appearance properties
		/// </summary> 
		public static AppearancePropFlags BorderPropFlags
		{
			get 
			{
				return  AppearancePropFlags.BorderColor |
						AppearancePropFlags.BorderAlpha |
					AppearancePropFlags.BorderColor3DBase;
			}
		}

		#endregion BorderPropFlags

		#endregion

		#region ResolveValueListItemAppearance

		public void ResolveValueListItemAppearance(
									ValueListItemUIElement			valueListItemElement, 
									ref AppearanceData				appData, 
									AppearancePropFlags				requestedProps)
		{
			// A null element yields a null item here, and the highlight branch below is skipped
			// for it.
			ValueListItem valueListItem = valueListItemElement == null ? null : valueListItemElement.ValueListItem;

                        // Only the element whose ListIndex equals the control's HighlightItemIndex
                        // gets the selected-state, Office and highlight colour treatment; every
                        // other item goes straight to the value list resolution below.
                        if (valueListItemElement != null &&
							this.control.HighlightItemIndex == valueListItemElement.ListIndex)
			{
				// Each link in the chain of item, value list and owner may be null, so the role
				// lookup can receive a null owner.
				ValueList       valueList   = valueListItem == null ? null : valueListItem.ValueList;
				IValueListOwner owner       = valueList == null ?  null : valueList.Owner;

				// Resolve the appearance from the UIRole of the selected item.
				//
				ResolutionOrderInfo orderInfo;
				UIRole role = StyleUtilities.GetRole( owner, "ValueListItem", out orderInfo );
				// The role's selected state is applied only when the resolution order says app
				// styling is used before or after the control's own settings.
				if ( orderInfo.UseStyleBefore || orderInfo.UseStyleAfter )
				{
					if ( null != role )
						role.ResolveAppearance( ref appData, ref requestedProps, RoleState.Selected );
				}

                AppearancePropFlags valueFlag = 0;

				// Applies the button appearance that matches the owner's Office-like display
				// style; any other display style adds nothing at this step.
				switch(owner.DisplayStyle)
				{
					case EmbeddableElementDisplayStyle.Office2007:
						ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appData, ref requestedProps, 
							true, false, false, false, true);
						break;
					case EmbeddableElementDisplayStyle.ScenicRibbon:
						ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(ref appData, ref requestedProps, 
							true, false, false, false, true);
						break;
					case EmbeddableElementDisplayStyle.Office2010:
						ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appData, ref requestedProps, 
							true, false, false, false, true);
						break;
					case EmbeddableElementDisplayStyle.Office2013:
						ButtonUIElementBase.ResolveOffice2013ButtonAppearance(ref appData, ref requestedProps, 
							true, false, false, false, true);
						break;
				}

                // We cannot rely on an app style to resolve the appearance in all 
                // cases. In fact, they can easily not specify the color for the 
                // highlighted item.
                //
                valueFlag = AppearancePropFlags.BackColor;
                // A highlighted item that still lacks a back colour after the steps above gets
                // SystemColors.Highlight, and the flag is cleared so the value list resolution
                // below does not replace it. The same pattern follows for fore colour and border
                // colour.
                if ((requestedProps & valueFlag) == valueFlag && !appData.HasPropertyBeenSet(valueFlag))
                {
                    appData.BackColor = SystemColors.Highlight;
                    requestedProps &= ~valueFlag;
                }

                valueFlag = AppearancePropFlags.ForeColor;
                if ((requestedProps & valueFlag) == valueFlag && !appData.HasPropertyBeenSet(valueFlag))
                {
                    appData.ForeColor = SystemColors.HighlightText;
                    requestedProps &= ~valueFlag;
                }

                valueFlag = AppearancePropFlags.BorderColor;
                if ((requestedProps & valueFlag) == valueFlag && !appData.HasPropertyBeenSet(valueFlag))
                {
                    // A transparent border colour is the fallback, so the highlighted item shows
                    // no visible border colour unless styling set one.
                    appData.BorderColor = Color.Transparent;
                    requestedProps &= ~valueFlag;
                }
			}

			// Resolves whatever is still requested from the item and its value list; for a
			// highlighted item with no app style, the back, fore and border colour flags are
			// already cleared, so only the other flags are looked up here.
			AppearanceData temp = ValueList.GetResolvedAppearance(valueListItem, valueListItem.ValueList, requestedProps);

			// requestedProps is a by-value parameter of this method, so the flags cleared here and
			// by Merge do not reach the caller.
			AppearanceData.Merge(ref appData, ref temp, ref requestedProps);
		}

		#endregion ResolveValueListItemAppearance

		#region ResolveValueListAppearance

		public void ResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
		{
			// List-level resolution: passing null as the item resolves from the drop-down's
			// ValueList alone.
			AppearanceData temp = ValueList.GetResolvedAppearance(null, this.control.ValueList, requestedProps);

			AppearanceData.Merge(ref appData, ref temp, ref requestedProps);
		}

		#endregion ResolveValueListAppearance

		#region ResolveAppearanceUltimateDefaults

		/// <summary>
		/// Any of back colour, fore colour, border colour, and horizontal and vertical text
		/// alignment that is still requested and unset gets a window colour, Left or Middle, and
		/// its flag is cleared in the caller's requestedProps, which is passed by reference.
		/// Properties outside these five are left untouched.
		/// </summary>
		internal static void ResolveAppearanceUltimateDefaults( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Set the value for all the other attributes we support
			AppearancePropFlags revertFlags = AppearancePropFlags.BackColor;
			if ( ( requestedProps & revertFlags ) == revertFlags &&
				!appData.HasPropertyBeenSet( revertFlags ) )
			{
				appData.BackColor = SystemColors.Window;
				requestedProps &= ~revertFlags;                
			}
			revertFlags = AppearancePropFlags.ForeColor;
			if ( ( requestedProps & revertFlags ) == revertFlags &&
				!appData.HasPropertyBeenSet( revertFlags ) )
			{
				appData.ForeColor = SystemColors.WindowText;
				requestedProps &= ~revertFlags;                
			}
			revertFlags = AppearancePropFlags.BorderColor;
			if ( ( requestedProps & revertFlags ) == revertFlags &&
				!appData.HasPropertyBeenSet( revertFlags ) )
			{
				// The border takes the same system colour as the text, not the window background.
				appData.BorderColor = SystemColors.WindowText;
				requestedProps &= ~revertFlags;                
			}
			revertFlags = AppearancePropFlags.TextHAlign;
			if ( ( requestedProps & revertFlags ) == revertFlags &&
				!appData.HasPropertyBeenSet( revertFlags ) )
			{
				appData.TextHAlign = HAlign.Left; 
				requestedProps &= ~revertFlags;                
			}
			revertFlags = AppearancePropFlags.TextVAlign;
			if ( ( requestedProps & revertFlags ) == revertFlags &&
				!appData.HasPropertyBeenSet( revertFlags ) )
			{
				appData.TextVAlign = VAlign.Middle;
				requestedProps &= ~revertFlags;                
			}
		}

		#endregion // ResolveAppearanceUltimateDefaults

		#region AdjustRectHorizontal

		/// <summary>
		/// Adjusts the innerRect's x coordinates with respect to outerRect according to the specified HAlign.
		/// </summary>
		internal static void AdjustRectHorizontal( Rectangle outerRect, ref Rectangle innerRect, HAlign hAlign )
		{
			int innerRectWidth = innerRect.Width;

			// When the inner rectangle is as wide as the outer one or wider, it is left where it
			// is.
			if ( innerRectWidth >= outerRect.Width )
				return;

			// Calculate the x coordinate of the inner rect based on the horizontal alignment
			switch ( hAlign )
			{
				case HAlign.Left :
					innerRect.X = outerRect.X; 
					break;
				// Example: outer X 10 and width 100 with inner width 30 give X 45 for Center
				// (midpoint 60 minus 15) and X 80 for Right (110 minus 30). Any HAlign other than
				// these three leaves X unchanged.
				case HAlign.Center :
					int outerRectMidPoint = outerRect.Left + outerRect.Width/2;
					// Integer division: an odd inner width of 31 still subtracts 15, so the spare
					// pixel falls on the right.
					innerRect.X = outerRectMidPoint - innerRectWidth /2; 
					break;
				case HAlign.Right :
					innerRect.X = outerRect.Right - innerRectWidth;
					break;
			}
		}

		#endregion // AdjustRectHorizontal

		#region AdjustRectVertical

		/// <summary>
		/// Adjusts the innerRect's y coordinates with respect to outerRect according to the specified VAlign.
		/// </summary>
		internal static void AdjustRectVertical( Rectangle outerRect, ref Rectangle innerRect, VAlign vAlign )
		{
			int innerRectHeight = innerRect.Height;

			// Same rules as AdjustRectHorizontal on the Y axis, and an inner rectangle at least as
			// tall as the outer one is left alone.
			if ( innerRectHeight >= outerRect.Height )
				return;

			// Calculate the y coordinate of the inner rect based on the vertical alignment
			switch ( vAlign )
			{
				case VAlign.Top :
					innerRect.Y = outerRect.Y; 
					break;
				// Example: outer Y 0 and height 20 with inner height 10 give Y 5 for Middle and Y
				// 10 for Bottom; other VAlign values leave Y unchanged.
				case VAlign.Middle :
					int outerRectMidPoint = outerRect.Top + outerRect.Height/2;
					innerRect.Y = outerRectMidPoint - innerRectHeight /2; 
					break;
				case VAlign.Bottom :
					innerRect.Y = outerRect.Bottom - innerRectHeight;
					break;
			}
		}

		#endregion // AdjustRectVertical
	}
}
