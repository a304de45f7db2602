#pragma warning disable 1591
#pragma warning disable 1570
#pragma warning disable 1592
#pragma warning disable 1574
#pragma warning disable 618
#pragma warning disable 1587


#pragma warning restore 1587
#pragma warning restore 618
#pragma warning restore 1574
#pragma warning restore 1592
#pragma warning restore 1570
#pragma warning restore 1591
namespace Infragistics.Shared {
    using System;
    
    
    /// <summary>
    /// Product information for a beta license that expires on a given date.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class BetaProductInfo : UltraProductInfoBase {
        
        private System.DateTime expirationDate;
        
        /// <summary>
        /// Every instance gets the same key text, copied from BETAKEY when the instance is
        /// constructed.
        /// </summary>
        private string key = new string(BETAKEY);
        
        public BetaProductInfo(string productName, System.DateTime expirationDate) : 
                base(productName) {
            this.expirationDate = expirationDate;
        }
        
        public BetaProductInfo(string productName, System.DateTime expirationDate, ProductType productType) : 
                base(productName, productType) {
            this.expirationDate = expirationDate;
        }
        
        public override string Expiration {
            get {
                // The text follows the current culture's long date format, so it is for display
                // only and will not parse the same way everywhere.
                return this.expirationDate.ToLongDateString();
            }
        }
        
        public override bool RequiresActivation {
            get {
                return false;
            }
        }
        
        public override LicenseStatus Status {
            get {
                // This is re-evaluated on every read, so a running process moves from BetaValid to
                // BetaExpired once the local date passes the expiration date.
                if (this.Expired) {
                    return LicenseStatus.BetaExpired;
                }
                return LicenseStatus.BetaValid;
            }
        }
        
        public override string Key {
            get {
                return this.key;
            }
        }
        
        public override string CompanyName {
            get {
                return string.Empty;
            }
        }
        
        public override string UserName {
            get {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Determines if the specified key is valid for this product info.
        /// </summary>
        /// <param name="key">The key to check.</param>
        /// <returns>True if the key is null or matches this product's key, false otherwise.</returns>
        protected internal override bool IsKeyValid(string key) {
            // A null key is always accepted. Any other key must match exactly, compared by ordinal
            // value and case-sensitively.
            if ((key != null)) {
                return key == this.key;
            }
            // The null case returns true without looking at the stored key.
            return true;
        }
        
        public override bool Expired {
            get {
                // Today has no time part, so the license stays valid for the whole expiration day.
                // With an expiration of 5 March 00:00, it is still valid on 5 March and expired
                // from 6 March. If the stored date carries a time, such as 5 March 15:00, the
                // result is the same.
                System.DateTime expirationDate = this.expirationDate;
                System.DateTime today = System.DateTime.Today;
                return (today > expirationDate);
            }
        }
        
        internal static readonly char[] BETAKEY = new char[] {
                'B',
                'e',
                't',
                'a'};
    }
    
    /// <summary>
    /// Product information for a product that carries no license key.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class UnlicensedProductInfo : UltraProductInfoBase {
        
        private string key = string.Empty;
        
        public UnlicensedProductInfo(string productName) : 
                base(productName) {
        }
        
        public UnlicensedProductInfo(string productName, ProductType productType) : 
                base(productName, productType) {
        }
        
        public override string Expiration {
            get {
                return "N/A";
            }
        }
        
        public override bool RequiresActivation {
            get {
                return false;
            }
        }
        
        public override LicenseStatus Status {
            get {
                // The status is always Licensed and never expires, whatever key was supplied.
                return LicenseStatus.Licensed;
            }
        }
        
        public override string Key {
            get {
                return string.Empty;
            }
        }
        
        public override string CompanyName {
            get {
                return string.Empty;
            }
        }
        
        public override string UserName {
            get {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Determines if the specified key is valid for this product info.
        /// </summary>
        /// <param name="key">The key to check.</param>
        /// <returns>True if the key is null or matches this product's key, false otherwise.</returns>
        protected internal override bool IsKeyValid(string key) {
            // The stored key is empty, so only null or an empty string passes.
            if ((key != null)) {
                return key == this.key;
            }
            return true;
        }
        
        public override bool Expired {
            get {
                return false;
            }
        }
    }
    
    /// <summary>
    /// Specifies the property to serialize in place of a surrogate property.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.AttributeUsageAttribute(System.AttributeTargets.Property, AllowMultiple=false)]
    public sealed class SurrogatePropertySerializerAttribute : System.Attribute {
        
        private string serializableProperty;
        
        /// <summary>
        /// Creates a new SurrogatePropertySerializerAttribute.
        /// </summary>
        /// <param name="serializableProperty">The property to serialize in place of the property marked with this attribute.</param>
        public SurrogatePropertySerializerAttribute(string serializableProperty) {
            // A null argument becomes an empty string, so PropertyName is never null.
            this.serializableProperty = (serializableProperty == null ? string.Empty : serializableProperty);
        }
        
        /// <summary>
        /// Returns the property to serialize in place of the property marked with this attribute.
        /// </summary>
        public string PropertyName {
            get {
                return this.serializableProperty;
            }
        }
    }
}
