/*
 * Holds the parsed count column of one template line: a number and whether more matches than that
 * number are allowed. LtPiTemplateCountParse fills it from text such as "2" or "2+", and each
 * LTPiTemplateEntry_cls holds one.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
	public class LTPiEntrieCount_cls
	{
		//=======================================================================//
		#region "Variables"
		//=======================================================================//

		private int _value;
		/// <summary>
		/// True when the count text ended in one or more + signs.
		/// </summary>
		private bool _moreFilesPossible;
		//=======================================================================//

		#endregion "Variables"
		//=======================================================================//




		//=======================================================================//
		#region "Constructors"
		//=======================================================================//

		public LTPiEntrieCount_cls()
		{
			// These defaults stand until a count is parsed; a failed TryParse also leaves value at
			// 0.
			value = 0;
			moreFilesPossible = false;
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Constructors"
		//=======================================================================//









		//=======================================================================//
		#region "Properties"
		//=======================================================================//

		public int value
		{
			get { return _value; }
			set { _value = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public bool moreFilesPossible
		{
			get { return _moreFilesPossible; }
			set { _moreFilesPossible = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Properties"
		//=======================================================================//

	}
}
