using System;

namespace Infragistics.Shared
{

	/// <summary>
	/// UltraPropertyPageAttribute extention that supports Infragistics localization.
	/// </summary>
	[AttributeUsage(System.AttributeTargets.Class, AllowMultiple=true)]
	internal sealed class LocalizedPropertyPageAttribute : UltraPropertyPageAttribute
	{
		/// <summary>
		/// Creates a new LocalizedPropertyPageAttribute instance.
		/// </summary>
		/// <param name="tabCaption">Caption for the tab page this attribute is attached to.</param>
		/// <param name="ultraPropControlType">The UltraPropertyPageControl type.</param>
		public LocalizedPropertyPageAttribute( string tabCaption, System.Type ultraPropControlType ) : 
			base( tabCaption, ultraPropControlType )
		{		
		}

		/// <summary>
		/// Creates a new LocalizedPropertyPageAttribute instance.
		/// </summary>
		/// <param name="tabCaption">Caption for the tab page this attribute is attached to.</param>
		/// <param name="ultraPropControlType">The UltraPropertyPageControl full type name.</param>
		public LocalizedPropertyPageAttribute( string tabCaption, string ultraPropControlType ) : 
			base( tabCaption, ultraPropControlType )
		{		
		}
		
		/// <summary>
		/// Caption for the tab page this attribute is attached to. Marked as virtual, so it can be overridden.
		/// </summary>
		public override string TabCaption
		{
			// Looked up on every read rather than cached, so the caption follows the current UI
			// culture. Customized strings are bypassed.
			get 
			{
				// Don't use Customized strings for page tabs!
				return Res.GetUncustomizedString( base.TabCaption );	
			}
		}
	}

}
