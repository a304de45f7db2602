/*
 * Holds one named middle level of the XML tree: a name and an ordered list of LtContent_cls
 * name/value leaves. LOTAR_2014_02_01_LTPiZipXml_cls.Add finds a subsection by exact Name inside
 * its section and appends contents to it. An empty Name makes the writer skip the wrapping
 * element, so its contents land directly under the section element.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
	public class AIPSubSection_cls
	{
		//=======================================================================//
		#region "Variables"
		//=======================================================================//

		private string _Name;
		/// <summary>
		/// Leaf entries in insertion order; each one becomes one XML element with text content.
		/// </summary>
		private List<LtContent_cls> _LtContents;
		//=======================================================================//

		#endregion "Variables"
		//=======================================================================//






		//=======================================================================//
		#region "Constructors"
		//=======================================================================//

		public AIPSubSection_cls(string name_p)
		{
			// Created up front because Add appends the first content right after it constructs a
			// subsection.
			LtContents = new List<LtContent_cls>();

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

		public List<LtContent_cls> LtContents
		{
			get { return _LtContents; }
			set { _LtContents = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Properties"
		//=======================================================================//

	}
}
