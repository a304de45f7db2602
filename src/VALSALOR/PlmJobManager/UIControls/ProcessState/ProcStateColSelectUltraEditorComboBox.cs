/*
 * Hosts a selection combo box as the editing control and a label as the rendering control inside
 * an Infragistics ControlContainerEditor, so a grid cell shows a process state column while idle
 * and lets the user pick one while editing. Values cross the editor boundary as the column's name
 * string and are wrapped into ProcStateCol objects on the way in. Selection events from the combo
 * box are re-raised with this editor as the sender.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessState;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
  public partial class ProcStateColSelectUltraEditorComboBox : ControlContainerEditor
                                                       , IProcStateColSelector
  {
    private IProcStateColSelector ProcStateColSelector { get { return comboBox; } }

    public ProcStateColSelectUltraEditorComboBox()
    {
      comboBox = new ProcStateColSelectComboBox();
      label = new ProcStateColRenderLabel();
      comboBox.ProcStateColSelected += new IProcStateColSelector.ProcStateColSelectedEventHandler(ProcStateColSelectedHandler);

      RenderingControl = label;
      EditingControl = comboBox;
    }

    protected internal override object RendererValue
    {
      get { return label.ProcStateCol.Name; }
      set
      {
        ProcStateCol colFormValue;
        if (value != null)
        {
          // When a process group owns this column, the label gets the group's column together with
          // the group's display text; otherwise it gets a bare column named by the value, and null
          // gives an empty column.
          ProcessGroup pg = GlobalInststances.MyAppl_ProcessGroupSettings.ProcessGroup_FindByProcStateCol(value.ToString());
          if (pg != null)
            colFormValue = new ProcStateCol(pg.ProcStateCol, pg.ToString());
          else
            colFormValue = new ProcStateCol(value.ToString());
        }
        else
          colFormValue = new ProcStateCol();
        label.ProcStateCol = colFormValue;
      }
    }

    protected internal override object EditorValue
    {
      // Returns the name string, the same form RendererValue returns, so the value the cell
      // receives stays a string.
      get { return ProcStateColSelector.SelectedProcStateCol.Name; }
      set
      {
        // Unlike RendererValue, no process group lookup is made here.
        ProcStateCol procStateCol = value != null ? new ProcStateCol(value.ToString()) : new ProcStateCol();
        ProcStateColSelector.SelectedProcStateCol = procStateCol;
      }
    }

    public override void Dispose()
    {
      base.Dispose();
      // Removing with a fresh delegate instance works because delegate removal matches on target
      // and method.
      comboBox.ProcStateColSelected -= new IProcStateColSelector.ProcStateColSelectedEventHandler(ProcStateColSelectedHandler);
    }

    #region IProcStateColSelector Members

    public void LoadOrSaveValue(LoadOrSave_Action loadOrSave)
    {
    }

    public ProcStateCol SelectedProcStateCol
    {
      get
      {
        ProcStateCol procStateCol;
        // Only in edit mode does the combo box hold the live choice; otherwise the label's last
        // rendered column is reported.
        if (IsInEditMode)
          procStateCol = comboBox.SelectedProcStateCol;
        else
          procStateCol = label.ProcStateCol;
        return procStateCol;
      }
      set
      {
        // Writes only the combo box, so outside edit mode the getter keeps returning the label's
        // column.
        comboBox.SelectedProcStateCol = value;
      }
    }

    private void ProcStateColSelectedHandler(object sender, ProcStateColSelectedEventArgs e)
    {
      // Copying to a local first keeps the null check and the call on the same delegate even if a
      // subscriber detaches in between.
      IProcStateColSelector.ProcStateColSelectedEventHandler handler = ProcStateColSelected;
      if (handler != null)
        handler(this, e);
    }

    public event IProcStateColSelector.ProcStateColSelectedEventHandler ProcStateColSelected;

    #endregion
  }
}
