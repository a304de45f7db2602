using System;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;

using System.Drawing;

namespace Infragistics.Win.Misc
{
	
	#region GroupBoxUtil

	internal class GroupBoxUtil
	{
		#region Constructor

		private GroupBoxUtil()
		{ }

		#endregion Constructor


		#region Methods

		#region CreateAppearanceHolder

		internal static AppearanceHolder CreateAppearanceHolder( SubObjectPropChangeEventHandler handler )
		{
			// The handler is attached here; the caller owns detaching it when the holder is
			// replaced.
			AppearanceHolder appHolder = new AppearanceHolder();

			appHolder.SubObjectPropChanged += handler;

			return appHolder;
		}

		#endregion // CreateAppearanceHolder

		#region GetOffice2003DarkPen

		internal static System.Drawing.Pen GetOffice2003DarkPen(ref UIElementDrawParams drawParams)
		{
			// Each pen helper uses its own style's default color unless the appearance sets a
			// border color that isn't Transparent.
			Color penColor = Infragistics.Win.Office2003ColorTable.Colors.OutlookNavPaneBorder;

			// Since we cache the pens, take into consideration the requested color by
			// calling DrawParams.GetPen and specifying the color. Also resolve what color we use
			// here based on whether border color is set or not.
			// 
			if ( ! drawParams.AppearanceData.BorderColor.IsEmpty 
				&& drawParams.AppearanceData.BorderColor != Color.Transparent )
				penColor = drawParams.AppearanceData.BorderColor;


			// The pen comes from the draw cache keyed by color, so callers must not dispose it.
			return drawParams.GetPen( Infragistics.Win.DrawCache.PenType.Solid, penColor );
		}

		#endregion // GetOffice2003DarkPen

		#region GetOffice2003LightPen

		internal static System.Drawing.Pen GetOffice2003LightPen(ref UIElementDrawParams drawParams)
		{
			Color penColor = Infragistics.Win.Office2003ColorTable.Colors.MainMenuBarGradientDark;

			// Since we cache the pens, take into consideration the requested color by
			// calling DrawParams.GetPen and specifying the color. Also resolve what color we use
			// here based on whether border color is set or not.
			// 
			if ( ! drawParams.AppearanceData.BorderColor.IsEmpty 
				&& drawParams.AppearanceData.BorderColor != Color.Transparent )
				penColor = drawParams.AppearanceData.BorderColor;

			return drawParams.GetPen( Infragistics.Win.DrawCache.PenType.Solid, penColor );
		}

		#endregion // GetOffice2003LightPen

		#region GetVisualStudio2005DarkPen

		internal static System.Drawing.Pen GetVisualStudio2005DarkPen(ref UIElementDrawParams drawParams)
		{
			Color penColor = Color.Gray;

			// Since we cache the pens, take into consideration the requested color by
			// calling DrawParams.GetPen and specifying the color. Also resolve what color we use
			// here based on whether border color is set or not.
			// 
			if ( ! drawParams.AppearanceData.BorderColor.IsEmpty 
				&& drawParams.AppearanceData.BorderColor != Color.Transparent )
				penColor = drawParams.AppearanceData.BorderColor;

			return drawParams.GetPen( Infragistics.Win.DrawCache.PenType.Solid, penColor );
		}

		#endregion // GetVisualStudio2005DarkPen

		#region GetVisualStudio2005LightPen

		internal static System.Drawing.Pen GetVisualStudio2005LightPen(ref UIElementDrawParams drawParams)
		{
			Color penColor = Color.LightGray;

			// Since we cache the pens, take into consideration the requested color by
			// calling DrawParams.GetPen and specifying the color. Also resolve what color we use
			// here based on whether border color is set or not.
			// 
			if ( ! drawParams.AppearanceData.BorderColor.IsEmpty 
				&& drawParams.AppearanceData.BorderColor != Color.Transparent )
				penColor = drawParams.AppearanceData.BorderColor;

			return drawParams.GetPen( Infragistics.Win.DrawCache.PenType.Solid, penColor );
		
		}
		#endregion // GetVisualStudio2005LightPen

		#region GetOffice2007DarkPen
		internal static System.Drawing.Pen GetOffice2007DarkPen(ref UIElementDrawParams drawParams)
		{
			Color penColor = Infragistics.Win.Office2007ColorTable.Colors.GroupBoxBorderColorDark;

			if (!drawParams.AppearanceData.BorderColor.IsEmpty
				&& drawParams.AppearanceData.BorderColor != Color.Transparent)
				penColor = drawParams.AppearanceData.BorderColor;


			return drawParams.GetPen(Infragistics.Win.DrawCache.PenType.Solid, penColor);
		}

		#endregion // GetOffice2007DarkPen

		#region GetOffice2007LightPen

		internal static System.Drawing.Pen GetOffice2007LightPen(ref UIElementDrawParams drawParams)
		{
			Color penColor = Infragistics.Win.Office2007ColorTable.Colors.GroupBoxBorderColorLight;

			if (!drawParams.AppearanceData.BorderColor.IsEmpty
				&& drawParams.AppearanceData.BorderColor != Color.Transparent)
				penColor = drawParams.AppearanceData.BorderColor;

			return drawParams.GetPen(Infragistics.Win.DrawCache.PenType.Solid, penColor);
		}

		#endregion // GetOffice2007LightPen

		#region ShouldUseNewAppearance

		internal static bool ShouldUseNewAppearance(
			AppearanceHolder currentAppHolder, AppearanceBase newApp)
		{
			// With no current appearance any new one is taken; otherwise only a different instance
			// counts, compared by reference.
			if (currentAppHolder != null && currentAppHolder.HasAppearance)
				return currentAppHolder.Appearance != newApp;
			else
				return true;

		}

		#endregion // ShouldUseNewAppearance

		#region ValidateEnumValue

		internal static void ValidateEnumValue(Type enumType, object enumValue)
		{
			// Undefined values throw InvalidEnumArgumentException, reporting the value as an int,
			// so the cast requires an int-based enum.
			if (false == Enum.IsDefined(enumType, enumValue))
			{
				throw new System.ComponentModel.InvalidEnumArgumentException(
					SR.GetString("LE__Exception_2"),
					(int)enumValue,
					enumType);
			}
		}
		#endregion // ValidateEnumValue

		#endregion // Methods

		#region Properties

		#region CaptionOffset

		/// <summary>
		/// Fixed spacing values in pixels.
		/// </summary>
		internal static int CaptionOffset
		{
			get
			{
				return 5;
			}
		}

		#endregion // CaptionOffset

		#region GapBetweenBorderAndExpansionIndicator

		internal static int GapBetweenBorderAndExpansionIndicator
		{
			get
			{
				return 2;
			}
		}

		#endregion // GapBetweenBorderAndExpansionIndicator

		#endregion // Properties
	}

	#endregion // GroupBoxUtil
}
