using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using VALSALOR.Tools;

namespace JobManagerResultSections
{
	[Serializable()]
	public class ResultSec_cls
	{

		// #########################
		#region private Fields
		// #########################

		private string _Key;
		private string _KeyExt;
		private Boolean _Activ;
		private bool _isExtMsg;
		private String _SecDescrFull;
		private string _SecDescShort;
		private string _SecGroup;
		private string ResCode_lp;
		private string _ResCodeOnError;
		private Boolean _ResHasWRN;
		private String _ResMsg;
		private String _ResLink;
		private System.Text.StringBuilder _ResMsgExtendet;
		private string _TextLineCur_StartsWith_Key;

		#endregion

		// #################
		#region Constructor
		// #################

		/// <summary>
		/// Default Constuctor
		/// </summary>
		public ResultSec_cls()
		{
			// Set Default Values
			// -------------------
			Activ = true;
			isExtMsg = false;
			ResCode_lp = "";
			ResMsgExtendet = new System.Text.StringBuilder();
			TextLineCur_StartsWith_Key = "";
			// ResetToDefaultValues runs after the builder is created because it calls Clear on it,
			// and it overwrites the "" code with "-1".
			ResetToDefaultValues();
		}

		/// <summary>
		/// Default Contructor with dedicated Key
		/// </summary>
		/// <param name="SecKey_p">the key for the tag</param>
		public ResultSec_cls(String SecKey_p)
		{
			// Set Default Values
			// -------------------
			Activ = true;
			isExtMsg = false;
			ResCode_lp = "";
			ResMsgExtendet = new System.Text.StringBuilder();
			TextLineCur_StartsWith_Key = "";
			ResetToDefaultValues();
			Key = SecKey_p;
		}

		/// <summary>
		/// Default Contructor
		/// </summary>
		/// <param name="SecKey_p"></param>
		/// <param name="SecDescrFull_p"></param>
		/// <param name="ResCodeDefault_p"></param>
		/// <param name="ResCodeOnError_p"></param>
		public ResultSec_cls(String SecKey_p, String SecDescrFull_p, String ResCodeDefault_p, String ResCodeOnError_p)
		{
			// Set Default Values
			// -------------------
			Activ = true;
			isExtMsg = false;
			ResCode_lp = "";
			ResMsgExtendet = new System.Text.StringBuilder();
			TextLineCur_StartsWith_Key = "";
			ResetToDefaultValues();
			// ##############

			Key = SecKey_p;
			SecDescrFull = SecDescrFull_p;
			// ResCodeOnError_p replaces the "" set by the reset.
			ResCodeOnError = ResCodeOnError_p;
			ResCode = ResCodeDefault_p;
		}

		public ResultSec_cls(String SecKey_p, String SecDescrShort_p, String SecDescrFull_p, String ResCodeDefault_p, String ResCodeOnError_p)
			: this(SecKey_p, SecDescrFull_p, ResCodeDefault_p, ResCodeOnError_p)
		{
			SecDescShort = SecDescrShort_p;
		}

		/// <summary>
		/// This constructor skips ResetToDefaultValues, so ResCodeOnError, SecGroup and the other
		/// reset fields stay null instead of "", and the code comes only from ResCodeDefault_p.
		/// </summary>
		public ResultSec_cls(String SecKey_p, String ResCodeDefault_p, String ResMsg_p, Boolean ResHasWRN_p)
		{
			// Set Default Values
			// -------------------
			Activ = true;
			isExtMsg = false;
			ResCode_lp = "";
			ResMsgExtendet = new System.Text.StringBuilder();
			TextLineCur_StartsWith_Key = "";
			// ##############

			Key = SecKey_p;
			ResCode = ResCodeDefault_p;
			ResMsg = ResMsg_p;
			ResHasWRN = ResHasWRN_p;
		}

		#endregion

		// #######################
		#region Default Props Set
		// #######################

