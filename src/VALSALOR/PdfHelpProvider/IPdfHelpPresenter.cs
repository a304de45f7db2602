/*
 * Help icon sizes, and a presenter that shows a PDF file together with a search string.
 */
using System.IO;

namespace VALSALOR.PdfHelpProvider
{
    public enum HelpIconSize
    {
        Small = 0,
        Medium = 1,
        Large = 2
    }


    public interface IPdfHelpPresenter
    {
        void ShowPdf(FileInfo pdfFile, string searchString);
    }
}
