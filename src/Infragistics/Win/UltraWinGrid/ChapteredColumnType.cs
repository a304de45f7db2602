/*
 * Declares an empty internal class with no fields or methods.
 */
namespace Infragistics.Win.UltraWinGrid
{
	internal class ChapteredColumnType
	{
	}
}
