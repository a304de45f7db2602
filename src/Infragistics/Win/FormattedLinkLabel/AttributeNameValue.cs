namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Globalization;

    /// <summary>
    /// One attribute of a markup element or one name/value pair of a style: the name and value as
    /// written, and their lower case forms (made on first use) for case-insensitive comparison.
    /// </summary>
    internal struct AttributeNameValue
    {
        private string name;
        private string value;
        private string nameLower;
        private string valueLower;

        internal AttributeNameValue(string name, string value)
        {
            this.name = name;
            this.value = value;
            this.nameLower = null;
            this.valueLower = null;
        }

        internal string Name
        {
            get { return this.name; }
        }

        internal string Value
        {
            get { return this.value; }
        }

        internal string NameLower
        {
            get
            {
                if (this.nameLower == null && this.name != null)
                    this.nameLower = this.name.Trim().ToLower(CultureInfo.InvariantCulture);
                return this.nameLower;
            }
        }

        internal string ValueLower
        {
            get
            {
                if (this.valueLower == null && this.value != null)
                    this.valueLower = this.value.Trim().ToLower(CultureInfo.InvariantCulture);
                return this.valueLower;
            }
        }
    }
}
