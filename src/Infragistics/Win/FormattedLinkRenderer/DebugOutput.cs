/*
 * Groups trace hooks for formatted-text layout and parsing. Each hook is marked Conditional on
 * DEBUG_OUTPUT_FORMATTEDTEXT_ON, so calls to it are kept only in code compiled with that symbol
 * defined; elsewhere the call and its argument expressions are dropped. Every method returns void,
 * which the Conditional attribute requires.
 */
using System.Drawing;
using System.Collections.Generic;


using System.Diagnostics;

namespace Infragistics.Win.FormattedLinkRenderer
{
	/// <summary>
	/// All members are static, so callers reach them through the type name.
	/// </summary>
	internal class DebugOutput
	{
		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void BeforePositionHelper( Infragistics.Win.FormattedLinkLabel.NodeBase node, Infragistics.Win.FormattedLinkLabel.PositionElementsInfo info )
		{
		}

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void AfterPositionHelper( Infragistics.Win.FormattedLinkLabel.NodeBase node, Infragistics.Win.FormattedLinkLabel.PositionElementsInfo info )
		{
		}

		/// <summary>
		/// With the symbol defined, the loop walks lineItems and would throw if the list is null.
		/// The lineItem argument is not read.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void InternalAddLineItem(List<Infragistics.Win.FormattedLinkLabel.LineItem>lineItems, Infragistics.Win.FormattedLinkLabel.LineItem lineItem )
		{
			foreach ( Infragistics.Win.FormattedLinkLabel.LineItem li in lineItems )
			{
			}
		}

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void WrapLine( bool wrapFromBreakPoint, bool dontWrapIfThereIsEmptySpace )
		{
		}

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void SplitLineItemAtBreakPointHelper( int itemIndex )
		{
		}

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void RemoveTrailingSpaces( int itemIndex )
		{
		}

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void PositionElementsHelper( string v, Rectangle layoutRect, bool setElemRectToIdealSize )
		{
		}


		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void PositionSelf( Infragistics.Win.FormattedLinkLabel.NodeBase node, Infragistics.Win.FormattedLinkLabel.PositionElementsInfo info )
		{
		}

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void PositionElementsInfo( Infragistics.Win.FormattedLinkLabel.PositionElementsInfo info )
		{
			// Reads info.currLineInfo.LineItems, so with the symbol defined, a null info or
			// currLineInfo throws here.
			foreach ( Infragistics.Win.FormattedLinkLabel.LineItem li in info.currLineInfo.LineItems )
			{
			}
		}

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void PositionSelfFromCache( Infragistics.Win.FormattedLinkLabel.NodeBase node, Infragistics.Win.FormattedLinkLabel.PositionElementsInfo info, Infragistics.Win.FormattedLinkLabel.NodeBase.LineItemCache cachedLineItems )
		{			
			// The foreach casts each element of cachedLineItems to LineItem as it enumerates.
			foreach ( Infragistics.Win.FormattedLinkLabel.LineItem li in cachedLineItems )
			{
			}
		}

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void BeginParse( string document )
		{
		}		

		[Conditional("DEBUG_OUTPUT_FORMATTEDTEXT_ON")]
		internal static void DisplayNodeTree( Infragistics.Win.FormattedLinkLabel.NodeBase node )
		{
			// Only the direct ChildNodes of node are enumerated; there is no recursion into deeper
			// levels.
			foreach ( Infragistics.Win.FormattedLinkLabel.NodeBase childnode in node.ChildNodes )
			{
			}
		}
	}
}
