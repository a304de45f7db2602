/*
 * Provides a context menu strip whose Items collection holds no items and reports itself
 * read-only. One instance is created lazily per thread.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
  public sealed class IGEmptyContextMenuStrip : ContextMenuStrip
  {
    /// <summary>
    /// ThreadStatic gives each thread its own field, so Instance returns a strip created on the
    /// calling thread.
    /// </summary>
    [ThreadStatic]
    private static IGEmptyContextMenuStrip instance;
    private IGEmptyContextMenuStrip.ReadOnlyToolStripItemCollection items;

    public static IGEmptyContextMenuStrip Instance
    {
      get
      {
        if (IGEmptyContextMenuStrip.instance == null)
          IGEmptyContextMenuStrip.instance = new IGEmptyContextMenuStrip();
        return IGEmptyContextMenuStrip.instance;
      }
    }

    public override ToolStripItemCollection Items
    {
      get
      {
        // Built on first access from an empty item array and then reused; the base class's item
        // collection is not returned by this getter.
        if (this.items == null)
          this.items = new IGEmptyContextMenuStrip.ReadOnlyToolStripItemCollection(this, new ToolStripItem[0]);
        return this.items;
      }
    }

    private IGEmptyContextMenuStrip()
    {
    }

    public sealed class ReadOnlyToolStripItemCollection : ToolStripItemCollection
    {
      private bool readOnly;

      public override bool IsReadOnly
      {
        get
        {
          return this.readOnly;
        }
      }

      public ReadOnlyToolStripItemCollection(ToolStrip owner, ToolStripItem[] value)
        : base(owner, value)
      {
        this.readOnly = true;
      }
    }
  }
}
