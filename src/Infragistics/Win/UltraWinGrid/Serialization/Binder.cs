using System;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinGrid.Serialization
{
	/// <summary>
	/// Binder (derives from Serialization.Binder) class
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
		/// <summary>
		/// Defines the rule for binding a serialized object's type information
		/// </summary>
		/// <param name="assemblyName">Name of the assembly.</param>
		/// <param name="typeName">Name of the type.</param>
		/// <returns></returns>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override System.Type BindToType(string assemblyName, string typeName) 
		{
			// only interested in handling Infragistics types, so delegate to the base class for everything else
			if ( null == assemblyName || false == assemblyName.StartsWith("Infragistics") || assemblyName.IndexOf(".Win.UltraWinGrid", StringComparison.Ordinal) < 0 )
				return base.BindToType(assemblyName, typeName);

			// if the assembly name doesn't match the current version, replace with the actual versioned name
			System.Type t = null;
			
			// Since we can now load multiple versions of grid from the same process, we don't want
			// to hard-code the assembly name because it has the changed.
			// 
			try
			{
				// The name of the grid assembly actually loaded replaces the serialized one, so
				// layouts saved with another grid version bind to this one.
				assemblyName = typeof( UltraGridBase ).Assembly.FullName;
			}
			catch
			{
				// Used only if the loaded assembly's name cannot be read.
				assemblyName = "Infragistics4.Win.UltraWinGrid.v19.1";
			}

			// When this lookup fails, the base binder receives the replaced assembly name, not the
			// serialized one.
			t = Type.GetType( string.Format( "{0}, {1}", typeName, assemblyName ) );

			
			// the Type returned should not be null
			if (null == t)
				return base.BindToType(assemblyName, typeName);

			return t;
		}


	}
	
}
