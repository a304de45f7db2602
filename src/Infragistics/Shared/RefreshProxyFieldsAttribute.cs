using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Names the class whose proxy fields a design-time proxy refreshes from the attributed class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class RefreshProxyFieldsAttribute : Attribute
	{
		private readonly string className;

		/// <summary>
		/// Initializes the attribute with the name of the class.
		/// </summary>
		public RefreshProxyFieldsAttribute(string className)
		{
			this.className = className;
		}

		/// <summary>
		/// The name of the class.
		/// </summary>
		public string ClassName
		{
			get { return this.className; }
		}
	}
}
