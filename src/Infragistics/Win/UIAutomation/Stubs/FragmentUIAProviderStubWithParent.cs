using System;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UIAutomation.Stubs
{
	/// <summary>
	/// A UI automation provider that stands under a parent provider it is given: its parent is that
	/// provider, and its root is the parent's root unless a subclass names another.
	/// </summary>
	public abstract class FragmentUIAProviderStubWithParent : FragmentUIAProviderStub
	{
		private FragmentUIAProviderStub parent;

		/// <summary>Creates the provider of the context under the parent provider.</summary>
		protected FragmentUIAProviderStubWithParent(object context, FragmentUIAProviderStub parent)
			: base(context)
		{
			this.parent = parent;
		}

		/// <summary>The parent provider.</summary>
		protected internal FragmentUIAProviderStub Parent
		{
			get { return this.parent; }
		}

		/// <summary>The parent's provider.</summary>
		public override IRawElementProviderFragment GetParent()
		{
			return this.parent != null ? this.parent.Provider : null;
		}

		/// <summary>The parent's root.</summary>
		public override IRawElementProviderFragmentRoot GetFragmentRoot()
		{
			return this.parent != null ? this.parent.GetFragmentRoot() : null;
		}

		/// <summary>The parent stub.</summary>
		protected internal override FragmentUIAProviderStub GetParentStub()
		{
			return this.parent;
		}
	}
}
