using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// The licence provider of the components marked with
	/// <c>[LicenseProvider(typeof(UltraLicenseProvider))]</c>. A component gets a licence only when
	/// a product in the list of its own licence attribute (an <see cref="UltraLicenseBaseAttribute"/>)
	/// accepts the licence key at hand and is licensed; otherwise it gets none.
	/// </summary>
	public sealed class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Returns the licence of the component type, or null (or throws a LicenseException when
		/// <paramref name="allowExceptions"/> is true) when no product of its licence attribute grants it.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			UltraLicenseBaseAttribute licenseAttribute = type == null ? null
				: (UltraLicenseBaseAttribute)Attribute.GetCustomAttribute(type, typeof(UltraLicenseBaseAttribute), true);

			if (licenseAttribute != null)
			{
				// The key at hand is the one saved for the type in the licence context, if any.
				string key = context != null ? context.GetSavedLicenseKey(type, null) : null;

				UltraProductInfoBase[] products = licenseAttribute.GetLicensedWithProducts();

				if (products != null)
				{
					foreach (UltraProductInfoBase product in products)
					{
						if (product == null || !product.IsKeyValid(key) || product.Expired)
							continue;

						LicenseStatus status = product.Status;

						if (status == LicenseStatus.Licensed || status == LicenseStatus.BetaValid)
							return new UltraLicense(type, licenseAttribute.ComponentName, product, key);
					}
				}
			}

			if (allowExceptions)
				throw new LicenseException(type, instance);

			return null;
		}
	}
}
