namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Data loaded from a package part that another part refers to through a relationship.
	/// </summary>
	internal interface IRelationshipData
	{
	}
}
