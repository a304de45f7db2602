namespace Infragistics.Documents.Core.Packaging
{
	using System;

	/// <summary>
	/// Part names of a package: a part name is an absolute path inside the package ("/xl/workbook.xml"),
	/// and a relationship target is relative to the part the relationship belongs to.
	/// </summary>
	internal static class PackageUtilities
	{
		private static readonly Uri PackageRoot = new Uri("http://package/", UriKind.Absolute);

		/// <summary>
		/// The part name a relationship points to, resolved against its source.
		/// </summary>
		public static Uri GetTargetPartPath(this IPackageRelationship relationship)
		{
			return ResolvePartUri(relationship.SourceUri, relationship.TargetUri);
		}

		/// <summary>
		/// Resolves <paramref name="targetUri"/> against the part <paramref name="sourcePartUri"/> (the
		/// package itself when it is "/").
		/// </summary>
		public static Uri ResolvePartUri(Uri sourcePartUri, Uri targetUri)
		{
			if (targetUri.IsAbsoluteUri)
				return targetUri;

			string source = sourcePartUri == null ? "/" : sourcePartUri.OriginalString;
			Uri baseUri = new Uri(PackageRoot, source);
			Uri resolved = new Uri(baseUri, targetUri);
			return new Uri(Uri.UnescapeDataString(resolved.AbsolutePath), UriKind.Relative);
		}
	}
}
