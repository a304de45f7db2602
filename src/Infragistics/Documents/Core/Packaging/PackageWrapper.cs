namespace Infragistics.Documents.Core.Packaging
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.Packaging;

	/// <summary>
	/// The <see cref="IPackage"/> over System.IO.Packaging's package, with its parts and
	/// relationships wrapped the same way.
	/// </summary>
	internal class PackageWrapper : IPackage
	{
		private readonly Package _package;

		internal PackageWrapper(Package package)
		{
			_package = package;
		}

		internal static TargetMode ToTargetMode(RelationshipTargetMode targetMode)
		{
			return targetMode == RelationshipTargetMode.External ? TargetMode.External : TargetMode.Internal;
		}

		public IPackagePart CreatePart(Uri partUri, string contentType)
		{
			return new PackagePartWrapper(this, _package.CreatePart(partUri, contentType, CompressionOption.Normal));
		}

		public IPackagePart GetPart(Uri partUri)
		{
			return new PackagePartWrapper(this, _package.GetPart(partUri));
		}

		public bool PartExists(Uri partUri)
		{
			return _package.PartExists(partUri);
		}

		public IEnumerable<IPackagePart> GetParts()
		{
			foreach (PackagePart part in _package.GetParts())
				yield return new PackagePartWrapper(this, part);
		}

		public IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id)
		{
			return new PackageRelationshipWrapper(_package.CreateRelationship(targetUri, ToTargetMode(targetMode), relationshipType, id));
		}

		public IEnumerable<IPackageRelationship> GetRelationships()
		{
			foreach (PackageRelationship relationship in _package.GetRelationships())
				yield return new PackageRelationshipWrapper(relationship);
		}

		public IPackageRelationship GetRelationship(string id)
		{
			return _package.RelationshipExists(id) ? new PackageRelationshipWrapper(_package.GetRelationship(id)) : null;
		}

		public void Dispose()
		{
			_package.Close();
		}

		private class PackagePartWrapper : IPackagePart
		{
			private readonly PackageWrapper _package;
			private readonly PackagePart _part;

			internal PackagePartWrapper(PackageWrapper package, PackagePart part)
			{
				_package = package;
				_part = part;
			}

			public IPackage Package { get { return _package; } }
			public Uri Uri { get { return _part.Uri; } }
			public string ContentType { get { return _part.ContentType; } }

			public Stream GetStream(FileMode mode, FileAccess access)
			{
				return _part.GetStream(mode, access);
			}

			public IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id)
			{
				return new PackageRelationshipWrapper(_part.CreateRelationship(targetUri, ToTargetMode(targetMode), relationshipType, id));
			}

			public IEnumerable<IPackageRelationship> GetRelationships()
			{
				foreach (PackageRelationship relationship in _part.GetRelationships())
					yield return new PackageRelationshipWrapper(relationship);
			}

			public IPackageRelationship GetRelationship(string id)
			{
				return _part.RelationshipExists(id) ? new PackageRelationshipWrapper(_part.GetRelationship(id)) : null;
			}
		}

		private class PackageRelationshipWrapper : IPackageRelationship
		{
			private readonly PackageRelationship _relationship;

			internal PackageRelationshipWrapper(PackageRelationship relationship)
			{
				_relationship = relationship;
			}

			public string Id { get { return _relationship.Id; } }
			public string RelationshipType { get { return _relationship.RelationshipType; } }
			public Uri SourceUri { get { return _relationship.SourceUri; } }
			public Uri TargetUri { get { return _relationship.TargetUri; } }

			public RelationshipTargetMode TargetMode
			{
				get { return _relationship.TargetMode == System.IO.Packaging.TargetMode.External ? RelationshipTargetMode.External : RelationshipTargetMode.Internal; }
			}
		}
	}
}
