namespace Infragistics.Documents.Core.Packaging
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// An Open Packaging Conventions package (the zip container of an Office Open XML file).
	/// Disposing it writes pending changes and closes it.
	/// </summary>
	public interface IPackage : IDisposable
	{
		IPackagePart CreatePart(Uri partUri, string contentType);
		IPackagePart GetPart(Uri partUri);
		bool PartExists(Uri partUri);
		IEnumerable<IPackagePart> GetParts();
		IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id);
		IEnumerable<IPackageRelationship> GetRelationships();
		IPackageRelationship GetRelationship(string id);
	}

	/// <summary>
	/// A part of a package.
	/// </summary>
	public interface IPackagePart
	{
		IPackage Package { get; }
		Uri Uri { get; }
		string ContentType { get; }
		Stream GetStream(FileMode mode, FileAccess access);
		IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id);
		IEnumerable<IPackageRelationship> GetRelationships();
		IPackageRelationship GetRelationship(string id);
	}

	/// <summary>
	/// A relationship from a package or a part to a target.
	/// </summary>
	public interface IPackageRelationship
	{
		string Id { get; }
		string RelationshipType { get; }
		Uri SourceUri { get; }
		Uri TargetUri { get; }
		RelationshipTargetMode TargetMode { get; }
	}

	/// <summary>
	/// Opens packages over streams.
	/// </summary>
	public interface IPackageFactory
	{
		IPackage Open(Stream stream, FileMode packageMode);
	}

	/// <summary>
	/// Whether a relationship's target is a part of the package (Internal) or outside it (External).
	/// </summary>
	public enum RelationshipTargetMode
	{
		Internal = 0,
		External = 1,
	}
}
