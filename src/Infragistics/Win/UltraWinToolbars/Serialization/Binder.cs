using System;
using System.Runtime.Serialization.Formatters;

using Infragistics.Win.Serialization;

namespace Infragistics.Win.UltraWinToolbars.Serialization
{
    /// <summary>
    /// Overrides the framework binder for the UltraToolbarsManager type
    /// to ensure that no matter what version of the assembly was
    /// previously serialized we always create the current version.
    /// </summary>
    public class Binder : Infragistics.Win.Serialization.Binder
    {
        /// <summary>
        /// This is where the main work of the binder occurs.  Given a specified
        /// serializable type (which is contained in an assembly) our binder will
        /// return what we believe to be the current version for that type.
        /// </summary>
        /// <param name="assemblyName">The name of the assembly that contains the target type.</param>
        /// <param name="typeName">The type of which we wish to find the current version.</param>
        /// <returns>Our assesment of the current version of the typeName param's type.</returns>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only toolbar assemblies are redirected; any other name, or null, goes to the base
            // binder unchanged.
            if (assemblyName == null || !(assemblyName.StartsWith("Infragistics") && assemblyName.Contains(".Win.UltraWinToolbars")))
				return base.BindToType(assemblyName, typeName);
			
			Type type = null;

			// The type is resolved against the assembly that the app was built against.
			try
			{
				// The toolbar type's loaded assembly gives the full name, so data saved by any
				// version binds to the types in use now.
				assemblyName = typeof(UltraToolbarsManager).Assembly.FullName;
			}
			catch
			{   //just go with the default
				assemblyName = "Infragistics4.Win.UltraWinToolbars.v19.1";
			}
			
			// An assembly-qualified name is built as "TypeName, AssemblyFullName". If the type is
			// not found, the redirected assembly name is still passed to the base binder.
			type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

			// if the type is null then use the base binder's functionality
			if (type == null)
				return base.BindToType(assemblyName, typeName);

            return type;
        }

    }
}