		/// <summary>
		/// Set all Properties to their Default Values.
		/// </summary>
		public void ResetToDefaultValues()
		{
			// "-1" is neither "0" nor empty, so a freshly reset section reads as not OK until
			// SetDefaultOk or another code is set.
			ResCode = "-1";
			this.ResCodeOnError = "";
			this.ResMsg = "np";
			ResHasWRN = false;
			ResMsgExtendet.Clear();
			// SecGroup is cleared only when it holds text, so a null group stays null.
			if (!string.IsNullOrEmpty(this.SecGroup))
			{
				this.SecGroup = "";
			}
		}

		/// <summary>
		/// Set all Properties to their Default Values.
		/// But set ErrorCode to user ResCode_p
		/// </summary>
		/// <param name="ResCode_p">Set Error Code to ...</param>
		public void ResetToDefaultValues(string ResCode_p)
		{
			ResetToDefaultValues();
			ResCode = ResCode_p;
		}

		/// <summary>
		/// Set all Properties to their Default Values.
		/// But set ErrorCode to user ResCode_p
		/// </summary>
		/// <param name="ResCode_p">Set Error Code to ...</param>
		/// <param name="ResMsg_p">(optional)Set Error Message to ...</param>
		public void ResetToDefaultValues(string ResCode_p, string ResMsg_p)
		{
			ResetToDefaultValues();
			ResCode = ResCode_p;
			ResMsg = ResMsg_p;
		}


		#endregion

		// #############################
		#region Properties - public
		// #############################

		/// <summary>
		/// Represents the Keyname of the result tag.
		/// </summary>
		public String Key
		{
			get { return _Key; }
			set { _Key = value; }
		}

		/// <summary>
		/// Represents an optional Keyname of the result tag.
		/// </summary>
		public String KeyExt
		{
			get { return _KeyExt; }
			set { _KeyExt = value; }
		}

		/// <summary>
		/// Represents the Keyname of the result tag.
		/// </summary>
		public String KeyOut
		{
			get
			{
				// A null KeyExt concatenates as empty, so KeyOut equals Key until an extension is
				// set.
				return this.Key + this.KeyExt;
			}
		}

		/// <summary>
		/// Represents if the Result section is active and will create XML.
		/// </summary>
		public Boolean Activ
		{
			get { return _Activ; }
			set { _Activ = value; }
		}

		/// <summary>
		/// Defines if the result section content will be represented in JobServerMsg of TC, but not in logfile or XML.
		/// </summary>
		[XmlElement("isExtMsg")]
		public bool isExtMsg
		{
			get { return _isExtMsg; }
			set { _isExtMsg = value; }
		}

