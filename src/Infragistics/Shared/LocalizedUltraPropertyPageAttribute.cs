using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// <p class="body">LocalizedUltraPropertyPageAttribute class that allows components derive it to </p>
	/// <P>use UltraPropertyPageAttribute attribute.</P>
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
	{

		/// <summary>
		/// <p class="body">Constructor that takes in the name you want to appear in the Tab and the UltraPropertyPageControl type you want to use </p>
		/// <P>to display that tab.</P>
		/// <P>Example)</P>
		/// <p class="code">[LocalizedUltraPropertyPage("GenericUltra", typeof(GenericUltraPropertyPageControl))]</p>
		/// </summary>
		public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType) 
			: base(tabCaption, ultraPropControlType)
		{}

		/// <summary>
		/// <p class="body">Constructor that takes in the name you want to appear in the Tab and the qualified name for the UltraPropertyPageControl type you want </p>
		/// <P>to use to display that tab.</P>
		/// <P>Example)</P>
		/// <p class="code">[LocalizedUltraPropertyPage("GenericUltra", "Infragistics.Win.Design.GenericUltraPropertyPageControl")]</p>
		/// </summary>
		public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType) 
			: base(tabCaption, ultraPropControlType)
		{}

		/// <summary>
		/// <p class="body">Returns/Sets the caption name that is to be the Tab caption.</p>
		/// </summary>
		public override string TabCaption 
		{
			// The base caption is treated as a resource name. A missing resource yields an empty
			// caption, and the lookup is repeated on every read because nothing is cached.
			get 
			{ 
				// Retrieving the uncustomized resource is ok here since this is used to 
				// locate the tab for the component which would always be an Infragistics
				// resource
				//
				return SR.GetUncustomizedString(null, base.TabCaption); 
			}
		} 

	}
}
