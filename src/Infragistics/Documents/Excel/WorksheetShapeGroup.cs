#region Using directives



#endregion // Using directives

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A collection of shapes that have been grouped together.
	/// </summary>
	public class WorksheetShapeGroup : WorksheetShapeGroupBase
	{
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="WorksheetShapeGroup"/>
        /// </summary>
        public WorksheetShapeGroup()
        {
        }

        /// <summary>
        /// Forwards the loading flag to WorksheetShapeGroupBase. The public constructor takes the
        /// base's parameterless constructor instead.
        /// </summary>
        internal WorksheetShapeGroup( bool loading )
            : base( loading )
		{
		}
        #endregion //Constructor
    }
}
