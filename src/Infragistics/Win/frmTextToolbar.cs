using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraMessageBox;

namespace Infragistics.Win
{
    /// <summary>
    /// Used to set text attributes (i.e. font name, font size, and font style).
    /// </summary>
    internal class frmTextToolbar : System.Windows.Forms.Form
    {
        #region Private Variables

        // This is required by the Windows Form Designer.
        private System.ComponentModel.IContainer components;

        // These controls are defined in the InitializeComponent()
        private System.Windows.Forms.ComboBox cboFontNames;
        private System.Windows.Forms.ComboBox cboFontSize;
        private System.Windows.Forms.Button cmdBold;
        private System.Windows.Forms.Button cmdItalic;
        private System.Windows.Forms.Button cmdUnderline;
        private System.Windows.Forms.Button cmdStrikeout;
        private System.Windows.Forms.ToolTip toolTip1;

        #endregion Private Variables

        #region Private Members

        // this is the UltraImageEditor frmImageEditor where drawing/annotating will take
        // place.  We need to notify it when font changes take place.
        private UltraImageEditor.frmImageEditor owningImageEditorForm;

        // this member keeps track of all of the font styles.  This is necessary
        // because the buttons for bold, italic, strikeout, underline, are toggle styles
        // and we need to know how to put all of them together when the user switches
        // to a new font and the style carries over.
        private FontStyle fontStyle;

        // default font name
        private string fontName = "Microsoft Sans Serif";

        // default font size
        private string lastFontSize = "8";

        // this member is used as a flag while the controls are initialized from a font.  We don't
        // want the owning editor to be notified until the initialization has completed.
        private bool suspendNotifications = false;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Constructor is marked as 'internal' so it can't be created by anyone
        /// outside of this assembly.
        /// </summary>
        internal frmTextToolbar(UltraImageEditor.frmImageEditor imageEditorForm, Font initialFont)
        {
            // Both checks run before any control exists, so a missing editor or font fails fast
            // instead of surfacing later as a null reference in allControls_ValueChanged or
            // InitializeFromFont.
            if (imageEditorForm == null)
                throw new Exception("Must provide an frmImageEditor instance to frmTextToolbar constructor.");

            if(initialFont == null)
                throw new Exception("Must provide a Font to frmTextToolbar constructor.");

            // remember this form being passed in so that when font changes occur, we can
            // notify it.
            this.owningImageEditorForm = imageEditorForm;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Localize various UI elements.
            this.Text = SR.GetString("frmTextToolbar_Text");

            // the Tag of each style button holds whether the button is pressed in
            this.cmdBold.Tag        = false;
            this.cmdItalic.Tag      = false;
            this.cmdUnderline.Tag   = false;
            this.cmdStrikeout.Tag   = false;

            // setup delegates
            this.cmdBold.Click              += new System.EventHandler(this.cmdFontStyle_Click);
            this.cmdItalic.Click            += new System.EventHandler(this.cmdFontStyle_Click);
            this.cmdUnderline.Click         += new System.EventHandler(this.cmdFontStyle_Click);
            this.cmdStrikeout.Click         += new System.EventHandler(this.cmdFontStyle_Click);
            // This handler updates fontName and the enabled buttons; it must run before
            // allControls_ValueChanged, which is attached later on the same event.
            this.cboFontNames.SelectedIndexChanged += new System.EventHandler(this.cboFontNames_SelectedIndexChanged);
            this.cboFontSize.KeyDown        += new System.Windows.Forms.KeyEventHandler(this.cboFontSize_KeyDown);
            this.cboFontSize.Validating     += new System.ComponentModel.CancelEventHandler(this.cboFontSize_Validating);

            // initialize ToolTip strings
            this.toolTip1.SetToolTip(this.cmdBold, SR.GetString("frmTextToolbar_cmdBold_ToolTipText"));
            this.toolTip1.SetToolTip(this.cmdItalic, SR.GetString("frmTextToolbar_cmdItalic_ToolTipText"));
            this.toolTip1.SetToolTip(this.cmdUnderline, SR.GetString("frmTextToolbar_cmdUnderline_ToolTipText"));
            this.toolTip1.SetToolTip(this.cmdStrikeout, SR.GetString("frmTextToolbar_cmdStrikeout_ToolTipText"));

            // load the installed font names
            this.PopulateFontNamesDropdown();

            // add a default set of font sizes
            this.PopulateFontSizeDropdown();

            // setup notification for when any attributes about the font change so that
            // we can notify the owning frmImageEditor
            this.cboFontNames.SelectedIndexChanged  += new System.EventHandler(this.allControls_ValueChanged);
            this.cboFontSize.TextChanged            += new System.EventHandler(this.allControls_ValueChanged);
            this.cmdBold.Click                      += new System.EventHandler(this.allControls_ValueChanged);
            this.cmdItalic.Click                    += new System.EventHandler(this.allControls_ValueChanged);
            this.cmdUnderline.Click                 += new System.EventHandler(this.allControls_ValueChanged);
            this.cmdStrikeout.Click                 += new System.EventHandler(this.allControls_ValueChanged);

            // Runs last so the controls reflect the supplied font; notifications are suspended
            // inside, so the editor is not called back during construction.
            this.InitializeFromFont(initialFont);
        }

