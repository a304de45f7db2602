namespace Infragistics.Documents.Excel
{
	// The members of the workbook that the formula and calculation code uses.
	public partial class Workbook
	{
		private DateSystem dateSystem = DateSystem.From1900;

		// ECMA-376 Part 1 §18.2.2 calcPr: calcMode "auto", iterate false, iterateCount 100, iterateDelta 0.001.
		private CalculationMode calculationMode = CalculationMode.Automatic;
		private bool iterativeCalculationsEnabled;
		private int maxRecursionIterations = 100;
		private double maxChangeInIteration = 0.001;

		/// <summary>
		/// Gets or sets the date system of the workbook: the day its serial date numbers count from
		/// (ECMA-376 Part 1, workbookPr date1904).
		/// </summary>
		public DateSystem DateSystem
		{
			get { return this.dateSystem; }
			set { this.dateSystem = value; }
		}

		/// <summary>
		/// Gets or sets when formulas are calculated: after every change, after every change except in data tables, or
		/// only when asked.
		/// </summary>
		public CalculationMode CalculationMode
		{
			get { return this.calculationMode; }
			set { this.calculationMode = value; }
		}

		/// <summary>
		/// Gets or sets whether formulas that refer to themselves (circular references) are calculated by iteration.
		/// </summary>
		public bool IterativeCalculationsEnabled
		{
			get { return this.iterativeCalculationsEnabled; }
			set { this.iterativeCalculationsEnabled = value; }
		}

		/// <summary>
		/// Gets or sets the most iterations of a circular calculation.
		/// </summary>
		public int MaxRecursionIterations
		{
			get { return this.maxRecursionIterations; }
			set { this.maxRecursionIterations = value; }
		}

		/// <summary>
		/// Gets or sets the change of a value below which the iterations of a circular calculation stop.
		/// </summary>
		public double MaxChangeInIteration
		{
			get { return this.maxChangeInIteration; }
			set { this.maxChangeInIteration = value; }
		}
	}
}
