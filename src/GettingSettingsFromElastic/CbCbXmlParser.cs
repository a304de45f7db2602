using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ExportToFields.Fields;

namespace GettingSettingsFromElastic
{
    /// <summary>
    /// Reads the rules of a CheckBox flow definition into rule bags.
    /// </summary>
    public class CbCbXmlParser
    {
        private static CbCbXmlParser parser;

        public static CbCbXmlParser GetCbXmlParser()
        {
            return parser ?? (parser = new CbCbXmlParser());
        }

        /// <summary>
        /// Adds each extFilename and extConfigFilePath element of the flow definition, wherever it stands, with
        /// its Value and BizContent attributes to the bag of its name.
        /// </summary>
        public void LoadNativeFlowDefromXML(string flowXml, XMLFlowRuleBags ruleBags)
        {
            var flowDef = XDocument.Parse(flowXml);
            AddRules(flowDef, "extFilename", ruleBags.extFilename);
            AddRules(flowDef, "extConfigFilePath", ruleBags.extConfigFilePath);
        }

        private static void AddRules(XDocument flowDef, string ruleName, List<XMLFlowRule> bag)
        {
            bag.AddRange(flowDef.Descendants(ruleName).Select(e => new XMLFlowRule
            {
                Value = (string) e.Attribute("Value") ?? "",
                BizContent = (string) e.Attribute("BizContent") ?? ""
            }));
        }
    }
}