		/// <summary>
		/// Represents if entire result section will NOT be create in, XML or JobserverMessage
		/// </summary>
		public bool NotInEntireResults
		{
			get
			{
				// Inactive sections and extended-message sections are both excluded from the full
				// results.
				if ((!Activ) || (isExtMsg))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Description of a result sec to be used in Execution reports.
		/// </summary>
		public String SecDescrFull
		{
			get { return _SecDescrFull; }
			set { _SecDescrFull = value; }
		}

		/// <summary>
		/// Short Description of a result sec to be used in Execution reports.
		/// </summary>
		public string SecDescShort
		{
			get { return _SecDescShort; }
			set { _SecDescShort = value; }
		}

		public string SecGroup
		{
			get { return _SecGroup; }
			set { _SecGroup = value; }
		}

		/// <summary>
		/// Default Exit Code for result section. Will be use only for "OK" Status. Otherwise ErrorCode will be used!
		/// </summary>
		///         
		[XmlElement("Code")]
		public String ResCode
		{
			get
			{
				// A non-"0" stored code is reported as ResCodeOnError whenever that is set, so
				// setting ResCode to "5" with ResCodeOnError "E1" reads back "E1", and "0" always
				// reads back as "0".
				if ((string.CompareOrdinal(ResCode_lp, "0") != 0) && (!string.IsNullOrEmpty(this.ResCodeOnError)))
				{
					return ResCodeOnError;
				}
				else
				{
					return ResCode_lp;
				}
			}
			set
			{
				ResCode_lp = value;
			}
		}

		/// <summary>
		/// Set a customized Default Result Code string &lt;KeyName&gt;SepChar_p&lt;ResultCode&gt;
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("ResCodeWithSecKeySet")]
		public string this[string SepChar_p = "-"]
		{
			set
			{
				// The composed code is stored as the raw code, so "-" with key "A" and value "12"
				// stores "A-12", which then reads as ResCodeOnError if one is set.
				this.ResCode = KeyOut + SepChar_p + value;
			}
		}

		/// <summary>
		/// Default Exit Code for result section.
		/// </summary>
		[XmlElement("CodeOnErr")]
		public String ResCodeOnError
		{
			get { return _ResCodeOnError; }
			set { _ResCodeOnError = value; }
		}

		/// <summary>
		/// returns a string in format &lt;SectionKeyName&gt;SepChar_p&lt;ResultCode&gt;
		/// if everything was ok (ResCode=="0")  &lt;ResCode&gt; will be ist OK.
		/// otherwise &lt;SectionKeyName&gt;SepChar_p&lt;ResultCode&gt;.
		/// </summary>
		public String ResCodeWithSecKey(Char SepChar_p = ':')
		{
			string lsAuxString = "0";
			// Reading ResCode throws when the resolved code is null, and a code already prefixed
			// with the key is returned unchanged only if it is OK without warning; otherwise the
			// key is added again below.
			if (ResCode.StartsWith(this.Key))
			{
				lsAuxString = string.Format("{0}", ResCode);
			}
			// An OK result without a warning yields "0"; any other state yields key, separator and
			// code, e.g. "SEC:EX-5".
			if (ResOk == false)
			{
				lsAuxString = string.Format("{0}{1}{2}", Key, SepChar_p, ResCode);
			}
			if ((ResOk) && (ResHasWRN == true))
			{
				lsAuxString = string.Format("{0}{1}{2}", Key, SepChar_p, ResCode);
			}
			return lsAuxString;
		}

		/// <summary>
		/// Returns true if a warning occured in underlying section.
		/// </summary>
		[XmlElement("WRN")]
		public Boolean ResHasWRN
		{
			get { return _ResHasWRN; }
			set { _ResHasWRN = value; }
		}

		/// <summary>
		/// Default Exit Message for result section. Will be use only for "OK" Status. Otherwise ErrorMessage will be used!
		/// </summary>        
		[XmlElement("MSG")]
		public string ResMsg
		{
			get { return _ResMsg; }
			set { _ResMsg = value; }
		}

		/// <summary>
		/// additional Link for a documentation if necesseary!
		/// </summary>
		[XmlElement("LNK")]
		public String ResLink
		{
			get { return _ResLink; }
			set { _ResLink = value; }
		}

		/// <summary>
		/// StringBuilder to save extendet/additional Information
		/// </summary>
		[XmlElement("MSGExt")]
		public System.Text.StringBuilder ResMsgExtendet
		{
			get { return _ResMsgExtendet; }
			set { _ResMsgExtendet = value; }
		}

		/// <summary>
		/// i.e. $$RESULT_BASE$$ContextApp
		/// </summary>
		[XmlIgnore]
		public string TextLineCur_StartsWith_Key
		{
			get { return _TextLineCur_StartsWith_Key; }
			set { _TextLineCur_StartsWith_Key = value; }
		}

		#endregion

		// ##################
		#region Read Access
		// ##################

		/// <summary>
		/// Return true if the result status ist ok - i.e. ReturnCode = 0.
		/// </summary>
		public Boolean ResOk
		{
			get
			{
				// The check uses the resolved code, so a stored "0" is always OK regardless of
				// ResCodeOnError.
				if (string.CompareOrdinal(ResCode, "0") == 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// returns the evaluated Message (SecKey:ResMsg)
		/// </summary>
		public String ResMsgEvaluated
		{
			get
			{
				// KeyOut includes KeyExt, while the state-tagged message below uses Key only.
				return String.Format("[{0}:{1}]", KeyOut, ResMsg);
			}
		}

		/// <summary>
		/// returns the evaluayed Message (SecKey:State:ResMsg) 
		/// </summary>
		public String ResMsgEvaluated_SecKey_OK_WRN_ERR_ResMsg
		{
			get
			{
				// An error is reported as ERR even when a warning is also set; WRN applies only to
				// OK results.
				if (ResOk == false)
				{
					return String.Format("[{0}:ERR:{1}]", Key, ResMsg);
				}
				else if ((ResOk == true) && (ResHasWRN == true))
				{
					return String.Format("[{0}:WRN:{1}]", Key, ResMsg);
				}
				else
				{
					return String.Format("[{0}:OK:{1}]", Key, ResMsg);
				}
			}
		}

		#endregion

		// #########################
		#region Void ResultHandling
		// #########################

		/// <summary>
		/// Set the result section to OK. ResMsg and ResCode will be set automaticaly. Opt $SetWRN_p wil set the WRN-information.
		/// </summary>
		public void SetDefaultOk(Nullable<bool> SetWRN_p = null)
		{
			this.ResCode = "0";
			this.ResMsg = "OK";
			// Null leaves the existing warning flag untouched, while false clears it.
			if (SetWRN_p != null)
			{
				this.ResHasWRN = (bool)SetWRN_p;
			}
		}

		public void SetDefaultException(Exception ex_p)
		{
			// The exception HResult gives codes such as "EX--2146233088"; being non-"0" it marks
			// the section as not OK.
			ResCode = string.Format("EX-{0}", ex_p.HResult);
			ResMsg = string.Format("{0}", ex_p.Message.Trim());
		}

		/// <summary>
		/// Copy ResCodeOnError to ResCode!
		/// </summary>
		public void ResCode_SetTo_ResCodeOnError()
		{
			// With an empty ResCodeOnError the code becomes "", which is not OK.
			this.ResCode = this.ResCodeOnError;
		}

		/// <summary>
		/// Copy Data from another instance of same type.
		/// </summary>
		/// <param name="ResultSecCopyDataFrom_Obj_p"></param>
		public void CopyResultData(ResultSec_cls ResultSecCopyDataFrom_Obj_p)
		{
			ResultSec_cls RSObjFrom_p = ResultSecCopyDataFrom_Obj_p;
			// The source's resolved code is copied as the raw code, while this instance keeps its
			// own ResCodeOnError and warning flag.
			this.ResCode = RSObjFrom_p.ResCode;
			this.ResMsg = RSObjFrom_p.ResMsg;
			this.ResLink = RSObjFrom_p.ResLink;
			ResMsgExtendet.Clear();
			// The content is copied into this builder rather than sharing the source instance.
			ResMsgExtendet.Append(RSObjFrom_p.ResMsgExtendet);
		}

		public override string ToString()
		{
			String lsRetVal = string.Format("[{0}][RCode:{1}][RMsg:{2}][HasWRN:{3}][isExtMsg:{4}][RMsgExt:{5}]"
				, Key, ResCode, ResMsg
				, VALSALOR.Tools.JF_Tools.BoolToTxt(ResHasWRN, 
					  VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo,
					  VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default)
				, VALSALOR.Tools.JF_Tools.BoolToTxt(isExtMsg, 
					  VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo,
					  VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default)
				, ResMsgExtendet.ToString()
				);

			return lsRetVal;
		}

		/// <param name="CopyResults_p">if true result msg and error code and wrn will be copied</param>
		public ResultSec_cls Clone(bool CopyResults_p)
		{
			// The default constructor resets the results, so without CopyResults_p the clone has
			// code "-1" and message "np"; KeyExt and ResLink are never copied.
			ResultSec_cls lClone = new ResultSec_cls();
			lClone.Activ = Activ;
			lClone.SecDescrFull = SecDescrFull;
			lClone.SecDescShort = SecDescShort;
			lClone.SecGroup = SecGroup;
			lClone.Key = Key;
			lClone.TextLineCur_StartsWith_Key = TextLineCur_StartsWith_Key;
			lClone.isExtMsg = isExtMsg;
			if (CopyResults_p)
			{
				// The resolved code is copied, and ResCodeOnError is copied as well so the clone
				// reads the same code.
				lClone.ResCode = ResCode;
				lClone.ResCodeOnError = ResCodeOnError;
				lClone.ResHasWRN = ResHasWRN;
				lClone.ResMsg = ResMsg;
				lClone.ResMsgExtendet.Append(ResMsgExtendet);
			}
			return lClone;
		}

		#endregion

	}

}
