using System;

namespace Infragistics.Win.UIAutomation
{
	/// <summary>
	/// A UI automation provider of an object shown by an embeddable editor: it gives the owner context the editor's
	/// provider is made for.
	/// </summary>
	public interface IProvideEditorContext
	{
		/// <summary>The owner context of the object's editor.</summary>
		object GetOwnerContext( );
	}
}
