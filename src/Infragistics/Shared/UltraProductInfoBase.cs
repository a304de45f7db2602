using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// The kind of product a product info describes.
	/// </summary>
	public enum ProductType
	{
		/// <summary>A Windows Forms component.</summary>
		WinFormsComponent,
	}

	/// <summary>
	/// The licence status of a product.
	/// </summary>
	public enum LicenseStatus
	{
		/// <summary>The product holds no licence.</summary>
		Unlicensed,

		/// <summary>The product is licensed.</summary>
		Licensed,

		/// <summary>A beta whose expiration date has not passed.</summary>
		BetaValid,

		/// <summary>A beta whose expiration date has passed.</summary>
		BetaExpired,
	}

	/// <summary>
	/// A product in the list of a licence attribute: it says whether it is licensed and which
	/// licence keys it accepts.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class UltraProductInfoBase
	{
		private string productName;
		private ProductType productType;

		/// <summary>Creates the info of a Windows Forms product.</summary>
		protected UltraProductInfoBase(string productName) : this(productName, ProductType.WinFormsComponent)
		{
		}

		/// <summary>Creates the info of a product of the given type.</summary>
		protected UltraProductInfoBase(string productName, ProductType productType)
		{
			this.productName = productName;
			this.productType = productType;
		}

		/// <summary>The name of the product.</summary>
		public string ProductName
		{
			get { return this.productName; }
		}

		/// <summary>The kind of product.</summary>
		public ProductType ProductType
		{
			get { return this.productType; }
		}

		/// <summary>The expiration, as text.</summary>
		public abstract string Expiration { get; }

		/// <summary>True when the product must be activated.</summary>
		public abstract bool RequiresActivation { get; }

		/// <summary>The licence status.</summary>
		public abstract LicenseStatus Status { get; }

		/// <summary>The product key.</summary>
		public abstract string Key { get; }

		/// <summary>The company the product is registered to.</summary>
		public abstract string CompanyName { get; }

		/// <summary>The user the product is registered to.</summary>
		public abstract string UserName { get; }

		/// <summary>True when the licence has expired.</summary>
		public abstract bool Expired { get; }

		/// <summary>Returns true when the product accepts the licence key.</summary>
		protected internal abstract bool IsKeyValid(string key);
	}

	/// <summary>
	/// A registered product: its name, registry path, product code and id. It grants a licence only
	/// for the key registered with it; the registration (key, company, user) is not part of this
	/// library, so it holds none and accepts no key.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class UltraProductInfo : UltraProductInfoBase
	{
		private string registryPath;
		private string productCode;
		private Guid productId;
		private bool requiresActivation;
		private byte majorVersion;
		private byte minorVersion;

		/// <summary>
		/// Creates the info of a registered product.
		/// </summary>
		public UltraProductInfo(string productName, string registryPath, string productCode, Guid productId,
			bool requiresActivation, ProductType productType, byte majorVersion, byte minorVersion)
			: base(productName, productType)
		{
			this.registryPath = registryPath;
			this.productCode = productCode;
			this.productId = productId;
			this.requiresActivation = requiresActivation;
			this.majorVersion = majorVersion;
			this.minorVersion = minorVersion;
		}

		/// <summary>The registry path of the product's registration.</summary>
		public string RegistryPath
		{
			get { return this.registryPath; }
		}

		/// <summary>The product code.</summary>
		public string ProductCode
		{
			get { return this.productCode; }
		}

		/// <summary>The product id.</summary>
		public Guid ProductId
		{
			get { return this.productId; }
		}

		/// <summary>The version the product info is for.</summary>
		public Version Version
		{
			get { return new Version(this.majorVersion, this.minorVersion); }
		}

		/// <summary>No expiration is registered.</summary>
		public override string Expiration
		{
			get { return string.Empty; }
		}

		/// <summary>True when the product must be activated.</summary>
		public override bool RequiresActivation
		{
			get { return this.requiresActivation; }
		}

		/// <summary>Unlicensed: no registration is held.</summary>
		public override LicenseStatus Status
		{
			get { return LicenseStatus.Unlicensed; }
		}

		/// <summary>No key is registered.</summary>
		public override string Key
		{
			get { return null; }
		}

		/// <summary>No registration is held.</summary>
		public override string CompanyName
		{
			get { return string.Empty; }
		}

		/// <summary>No registration is held.</summary>
		public override string UserName
		{
			get { return string.Empty; }
		}

		/// <summary>False: nothing expires that was never registered.</summary>
		public override bool Expired
		{
			get { return false; }
		}

		/// <summary>A key is valid only when it is the registered key; none is registered.</summary>
		protected internal override bool IsKeyValid(string key)
		{
			string registeredKey = this.Key;

			return registeredKey != null && key == registeredKey;
		}
	}

	/// <summary>
	/// Base of the licence attributes: names the component and lists the products that may license it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public abstract class UltraLicenseBaseAttribute : Attribute
	{
		private string componentName;

		/// <summary>Creates the attribute for the named component.</summary>
		protected UltraLicenseBaseAttribute(string componentName)
		{
			this.componentName = componentName;
		}

		/// <summary>The name of the licensed component.</summary>
		public string ComponentName
		{
			get { return this.componentName; }
		}

		/// <summary>The products that may license the component.</summary>
		public abstract UltraProductInfoBase[] GetLicensedWithProducts();
	}
}
