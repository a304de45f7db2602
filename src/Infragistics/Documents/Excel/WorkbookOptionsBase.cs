/*
 * Holds the package factory used when opening or saving. An explicitly set factory wins. Otherwise
 * one is built once through the static creation delegate and cached until the property is set
 * again.
 */
using System;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel
{
	public abstract class WorkbookOptionsBase
	{
		#region PackageFactory

		private IPackageFactory _packageFactory;
		private IPackageFactory _packageFactoryResolved;
		internal static Func<IPackageFactory> _CreatePackageFactoryFunc = () => new PackageFactory();

		internal WorkbookOptionsBase(IPackageFactory packageFactory)
		{
			PackageFactory = packageFactory;
		}

		/// <summary>
		/// Gets or sets the package factory that will be used when opening or saving files.
		/// </summary>
		public IPackageFactory PackageFactory
		{
			get
			{
				return _packageFactory;
			}

			set
			{
				if (_packageFactory == value) { return; }

				_packageFactory = value;
				// Clears the cache so the next read of PackageFactoryResolved uses the new value
				// or falls back to the delegate.
				_packageFactoryResolved = null;
			}
		}

		internal IPackageFactory PackageFactoryResolved
		{
			get
			{
				if (_packageFactoryResolved == null)
				{
					_packageFactoryResolved = PackageFactory;
					// If the delegate is null as well, resolution returns null.
					if (_packageFactoryResolved == null && _CreatePackageFactoryFunc != null)
					{
						_packageFactoryResolved = _CreatePackageFactoryFunc();
					}
				}
				return _packageFactoryResolved;
			}
		}
		#endregion //PackageFactory
	}
}
