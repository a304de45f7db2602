/*
 * Opens a System.IO.Packaging package over a stream and returns it inside PackageWrapper.
 */
namespace Infragistics.Documents.Core.Packaging
{
	using System.IO;

	internal class PackageFactory : IPackageFactory
	{
		public IPackage Open(Stream stream, FileMode packageMode)
		{
			FileAccess packageAccess;

			// FileMode.Open gives read-only access, and every other mode opens the package for
			// reading and writing.
			if ( packageMode == FileMode.Open )
			{
				packageAccess = FileAccess.Read;
			}
			else
			{
				packageAccess = FileAccess.ReadWrite;
			}

			System.IO.Packaging.Package innerPackage = System.IO.Packaging.Package.Open(stream, packageMode, packageAccess);

			return new PackageWrapper(innerPackage);
		}
	}
}
