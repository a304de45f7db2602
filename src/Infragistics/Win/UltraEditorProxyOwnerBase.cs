using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Base class of the owner of the editor an <see cref="UltraEditorProxyBase"/> embeds: the proxy control is the
	/// editor's control and its element the editor's element.
	/// </summary>
	public abstract class UltraEditorProxyOwnerBase : EmbeddableEditorOwnerBase
	{
		private readonly UltraEditorProxyBase editorProxy;

		/// <summary>
		/// Initializes the owner of the proxy control's editor.
		/// </summary>
		protected UltraEditorProxyOwnerBase(UltraEditorProxyBase editorProxy)
		{
			this.editorProxy = editorProxy;
		}

		/// <summary>
		/// Returns the proxy control.
		/// </summary>
		public UltraEditorProxyBase EditorProxy
		{
			get { return this.editorProxy; }
		}

		/// <summary>Returns the proxy control.</summary>
		public override Control GetControl(object ownerContext)
		{
			return this.editorProxy;
		}

		/// <summary>Returns the proxy control's editor.</summary>
		public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return this.editorProxy.Editor;
		}
	}
}
