using System;

using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling
{
    /// <summary>
    /// Event arguments for the AssemblyStyleInfoLoaded event.
    /// </summary>
    internal class AssemblyStyleInfoLoadedEventArgs : EventArgs
    {
        #region Private Members

        private AssemblyStyleInfo[] assemblyStyleInfos;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyStyleInfoLoadedEventArgs"/> class.
        /// </summary>
        /// <param name="assemblyStyleInfos">The loaded assemby style info.</param>
        public AssemblyStyleInfoLoadedEventArgs( AssemblyStyleInfo[] assemblyStyleInfos )
        {
            // A null argument is stored as an empty array, so GetAssemblyStyleInfos never returns
            // null and its Length is always safe to read.
            if ( assemblyStyleInfos != null )
                this.assemblyStyleInfos = assemblyStyleInfos;
            else
                this.assemblyStyleInfos = new AssemblyStyleInfo[0];

        }
            
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Returns a new array on every call, so a listener can reorder or replace entries without
        /// affecting the sender or other listeners. The copy is shallow: the AssemblyStyleInfo
        /// objects themselves are shared.
        /// </summary>
        public AssemblyStyleInfo[] GetAssemblyStyleInfos()
        {
            AssemblyStyleInfo[] clone = new AssemblyStyleInfo[assemblyStyleInfos.Length];

            Array.Copy( assemblyStyleInfos, clone, assemblyStyleInfos.Length );

            return clone;
        }

        #endregion Public Methods
    }

}
