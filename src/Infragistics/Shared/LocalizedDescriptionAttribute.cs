using System;
using System.ComponentModel;

namespace Infragistics.Shared 
{
	/// <summary>
	/// Description attribute whose text is looked up in the resources.
	/// </summary>
	/// <exclude/>
	[AttributeUsage(
		 AttributeTargets.All, 
		 AllowMultiple=false,
		 Inherited=true)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		/// <summary>
		/// This is set before the lookup, so a re-entrant or repeated read never looks up the
		/// resource a second time.
		/// </summary>
		bool loaded;
		public LocalizedDescriptionAttribute(string description)
			: base(description)
		{ 
		}
		
		public override string Description
		{ 
			get
			{
				if (!loaded)
				{
					// We should set the flag to true before doing the loading as
					// otherwise it might be called mutiple times.
					loaded = true;
					
					// Retrieving the uncustomized resource is ok here since this is used to 
					// locate the description for the property which would always be an Infragistics
					// resource
					//
					// localize the value
					DescriptionValue = SR.GetUncustomizedString(null, base.Description);	
				}
				
				return base.Description;			  
			}
		}
	}
}
