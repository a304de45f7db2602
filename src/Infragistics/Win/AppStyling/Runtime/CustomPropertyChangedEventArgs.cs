using System;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Names the custom property whose value or color category changed.
    /// </summary>
    public class CustomPropertyChangedEventArgs : EventArgs
    {
        private string propertyName;

        /// <summary>
        /// Initializes a new <see cref="CustomPropertyChangedEventArgs"/>.
        /// </summary>
        public CustomPropertyChangedEventArgs(string propertyName)
        {
            this.propertyName = propertyName;
        }

        /// <summary>
        /// The name of the property that changed.
        /// </summary>
        public string PropertyName { get { return this.propertyName; } }
    }
}
