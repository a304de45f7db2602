using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Options a licence grants.
	/// </summary>
	[Flags]
	public enum LicenseOptions
	{
		/// <summary>No option.</summary>
		None = 0,

		/// <summary>The Office 2007 style user interface (ribbon and the tools that need it).</summary>
		Office2007UI = 1,
	}

	/// <summary>
	/// The licence that <see cref="UltraLicenseProvider"/> gives a component: the product that
	/// granted it and the key it was granted for.
	/// </summary>
	public sealed class UltraLicense : License
	{
		private Type type;
		private string componentName;
		private UltraProductInfoBase productInfo;
		private string key;

		internal UltraLicense(Type type, string componentName, UltraProductInfoBase productInfo, string key)
		{
			this.type = type;
			this.componentName = componentName;
			this.productInfo = productInfo;
			this.key = key;
		}

		/// <summary>The licensed component type.</summary>
		public Type Type
		{
			get { return this.type; }
		}

		/// <summary>The component name given in its licence attribute.</summary>
		public string ComponentName
		{
			get { return this.componentName; }
		}

		/// <summary>The product that granted the licence.</summary>
		public UltraProductInfoBase ProductInfo
		{
			get { return this.productInfo; }
		}

		/// <summary>The key the licence was granted for.</summary>
		public override string LicenseKey
		{
			get { return this.key != null ? this.key : this.productInfo.Key; }
		}

		/// <summary>The options the licence grants: a granted licence carries every option.</summary>
		public LicenseOptions LicenseOptions
		{
			get { return LicenseOptions.Office2007UI; }
		}

		/// <summary>Releases the licence; it holds nothing to release.</summary>
		public override void Dispose()
		{
		}
	}

	/// <summary>
	/// A component licensed through <see cref="UltraLicenseProvider"/>.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		/// <summary>The licence the component got when it was created.</summary>
		UltraLicense License { get; }
	}
}
