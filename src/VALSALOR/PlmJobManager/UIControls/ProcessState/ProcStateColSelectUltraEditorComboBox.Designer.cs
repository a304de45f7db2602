namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
  public partial class ProcStateColSelectUltraEditorComboBox
  {
    // the editing control (the state column drop-down) and the rendering control (the column's label)
    private ProcStateColSelectComboBox comboBox;
    private ProcStateColRenderLabel label;
  }
}
