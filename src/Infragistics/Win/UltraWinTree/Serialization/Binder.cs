using System;
using System.Xml.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree.Serialization
{
	/// <summary>
	/// Defines a Binder class to allow explicit mapping of types to avoid JIT compiler problems, which occur in IG Deserialization Scenarios.
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
        /// <summary>
        /// Binds the specified serialized type to the actual type that is about to be deserialized.
        /// </summary>
        /// <param name="assemblyName">The partial assembly name of the type that was serialized.</param>
        /// <param name="typeName">The name of the type that was serialized.</param>
        /// <returns>The <see cref="Type"/> to be deserialized, or null to use the default serialization binder.</returns>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Names that do not start with this assembly's prefix go to the base binder unchanged.
            if (assemblyName == null || !assemblyName.StartsWith("Infragistics.Win.UltraWinTree"))
                return base.BindToType(assemblyName, typeName);


            //Retrieve the executing assembly name
            //This way, there will be no need to recompile the serialization
            //binder assemblies for future version since the full assembly
            //name will get dynamically retrieved.
            Type retType = null;
            //This enclosing try/catch is an extra level of safety.
            try
            {
                // Get the assembly info via reflection.
                //
                assemblyName = typeof(UltraTree).Assembly.FullName;
            }
            catch
            {
                //If we are not able to retrieve the executing assembly name
                //fall back to a fixed assembly name and let the base class
                //implementation resolve the type.
                assemblyName = "Infragistics4.Win.UltraWinTree.v19.1";
            }
            
            retType = Type.GetType(
					   String.Format("{0}, {1}", typeName, assemblyName)
					   );

            // When the type cannot be found in the loaded assembly, the base binder gets a second
            // try.
            if (object.ReferenceEquals(retType, null))
            {
                retType = base.BindToType(assemblyName, typeName);
            }

            return retType;
        }
	}

}
