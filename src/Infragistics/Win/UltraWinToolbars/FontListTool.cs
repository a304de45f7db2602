using System;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A combo box tool that picks a font name, with the manager's font name editor, which shows
	/// the names in their fonts and the recently used names first.
	/// </summary>
	[Serializable]
	public class FontListTool : ComboBoxTool
	{
		private MruItemsCollection mruItems;

		/// <summary>
		/// Creates a font list tool with the key.
		/// </summary>
		public FontListTool(string key)
			: base(key)
		{
		}

		/// <summary>
		/// Creates the tool from its serialized values.
		/// </summary>
		protected FontListTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The recently used font names, most recent first.
		/// </summary>
		public MruItemsCollection MruItems
		{
			get
			{
				if (this.mruItems == null)
					this.mruItems = new MruItemsCollection();

				return this.mruItems;
			}
		}

		protected internal override EmbeddableEditorBase Editor
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if (toolbarsManager == null)
					return null;

				if (null != toolbarsManager.MdiParentManagerInternal && toolbarsManager.IsMdiMerged)
					return toolbarsManager.MdiParentManagerInternal.FontEditor;

				return toolbarsManager.FontEditor;
			}
		}

		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			FontListTool newTool = new FontListTool(this.Key);
			newTool.InitializeFrom(this, cloneNewInstance);
			return newTool;
		}

		/// <summary>
		/// The recently used font names of a font list tool.
		/// </summary>
		public class MruItemsCollection : SubObjectsCollectionBase
		{
			internal MruItemsCollection()
			{
			}

			public override bool IsReadOnly
			{
				get { return false; }
			}

			protected override int InitialCapacity
			{
				get { return 10; }
			}
		}
	}
}
