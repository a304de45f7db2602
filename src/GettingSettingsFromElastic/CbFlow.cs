namespace GettingSettingsFromElastic
{
    /// <summary>
    /// One record of a domain's CheckBox flow index (talreria_tbl_cb_flow_&lt;domain&gt;): the flow's
    /// definition in the non-native or the native-easy flow index.
    /// </summary>
    public class CbFlow
    {
        public string Id_Flow { get; set; }
        public string Id_Flow_NonNative { get; set; }
        public string Id_Flow_NativeEasy { get; set; }
    }
}
