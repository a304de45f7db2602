using System;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Categories are spaced by ten, which leaves gaps to insert a category between two existing
    /// ones.
    /// </summary>
    public enum RoleStateCategory : int
    {
        Common = 10,
        Editor = 20,
        Grid = 30,
        Other = 40,
    }

	/// <summary>
	/// Specifies the category that a given <see cref="RoleState"/> belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]	
	[SuppressMessage("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes")]
	public sealed class RoleStateCategoryAttribute : Attribute
	{
		private RoleStateCategory category;

		/// <summary>
		/// Creates a new RoleStateCategoryAttribute instance.
		/// </summary>
		/// <param name="category">Specifies the category of the role state.</param>
		public RoleStateCategoryAttribute(RoleStateCategory category)
		{
			this.category = category;
		}

		/// <summary>
		/// Returns the RoleStateCategory
		/// </summary>
		public RoleStateCategory Category 
		{
			get { return this.category; }
		}

		/// <summary>
		/// Returns the hashcode of the object.
		/// </summary>
		public override int GetHashCode()
		{
			// Hash and equality depend only on the category, as attribute comparison requires.
			return this.category.GetHashCode();
		}
				
		/// <summary>
		/// Returns a boolean indicating whether the object passed is equal to this instance.
		/// </summary>
		public override bool Equals(object obj)
		{
			RoleStateCategoryAttribute stateCategory = obj as RoleStateCategoryAttribute;

			if (stateCategory != null)
			{
				return stateCategory.Category == this.category;
			}

			return false;
		}
	}
}
