using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
	// We need a central place to check things so we don't do so much
	// branching.
	//
    /// <summary>
    /// Static methods used for resolving ApplicationStyling properties.
    /// </summary>
    internal sealed class ApplicationStylingUtilities
    {
        private ApplicationStylingUtilities()
        {
        }

		/// <summary>
		/// Resolves the appearance for the specified UI role and state.
		/// </summary>
		/// <param name="role">The UI role responsible for resolving the appearance.</param>
		/// <param name="state">The state of the role</param>
		/// <param name="appData">AppearanceData object to copy the resolved appearance to.</param>
		/// <param name="flags">AppearancePropFlags indicating which settings of the <paramref name="appData"/> to initialize.</param>
		internal static void ResolveAppearance(UIRole role, RoleState state, ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			// A null role leaves appData and flags untouched instead of throwing, so callers need
			// not check whether styling is active.
			if (role != null)
				role.ResolveAppearance(ref appData, ref flags, state);
		}

		/// <summary>
		/// Returns true if the role has data for the specified state.
		/// </summary>
		/// <param name="role">The role to check</param>
		/// <param name="state">The state for which you're checking to see if the role has data for</param>
		/// <returns>True if the role has data for the specified state, false otherwise.</returns>
		internal static bool HasAppearance(UIRole role, RoleState state)
		{
			// With no role there is never styled data, so callers fall back to their own
			// appearance.
			if (role != null)
				return role.HasAppearance(state);

			return false;
		}
    }
}
