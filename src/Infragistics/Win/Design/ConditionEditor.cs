/*
 * Lets the user pick a condition type and edit its properties, working on a clone of the initial
 * condition. The list holds a no-condition entry plus three type names. Choosing an entry replaces
 * the condition with a fresh instance of that type. That replacement is confirmed first whenever
 * the current condition is flagged as modified: it came in as the initial value, or it was edited
 * in the property grid. OK keeps the current condition in SelectedCondition, while the Cancel
 * button clears it to null.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.UltraMessageBox;

    /// <summary>
    /// Dialog for choosing a condition type and editing its properties in a property grid;
    /// SelectedCondition holds the result.
    /// </summary>
    public class ConditionEditor : Form
    {
        /// <summary>
        /// These names serve as list entries, as the runtime type names matched during
        /// preselection, and as the switch labels that create new conditions, so each must equal
        /// the short Name of its condition class.
        /// </summary>
        private const string OperatorCondition_Name = "OperatorCondition";
        private const string RangeCondition_Name = "RangeCondition";
        private const string ContainedInListCondition_Name = "ContainedInListCondition";

        /// <summary>
        /// Localized label for clearing the condition; any list item matching no type case results
        /// in a null condition.
        /// </summary>
        private static readonly string No_Condition_String = Infragistics.Shared.SR.GetString("LS_ConditionEditor_No_Condition_String");

        /// <summary>
        /// The condition being edited and shown in the grid; null stands for no condition.
        /// </summary>
        private ICondition selectedCondition;
        private bool modified;
        private bool isInOnSelectedIndexChanged;
        /// <summary>
        /// The list entry the current condition came from; it feeds the prompt text and is restored
        /// when the user refuses a switch.
        /// </summary>
        private string lastSelectedItem = string.Empty;

        private IContainer components;
        private Panel pnlLeft;
        private Label lblConditions;
        private ListBox lstConditions;
        private Splitter splitter1;
        private Panel panel1;
        private PropertyGrid propGrid;
        private Button cmdCancel;
        private Button cmdOk;
        private Label lblClassDescription;

        public ConditionEditor(ICondition initialValue)
        {
            // InitializeComponent must run first, because InitializeUI writes to the controls it
            // creates and replaces their placeholder texts.
            InitializeComponent();
            InitializeUI(initialValue);
        }

        /// <summary>
        /// After OK this is the edited clone, a newly created condition, or null for the
        /// no-condition entry; after the Cancel button it is null.
        /// </summary>
        public ICondition SelectedCondition
        {
            get { return selectedCondition; }
        }

        private void InitializeUI(ICondition initialValue)
        {
            Text = Infragistics.Shared.SR.GetString("LS_ConditionEditor_Title");
            lblConditions.Text = Infragistics.Shared.SR.GetString("LS_ConditionEditor_Label");
            cmdOk.Text = Infragistics.Shared.SR.GetString("LS_ConditionEditor_Ok");
            cmdCancel.Text = Infragistics.Shared.SR.GetString("LS_ConditionEditor_Cancel");
            lblClassDescription.Text = string.Empty;

            // The assignment compiles without a cast only because ICondition derives from
            // ICloneable; a clone that is not an ICondition becomes null.
            ICloneable cloneable = initialValue;
            // Edits a clone so the caller's condition is untouched until OK; a null initial value
            // starts with no condition.
            selectedCondition = cloneable != null ? cloneable.Clone() as ICondition : null;
            propGrid.SelectedObject = selectedCondition;
            UpdateClassDescription();

            lstConditions.Items.Clear();
            lstConditions.Items.Add(No_Condition_String);
            lstConditions.Items.Add(OperatorCondition_Name);
            lstConditions.Items.Add(RangeCondition_Name);
            lstConditions.Items.Add(ContainedInListCondition_Name);

            // A condition whose type name matches none of the three entries leaves no list item
            // selected.
            if (selectedCondition != null)
            {
                string typeName = selectedCondition.GetType().Name;
                if (string.Equals(typeName, OperatorCondition_Name))
                {
                    lstConditions.SelectedItem = OperatorCondition_Name;
                }
                else if (string.Equals(typeName, RangeCondition_Name))
                {
                    lstConditions.SelectedItem = RangeCondition_Name;
                }
                else if (string.Equals(typeName, ContainedInListCondition_Name))
                {
                    lstConditions.SelectedItem = ContainedInListCondition_Name;
                }
            }
            else
            {
                lstConditions.SelectedItem = No_Condition_String;
            }

            // For a condition of an unlisted type, SelectedItem is null, so lastSelectedItem is
            // null and the first switch skips the prompt even though modified is true.
            lastSelectedItem = lstConditions.SelectedItem as string;
            // An existing condition counts as modified, so switching away from it asks for
            // confirmation first.
            modified = selectedCondition != null;

            // Enter and Escape click these buttons, so they also pass through OnButtonClick.
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;

            // Handlers are attached after the initial selection so setting it here never raises
            // the switch prompt.
            lstConditions.SelectedIndexChanged += OnSelectedIndexChanged;
            cmdOk.Click += OnButtonClick;
            cmdCancel.Click += OnButtonClick;
            propGrid.PropertyValueChanged += OnPropertyGridPropertyValueChanged;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            if (sender == cmdCancel)
            {
                DialogResult = DialogResult.Cancel;
                // Cancel clears the result so callers never see a half-edited condition.
                selectedCondition = null;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
            Close();
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Restoring the previous item on refusal raises SelectedIndexChanged again; this guard
            // ignores that reentry.
            if (isInOnSelectedIndexChanged)
            {
                return;
            }

            try
            {
                isInOnSelectedIndexChanged = true;
                // Only lstConditions is subscribed to this handler, so sender is that list box.
                ListBox listBox = sender as ListBox;
                string selectedItem = listBox.SelectedItem as string;

                // Switching type discards the current edits, so the user confirms unless nothing
                // was changed.
                if (modified && !string.IsNullOrEmpty(lastSelectedItem))
                {
                    string caption = Infragistics.Shared.SR.GetString("LS_ConditionEditor_Title");
                    string message = Infragistics.Shared.SR.GetString("LS_ConditionEditor_Prompt_Text", new object[] { lastSelectedItem });
                    DialogResult result = UltraMessageBoxManager.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    // Answering No puts the previous item back and keeps the current condition.
                    if (result != DialogResult.Yes)
                    {
                        listBox.SelectedItem = lastSelectedItem;
                        return;
                    }
                }

                // Updated only after the switch is confirmed, so a refusal restores the entry that
                // was actually in use.
                lastSelectedItem = selectedItem;

                ICondition condition = null;
                // The no-condition entry matches no case, so condition stays null and the grid is
                // cleared.
                switch (selectedItem)
                {
                    case OperatorCondition_Name:
                        // New conditions start empty: an Equals operator with a null compare
                        // value, or a range with all three arguments null.
                        condition = new OperatorCondition(ConditionOperator.Equals, null);
                        break;
                    case ContainedInListCondition_Name:
                        condition = new ContainedInListCondition();
                        break;
                    case RangeCondition_Name:
                        condition = new RangeCondition(null, null, null);
                        break;
                }

                selectedCondition = condition;
                // A freshly created condition has no edits yet, so the next switch needs no
                // prompt.
                modified = false;
                // Rebinding the grid means later grid edits target the new condition and set
                // modified again through OnPropertyGridPropertyValueChanged.
                propGrid.SelectedObject = selectedCondition;
                UpdateClassDescription();
            }
            finally
            {
                isInOnSelectedIndexChanged = false;
            }
        }

        private void OnPropertyGridPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // Any grid edit makes the next type switch ask for confirmation.
            modified = true;
        }

        /// <summary>
        /// Shows the localized description for the current condition's type, or blanks the label
        /// when there is no condition.
        /// </summary>
        private void UpdateClassDescription()
        {
            if (selectedCondition != null)
            {
                string typeName = selectedCondition.GetType().Name;
                // Descriptions are looked up by type name, e.g.
                // "LD_RangeCondition_ClassDescription".
                string resourceName = string.Format("LD_{0}_ClassDescription", typeName);
                lblClassDescription.Text = Infragistics.Shared.SR.GetString(resourceName);
                return;
            }

            lblClassDescription.Text = string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a left panel holding the type list and description, a one-pixel splitter, and a
        /// filling right panel holding the property grid and the OK and Cancel buttons; the texts
        /// set here are placeholders.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlLeft = new Panel();
            this.lblClassDescription = new Label();
            this.lblConditions = new Label();
            this.lstConditions = new ListBox();
            this.splitter1 = new Splitter();
            this.panel1 = new Panel();
            this.propGrid = new PropertyGrid();
            this.cmdCancel = new Button();
            this.cmdOk = new Button();
            this.pnlLeft.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.lblClassDescription);
            this.pnlLeft.Controls.Add(this.lblConditions);
            this.pnlLeft.Controls.Add(this.lstConditions);
            this.pnlLeft.Dock = DockStyle.Left;
            this.pnlLeft.Location = new Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new Size(173, 284);
            this.pnlLeft.TabIndex = 5;
            // 
            // lblClassDescription
            // 
            this.lblClassDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblClassDescription.Location = new Point(9, 174);
            this.lblClassDescription.Name = "lblClassDescription";
            this.lblClassDescription.Size = new Size(155, 101);
            this.lblClassDescription.TabIndex = 4;
            this.lblClassDescription.Text = "lblClassDescription";
            // 
            // lblConditions
            // 
            this.lblConditions.AutoSize = true;
            this.lblConditions.Location = new Point(9, 9);
            this.lblConditions.Name = "lblConditions";
            this.lblConditions.Size = new Size(66, 13);
            this.lblConditions.TabIndex = 3;
            this.lblConditions.Text = "lblConditions";
            // 
            // lstConditions
            // 
            this.lstConditions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lstConditions.FormattingEnabled = true;
            this.lstConditions.IntegralHeight = false;
            this.lstConditions.Location = new Point(9, 25);
            this.lstConditions.Name = "lstConditions";
            this.lstConditions.Size = new Size(156, 146);
            this.lstConditions.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = SystemColors.Control;
            this.splitter1.Location = new Point(173, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(1, 284);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.propGrid);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Controls.Add(this.cmdOk);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(174, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(230, 284);
            this.panel1.TabIndex = 7;
            // 
            // propGrid
            // 
            this.propGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.propGrid.Location = new Point(6, 3);
            this.propGrid.Name = "propGrid";
            this.propGrid.Size = new Size(221, 231);
            this.propGrid.TabIndex = 10;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(143, 249);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOk.Location = new Point(62, 249);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new Size(75, 23);
            this.cmdOk.TabIndex = 8;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            // 
            // ConditionEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 284);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlLeft);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new Size(420, 300);
            this.Name = "ConditionEditor";
            this.ShowInTaskbar = false;
            this.Text = "ICondition Property Editor";
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
