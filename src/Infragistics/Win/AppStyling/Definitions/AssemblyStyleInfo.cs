using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// What an assembly declares to the application styling: its roles, its components (the
	/// controls a style set styles as a whole) and its shared objects. An assembly names its
	/// subclass with <see cref="AssemblyStyleInfoAttribute"/>; each part it has none of is null.
	/// </summary>
	public abstract class AssemblyStyleInfo
	{
		/// <summary>Creates the information of an assembly.</summary>
		protected AssemblyStyleInfo()
		{
		}

		/// <summary>The roles the assembly defines, or null.</summary>
		public virtual UIRoleDefinition[] GetRoles()
		{
			return null;
		}

		/// <summary>The components the assembly defines, or null.</summary>
		public virtual ComponentRoleDefinition[] GetComponents()
		{
			return null;
		}

		/// <summary>The shared objects the assembly defines, or null.</summary>
		public virtual SharedObjectDefinition[] GetSharedObjects()
		{
			return null;
		}
	}

	/// <summary>
	/// Names an <see cref="AssemblyStyleInfo"/> subclass of the assembly it is applied to (the
	/// styling reads every one an assembly carries: the library's folders each declare their own).
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class AssemblyStyleInfoAttribute : Attribute
	{
		private Type assemblyStyleInfoType;

		/// <summary>Names the assembly's style information type.</summary>
		public AssemblyStyleInfoAttribute(Type assemblyStyleInfoType)
		{
			if (assemblyStyleInfoType == null)
				throw new ArgumentNullException("assemblyStyleInfoType");
			this.assemblyStyleInfoType = assemblyStyleInfoType;
		}

		/// <summary>The assembly's style information type.</summary>
		public Type AssemblyStyleInfoType
		{
			get { return this.assemblyStyleInfoType; }
		}
	}
}
