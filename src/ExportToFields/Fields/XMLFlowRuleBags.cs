using System.Collections.Generic;

namespace ExportToFields.Fields
{
    /// <summary>
    /// The rules of a flow definition, by kind.
    /// </summary>
    public class XMLFlowRuleBags
    {
        public List<XMLFlowRule> extFilename { get; set; } = new List<XMLFlowRule>();
        public List<XMLFlowRule> extConfigFilePath { get; set; } = new List<XMLFlowRule>();
    }

    /// <summary>
    /// One rule: the parameter value it applies to and the business content (a file path) it gives.
    /// </summary>
    public class XMLFlowRule
    {
        public string Value { get; set; }
        public string BizContent { get; set; }
    }
}
