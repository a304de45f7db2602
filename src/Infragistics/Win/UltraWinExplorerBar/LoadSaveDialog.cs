using System;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The designer's load and save layout dialog: asks for a layout file and loads the control's
	/// layout from it or saves the layout to it, as xml (.xml) or binary (any other extension).
	/// </summary>
	internal class LoadSaveDialog
	{
		private UltraExplorerBar explorerBar;
		private LoadSaveDialogType dialogType;

		internal LoadSaveDialog(UltraExplorerBar explorerBar, LoadSaveDialogType dialogType)
		{
			this.explorerBar = explorerBar;
			this.dialogType = dialogType;
		}

		/// <summary>
		/// Shows the file dialog and loads or saves the layout of the file picked.
		/// </summary>
		internal DialogResult ShowDialog(IWin32Window owner)
		{
			using (FileDialog dialog = this.dialogType == LoadSaveDialogType.Load ? new OpenFileDialog() : new SaveFileDialog())
			{
				dialog.Filter = "Xml layout (*.xml)|*.xml|Binary layout (*.bin)|*.bin";

				DialogResult result = dialog.ShowDialog(owner);

				if (result != DialogResult.OK)
					return result;

				bool xml = string.Equals(Path.GetExtension(dialog.FileName), ".xml", StringComparison.OrdinalIgnoreCase);

				if (this.dialogType == LoadSaveDialogType.Load)
				{
					if (xml)
						this.explorerBar.LoadFromXml(dialog.FileName);
					else
						this.explorerBar.LoadFromBinary(dialog.FileName);
				}
				else
				{
					if (xml)
						this.explorerBar.SaveAsXml(dialog.FileName);
					else
						this.explorerBar.SaveAsBinary(dialog.FileName);
				}

				return result;
			}
		}
	}
}
