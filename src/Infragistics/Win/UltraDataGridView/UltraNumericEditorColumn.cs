using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraDataGridView
{
    /// <summary>
    /// UltraNumericEditorColumn represents a <see cref="Column"/> that uses the <see cref="Infragistics.Win.UltraWinEditors.UltraNumericEditor"/> control as the editor.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraNumericEditor.png")]
    public class UltraNumericEditorColumn : UltraMaskEditorColumn
    {
        #region Private Members
        
        /// <summary>
        /// The default Integer matches the DefaultValue attribute, so an unset column stores int
        /// values.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.NumericType numericType = UltraWinEditors.NumericType.Integer;
        
        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UltraNumericEditorColumn class.
        /// </summary>
        public UltraNumericEditorColumn()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UltraNumericEditorColumn class.
        /// </summary>
        /// <param name="container">The container to add to.</param>
        public UltraNumericEditorColumn(IContainer container)
            : base(container)
        {
        }

        #endregion Constructor	

        #region NumericType
        /// <summary>
        /// Changing this changes DefaultValueType; RefreshProperties.All makes the designer re-read
        /// the other properties.
        /// </summary>
        [LocalizedDescription("LD_UltraNumericEditor_P_NumericType")]
        [LocalizedCategory("LC_Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(Infragistics.Win.UltraWinEditors.NumericType.Integer)]
        public Infragistics.Win.UltraWinEditors.NumericType NumericType
        {
            get { return this.numericType; }
            set
            {
                if (this.numericType != value)
                {
                    // Only the field is updated; the editor is not told and nothing is dirtied.
                    this.numericType = value;
                }
            }
        }
        #endregion // NumericType	

        #region DefaultValueType

        /// <summary>
        /// Returns the value type of a column when a value type was not specified explicitly.
        /// </summary>
        protected internal override Type DefaultValueType
        {
            get
            {
                // Double maps to double, Integer to int and Decimal to decimal. Any other NumericType falls back to
                // the base type, which is string.
                switch (this.numericType)
                {
                    case UltraWinEditors.NumericType.Double:
                        return typeof(double);
                    case UltraWinEditors.NumericType.Integer:
                        return typeof(int);
                    case UltraWinEditors.NumericType.Decimal:
                        return typeof(decimal);
                }

                return base.DefaultValueType;
            }
        }

        #endregion DefaultValueType
    }
}
