namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The position of a value in an array: its column (X) and row (Y).
	/// </summary>
	internal struct ArrayValueContext
	{
		public readonly int X;
		public readonly int Y;

		public ArrayValueContext( int x, int y )
		{
			this.X = x;
			this.Y = y;
		}
	}
}
