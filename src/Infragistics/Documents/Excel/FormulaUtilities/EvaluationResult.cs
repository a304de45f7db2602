namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// The outcome of evaluating the tokens of a formula with a token evaluator: the result when the tokens
	/// made a whole expression, else the index of the token where they stopped making one (null when the
	/// tokens ended without a single result).
	/// </summary>
	internal struct EvaluationResult<T>
	{
		private readonly bool completed;
		private readonly T result;
		private readonly ushort? invalidTokenOffset;

		public EvaluationResult( T result )
		{
			this.completed = true;
			this.result = result;
			this.invalidTokenOffset = null;
		}

		public EvaluationResult( ushort? invalidTokenOffset )
		{
			this.completed = false;
			this.result = default( T );
			this.invalidTokenOffset = invalidTokenOffset;
		}

		public bool Completed
		{
			get { return this.completed; }
		}

		public T Result
		{
			get { return this.result; }
		}

		public ushort? InvalidTokenOffset
		{
			get { return this.invalidTokenOffset; }
		}
	}
}
