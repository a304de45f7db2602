namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    /// <summary>
    /// The files of one TIFF compare tab: the merged TIFF, the TIFFs of both extractions and the CheckBox dif text;
    /// the tab's viewer (TiffCompareViewer) is made from them when the tab is first shown.
    /// </summary>
    public class CompareTif_Cls
    {
        public CompareTif_Cls(string mergeTiff_DPNE_p, string extention1Tiff_DPNE_p, string extention2Tiff_DPNE_p, string cbDifTxtFile_DPNE_p)
        {
            mergeTiff_DPNE = mergeTiff_DPNE_p;
            extention1Tiff_DPNE = extention1Tiff_DPNE_p;
            extention2Tiff_DPNE = extention2Tiff_DPNE_p;
            cbDifTxtFile_DPNE = cbDifTxtFile_DPNE_p;
        }

        public string mergeTiff_DPNE { get; }
        public string extention1Tiff_DPNE { get; }
        public string extention2Tiff_DPNE { get; }
        public string cbDifTxtFile_DPNE { get; }
    }
}
