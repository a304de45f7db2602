using System;
using System.Collections.Generic;
using System.IO;

namespace JobManager.CmdTools.CBTools_2012_05
{
    public partial class Main_cls
    {
        public partial class NXSyslogObjectSectionParser_cls
        {
            /// <summary>
            /// Splits the CheckBox log into one ObjectSection_cls per part: a part's lines run from a
            /// line with "Loading part" to the next such line. The part name is the text after
            /// "Loading part" (or after "partname =", when that line follows). Within a part each
            /// classified section starts at the first line holding its start key and ends at the
            /// next line holding its end key; the error lines (holding "error" or "***") met while a
            /// section is open are its error text, and all of them are the part's ErrTxt. The part's
            /// XML counts as written when the "write_xml_end Section --> passed" line is there; the
            /// .xml file named on a "write_xml" line is its xmlFile_DPNE. A missing log gives no
            /// sections.
            /// </summary>
            private void ParseSections(string nxSyslog_DPNE)
            {
                if (string.IsNullOrEmpty(nxSyslog_DPNE) || !File.Exists(nxSyslog_DPNE))
                {
                    return;
                }

                ObjectSection_cls section_l = null;
                int lineNo_l = 0;
                foreach (string line_l in File.ReadAllLines(nxSyslog_DPNE))
                {
                    lineNo_l++;
                    int loadAt_l = line_l.IndexOf("Loading part", StringComparison.Ordinal);
                    if (loadAt_l >= 0)
                    {
                        section_l = new ObjectSection_cls();
                        section_l.ObjectCli = line_l.Substring(loadAt_l + "Loading part".Length).Trim().TrimStart(':').Trim().Trim('"');
                        ObjectsSections.Add(section_l);
                    }
                    if (section_l == null)
                    {
                        continue;
                    }
                    section_l.SectionText_Lines.Add(line_l);

                    int partNameAt_l = line_l.IndexOf("partname =", StringComparison.Ordinal);
                    if (partNameAt_l >= 0)
                    {
                        string partName_l = line_l.Substring(partNameAt_l + "partname =".Length).Trim().Trim('"');
                        if (partName_l != "")
                        {
                            section_l.ObjectCli = partName_l;
                        }
                    }

                    bool isErrorLine_l = line_l.IndexOf("error", StringComparison.OrdinalIgnoreCase) >= 0 || line_l.Contains("***");
                    foreach (ObjectSectionCBLog_cls classified_l in section_l.ClassificatedSections)
                    {
                        if (!classified_l.SectionHasStart)
                        {
                            if (line_l.Contains(classified_l.SectionStartKey))
                            {
                                classified_l.SectionHasStart = true;
                                classified_l.SectionStartAtLine = lineNo_l;
                            }
                            continue;
                        }
                        if (classified_l.SectionHasEnd)
                        {
                            continue;
                        }
                        if (line_l.Contains(classified_l.SectionEndKey))
                        {
                            classified_l.SectionHasEnd = true;
                            classified_l.SectionEndAtLine = lineNo_l;
                        }
                        else if (isErrorLine_l)
                        {
                            classified_l.SectionErrorText = classified_l.SectionErrorText == "" ? line_l.Trim() : classified_l.SectionErrorText + "\r\n" + line_l.Trim();
                        }
                    }

                    if (isErrorLine_l)
                    {
                        section_l.ErrTxt = section_l.ErrTxt == "" ? line_l.Trim() : section_l.ErrTxt + "\r\n" + line_l.Trim();
                    }
                    if (line_l.Contains("write_xml_end Section --> passed"))
                    {
                        section_l.WriteXmlOK = true;
                    }
                    if (line_l.Contains("write_xml"))
                    {
                        foreach (string token_l in line_l.Split(new[] { ' ', '\t', '"', '\'' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (token_l.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                            {
                                section_l.xmlFile_DPNE = token_l;
                            }
                        }
                    }
                }
            }
        }
    }
}
