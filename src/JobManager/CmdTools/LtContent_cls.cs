/*
 * Holds one leaf of the XML tree built by LOTAR_2014_02_01_LTPiZipXml_cls: a name written as an
 * element name, and a value written as that element's text. Add creates one per call, after
 * replacing spaces in the name with underscores, and appends it to a subsection's list.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
	public class LtContent_cls
	{
		//=======================================================================//
		#region "Variables"
		//=======================================================================//

		private string _Name;
		/// <summary>
		/// Written through WriteElementString, so characters such as &amp; or &lt; in the value are
		/// escaped by the writer.
		/// </summary>
		private string _Value;
		//=======================================================================//

		#endregion "Variables"
		//=======================================================================//





		//=======================================================================//
		#region "Constructors"
		//=======================================================================//

		public LtContent_cls(string name_p, string value_p)
		{
			// Neither value is checked here; a name that is not a legal XML element name is
			// rejected only when the file is written.
			Name = name_p;
			Value = value_p;
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Constructors"
		//=======================================================================//









		//=======================================================================//
		#region "Properties"
		//=======================================================================//

		//Name must be an TAG name also for XML file
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public string Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Properties"
		//=======================================================================//

	}
}
