using System;
using System.Reflection;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Class used to provide BaseResourceName constant
	/// without having an assemblyinfo.cs file. This is 
	/// used in the build.
	/// </summary>
	internal class AssemblyRef
	{
		/// <summary>
		/// A reference to the Misc strings resource - This will be the
		/// fallback for all Misc resources.
		/// </summary>
		public const string BaseResourceName = "Infragistics.Win.Misc.strings";

		/// <summary>
		/// These constants are compiled into callers, so changing a value requires rebuilding those
		/// callers.
		/// </summary>
		internal const string AssemblyPrefix = "Infragistics4";

        internal const string BinderAssemblyName = "Infragistics4.Win.UltraWinToolbars.v19.1";

		/// <summary>
		/// The name of the Design Assembly
		/// </summary>
        public const string Design = "Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		/// <summary>
		/// The name of the assembly.
		/// </summary>
        internal const string AssemblyName = "Infragistics4.Win.Misc.v19.1";
		internal const string AssemblyProduct = "Infragistics4.Win.Misc";
		internal const string AssemblyDescriptionBase="Infragistics Miscellaneous Windows Forms Components";
		internal const string Configuration = "Release";
		// TP Text for Win Forms Product
		internal const string ProductTitleSuffix = "";
	}
}
