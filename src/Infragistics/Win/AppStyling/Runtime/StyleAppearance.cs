using System.ComponentModel;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Used internally to enable appearance objects to be created on a read-only appearance
	/// </summary>
	internal class StyleAppearance : Infragistics.Win.Appearance
    {
        #region Instance Members

        /// <summary>
        /// The info supplies the initial values; changes made later to this appearance are not
        /// written back.
        /// </summary>
        private AppearanceInfo  info;

        #endregion // Instance Members

        #region Constructor

        internal StyleAppearance( AppearanceInfo info )
        {
            this.info = info;
            // Populated from the info at construction, so the appearance starts with the info's
            // values.
            this.info.Initialize( this ); 
        }

		#endregion // Constructor
            
        #region Properties

        #region Key

		/// <summary>
		/// Returns/sets a string that contains arbitrary information identifying the object.
		/// </summary>
		[Browsable(false)]
        public override string Key
        {
            // Hidden from the property browser but still usable from code.
            get { return base.Key; }
            set { base.Key = value; }
        }

		#endregion // Key

		#region Tag

        /// <summary>
		/// Returns/sets the object that contains data about the control.
		/// </summary>
		[Browsable(false)]
        public override object Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

		#endregion // Tag

		#endregion // Properties
    }
}
