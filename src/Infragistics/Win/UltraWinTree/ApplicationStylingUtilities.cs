/*
 * Wraps UIRole appearance calls so that a missing role is tolerated, and defines named groups of
 * appearance property flags. Both methods pass straight through to the role when one exists;
 * otherwise they act as if the role has nothing to contribute. Each flag group is a fixed
 * combination that is rebuilt on every read.
 */
namespace Infragistics.Win.UltraWinTree
{
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;

	internal sealed class ApplicationStylingUtilities
	{
		#region Private

		/// <summary>
		/// The private constructor, together with the sealed class, keeps this type from being
		/// instantiated; every member is static.
		/// </summary>
		private ApplicationStylingUtilities()
		{
		}

		#endregion // Private

		#region Methods

		#region ResolveAppearance(Infragistics.Win.AppStyling.UIRole, Infragistics.Win.AppStyling.RoleState, ref Infragistics.Win.AppearanceData, ref Infragistics.Win.AppearancePropFlags)

		internal static void ResolveAppearance( UIRole role, RoleState state,
			ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// With no role, appData and flags come back exactly as they were passed in, so callers
			// can resolve without checking for a role first.
			if ( role == null )
				return;

			role.ResolveAppearance( ref appData, ref flags, state );
		}

		#endregion

		#region HasAppearance(Infragistics.Win.AppStyling.UIRole, Infragistics.Win.AppStyling.RoleState)

		internal static bool HasAppearance( UIRole role, RoleState state )
		{
			// A null role reports no appearance for any state.
			if ( role != null )
				return role.HasAppearance( state );

			return false;
		}

		#endregion

		#endregion // Methods

		#region Properties

		#region BackgroundPropFlags

		public static AppearancePropFlags BackgroundPropFlags
		{
			get
			{
				// ThemedElementAlpha is in this group and also in the foreground, image
				// background, text and border groups, so OR-ing several groups together sets it
				// only once.
				return AppearancePropFlags.BackColor
								| AppearancePropFlags.BackColorAlpha
								| AppearancePropFlags.BackColorDisabled
								| AppearancePropFlags.BackColor2
								| AppearancePropFlags.BackColorDisabled2
								| AppearancePropFlags.BackGradientStyle
								| AppearancePropFlags.ThemedElementAlpha
								| AppearancePropFlags.BackHatchStyle
								| AppearancePropFlags.BackGradientAlignment;
			}
		}

		#endregion

		#region ForegroundPropFlags

		public static AppearancePropFlags ForegroundPropFlags
		{
			get
			{
				return AppearancePropFlags.ForeColor
								| AppearancePropFlags.ForegroundAlpha
								| AppearancePropFlags.ForeColorDisabled
								| AppearancePropFlags.ThemedElementAlpha;
			}
		}

		#endregion

		#region ImageBackgroundPropFlags

		public static AppearancePropFlags ImageBackgroundPropFlags
		{
			get
			{
				return AppearancePropFlags.ImageBackgroundOrigin
								| AppearancePropFlags.ImageBackgroundStyle
								| AppearancePropFlags.ImageBackground
								| AppearancePropFlags.ImageBackgroundAlpha
								| AppearancePropFlags.ThemedElementAlpha
								| AppearancePropFlags.ImageBackgroundStretchMargins
								| AppearancePropFlags.ImageBackgroundDisabled;
			}
		}

		#endregion

		#region ImagePropFlags

		public static AppearancePropFlags ImagePropFlags
		{
			get
			{
				// Unlike the other groups, this one reuses the library's predefined all-image
				// combination instead of listing its members.
				return AppearancePropFlags.AllImageProps;
			}
		}

		#endregion

		#region TextPropFlags

		public static AppearancePropFlags TextPropFlags
		{
			get
			{
				return AppearancePropFlags.TextHAlign
								| AppearancePropFlags.TextVAlign
								| AppearancePropFlags.TextTrimming
								| AppearancePropFlags.ThemedElementAlpha;
			}
		}

		#endregion

		#region BorderPropFlags

		public static AppearancePropFlags BorderPropFlags
		{
			get
			{
				return AppearancePropFlags.BorderColor
								| AppearancePropFlags.BorderAlpha
								| AppearancePropFlags.BorderColor3DBase
								| AppearancePropFlags.ThemedElementAlpha;
			}
		}

		#endregion

		#endregion // Properties
	}
}
