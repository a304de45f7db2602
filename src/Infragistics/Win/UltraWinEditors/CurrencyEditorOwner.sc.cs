using System;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Owner of the UltraCurrencyEditor.
	/// </summary>
	public class CurrencyEditorOwner : NumericEditorOwnerBase
	{
		#region Constructor

		/// <summary>
		/// Creates an owner.
		/// </summary>
		/// <param name="control"></param>
		public CurrencyEditorOwner( UltraCurrencyEditor control ) : base( control ) 
		{ 
			// A null control is rejected here, but only after the base constructor has already
			// received it.
			if ( control == null )
				throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_3") );

			// The field comes from the base class and is cast back to UltraCurrencyEditor by
			// GetImageList.
			this.control = control;
		}

		#endregion //Constructor

		#region Base class overrides

		#region GetDataType

		/// <summary>
		/// Returns the data type type handled by this owner.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override System.Type GetDataType( object ownerContext )
		{
			// The owner always reports decimal, matching IEditType on the control, even though the
			// value it holds may be null.
			return typeof( decimal );
		}
		#endregion //GetDataType

        #region GetImageList

        /// <summary>
        /// Returns the image list that the target can use to get images that may need to be displayed in the target's element or within the embeddable editor element.
        /// </summary>
        /// <param name="ownerContext">Owner context.</param>
        /// <returns>ImageList.</returns>
        public override System.Windows.Forms.ImageList GetImageList( object ownerContext )
        {
            return ( (UltraCurrencyEditor)this.control ).ImageList;
        }

        #endregion // GetImageList

        #region IsNullable

        /// <summary>
        /// Returns true if the owner allows setting null values.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override bool IsNullable( object ownerContext )
        {
            // Null is always allowed, which the control keeps through its separate null flag
            // rather than a zero value.
            return true;
        }

        #endregion // IsNullable

        #endregion //Base class overrides
    }
}
