/*
 * Wraps another package part so it reports a chosen content type. Every other member, including
 * the stream, URI, package and relationships, passes straight to the wrapped part.
 */
namespace Infragistics.Documents.Core.Packaging
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	internal class OverrideContentTypePart : IPackagePart
	{
		private readonly string       _contentType;
		private readonly IPackagePart _innerPart;

		internal OverrideContentTypePart(IPackagePart innerPart, string contentType)
		{
			_innerPart    = innerPart;
			// A null contentType keeps the wrapped part's type. That type is read once here, so
			// later changes to the wrapped part do not show through.
			this._contentType = contentType ?? innerPart.ContentType;
		}

		#region IPackagePart interface implementation

		public IPackage Package
		{
			get
			{
				return _innerPart.Package;
			}
		}

		public Uri Uri
		{
			get
			{
				return _innerPart.Uri;
			}
		}

		public string ContentType
		{
			get
			{
				return _contentType;
			}
		}

		public Stream GetStream(FileMode mode, FileAccess access)
		{
			return _innerPart.GetStream(mode, access);
		}

		public IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id)
		{
			return _innerPart.CreateRelationship(targetUri, targetMode, relationshipType, id);
		}

		public IEnumerable<IPackageRelationship> GetRelationships()
		{
			return _innerPart.GetRelationships();
		}

		public IPackageRelationship GetRelationship(string id)
		{
			return _innerPart.GetRelationship(id);
		}

		#endregion
	}
}
