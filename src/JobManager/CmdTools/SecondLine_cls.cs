/*
 * Holds the three group labels for the checker blocks, defaulting to "CM", "IQ_STP" and "IQ_NX";
 * the JT list's label is "IQ_NX", and the setters can replace any label.
 */
namespace JobManager.CmdTools {
	class SecondLine_cls {
		//-----( Checkers )-------------
		private string _CheckMateCheckerLabel;
		private string _CADIQ_STP_CheckerLabel;
		private string _CADIQ_JT_CheckerLabel;
		/// <summary>
		/// Labels are set through the properties, so each backing field holds its default as soon
		/// as construction ends.
		/// </summary>
		public SecondLine_cls() {
			CheckMateCheckerLabel = "CM";
			CADIQ_STP_CheckerLabel = "IQ_STP";
			CADIQ_JT_CheckerLabel = "IQ_NX";
		}

		public string CheckMateCheckerLabel {
			get { return this._CheckMateCheckerLabel; }
			set { this._CheckMateCheckerLabel = value; }
		}
		public string CADIQ_STP_CheckerLabel {
			get { return this._CADIQ_STP_CheckerLabel; }
			set { this._CADIQ_STP_CheckerLabel = value; }
		}
		public string CADIQ_JT_CheckerLabel {
			get { return this._CADIQ_JT_CheckerLabel; }
			set { this._CADIQ_JT_CheckerLabel = value; }
		}
	}
}
