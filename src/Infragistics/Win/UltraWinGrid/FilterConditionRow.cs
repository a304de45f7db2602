using System;

namespace Infragistics.Win.UltraWinGrid
{
    // For the Excel style row filters, this class keeps track of the
    // row filters information.
    //
    internal class FilterConditionRow
    {
        private object compOperator = null;
        private object compOperand = null;

        internal FilterConditionRow()
        {
        }

        public object Operator
        {
            get
            {
                // Need to return something non null even when not set so it works
                // with data binding and propertygridedit. Data binding because
                // otherwise it would issue a metadata operation on the Operator property.
                // propertygridedit because it assigns to a non-null string value,
                // therefore it tries to convert System.DBNull.Value to string
                // which errors out if Operator property returned null.
                //
                if (null == this.compOperator)
                    return System.DBNull.Value;

                return this.compOperator;
            }
            set
            {
                compOperator = value;

                // The designer that allows selecting the operators can store operators as the string.
                // Added support for that.
                //
                if ( null != compOperator && ! ( compOperator is FilterComparisionOperator ) )
                {
                    try
                    {
                        compOperator = (FilterComparisionOperator)Enum.Parse(
                            typeof( FilterComparisionOperator ), compOperator.ToString() );
                    }
                    catch ( Exception )
                    {
                    }
                }
            }
        }
        
        public object Operand
        {
            get
            {
                // Need to return something non null even when not set so it works
                // with data binding. Otherwise it would issue a metadata operation
                // on the Operand property.
                //
                if (null == this.compOperand)
                    return System.DBNull.Value;

                return this.compOperand;
            }
            set
            {
                // Storing null makes the getter return DBNull.Value, not null.
                compOperand = value;

                // If the user assigns a column to the Operand, then set the Operand to
                // a new ColumnValueListDataValue since it requires special treatment.
                //
                if ( compOperand is UltraGridColumn )
                    compOperand = new ColumnValueListDataValue( (UltraGridColumn)compOperand );
            }
        }
    }
}
