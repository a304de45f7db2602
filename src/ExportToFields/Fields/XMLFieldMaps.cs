using System.Collections.Generic;

namespace ExportToFields.Fields
{
    /// <summary>
    /// The field maps of an export, one bag per section.
    /// </summary>
    public class XMLAllFieldMaps
    {
        public List<XMLFieldMapBag> fmBags { get; set; } = new List<XMLFieldMapBag>();
    }

    /// <summary>
    /// The field maps of one export section; srcTypeList names the sources the section is taken from.
    /// </summary>
    public class XMLFieldMapBag
    {
        public string srcTypeList { get; set; }
        public List<XMLFieldMap> fieldMap { get; set; } = new List<XMLFieldMap>();
    }

    /// <summary>
    /// One field of an export: its name in the system, in a form, in the exported file, the tag it goes under,
    /// the external table it comes from and the post-processing class it names.
    /// </summary>
    public class XMLFieldMap
    {
        public string sysFieldName { get; set; }
        public string formFieldName { get; set; }
        public string trueFieldName { get; set; }
        public string tagAttribute { get; set; }
        public string extSysTable { get; set; }
        public string prcName { get; set; }
    }
}
