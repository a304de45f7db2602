/*
 * Opens a PDF in Adobe Reader with a search term by looking up the reader's executable in the
 * Windows App Paths registry key and launching it through a shell command line. If either the PDF
 * or the reader executable is missing, nothing is shown and no error is raised.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using Microsoft.VisualBasic;

namespace VALSALOR.PdfHelpProvider
{
    public class AdobeReaderPdfHelpPresenter : IPdfHelpPresenter
    {
        #region IPdfHelpPresenter Members

        public void ShowPdf(FileInfo pdfFile, string searchString)
        {
            var fiPdf = pdfFile;

            if (fiPdf.Exists)
            {
                var fiAcroRd32Exe = GetAcroRd32Exe();
                if (fiAcroRd32Exe.Exists)
                {
                    // Quotes are removed so the term cannot close the quoted /A argument early; a
                    // null term becomes empty.
                    string safeSearchString = (searchString ?? "").Replace("\"", "");

                    string cmdLine= String.Format("\"{0}\" /A\"search={1}\" \"{2}\"",
                                                       fiAcroRd32Exe.FullName,
                                                       safeSearchString,
                                                       pdfFile);

                    // Starts the reader minimized with focus and returns without waiting for it to
                    // exit.
                    Interaction.Shell(cmdLine, AppWinStyle.MinimizedFocus, false);
                }
            }
        }

        #endregion

        private FileInfo GetAcroRd32Exe()
        {
            // The key's unnamed default value holds the executable's full path.
            var adobeReaderPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\AcroRd32.exe", "", "").ToString();

            return new FileInfo(adobeReaderPath);
        }
    }
}
