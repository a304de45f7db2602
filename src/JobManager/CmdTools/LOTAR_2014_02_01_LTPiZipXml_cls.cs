/*
 * Collects name/value leaves into a three-level tree of AIPSection_cls, AIPSubSection_cls and
 * LtContent_cls, and writes it as an indented XML file. Add finds or creates the section and
 * subsection by name and appends one leaf, so repeated calls group values under shared elements in
 * first-seen order. LtPiXmlFileWrite then walks the tree and writes an AIPSections root with one
 * element per section, subsection and leaf. On a write failure it records result code 200 and an
 * [LtZipGen:ERR] tag on the shared ObjectData_cls and writes an error log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools
{
	public class LOTAR_2014_02_01_LTPiZipXml_cls
	{
		//=======================================================================//
		#region "Variables"
		//=======================================================================//

		private List<AIPSection_cls> _AIPSections;
		//=======================================================================//

		#endregion "Variables"
		//=======================================================================//





		//=======================================================================//
		#region "Constructors"
		//=======================================================================//

		public LOTAR_2014_02_01_LTPiZipXml_cls()
		{
			// Starts empty; sections appear only through Add.
			AIPSections = new List<AIPSection_cls>();
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Constructors"
		//=======================================================================//









		//=======================================================================//
		#region "Properties"
		//=======================================================================//

		public List<AIPSection_cls> AIPSections
		{
			get { return _AIPSections; }
			set { _AIPSections = value; }
		}
		//=======================================================================//

		#endregion "Properties"
		//=======================================================================//









		//=======================================================================//
		#region "Methods"
		//=======================================================================//

		public void Add(string aipSection_p, string aipSubSection_p, string LtContentName_p, string LtContentValue_p)
		{

			// Positions found by the lookup below; each is read only when its matching Exist flag
			// is true.
			bool aipSectionExist = false;
			int lAipSectionPos = 0;
			bool aipSubSectionExist = false;
			int addAipSubSectionPos = 0;

			//Underscore sonst geht der XMLALL-Import nicht.
			aipSection_p = aipSection_p.Replace(" ", "_");
			aipSubSection_p = aipSubSection_p.Replace(" ", "_");
			LtContentName_p = LtContentName_p.Replace(" ", "_");


			int cnt = 0;
			// Names are compared with exact, case-sensitive equality after the underscore
			// replacement, and only the first matching section and subsection are used. Example:
			// after Add("A B","S","N","1"), a call to Add("A B","S","M","2") finds section 0 and
			// subsection 0 and appends M beside N.
			foreach (AIPSection_cls AIPSection in AIPSections) {
				if (AIPSection.Name.Equals(aipSection_p)) {
					aipSectionExist = true;
					lAipSectionPos = cnt;

					int cnt2 = 0;
					foreach (AIPSubSection_cls aipSubSection in AIPSection.AIPSubSections) {
						if (aipSubSection.Name.Equals(aipSubSection_p)) {
							aipSubSectionExist = true;
							addAipSubSectionPos = cnt2;
							break;
						}
						cnt2 += 1;
					}
					break;
				}
				cnt += 1;
			}

			// All three objects are built on every call, but the new section and subsection are
			// linked into the tree only when the lookup found none to reuse.
			LtContent_cls LtContent = new LtContent_cls(LtContentName_p, LtContentValue_p);
			AIPSubSection_cls AIPSubSection = new AIPSubSection_cls(aipSubSection_p);
			AIPSection_cls AIPSection_1 = new AIPSection_cls(aipSection_p);

			//AIPSECTION ist nicht vorhandne
			if (!aipSectionExist) {
				AIPSubSection.LtContents.Add(LtContent);
				AIPSection_1.AIPSubSections.Add(AIPSubSection);
				AIPSections.Add(AIPSection_1);
			//AIPSECTION vorhanden und SubSection ist NICHT vorhanden
			} else if (aipSectionExist & !aipSubSectionExist) {
				AIPSubSection.LtContents.Add(LtContent);
				AIPSections[lAipSectionPos].AIPSubSections.Add(AIPSubSection);
			//AIPSECTION vorhanden und SubSection ist vorhanden
			} else if (aipSectionExist & aipSubSectionExist) {
				// Existing subsection: the leaf is appended, so duplicate content names are kept
				// as separate entries and written as repeated elements.
				AIPSections[lAipSectionPos].AIPSubSections[addAipSubSectionPos].LtContents.Add(LtContent);
			}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		private string ForbiddenXmlCharReplace(string value_p)
		{
			return value_p.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public void LtPiXmlFileWrite(string xmlFile_DPNE_p, string sip_DP_p, string errorLog_DPNE_p, ref ObjectData_cls objectData_obj_p)
		{
			try {
				// Any existing file is removed first, so the output holds only this tree.
				if (File.Exists(xmlFile_DPNE_p)) {
					File.Delete(xmlFile_DPNE_p);
				}

				XmlWriterSettings XmlWriter_Obj = new XmlWriterSettings();
				XmlWriter_Obj.Indent = true;

				// Section, subsection and content names are used directly as element names, so
				// XmlWriter throws on one that is not a valid XML name and control lands in the
				// catch below; WriteElementString escapes the values.
				using (XmlWriter XmlWriter = XmlWriter.Create(xmlFile_DPNE_p, XmlWriter_Obj)) {
					//--------------------------------------------------
					//START OF DOCUMENT
					//--------------------------------------------------
					XmlWriter.WriteStartDocument();

					//--------------------------------------------------
					//START Main Element
					//--------------------------------------------------
					XmlWriter.WriteStartElement("AIPSections");

					// Sections, subsections and leaves are written in list order, which is the
					// order in which Add first saw them.
					foreach (AIPSection_cls AIPSection in AIPSections) {
						//--------------------------------------------------
						//START AIPSECTION
						//--------------------------------------------------
						XmlWriter.WriteStartElement(AIPSection.Name);

						foreach (AIPSubSection_cls AIPSubSection in AIPSection.AIPSubSections) {
							//--------------------------------------------------
							//START AIPSUBSECTION IF NOT EMPTY
							//--------------------------------------------------
							if (!AIPSubSection.Name.Equals("")) {
								XmlWriter.WriteStartElement(AIPSubSection.Name);
							}

							foreach (LtContent_cls ltContent in AIPSubSection.LtContents) {
								//--------------------------------------------------
								//START LtContent
								//--------------------------------------------------
								XmlWriter.WriteElementString(ltContent.Name, ltContent.Value);
								//--------------------------------------------------
								//END LtContent
								//--------------------------------------------------
							}

							if (!AIPSubSection.Name.Equals("")) {
								//--------------------------------------------------
								//END AIPSUBSECTION IF NOT EMPTY
								//--------------------------------------------------
								XmlWriter.WriteEndElement();
							}
						}
						//--------------------------------------------------
						//END AIPSECTION
						//--------------------------------------------------
						XmlWriter.WriteEndElement();
					}
					//--------------------------------------------------
					//END of Main Element
					//--------------------------------------------------
					XmlWriter.WriteEndElement();

					//--------------------------------------------------
					//END OF DOCUMENT
					//--------------------------------------------------
					XmlWriter.WriteEndDocument();
				}
			} catch (Exception ex) {
				// Write failures use code 200, where the template reader uses 300; the
				// [LtZipGen:...] tag is replaced or appended the same way.
				objectData_obj_p.ProcessData_Obj.ProcessResultCode = "200";
				Regex regex_obj = new Regex("\\[LtZipGen:.*?\\]");
				string newProceResultMsg = "[LtZipGen:ERR]";
				if (regex_obj.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg)) {
					objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex_obj.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, newProceResultMsg);
				} else {
					objectData_obj_p.ProcessData_Obj.ProcessResultMsg += newProceResultMsg;
				}

				// The failure also goes to the error log, with the XML path and the exception
				// message.
				LOTAR_2014_02_01_LTIngest_TC.ErrorLogFileWrite_shared(errorLog_DPNE_p, sip_DP_p, ref objectData_obj_p, "Exception on writing the xml file: " + xmlFile_DPNE_p + Environment.NewLine + ex.Message);
			}
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Methods"
		//=======================================================================//

	}
}
