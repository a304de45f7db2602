namespace GettingSettingsFromElastic
{
    /// <summary>
    /// One record of a domain's flow definition index (talreria_tbl_flow_NonNative_&lt;domain&gt; or
    /// talreria_tbl_flow_nativeeasy_&lt;domain&gt;): the flow's definition XML as a UTF-8 blob.
    /// </summary>
    public class Flow
    {
        public string Id_Flow { get; set; }
        public byte[] Nf_FlowDetailInfo { get; set; }
    }
}
