using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Names the help topic of a component on the product's website.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class WebsiteLinkAttribute : Attribute
	{
		/// <summary>Creates the attribute with the topic's name.</summary>
		public WebsiteLinkAttribute(string topic)
		{
		}
	}
}
