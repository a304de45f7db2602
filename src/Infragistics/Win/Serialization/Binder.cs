using System;
namespace Infragistics.Win.Serialization
{
	using System.Security.Permissions;

	/// <summary>
	/// Enables deserialization of objects across versions.
	/// </summary>
	public class Binder : Infragistics.Shared.Serialization.Binder
	{
		#region BindToType
		/// <summary>
		/// Translates a type name. Overridden to support deserialization across versions. Invoked only within a <see cref="System.Runtime.Serialization.IFormatter"/>.
		/// </summary>
		/// <param name="assemblyName">Assembly name</param>
		/// <param name="typeName">Type name</param>
		/// <returns>A translated type</returns>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Names that do not start with the Infragistics.Win prefix are left entirely to the
			// base binder, and a null name goes there too rather than reaching StartsWith.
			if (assemblyName == null || !assemblyName.StartsWith("Infragistics.Win"))
				return base.BindToType(assemblyName, typeName);
            //	Infragistics.Win.Appearance is not in the 2.Win.Misc
            //	assembly and must be bound to the standard 2.Win assembly.
            Type returnType = null;
            string originalAssemblyName = assemblyName;
            try
            {
                // Every matching type is looked up in the assembly that holds Appearance, whatever
                // assembly name the stream recorded.
                assemblyName = typeof(Infragistics.Win.Appearance).Assembly.FullName;
            }
            catch
            {
                // If reading the loaded assembly's name fails, fall back to a fixed display name.
                assemblyName = "Infragistics2.Win.v19.1";
            }
 
            // Produces an assembly-qualified name such as "Infragistics.Win.Appearance, <assembly
            // full name>"; GetType returns null when the type is not there.
            returnType = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

            // The base binder gets the assembly name recorded in the stream.
            return returnType == null ? 
				base.BindToType(originalAssemblyName, typeName):returnType;
		}
		#endregion //BindToType
	}
}