        #endregion Constructors

        #region Methods (Overridden, Public)

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Methods (Overridden, Public)

        #region Methods (Private)

        #region InitializeComponent

        private void InitializeComponent()
        {
            // 
            // Required for Windows Form Designer support
            //
            this.components = new System.ComponentModel.Container();
            this.cboFontNames = new System.Windows.Forms.ComboBox();
            this.cboFontSize = new System.Windows.Forms.ComboBox();
            this.cmdBold = new System.Windows.Forms.Button();
            this.cmdItalic = new System.Windows.Forms.Button();
            this.cmdUnderline = new System.Windows.Forms.Button();
            this.cmdStrikeout = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // cboFontNames
            // 
            this.cboFontNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFontNames.Location = new System.Drawing.Point(8, 8);
            this.cboFontNames.Name = "cboFontNames";
            this.cboFontNames.Size = new System.Drawing.Size(165, 21);
            this.cboFontNames.TabIndex = 0;
            // 
            // cboFontSize
            // 
            this.cboFontSize.Location = new System.Drawing.Point(176, 8);
            this.cboFontSize.Name = "cboFontSize";
            this.cboFontSize.Size = new System.Drawing.Size(53, 21);
            this.cboFontSize.TabIndex = 1;
            this.cboFontSize.Text = "8";
            // 
            // cmdBold
            // 
            this.cmdBold.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBold.Font = new System.Drawing.Font("Bookman Old Style", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdBold.Location = new System.Drawing.Point(236, 8);
            this.cmdBold.Name = "cmdBold";
            this.cmdBold.Size = new System.Drawing.Size(21, 21);
            this.cmdBold.TabIndex = 2;
            this.cmdBold.Text = "B";
            // 
            // cmdItalic
            // 
            this.cmdItalic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdItalic.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            this.cmdItalic.Location = new System.Drawing.Point(262, 8);
            this.cmdItalic.Name = "cmdItalic";
            this.cmdItalic.Size = new System.Drawing.Size(21, 21);
            this.cmdItalic.TabIndex = 3;
            this.cmdItalic.Text = "I";
            // 
            // cmdUnderline
            // 
            this.cmdUnderline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdUnderline.Font = new System.Drawing.Font("Times New Roman", 10F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline), System.Drawing.GraphicsUnit.Point, 0);
            this.cmdUnderline.Location = new System.Drawing.Point(288, 8);
            this.cmdUnderline.Name = "cmdUnderline";
            this.cmdUnderline.Size = new System.Drawing.Size(21, 21);
            this.cmdUnderline.TabIndex = 4;
            this.cmdUnderline.Text = "U";
            // 
            // cmdStrikeout
            // 
            this.cmdStrikeout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStrikeout.Font = new System.Drawing.Font("Times New Roman", 12F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Strikeout), System.Drawing.GraphicsUnit.Point, 0);
            this.cmdStrikeout.Location = new System.Drawing.Point(315, 8);
            this.cmdStrikeout.Name = "cmdStrikeout";
            this.cmdStrikeout.Size = new System.Drawing.Size(21, 21);
            this.cmdStrikeout.TabIndex = 5;
            this.cmdStrikeout.Text = "S";
            // 
            // frmTextToolbar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(346, 40);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.cmdStrikeout,
                                                                           this.cmdUnderline,
                                                                           this.cmdItalic,
                                                                           this.cmdBold,
                                                                           this.cboFontSize,
                                                                           this.cboFontNames});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmTextToolbar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Fonts";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion InitializeComponent

        #region Events Handlers

        #region cmdFontStyle_Click

        // Clicking on one of the style buttons toggles its pressed state and adds the matching
        // style to (or removes it from) the member fontStyle.  (i.e. when the bold button is pressed in,
        // fontStyle |= FontStyle.Bold; is executed and when it is clicked again,
        // fontStyle &= ~FontStyle.Bold; is executed.)
        private void cmdFontStyle_Click(object sender, System.EventArgs e)
        {
            // Tag holds a bool for each style button; a sender without a Tag is ignored so the
            // cast below cannot fail on null.
            Button btn = sender as Button;

            if (btn != null &&
                btn.Tag != null)
            {
                bool depressed = (bool)btn.Tag;

                // negate the state with every click of the mouse
                depressed = !depressed;

                // show the button as being depressed if indeed, we're in the semantic mode
                // where the button has been clicked
                if (depressed)
                    btn.BackColor = System.Drawing.SystemColors.ControlDark;
                else
                    btn.BackColor = System.Drawing.SystemColors.Control;

                // based on the new state of the button ("depressed" = true or "popped-out" = false)
                // update the member fontStyle to accurately reflect what a newly created font will be
                // based on.
                if (depressed)
                {
                    // Only one flag changes per click, so the other styles already in fontStyle
                    // carry over, e.g. Bold|Italic becomes Bold|Italic|Underline when underline is
                    // pressed in.
                    if (btn == cmdBold)
                        this.fontStyle |= System.Drawing.FontStyle.Bold;
                    else if (btn == cmdItalic)
                        this.fontStyle |= System.Drawing.FontStyle.Italic;
                    else if (btn == cmdUnderline)
                        this.fontStyle |= System.Drawing.FontStyle.Underline;
                    else if (btn == cmdStrikeout)
                        this.fontStyle |= System.Drawing.FontStyle.Strikeout;
                }
                else
                {
                    if (btn == cmdBold)
                        this.fontStyle &= ~System.Drawing.FontStyle.Bold;
                    else if (btn == cmdItalic)
                        this.fontStyle &= ~System.Drawing.FontStyle.Italic;
                    else if (btn == cmdUnderline)
                        this.fontStyle &= ~System.Drawing.FontStyle.Underline;
                    else if (btn == cmdStrikeout)
                        this.fontStyle &= ~System.Drawing.FontStyle.Strikeout;
                }

                // update the state of the Tag for the button
                btn.Tag = depressed;
            }
        }

        #endregion cmdFontStyle_Click

        #region cboFontNames_SelectedIndexChanged

        /// <summary>
        /// Only fontName and the buttons are updated here; the editor itself is notified by
        /// allControls_ValueChanged, attached to the same event.
        /// </summary>
        private void cboFontNames_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.cboFontNames.SelectedItem != null)
            {
                // Items are the family names added by PopulateFontNamesDropdown, so the cast
                // yields the string that FontFamily accepts in FontStyle and VerifyFontStyle.
                this.fontName = this.cboFontNames.SelectedItem as string;

                this.VerifyFontStyle(this.fontName);
            }
        }

        #endregion cboFontNames_SelectedIndexChanged

        #region cboFontSize_KeyDown

        // the Delete key is swallowed so that the value can't be emptied.  The Validating event below
        // checks the value when the user tabs off the control.
        private void cboFontSize_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyData holds modifiers too, so Shift+Delete or Ctrl+Delete is not swallowed;
            // Backspace is never blocked.
            if ( e.KeyData == Keys.Delete )
            {
                e.Handled = true;
            }
        }

        #endregion cboFontSize_KeyDown

        #region cboFontSize_Validating

        // this event will be raised when the user pressed the Tab key after editing the
        // font size editable combo box.
        private void cboFontSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // try to convert the string to a number
            try
            {
                // Parse uses the current culture, so "8,5" is accepted where the comma is the
                // decimal separator; the parsed value is unused and only proves the text is a
                // number. Zero or negative sizes pass here and are caught in
                // allControls_ValueChanged.
                double val = double.Parse(this.cboFontSize.Text);

                // lastFontSize changes only on text that parsed, so every reset below restores a
                // number.
                lastFontSize = this.cboFontSize.Text;
            }
                // if it fails, cancel the Validation process so that the control retains focus
            catch
            {
                // Keeps focus on the size box until a number is entered.
                e.Cancel = true;

                // reset the text in the control and select all the text so the user doesn't
                // have to delete the bad value before typing in a new value
                this.cboFontSize.Text = lastFontSize;
                this.cboFontSize.SelectAll();

                // display an error message so the user knows why they're still stuck on the control
                UltraMessageBoxManager.Show(this, SR.GetString("frmTextToolbar_InvalidFontSizeError_Message"),
                     SR.GetString("frmTextToolbar_InvalidFontSizeError_Title"));
            }
        }

        #endregion cboFontSize_Validating

        #region allControls_ValueChanged

        /// <summary>
        /// Reached both for real user changes and for changes made in code, such as the resets
        /// below; the flag suspendNotifications is what silences the latter during initialization.
        /// </summary>
        private void allControls_ValueChanged(object sender, System.EventArgs e)
        {
            ComboBox box = sender as ComboBox;

            // for the font size editable combo, make sure the value is greater than 0 before
            // notifying the owner of the change
            if ( box != null &&
                 box == this.cboFontSize )
            {
                // try to convert the string to a number
                try
                {
                    // Runs on every keystroke through TextChanged, so a partly typed value such as
                    // "-" or "." is left as typed here and checked by cboFontSize_Validating.
                    float val;
                    if ( ! float.TryParse(this.cboFontSize.Text, out val) )
                        return;

                    // if it is 0 (or less), notify the user of the proper behavior and reset the value
                    // of the editable combo box
                    if ( val <= 0 )
                    {
                        UltraMessageBoxManager.Show(this, SR.GetString("frmTextToolbar_InvalidFontSizeError_Message"),
                             SR.GetString("frmTextToolbar_InvalidFontSizeError_Title"));

                        // Setting Text raises TextChanged again and re-enters this handler;
                        // lastFontSize always parsed earlier, so the nested call notifies the
                        // editor with the restored size.
                        this.cboFontSize.Text = lastFontSize;

                        return;
                    }
                }
                    // if it fails, notify the user and reset the value of the editable combo box
                catch
                {
                    UltraMessageBoxManager.Show(this, SR.GetString("frmTextToolbar_InvalidFontSizeError_Message"),
                         SR.GetString("frmTextToolbar_InvalidFontSizeError_Title"));

                    this.cboFontSize.Text = lastFontSize;

                    return;
                }
            }

            // if there are no problem values among the font properties, notify the owning frmImageEditor
            // that the font has changed
            if ( ! suspendNotifications )
                owningImageEditorForm.TextToolbar_OnFontChanged();
        }

        #endregion allControls_ValueChanged

        #endregion Events Handlers

        #region Properties

        #region FontStyle

        // returns the member fontStyle, adjusted to a style the selected font supports
        public FontStyle FontStyle
        {
            // Building the FontFamily throws if fontName is not an installed family; unlike
            // VerifyFontStyle this getter does not catch it.
            get
            {
                FontFamily family = new FontFamily(this.fontName);

                // the font does not support the combination, so fall back to a
                // style that it does support
                if ( ! family.IsStyleAvailable(this.fontStyle) )
                {
                    // Reached only when the combined style is unavailable; any unsupported
                    // combination drops all flags back to Regular when Regular exists, e.g.
                    // Bold|Italic on a font lacking that pair becomes Regular.
                    bool regularSupported = family.IsStyleAvailable(FontStyle.Regular);
                    bool boldSupported = family.IsStyleAvailable(FontStyle.Bold);
                    bool italicSupported = family.IsStyleAvailable(FontStyle.Italic);
                    bool underlineSupported = family.IsStyleAvailable(FontStyle.Underline);
                    bool strikeoutSupported = family.IsStyleAvailable(FontStyle.Strikeout);

                    // if regular is not supported, use the first supported style
                    if ( ! regularSupported )
                    {
                        // This getter also changes state: it overwrites fontStyle and presses a
                        // button, so reading FontStyle can alter what the toolbar shows. Buttons
                        // of flags dropped here keep their pressed look.
                        if (boldSupported)
                        {
                            this.fontStyle = FontStyle.Bold;
                            this.cmdBold.BackColor = System.Drawing.SystemColors.ControlDark;
                            this.cmdBold.Tag = true;
                        }
                        else if (italicSupported)
                        {
                            this.fontStyle = FontStyle.Italic;
                            this.cmdItalic.BackColor = System.Drawing.SystemColors.ControlDark;
                            this.cmdItalic.Tag = true;
                        }
                        else if (underlineSupported)
                        {
                            this.fontStyle = FontStyle.Underline;
                            this.cmdUnderline.BackColor = System.Drawing.SystemColors.ControlDark;
                            this.cmdUnderline.Tag = true;
                        }
                        else if (strikeoutSupported)
                        {
                            this.fontStyle = FontStyle.Strikeout;
                            this.cmdStrikeout.BackColor = System.Drawing.SystemColors.ControlDark;
                            this.cmdStrikeout.Tag = true;
                        }
                    }
                    else
                        this.fontStyle = FontStyle.Regular;
                }

                return this.fontStyle;
            }
        }

        #endregion FontStyle

        #region FontName

        // returns the member fontName
        public string FontName
        {
            get { return this.fontName; }
        }

        #endregion FontName

        #region FontSize

        // returns the size entered in the font size combo box
        public float FontSize
        {
            get
            {
                // the user may have typed or pasted something other than a number, 
                // so we need to catch any unexpected behavior
                float size = 8;

                try
                {
                    // Parse accepts zero and negative numbers, so this getter can return them if
                    // the text was not yet validated; only unparsable text falls back to 8.
                    size = float.Parse(this.cboFontSize.Text);
                }
                    // in case they typed in a bunch of characters, just default the font size to 8
                catch
                {
                    size = 8;
                }

                return size;
            }
        }

        #endregion FontSize

        #endregion Properties

        #region Other

        #region InitializeFromFont

        /// <summary>
        /// Can be called again after construction; only buttons for styles present in the font are
        /// pressed here, buttons already pressed are not released.
        /// </summary>
        internal void InitializeFromFont(Font font)
        {
            try
            {
                // the combo add/set calls below would cause a ValueChanged event to be raised but
                // do not want to until after the initialization of all member has completed
                this.suspendNotifications = true;

                // set up the fonts to be the default font
                this.cboFontNames.Text = font.Name;
                // Size.ToString uses the current culture, matching the culture-aware parsing in
                // the size handlers. This raises TextChanged, which is silenced by the
                // suspendNotifications flag.
                this.cboFontSize.Text = font.Size.ToString();

                // set the fontStyle
                this.fontStyle = font.Style;

                // Each button's Tag must match fontStyle, or the next click in cmdFontStyle_Click
                // would toggle the flag in the wrong direction.
                if ((font.Style & FontStyle.Bold) == FontStyle.Bold)
                {
                    this.cmdBold.BackColor = System.Drawing.SystemColors.ControlDark;
                    this.cmdBold.Tag = true;
                }

                if ((font.Style & FontStyle.Italic) == FontStyle.Italic)
                {
                    this.cmdItalic.BackColor = System.Drawing.SystemColors.ControlDark;
                    this.cmdItalic.Tag = true;
                }

                if ((font.Style & FontStyle.Underline) == FontStyle.Underline)
                {
                    this.cmdUnderline.BackColor = System.Drawing.SystemColors.ControlDark;
                    this.cmdUnderline.Tag = true;
                }

                if ((font.Style & FontStyle.Strikeout) == FontStyle.Strikeout)
                {
                    this.cmdStrikeout.BackColor = System.Drawing.SystemColors.ControlDark;
                    this.cmdStrikeout.Tag = true;
                }
            }
            finally
            {
                // we're done initializing, reinstate ValueChanged event notifications
                this.suspendNotifications = false;
            }
        }

        #endregion InitializeFromFont

        #region PopulateFontNamesDropdown

        private void PopulateFontNamesDropdown()
        {
            // The array from Families is read by position; entries that are not a FontFamily are
            // skipped, so the list can be shorter than count.
            cboFontNames.Items.Clear();

            // use the InstalledFontCollection to obtain all the font names this machine supports
            InstalledFontCollection myFonts = new InstalledFontCollection();

            // we're only going to use the font name (rather than family or font instance)
            int count = myFonts.Families.GetLength(0);

            // Sorted alphabetically with the default comparer, so the dropdown order does not
            // depend on how Windows returns the families.
            List<string> fontNamesList = new List<string>(count);

            for ( int idx = 0; idx < count; idx++ )
            {
                FontFamily fam = myFonts.Families.GetValue(idx) as FontFamily;

                if ( fam != null )
                    fontNamesList.Add(fam.Name);
            }

            // sort the font names
            fontNamesList.Sort();

            // add the array of font names to the combo box
            cboFontNames.Items.AddRange(fontNamesList.ToArray());

            // select the default font name
            cboFontNames.Text = this.fontName;
        }

        #endregion PopulateFontNamesDropdown

        #region PopulateFontSizeDropdown

        /// <summary>
        /// Items are strings so the editable box text and the list share one form; values not in
        /// this list can still be typed.
        /// </summary>
        private void PopulateFontSizeDropdown()
        {
            cboFontSize.Items.Clear();

            // create a default array that we can add to the combo
            string[] sizes = new string[] { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22",
                                                "24", "26", "28", "36", "48", "72" };

            cboFontSize.Items.AddRange(sizes);
        }

        #endregion PopulateFontSizeDropdown

        #region VerifyFontStyle

        // when the user chooses the font from the dropdown of the combo box, we need to check to see
        // if it supports bold, italic, underline, etc.
        private void VerifyFontStyle(string fontName)
        {
            // An unknown or unloadable name makes the constructor throw; the buttons are then left
            // unchanged.
            FontFamily family = null;

            try
            {
                family = new FontFamily(fontName);
            }
            catch { return; }

            // enable only the style buttons the font family supports
            this.cmdBold.Enabled = family.IsStyleAvailable(FontStyle.Bold);
            // Each style is checked alone, so a button can be enabled even when combining it with
            // the styles already pressed is not available.
            this.cmdItalic.Enabled = family.IsStyleAvailable(FontStyle.Italic);
            this.cmdUnderline.Enabled = family.IsStyleAvailable(FontStyle.Underline);
            this.cmdStrikeout.Enabled = family.IsStyleAvailable(FontStyle.Strikeout);

            // loop through the collection to find each Button object and if it is disabled, unset it's pushed-in
            // position and set it's tag to false (meaning it's not pushed in)
            for ( int iControl = 0; iControl < this.Controls.Count; iControl++ )
            {
                // Only Button controls are looked at, so the combo boxes are skipped; a disabled
                // button is shown released, but its flag stays in fontStyle.
                Button b = this.Controls[iControl] as Button;

                if ( b != null &&
                     b.Enabled == false )
                {
                    b.Tag = false;
                    b.BackColor = System.Drawing.SystemColors.Control;
                }
            }
        }

        #endregion VerifyFontStyle

        #endregion Other

        #endregion Methods (Private)
    }
}
