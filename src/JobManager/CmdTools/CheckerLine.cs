/*
 * Two plain row records for per-checker results, each holding one checker's columns as text.
 * CheckMateChecker_csv_cls keeps Shortname, Status, Error-Count and Max-Error, and
 * CadiqChecker_csv_cls keeps those four plus Runtime. Neither type parses or validates anything:
 * counts and times stay strings exactly as assigned.
 */
namespace JobManager.CmdTools {
	/* ========================================= *
   * CheckMate CHECKER - EXECUTION STATUS LINE
	 *	 - sample :
	 *		Shortname;Status;Error-Count;Max-Error;Runtime;Level1;Level2
   *		SUPRESSION;PASS;0;50;00:01:39;27;13
	 * ========================================= */
	public class CheckMateChecker_csv_cls {
		/// <summary>
		/// Sets every column to an empty string so a freshly built record never returns null from
		/// its getters; callers fill in values afterward.
		/// </summary>
		public CheckMateChecker_csv_cls() {
			this.Shortname = "";
			this.Status = "";
			this.ErrorCount = "";
			this.MaxError = "";
		}
		public string Shortname {
			get { return this._Shortname; }
			set { this._Shortname = value; }
		}
		public string Status {
			get { return this._Status; }
			set { this._Status = value; }
		}
		/// <summary>
		/// Stored as text, so nothing here compares it with MaxError or rejects non-numeric input.
		/// </summary>
		public string ErrorCount {
			get { return this._ErrorCount; }
			set { this._ErrorCount = value; }
		}
		public string MaxError {
			get { return this._MaxError; }
			set { this._MaxError = value; }
		}
		private string _Shortname;
		private string _Status;
		private string _ErrorCount;
		private string _MaxError;
	}
	/* ========================================= *
   * CADIQ CHECKER - EXECUTION STATUS LINE
   	 *	 - sample :
	 *		Shortname;Status;Error-Count;Max-Error;Runtime
   *		SUPRESSION;PASS;0;50;00:01:39
	 * ========================================= */
	public class CadiqChecker_csv_cls {
		/// <summary>
		/// Same empty-string start as the CheckMate record, with Runtime included, so all five
		/// getters return "" until assigned.
		/// </summary>
		public CadiqChecker_csv_cls() {
			this.Shortname = "";
			this.Status = "";
			this.ErrorCount = "";
			this.MaxError = "";
			this.Runtime = "";
		}
		public string Shortname {
			get { return this._Shortname; }
			set { this._Shortname = value; }
		}
		public string Status {
			get { return this._Status; }
			set { this._Status = value; }
		}
		public string ErrorCount {
			get { return this._ErrorCount; }
			set { this._ErrorCount = value; }
		}
		public string MaxError {
			get { return this._MaxError; }
			set { this._MaxError = value; }
		}
		public string Runtime {
			get { return this._Runtime; }
			set { this._Runtime = value; }
		}
		private string _Shortname;
		private string _Status;
		private string _ErrorCount;
		private string _MaxError;
		private string _Runtime;
	}
}
