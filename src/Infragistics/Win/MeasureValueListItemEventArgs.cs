namespace Infragistics.Win
{
	using System;
	using System.Windows.Forms;

	#region MeasureValueListItemEventArgs public class

	/// <summary>
	/// Event arguments used for the 'MeasureValueListItemEventArgs' event.
	/// </summary>
	public class MeasureValueListItemEventArgs : EventArgs
    {
		#region Private Vars

		/// <summary>
		/// The appearance cannot be replaced here, unlike DrawValueListItemEventArgs.
		/// </summary>
		private AppearanceData	    resolvedAppearance;
		private MeasureItemEventArgs measureItemEventArgs = null;
		private ValueListItem		valueListItem		 = null;
		/// <summary>
		/// Default measuring is on unless a handler sets DoDefaultMeasuring to false, in which case
		/// the handler is expected to set the size on MeasureItemEventArgs.
		/// </summary>
		private bool				doDefaultMeasuring	 = true;

		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="measureItemEventArgs">A MeasureItemEventArgs that contains the event data.</param>
		/// <param name="valueListItem">The item being drawn</param>
		/// <param name="resolvedAppearance">The resolved appearance for the item</param>
		public MeasureValueListItemEventArgs( MeasureItemEventArgs measureItemEventArgs, ValueListItem valueListItem, AppearanceData resolvedAppearance )
		{
			this.measureItemEventArgs = measureItemEventArgs;
			this.valueListItem = valueListItem;
			this.resolvedAppearance = resolvedAppearance;
		}

		#endregion // Constructor

		#region DoDefaultMeasuring

		/// <summary>
		/// Sets whether the control should do the default measuring.
		/// </summary>
		public bool DoDefaultMeasuring
		{
			get{ return this.doDefaultMeasuring; }
			set{ this.doDefaultMeasuring = value; }
		}

		#endregion // DoDefaultMeasuring

		#region ResolvedAppearance

		/// <summary>
		/// Returns the resolved appearance for the item.
		/// </summary>
        public AppearanceData ResolvedAppearance
		{
			get{ return this.resolvedAppearance; }
		}

		#endregion // ResolvedAppearance

		#region MeasureItemEventArgs
        
		/// <summary>
		/// Returns the MeasureItemEventArgs for the draw item.
		/// </summary>
		public System.Windows.Forms.MeasureItemEventArgs MeasureItemEventArgs
		{
			get{ return this.measureItemEventArgs; }
		}

		#endregion // MeasureItemEventArgs

		#region ValueListItem

		/// <summary>
		/// Returns the item being drawn.
		/// </summary>
		public ValueListItem ValueListItem
		{
			get{ return this.valueListItem; }
		}

		#endregion // ValueListItem
	}
    #endregion // MeasureValueListItemEventArgs public class
}
