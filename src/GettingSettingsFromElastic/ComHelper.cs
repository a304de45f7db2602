using System.Text;

namespace GettingSettingsFromElastic
{
    public static class ComHelper
    {
        /// <summary>
        /// The text of a blob stored as UTF-8; empty for no blob.
        /// </summary>
        public static string ExportBlobToStringUTF8(byte[] blob)
        {
            return blob == null ? "" : Encoding.UTF8.GetString(blob);
        }
    }
}
