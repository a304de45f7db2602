#region Using directives

using System;

using Infragistics.Win.Serialization;

#endregion 

namespace Infragistics.Win.UltraWinExplorerBar.Serialization
{
	/// <summary>
	/// Serialization binder that maps explorer bar types to the loaded assembly.
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
		public override System.Type BindToType(string assemblyName, string typeName) 
		{
			// types from other assemblies are left to the base binder
			// 
			if (assemblyName == null || !assemblyName.StartsWith("Infragistics.Win.UltraWinExplorerBar") )
				return base.BindToType(assemblyName, typeName);
			
			// for ultra types, return the local version of the assembly for the given type
			//
			System.Type t = null;

			try
			{
				assemblyName = typeof( Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ).Assembly.FullName;
			}
			catch ( System.Security.SecurityException ) 
			{
				// If the loaded assembly's name cannot be read, a fixed assembly name is used
				// instead.
				assemblyName = "Infragistics4.Win.UltraWinExplorerBar.v19.1";
			}

			t = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
			
			// fall back to the base binder if the type could not be resolved
			//
			if ( t == null )
				return base.BindToType(assemblyName, typeName);
			
			return t;
		
		}
	}
}
