using System.Drawing;

namespace Infragistics.Win.Misc
{
	using Infragistics.Win;
    using Infragistics.Win.Layout;

	/// <summary>
	/// An element that defines where an empty tile area exists within the tile container.
    /// </summary>
    internal class EmptyTileAreaLayoutConstraint : IGridPositionLayoutConstraint
    {
        /// <summary>
        /// Fixed at construction; this constraint never changes its cell.
        /// </summary>
        private int column;
        private int row;

        /// <summary>
        /// Creates an instance of empty tile area layout constraint.
        /// </summary>
        /// <param name="position">Represents the empty tile area position</param>
        public EmptyTileAreaLayoutConstraint(Point position)
        {
            // X is taken as the column and Y as the row, so the point holds grid coordinates.
            this.column = position.X;
            this.row = position.Y;
        }       
        #region Properties
        /// <summary>
        /// This returns the starting column for this constraint.
        /// </summary>
        public int Column 
        { 
            get 
            { 
            	return this.column; 
            } 
        }

        /// <summary>
        /// This returns the starting row for this constraint.
        /// </summary>
        public int Row 
        { 
            get 
            { 
            	return this.row; 
            } 
        }

        #endregion // Properties.
    }
}
