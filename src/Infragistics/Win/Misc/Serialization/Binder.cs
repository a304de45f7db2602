/*
 * Remaps serialized types whose assembly name starts with Infragistics4.Win.Misc onto the loaded
 * assembly that holds UltraTilePanel; other names, or type names that don't resolve there, go to
 * the base binder.
 */
using System;
using System.Security.Permissions;

namespace Infragistics.Win.Misc.Serialization
{
    /// <summary>
    /// The "Binder" class.
    /// </summary>
    internal class Binder : Infragistics.Win.Serialization.Binder
    {
        #region BindToType

        /// <summary>
        /// Maps a serialized type from this library to the type in the currently loaded assembly.
        /// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override Type BindToType(string assemblyName, string typeName)
        {
            if (null == assemblyName || !assemblyName.StartsWith("Infragistics4.Win.Misc"))
                return base.BindToType(assemblyName, typeName);

            Type type = null;
            try
            {
                assemblyName = typeof(UltraTilePanel).Assembly.FullName;
            }
            catch
            {
                assemblyName = "Infragistics4.Win.UltraWinToolbars.v19.1";
            }

            // Type.GetType returns null when the type isn't found, so the fallback below passes
            // the rewritten assembly name, not the stored one, to the base binder.
            type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

            if (type == null)
                return base.BindToType(assemblyName, typeName);

            return type;
        }

        #endregion //BindToType
    }
}
