/*
 * How a shape follows its cells; filter buttons use DontMoveOrSizeWithCells.
 */
namespace Infragistics.Documents.Excel.Serialization
{
	public enum ShapePositioningMode
	{
		Default,
		MoveAndSizeWithCells,
		MoveWithCells,
		DontMoveOrSizeWithCells,
	}
}
