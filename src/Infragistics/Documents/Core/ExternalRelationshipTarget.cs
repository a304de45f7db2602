using System;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// The data of an external relationship: its target, a URI outside the package (the file of an external workbook,
	/// a linked OLE object, a linked picture). The readers take it as a <see cref="Uri"/>.
	/// </summary>
	internal sealed class ExternalRelationshipTarget : Uri, IRelationshipData
	{
		public ExternalRelationshipTarget(Uri target)
			: base(target.OriginalString, target.IsAbsoluteUri ? UriKind.Absolute : UriKind.Relative)
		{
		}
	}
}
