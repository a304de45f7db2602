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

		/// <summary>
		/// The path of <paramref name="toPath"/> relative to <paramref name="fromPath"/> (to the folder of that file
		/// when <paramref name="fromPathIsFile"/>), with its folders separated by <paramref name="separator"/>; a path
		/// on another root stays absolute. Relative paths are taken from the current directory.
		/// </summary>
		public static string GetRelativePath(string fromPath, string toPath, char separator, bool fromPathIsFile)
		{
			string fromFolder = System.IO.Path.GetFullPath(fromPath);
			if (fromPathIsFile)
				fromFolder = System.IO.Path.GetDirectoryName(fromFolder);

			char[] separators = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
			Uri fromUri = new Uri(fromFolder.TrimEnd(separators) + System.IO.Path.DirectorySeparatorChar, UriKind.Absolute);
			Uri toUri = new Uri(System.IO.Path.GetFullPath(toPath), UriKind.Absolute);

			Uri relativeUri = fromUri.MakeRelativeUri(toUri);
			string relativePath = Uri.UnescapeDataString(relativeUri.OriginalString);
			if (relativeUri.IsAbsoluteUri)
				return toPath;

			return relativePath.Replace('/', separator);
		}
	}
}
