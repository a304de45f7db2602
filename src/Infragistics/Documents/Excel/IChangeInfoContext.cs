/*
 * A context with one read-only member, Source, the object it names as its source.
 */
using Infragistics.Documents.Excel.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	internal interface IChangeInfoContext
	{
		object Source { get; }
	}
}
