/*
 * Splits a dot-separated identifier into the eight PM0 text properties, taken in the order the
 * constructor assigns them. The constructor does all the work, and ParsingOK tells callers whether
 * all eight parts were present.
 */
using System;

using JobManager.CmdTools.Controller;


namespace JobManager.CmdTools
{
    public class JMgrDRALERIAId_cls
	{
		private bool _ParsingOK;

		private string _PM0Documentname;

		private string _PM0Type;

		private string _PM0Sheetnr;

		private string _PM0Issue;

		private string _PM0Revision;

		private string _PM0Planusage;

		private string _PM0Language;

		private string _PM0Orgparticipantname;

		public bool ParsingOK
		{
			get
			{
				return this._ParsingOK;
			}
			set
			{
				this._ParsingOK = value;
			}
		}

		public string PM0Documentname
		{
			get
			{
				return this._PM0Documentname;
			}
			set
			{
				this._PM0Documentname = value;
			}
		}

		public string PM0Issue
		{
			get
			{
				return this._PM0Issue;
			}
			set
			{
				this._PM0Issue = value;
			}
		}

		public string PM0Language
		{
			get
			{
				return this._PM0Language;
			}
			set
			{
				this._PM0Language = value;
			}
		}

		public string PM0Orgparticipantname
		{
			get
			{
				return this._PM0Orgparticipantname;
			}
			set
			{
				this._PM0Orgparticipantname = value;
			}
		}

		public string PM0Planusage
		{
			get
			{
				return this._PM0Planusage;
			}
			set
			{
				this._PM0Planusage = value;
			}
		}

		public string PM0Revision
		{
			get
			{
				return this._PM0Revision;
			}
			set
			{
				this._PM0Revision = value;
			}
		}

		public string PM0Sheetnr
		{
			get
			{
				return this._PM0Sheetnr;
			}
			set
			{
				this._PM0Sheetnr = value;
			}
		}

		public string PM0Type
		{
			get
			{
				return this._PM0Type;
			}
			set
			{
				this._PM0Type = value;
			}
		}

		public JMgrDRALERIAId_cls(string JobMgrDRALERIAId_p)
		{
			// Every property starts as an empty string, so a failed parse never leaves nulls
			// behind.
			this.ParsingOK = false;
			this.PM0Documentname = "";
			this.PM0Type = "";
			this.PM0Sheetnr = "";
			this.PM0Issue = "";
			this.PM0Revision = "";
			this.PM0Planusage = "";
			this.PM0Language = "";
			this.PM0Orgparticipantname = "";
			Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Concat("Parsing JobManager DRALERIA Id [", JobMgrDRALERIAId_p, "]"));
			try
			{
				// CR and LF are removed first so a line break doesn't end up in the last part. For
				// example, "A.B.C.D.E.F.G.H\r\n" gives PM0Documentname "A" through
				// PM0Orgparticipantname "H". Parts beyond the eighth are ignored.
				string[] strArrays = JobMgrDRALERIAId_p.Replace("\r", "").Replace("\n", "").Split(new char[] { '.' });
				// With fewer than eight parts, an index throws part-way through. Parts already
				// assigned keep their values, the rest stay empty, and the catch leaves ParsingOK
				// false. A null id throws at Replace and ends the same way.
				this.PM0Documentname = strArrays[0];
				this.PM0Type = strArrays[1];
				this.PM0Sheetnr = strArrays[2];
				this.PM0Issue = strArrays[3];
				this.PM0Revision = strArrays[4];
				this.PM0Planusage = strArrays[5];
				this.PM0Language = strArrays[6];
				this.PM0Orgparticipantname = strArrays[7];
				this.ParsingOK = true;
			}
			catch (Exception exception1)
			{
				// A failure is only logged and flagged, so callers must check ParsingOK; no
				// exception reaches them.
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Concat("Errorn on parsing MTUid [", JobMgrDRALERIAId_p, "]"));
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exception1.Message);
				this.ParsingOK = false;
			}
		}
	}
}
