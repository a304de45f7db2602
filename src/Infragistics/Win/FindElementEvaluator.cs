/*
 * Supplies the default answers for a UIElement search that begins at StartingElement: every
 * element is a candidate, descendants and parents may be searched, and overlapped elements are
 * excluded. Neither wrap-around nor an ancestor search after a hit is requested. Subclasses
 * override the virtual members to change these answers.
 */
using System;

namespace Infragistics.Win
{
	public class FindElementEvaluator
	{
		private UIElement startingElement;

		public virtual bool ExcludeOverlappedElements
		{
			get
			{
				return true;
			}
		}

		public virtual bool SearchAncestorsWhenElementFound
		{
			get
			{
				return false;
			}
		}

		public UIElement StartingElement
		{
			get
			{
				return this.startingElement;
			}
		}

		public virtual bool WrapAround
		{
			get
			{
				return false;
			}
		}

		public FindElementEvaluator(UIElement startingElement)
		{
			if (startingElement == null)
			{
				throw new ArgumentNullException("startingElement");
			}
			this.startingElement = startingElement;
		}

		public virtual bool IsFindCandidate(UIElement element)
		{
			return true;
		}

		public virtual bool SearchDescendants(UIElement element)
		{
			return true;
		}

		public virtual bool SearchParent(UIElement element)
		{
			return true;
		}
	}
}
