using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Called for each bit set in a bit array.
	/// </summary>
	public delegate void BitArrayIteratorCallback(long bit, object context);
}
