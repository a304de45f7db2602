/*
 * Holds one named top-level group of the tree that LOTAR_2014_02_01_LTPiZipXml_cls builds: a name
 * plus an ordered list of AIPSubSection_cls children. Add looks up sections by exact Name and
 * appends subsections in the order it is called. LtPiXmlFileWrite writes Name as an element that
 * contains each subsection in list order.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
	public class AIPSection_cls
	{
		//=======================================================================//
		#region "Variables"
		//=======================================================================//

		private string _Name;
		/// <summary>
		/// Child subsections in insertion order, which is also the order they appear in the written
		/// XML.
		/// </summary>
		private List<AIPSubSection_cls> _AIPSubSections;
		//=======================================================================//

		#endregion "Variables"
		//=======================================================================//





		//=======================================================================//
		#region "Constructors"
		//=======================================================================//

		public AIPSection_cls(string name_p)
		{
			// The list is created here so that Add can append to a new section at once, with no
			// null check.
			AIPSubSections = new List<AIPSubSection_cls>();

			Name = name_p;
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Constructors"
		//=======================================================================//









		//=======================================================================//
		#region "Properties"
		//=======================================================================//

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public List<AIPSubSection_cls> AIPSubSections
		{
			get { return _AIPSubSections; }
			set { _AIPSubSections = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Properties"
		//=======================================================================//

	}
}
