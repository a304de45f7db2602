using System;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Our version of a DataView row so we have more control over things when DataValue classes
    /// are not present.  These DataValue classes end up in the textbox and they throw exceptions
    /// when things are not quite right.
    /// </summary>
    internal class FilterConditionRow
    {
        object compOperator;
        object compOperand;

        internal FilterConditionRow() { }

        // set up a get() - we don't want this to be set to null, it may be used in a cbo for the type
        public object Operator
        {
            get
            {
                // Null comes back as DBNull.Value so a bound combo never gets a null.
                return this.compOperator == null ? System.DBNull.Value : this.compOperator;
            }
            set
            {
                this.compOperator = value;

                if ( this.compOperator != null && false == this.compOperator is FilterComparisionOperator )
                {
                    try
                    {
                        // Strings and other values are turned into the enum by name; when parsing
                        // fails the raw value stays, and ValidateInput then skips that row.
                        this.compOperator = ( FilterComparisionOperator ) Enum.Parse( typeof( FilterComparisionOperator ), this.compOperator.ToString( ) );
                    }
                    catch ( Exception )
                    {        
                    }
                }
            }
        }

        // set up a get() - we don't want this to be set to null, it may be used in a cbo for the type
        public object Operand
        {
            get
            {
                return this.compOperand == null ? System.DBNull.Value : this.compOperand;
            }

            set
            {
                // If a column is used as operand, resolve it into a ColumnValueListDataValue 
                // object.
                //
                this.compOperand = value;

                if (this.compOperand is UltraGridColumn)
                    this.compOperand = new ColumnValueListDataValue((UltraGridColumn)this.compOperand);
            }
        }
    }

    /// <summary>
    ///   An empty string - a ui framework value in the cbo
    /// </summary>
    internal class EmptyStringClass
    {
        private static EmptyStringClass val;

        internal EmptyStringClass() { }

        public static EmptyStringClass Value
        {
            get
            {
                // Lazy singleton, not thread safe; two threads can each make an instance, and
                // since Equals is not overridden they would not compare equal.
                if (val == null)
                    val = new EmptyStringClass();

                return val;
            }
        }

        public override String ToString()
        {
            return ResourceStrings.GetString("RowFilterDialogEmptyTextItem");
        }
    }

    /// <summary>
    ///   Absence of any data in a cell. Special framework marker.
    ///   Use this to detect which row filter has been set to "(Blanks)"
    /// </summary>
    [Serializable()]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class BlanksClass
    {
        private static BlanksClass val;

        internal BlanksClass() { }

        /// <summary>
        /// Shared accessor returns an instance of the special value Blanks
        /// </summary>
        public static BlanksClass Value
        {
            get
            {
                if (val == null)
                    val = new BlanksClass();

                return val;
            }
        }

        /// <summary>
        /// Returns the display text of this special value. The display text is the localized version
        /// of the Blanks keyword.
        /// </summary>
        public override String ToString()
        {
            return UltraGridBand.FilterBlanks;
        }

        /// <summary>
        /// Overridden.
        /// </summary>
		public override int GetHashCode( )
		{
			// Every instance hashes alike and Equals checks only the type, so any BlanksClass,
			// including a deserialized copy, matches Value.
			return 0;
		}

        /// <summary>
        /// Overridden.
        /// </summary>
		public override bool Equals( object o )
		{
			return o is BlanksClass;
		}
    }

    /// <summary>
	/// NonBlanks class similar to Blanks. Use this to detect 
	/// which row filter has been set to "(NonBlanks)"
	/// </summary>
    [Serializable()]
    internal class NonBlanksClass
    {
        private static NonBlanksClass val;

        internal NonBlanksClass() { }

        /// <summary>
        /// Shared accessor returns an instance of the special value NonBlanks
        /// </summary>
        public static NonBlanksClass Value
        {
            get
            {
                if (val == null)
                    val = new NonBlanksClass();

                return val;
            }
        }

        /// <summary>
        /// Returns the display text of this special value. The display text is the localized version
        /// of the NonBlanks keyword.
        /// </summary>
        public override String ToString()
        {
            return UltraGridBand.FilterNonBlanks;
        }

        /// <summary>
        /// Overridden.
        /// </summary>
		public override int GetHashCode( )
		{
			// Constant hash with type-only Equals, so all instances act as one value after
			// serialization; -1 also keeps it apart from BlanksClass's 0.
			return -1;
		}

        /// <summary>
        /// Overridden.
        /// </summary>
		public override bool Equals( object o )
		{
			return o is NonBlanksClass;
		}
    }

    /// <summary>
    ///   Absence of any data in a cell. Special framework marker.
    /// </summary>
    internal class DBNullClass
    {
        private static DBNullClass val;

        internal DBNullClass() { }

        public static DBNullClass Value
        {
            get
            {
                if (val == null)
                    val = new DBNullClass();

                return val;
            }
        }

        public override String ToString()
        {
            // Display text only; unlike the Blanks markers this class does not override Equals, so
            // only the same instance compares equal.
            return ResourceStrings.GetString("RowFilterDialogDBNullItem");
        }
    }
}
