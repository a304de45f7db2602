using Microsoft.VisualBasic;

namespace VALSALOR.Tools
{

    // ''' <summary>
    // ''' A message box class
    // ''' 
    // ''' </summary>
    // ''' <remarks>The message box is particularly useful for debugging and occasionally,
    // '''  for interactive use. </remarks>
    public class JF_Msgbox
    {

        // ' Alle Konstruktoren
        public JF_Msgbox(string ApplTitleStartWith_inStr)
        {
            Reset();
            ApplTitleStartWith = ApplTitleStartWith_inStr;
        }

        public string ApplTitleStartWith
        {
            get
            {
                return ApplTitleStartWith_lp;
            }
            set
            {
                ApplTitleStartWith_lp = value;
            }
        }

        private string ApplTitleStartWith_lp;

        // ''' <summary>
        // ''' Die MsgBoxTitel bestimmt sich beim Lesen immer aus der Form ("ApplTitleStartWith MsgBoxTitel_lp")
        // ''' </summary>
        // ''' <value></value>
        // ''' <returns></returns>
        // ''' <remarks>Falls kein MsgBoxTitel angegeben ist, werden die ersten 60 Zeichen des MsgBoxText in den MsgBoxTitel kopiert.</remarks>
        public string MsgBoxTitel
        {
            get
            {
                if (string.IsNullOrEmpty(MsgBoxTitel_lp))
                {
                    // The fallback title is cached into MsgBoxTitel_lp, so it stays fixed even if
                    // MsgBoxText changes later until the title is reset.
                    MsgBoxTitel_lp = Strings.Left(MsgBoxText, 60);
                }
                // Dann bestimmt sich die Titelzeile aus allen Properties
                return (ApplTitleStartWith + " " + MsgBoxTitel_lp).Replace("\r\n", ".. ->");
            }
            set
            {
                MsgBoxTitel_lp = value;
            }
        }

        private string MsgBoxTitel_lp;

        // ''' <summary>
        // ''' Zugriff auf MsgBoxText_lcls
        // ''' </summary>
        // ''' <value></value>
        // ''' <returns></returns>
        // ''' <remarks></remarks>
        public string MsgBoxText
        {
            get
            {
                return MsgBoxText_lcls;
            }
            set
            {
                MsgBoxText_lcls = value;
            }
        }

        private string MsgBoxText_lcls;

        // ''' <summary>
        // ''' Resetting der Message-Box und Zuweisung eines neuen Message-Textes
        // ''' Liest, verändert oder löscht den Meldungstext in der Messagebox
        // ''' </summary>
        // ''' <value></value>
        // ''' <returns></returns>
        // ''' <remarks></remarks>
        public string MsgBoxText_With_Reset
        {
            get
            {
                return MsgBoxText;
            }
            set
            {
                // Meldungstext
                Reset();
                MsgBoxText = value;
            }
        }

        private MsgBoxStyle MsgBoxStyle_lcls;

        // ''' <summary>
        // ''' Bestimmung des MsgBox-Style
        // ''' </summary>
        // ''' <value></value>
        // ''' <returns></returns>
        // ''' <remarks></remarks>
        public MsgBoxStyle MsgBoxStyle
        {
            get
            {
                // Abruf der angewählten Größe
                return MsgBoxStyle_lcls;
            }
            set
            {
                MsgBoxStyle_lcls = value;
            }
        }

        private MsgBoxResult MsgBoxResult_lcls;

        // ''' <summary>
        // ''' Abrufen der Benutzeraktion
        // ''' <para>What action was taken by the user to close the message box</para> 
        // ''' </summary>
        // ''' <value></value>
        // ''' <returns></returns>
        // ''' <remarks></remarks>
        public MsgBoxResult MsgBoxResult
        {
            get
            {
                // Abruf des Benutzerfeedbacks
                return MsgBoxResult_lcls;
            }
            set
            {
                MsgBoxResult_lcls = value;
            }
        }

        // ''' <summary>
        // ''' Zurücksetzen aller MsgBox-Eingenschaften auf den nullten Wert
        // ''' </summary>
        public void Reset()
        {
            // The title is cleared before the text so the getter can later derive the title from
            // whatever text is set next.
            MsgBoxTitel = "";
            MsgBoxText = "";
            MsgBoxStyle = MsgBoxStyle.Information;
        }

        // ''' <summary>
        // ''' Anzeigen einer MessageBox auf Grundlage der Settings
        // ''' </summary>
        // ''' <param name="MsgBoxText_instr"></param>
        // ''' <param name="MsgBoxStyle_in"></param>
        // ''' <param name="MsgBoxTitel_instr"></param>
        // ''' <returns></returns>
        public MsgBoxResult show(string MsgBoxText_instr = "", Microsoft.VisualBasic.MsgBoxStyle MsgBoxStyle_in = Microsoft.VisualBasic.MsgBoxStyle.OkOnly, string MsgBoxTitel_instr = "")
        {
            MsgBoxText = MsgBoxText_instr;
            // An empty title argument makes the title fall back to the first 60 chars of the
            // message text.
            MsgBoxTitel = MsgBoxTitel_instr;
            MsgBoxStyle = MsgBoxStyle_in;

            // Blocks until the user closes the dialog; the chosen button is kept in MsgBoxResult
            // for later reads.
            MsgBoxResult = Interaction.MsgBox(MsgBoxText, MsgBoxStyle, MsgBoxTitel);
            return MsgBoxResult;
        }

    }
}
