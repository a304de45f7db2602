using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An object that edits values of a type.
	/// </summary>
	public interface IEditType
	{
		System.Type EditType { get; }
	}
}
