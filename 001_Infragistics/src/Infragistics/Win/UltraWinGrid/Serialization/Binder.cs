using System;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinGrid.Serialization
{

	/// <summary>
	/// Workaround for renaming the assembly.
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
		/// <summary>
		/// The method that is called back when resolving assembly from the full name.
		/// Overriden to deal with assembly rename.
		/// </summary>
		/// <param name="assemblyName">The full assembly full name to try loading.</param>
		/// <param name="typeName">The name of the type to load.</param>
        //TEMPORARY FIX - Demand SerializationFormatter permissions so that we dont get a MemberAccessException
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override Type BindToType(string assemblyName, string typeName)
		{
            // Only deal with our assemblies
            if (assemblyName != null && assemblyName.StartsWith("Infragistics") && assemblyName.IndexOf(".Win.UltraWinGrid", StringComparison.Ordinal) >= 0)
            {
			// Grid assembly names, whatever their Infragistics prefix, are redirected to the loaded
			// grid assembly, so data written by another build of the grid still resolves.
			Type type = null;

			try
			{
					assemblyName = typeof(UltraGridBase).Assembly.FullName;
			}
			catch
			{
					// Used only when reading the loaded assembly's name throws.
					assemblyName = "Infragistics4.Win.UltraWinGrid.v19.1";
			}

			type = Type.GetType( String.Format("{0}, {1}", typeName, assemblyName ) );
			// If the redirected lookup finds nothing, the base binder gets the redirected assembly
			// name, not the one that was passed in.
			if ( type == null )
                    return base.BindToType(assemblyName, typeName);

			return type;
		}
            else
                return base.BindToType(assemblyName, typeName);
        }

	}
}
