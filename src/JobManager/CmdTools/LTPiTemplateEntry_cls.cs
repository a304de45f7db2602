/*
 * Holds one parsed line of the template file: presence, count, PiTypeEnum type, search pattern
 * with placeholders already filled, section, subsection, content name and optional info.
 * LtPiTemplateParse creates one for each usable line and sets these properties from the semicolon
 * columns in that order.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using JobManager.CmdTools;

namespace JobManager.CmdTools
{
	public class LTPiTemplateEntry_cls
	{
		//=======================================================================//
		#region "Variables"
		//=======================================================================//

		private string _presence;
		/// <summary>
		/// Set with Enum.Parse from the member name in the third column.
		/// </summary>
		private PiTypeEnum _type;
		/// <summary>
		/// Never null after construction; LtPiTemplateParse replaces it with its own parsed
		/// instance.
		/// </summary>
		private LTPiEntrieCount_cls _count;
		/// <summary>
		/// Already substituted: the ${...} placeholders were replaced when the line was parsed, so
		/// the value belongs to one ObjectData_cls.
		/// </summary>
		private string _searchpattern;
		private string _AipSection;
		private string _AipSubSection;
		private string _LTContentName;
		/// <summary>
		/// Empty when the line has no eighth column.
		/// </summary>
		private string _Info;
		//=======================================================================//

		#endregion "Variables"
		//=======================================================================//




		//=======================================================================//
		#region "Constructors"
		//=======================================================================//

		public LTPiTemplateEntry_cls()
		{
			// type defaults to File and the string fields to empty; presence is not set here and
			// stays null until a line is parsed into it.
			type = PiTypeEnum.File;
			count = new LTPiEntrieCount_cls();

			searchpattern = "";
			AipSection = "";
			AipSubSection = "";
			LTContentName = "";
			Info = "";
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Constructors"
		//=======================================================================//









		//=======================================================================//
		#region "Properties"
		//=======================================================================//

		public string presence
		{
			get { return _presence; }
			set { _presence = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public PiTypeEnum type
		{
			get { return _type; }
			set { _type = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public LTPiEntrieCount_cls count
		{
			get { return _count; }
			set { _count = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public string searchpattern
		{
			get { return _searchpattern; }
			set { _searchpattern = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public string AipSection
		{
			get { return _AipSection; }
			set { _AipSection = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public string AipSubSection
		{
			get { return _AipSubSection; }
			set { _AipSubSection = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public string LTContentName
		{
			get { return _LTContentName; }
			set { _LTContentName = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public string Info
		{
			get { return _Info; }
			set { _Info = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Properties"
		//=======================================================================//
	}
}
