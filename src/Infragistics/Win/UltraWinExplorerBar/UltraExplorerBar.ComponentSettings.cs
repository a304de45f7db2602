using System.IO;
using System.Text;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public partial class UltraExplorerBar
	{
		/// <summary>
		/// Saves the layout of the control to its application settings, in the format of
		/// SaveSettingsFormat: as binary data or as xml.
		/// </summary>
		public void SaveComponentSettings()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				if (this.saveSettingsFormat == SaveSettingsFormat.Xml)
				{
					this.SaveAsXml(stream);
					this.Settings.XmlData = Encoding.UTF8.GetString(stream.ToArray());
				}
				else
				{
					this.SaveAsBinary(stream);
					this.Settings.BinaryData = stream.ToArray();
				}
			}

			this.Settings.Save();
		}
	}
}
