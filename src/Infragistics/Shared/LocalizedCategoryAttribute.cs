using System;
using System.ComponentModel;

namespace Infragistics.Shared 
{
	/// <summary>
	/// Category attribute whose category name is looked up in the resources.
	/// </summary>
	/// <exclude/>
	[AttributeUsage(
		 AttributeTargets.All, 
		 AllowMultiple=false,
		 Inherited=true)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{	
		public LocalizedCategoryAttribute(string category)
			: base(category)
		{ }

		// Retrieving the uncustomized resource is ok here since this is used to 
		// locate the resource for the category which would always be an Infragistics
		// resource
		//
		protected override string GetLocalizedString(string value)
		{
			return SR.GetUncustomizedString(null, value);
		}
	}
}
