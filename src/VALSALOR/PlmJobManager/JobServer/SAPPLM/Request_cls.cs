/*
 * Builds the XML request bodies for the PLM service functions: document metadata selection and
 * read, an existence check, checkout, check-in, cancelling a checkout, and reading components.
 * Each public builder creates a DSCData_cls, sets its Process name and the shared Version, adds
 * flag or paging entries under PARAMETERS, and adds named tables under TABLES. It then serializes
 * the whole object with JF_Tools.ObjectToXml and returns the XML text. A table has a header of
 * NAME columns and rows of SAPDIS entries whose VALUE items match those columns by the same Idx
 * string. createDictFromString turns a state filter string into the ALLOWED_DOC_STATUS table that
 * the checkout and check-in builders share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer.SAPPLM
{
    /// <summary>
    /// Stateless helper: every method is static, and the only shared data is the Version constant,
    /// so the builders can be called in any order and from any thread.
    /// </summary>
    public class Request_cls
    {
        /// <summary>
        /// Sent as the text "1" in the Version field of every request built here, so changing it
        /// changes the version of all of them at once.
        /// </summary>
        private const short Version = 1;

        // Metadata selection.
        public static string MetaDataSelect(short preferredBlockSize_p, string SelectionRange_p, List<string> ObjectTypes_p, string additionalData_p = "", string pagingFrom_p = "00000000000000")
        {
            // Erstellen des DSC Data Object.
            DSCData_cls objDSCData = new DSCData_cls();
            // Setzen des szenario namen.
            objDSCData.Process = "addplm.proc.service.PlmServiceFunctionDocumentMetaDataSelect";
            // Setzen der Version.
            objDSCData.Version = Convert.ToString(Version);

            // Erstellen des Paramters für die Paging-Parameter
            PARAMETER objParameterStart = new PARAMETER();
            // Paging entry: the caller passes back the position to continue from, and the default
            // string of zeros is used when no value is given.
            objParameterStart.NAME = "PAGING_START_FROM";
            objParameterStart.VALUE = pagingFrom_p;

            PARAMETER objParameterBlockSize = new PARAMETER();
            objParameterBlockSize.NAME = "PAGING_PREFERRED_BLOCK_SIZE";
            // The short block size is sent as plain decimal text, for example 500 becomes "500".
            objParameterBlockSize.VALUE = Convert.ToString(preferredBlockSize_p);

            objDSCData.PARAMETERS.PARAMETER.Add(objParameterStart);
            objDSCData.PARAMETERS.PARAMETER.Add(objParameterBlockSize);

            // Erstellen der Selektions-Tabelle.
            TABLE objSelectionTable = new TABLE();
            // Two-column table: Idx "0" holds the selection range and Idx "1" holds one object
            // type, and the row values below use the same Idx strings.
            objSelectionTable.NAME = "SELECTION_RANGE";

            NAME objField1 = new NAME();
            objField1.Text = "FIELD_NAME";
            // Header columns and row values are paired by this Idx text, so each row VALUE must
            // carry the Idx of the column it fills.
            objField1.Idx = Convert.ToString(0);

            NAME objField2 = new NAME();
            objField2.Text = "FIELD_VALUE";
            objField2.Idx = Convert.ToString(1);

            // Hinzufügen der Felder zur Tabelle.
            objSelectionTable.HEADER.NAME.Add(objField1);
            objSelectionTable.HEADER.NAME.Add(objField2);

            // Hinzufügen der Tabelle zur Anfrage.
            objDSCData.TABLES.TABLE.Add(objSelectionTable);

            // Erstellen der Möglichen Status/Zeilen für die Selektions-Tabelle.
            foreach (string objType in ObjectTypes_p)
            {
                // One row per object type, each repeating the same selection range; for types
                // ["A","B"] and range "R" the rows are (R,A) and (R,B). An empty list sends the
                // header with no rows, and a null list throws when the foreach starts.
                SAPDIS objSelectionRow = new SAPDIS();

                VALUE objVal1 = new VALUE();
                objVal1.Idx = Convert.ToString(0);
                objVal1.Text = SelectionRange_p;

                VALUE objVal2 = new VALUE();
                objVal2.Text = objType;
                objVal2.Idx = Convert.ToString(1);

                // Hinzufügen der Werte zur Zeile.
                objSelectionRow.VALUE.Add(objVal1);
                objSelectionRow.VALUE.Add(objVal2);

                // Hinzufügen der Zeile zur Tabelle.
                objSelectionTable.ROWS.SAPDIS.Add(objSelectionRow);
            }

            // ADDITIONAL_DATA is added only for a non-empty string; null and "" both leave the
            // table out, and the whole string is sent as one row in the single FIELD_KEY column.
            if (!string.IsNullOrEmpty(additionalData_p))
            {
                TABLE objAdditionalData = new TABLE();

                objAdditionalData.NAME = "ADDITIONAL_DATA";
                NAME key = new NAME();
                key.Text = "FIELD_KEY";
                key.Idx = Convert.ToString(0);
                objAdditionalData.HEADER.NAME.Add(key);

                SAPDIS status = new SAPDIS();
                VALUE stat = new VALUE();
                stat.Text = additionalData_p;
                stat.Idx = Convert.ToString(0);
                status.VALUE.Add(stat);

                objAdditionalData.ROWS.SAPDIS.Add(status);

                objDSCData.TABLES.TABLE.Add(objAdditionalData);
            }

            // Serialisieren der Anfrage
            return VALSALOR.Tools.JF_Tools.ObjectToXml<DSCData_cls>(objDSCData);
        }

        // Componente um das Metadaten-Objekt zu lesen.
        public static string MetaDataGet(List<string> sapKey,
                                          string additionalData = "")
        {

            // Erstellen des DSC Data Object.
            DSCData_cls objDSCData = new DSCData_cls();

            // Setzen des szenario namen.
            objDSCData.Process = "addplm.proc.service.PlmServiceFunctionDocumentMetaDataGet";

            // Setzen der Version.
            objDSCData.Version = Convert.ToString(Version);

            // Erstellen der zu prüfenden Tabelle.
            TABLE objDocs = new TABLE();
            // One-column table keyed by SAPKEY; each key in the list becomes its own row, in list
            // order, and duplicate keys are sent as duplicate rows.
            objDocs.NAME = "DOCUMENTS";
            NAME fieldId_doc = new NAME();

            fieldId_doc.Text = "SAPKEY";
            fieldId_doc.Idx = Convert.ToString(0);

            objDocs.HEADER.NAME.Add(fieldId_doc);
            objDSCData.TABLES.TABLE.Add(objDocs);

            // Hinzufügen der einzelnen Dokumente zur Tabelle.
            foreach (string key in sapKey)
            {
                SAPDIS objRow = new SAPDIS();
                VALUE objVal = new VALUE();
                objVal.Text = key;
                objVal.Idx = Convert.ToString(0);
                objRow.VALUE.Add(objVal);

                objDocs.ROWS.SAPDIS.Add(objRow);
            }

            // Same optional ADDITIONAL_DATA table as in MetaDataSelect, with one FIELD_KEY column
            // and one row; it is appended after DOCUMENTS, so the table order is DOCUMENTS first.
            if (!string.IsNullOrEmpty(additionalData))
            {
                TABLE objAdditionalData = new TABLE();

                objAdditionalData.NAME = "ADDITIONAL_DATA";
                NAME key = new NAME();
                key.Idx = Convert.ToString(0);
                key.Text = "FIELD_KEY";
                objAdditionalData.HEADER.NAME.Add(key);

                SAPDIS status = new SAPDIS();
                VALUE stat = new VALUE();
                stat.Text = additionalData;
                stat.Idx = Convert.ToString(0);
                status.VALUE.Add(stat);

                objAdditionalData.ROWS.SAPDIS.Add(status);

                objDSCData.TABLES.TABLE.Add(objAdditionalData);
            }
            return JF_Tools.ObjectToXml<DSCData_cls>(objDSCData);
        }

        // Componente um zu prüfen, ob Objekte vorhanden sind.
        public static string ExistsCheck(bool getCheckInDates, List<string> sapKey)
        {
            // Erstellen des DSC Data Object.
            DSCData_cls objDSCData = new DSCData_cls();

            // Setzen des szenario namen.
            objDSCData.Process = "addplm.proc.service.PlmServiceFunctionDocExistsCheck";

            // Setzen der Version.
            objDSCData.Version = Convert.ToString(Version);


            // The flag is sent as "X" only when true; when false the parameter is left out
            // completely, not sent with an empty or negative value.
            if (getCheckInDates)
            {
                PARAMETER objParameterStart = new PARAMETER();
                objParameterStart.NAME = "GET_CHECKINDATES";
                objParameterStart.VALUE = "X";

                objDSCData.PARAMETERS.PARAMETER.Add(objParameterStart);

            }

            // Erstellen der zu prüfenden Tabelle.
            TABLE objDocs = new TABLE();
            objDocs.NAME = "DOCUMENTS";
            NAME fieldId_doc = new NAME();

            fieldId_doc.Text = "SAPKEY";
            fieldId_doc.Idx = Convert.ToString(0);

            objDocs.HEADER.NAME.Add(fieldId_doc);
            objDSCData.TABLES.TABLE.Add(objDocs);

            // Hinzufügen der einzelnen Dokumente zur Tabelle.
            foreach (string key in sapKey)
            {
                SAPDIS objRow = new SAPDIS();
                VALUE objVal = new VALUE();
                objVal.Text = key;
                objVal.Idx = Convert.ToString(0);
                objRow.VALUE.Add(objVal);

                objDocs.ROWS.SAPDIS.Add(objRow);
            }

            return JF_Tools.ObjectToXml<DSCData_cls>(objDSCData);
        }

        // Erstellung des CheckOut Request Objekt.
        public static string SAPCheckOutCommandGen(bool SetCheckOutStatus_p,
                                              List<string> SAPkeys_Obj,
                                              string CheckOutPath_p,
                                              string CachePath_p,
                                              bool Get_Attributes_p,
                                              string IncludeExcludeStateAsString = null)
        {
            // Erstellen des DSC Data Object.
            DSCData_cls objDSCData = new DSCData_cls();

            // Setzen des szenario namen.
            objDSCData.Process = "addplm.proc.service.PlmServiceFunctionDocCheckout";

            // Setzen der Version.
            objDSCData.Version = Convert.ToString(Version);

            // The optional flags follow the same "X"-or-absent rule; when both are set,
            // CHECKOUT_SET comes before GET_ATTRIBUTES in the parameter list.
            if (SetCheckOutStatus_p)
            {
                PARAMETER objParameterCO = new PARAMETER();
                objParameterCO.NAME = "CHECKOUT_SET";
                objParameterCO.VALUE = "X";
                objDSCData.PARAMETERS.PARAMETER.Add(objParameterCO);
            }
            if (Get_Attributes_p)
            {
                PARAMETER objParameterAttr = new PARAMETER();
                objParameterAttr.NAME = "GET_ATTRIBUTES";
                objParameterAttr.VALUE = "X";
                objDSCData.PARAMETERS.PARAMETER.Add(objParameterAttr);
            }

            // A null filter string gives null and an empty string gives an empty dictionary; the
            // check below treats both as "no filter" and adds no table.
            var dictAllowedDocStates = createDictFromString(IncludeExcludeStateAsString);

            // When filters are present, ALLOWED_DOC_STATUS is added before DOCUMENTS_CHECKOUT, so
            // it comes first in TABLES.
            if (dictAllowedDocStates != null && dictAllowedDocStates.Count > 0)
            {
                // Add Check for document states 
                TABLE allowedDocStateTable = new TABLE();
                allowedDocStateTable.NAME = "ALLOWED_DOC_STATUS";
                NAME statusField = new NAME();
                statusField.Text = "STATUS";
                statusField.Idx = Convert.ToString(0);
                NAME optionField = new NAME();
                optionField.Text = "OPTION";
                optionField.Idx = Convert.ToString(1);
                allowedDocStateTable.HEADER.NAME.Add(statusField);
                allowedDocStateTable.HEADER.NAME.Add(optionField);
                objDSCData.TABLES.TABLE.Add(allowedDocStateTable);

                // Each dictionary entry becomes one row: the lowercased state at Idx "0" and "I"
                // (include) or "E" (exclude) at Idx "1".
                foreach (var kvp in dictAllowedDocStates)
                {
                    SAPDIS statesRow = new SAPDIS();
                    VALUE status = new VALUE();
                    status.Text = kvp.Key;
                    status.Idx = Convert.ToString(0);
                    VALUE option = new VALUE();
                    option.Text = kvp.Value;
                    option.Idx = Convert.ToString(1);

                    // Hinzufügen der Werte zur Zeile.
                    statesRow.VALUE.Add(status);
                    statesRow.VALUE.Add(option);

                    // Hinzufügen der Zeile zur Tabelle.
                    allowedDocStateTable.ROWS.SAPDIS.Add(statesRow);
                }

            }


            // Three-column document table: SAPKEY, CHECKOUTDIR and COMP_CACHEDIR at Idx "0", "1"
            // and "2".
            TABLE ObjDocs = new TABLE();
            ObjDocs.NAME = "DOCUMENTS_CHECKOUT";

            NAME fieldId_doc = new NAME();
            fieldId_doc.Text = "SAPKEY";
            fieldId_doc.Idx = Convert.ToString(0);

            NAME fieldChOPath = new NAME();
            fieldChOPath.Text = "CHECKOUTDIR";
            fieldChOPath.Idx = Convert.ToString(1);

            NAME fieldCachedPath = new NAME();
            fieldCachedPath.Text = "COMP_CACHEDIR";
            fieldCachedPath.Idx = Convert.ToString(2);

            ObjDocs.HEADER.NAME.Add(fieldId_doc);
            ObjDocs.HEADER.NAME.Add(fieldChOPath);
            ObjDocs.HEADER.NAME.Add(fieldCachedPath);

            objDSCData.TABLES.TABLE.Add(ObjDocs);

            // Hinzufügen der einzelnen Dokumente zur Tabelle.
            foreach (string key in SAPkeys_Obj)
            {
                // Every row gets the same checkout and cache directory, and only the key differs,
                // so a single call cannot send different directories for different documents.
                SAPDIS ObjRow = new SAPDIS();

                VALUE sapKeyVal = new VALUE();
                sapKeyVal.Text = key;
                sapKeyVal.Idx = Convert.ToString(0);

                VALUE CheckOutPathVal = new VALUE();
                CheckOutPathVal.Text = CheckOutPath_p;
                CheckOutPathVal.Idx = Convert.ToString(1);

                VALUE CachePathVal = new VALUE();
                CachePathVal.Text = CachePath_p;
                CachePathVal.Idx = Convert.ToString(2);

                ObjRow.VALUE.Add(sapKeyVal);
                ObjRow.VALUE.Add(CheckOutPathVal);
                ObjRow.VALUE.Add(CachePathVal);

                ObjDocs.ROWS.SAPDIS.Add(ObjRow);
            }

            return JF_Tools.ObjectToXml<DSCData_cls>(objDSCData);
        }

        // Erstellen des Check-In Request Objekts.
        public static string SAPCheckIn(bool IgnoreChecks, List<SAPObjectForCI_cls> SAP_Objs, PARAMETERS additionalParameters_p, List<TABLE> additionalTables_p, string IncludeExcludeStateAsString = null)
        {

            // Erstellen des DSC Data Object.
            DSCData_cls objDSCData = new DSCData_cls();

            // Setzen des szenario namen.
            objDSCData.Process = "addplm.proc.service.PlmServiceFunctionDocCheckin";

            // Setzen der Version.
            objDSCData.Version = Convert.ToString(Version);


            // Erstellen des zu prüfenden Parameters
            if (IgnoreChecks)
            {
                // IGNORE_CHECKS is added first, so it comes before any caller-supplied parameters
                // appended below.
                PARAMETER ParameterCO = new PARAMETER();
                ParameterCO.NAME = "IGNORE_CHECKS";
                ParameterCO.VALUE = "X";
                objDSCData.PARAMETERS.PARAMETER.Add(ParameterCO);
            }

            // Erstellen der zusätzlichen Parameter
            if (additionalParameters_p != null && additionalParameters_p.PARAMETER.Count > 0)
            {
                // Caller parameters are appended as given, after IGNORE_CHECKS, with no check for
                // duplicate names; a null PARAMETERS or an empty list adds nothing.
                objDSCData.PARAMETERS.PARAMETER.AddRange(additionalParameters_p.PARAMETER);
            }

            // Erstellen nes. Tabellen
            if (additionalTables_p != null && additionalTables_p.Count > 0)
            {
                // Caller tables go into TABLES before ALLOWED_DOC_STATUS and DOCUMENTS_CHECKIN, so
                // all three can appear in one request, with caller tables first.
                objDSCData.TABLES.TABLE.AddRange(additionalTables_p);
            }

            // Same state filter handling as in SAPCheckOutCommandGen; a filter string containing
            // only separators, such as ";;", also gives an empty dictionary and no table.
            var dictAllowedDocStates = createDictFromString(IncludeExcludeStateAsString);

            if (dictAllowedDocStates != null && dictAllowedDocStates.Count > 0)
            {
                // Add Check for document states 
                TABLE allowedDocStateTable = new TABLE();
                allowedDocStateTable.NAME = "ALLOWED_DOC_STATUS";
                NAME statusField = new NAME();
                statusField.Text = "STATUS";
                statusField.Idx = Convert.ToString(0);
                NAME optionField = new NAME();
                optionField.Text = "OPTION";
                optionField.Idx = Convert.ToString(1);
                allowedDocStateTable.HEADER.NAME.Add(statusField);
                allowedDocStateTable.HEADER.NAME.Add(optionField);
                objDSCData.TABLES.TABLE.Add(allowedDocStateTable);

                foreach (var kvp in dictAllowedDocStates)
                {
                    SAPDIS statesRow = new SAPDIS();
                    VALUE status = new VALUE();
                    status.Text = kvp.Key;
                    status.Idx = Convert.ToString(0);
                    VALUE option = new VALUE();
                    option.Text = kvp.Value;
                    option.Idx = Convert.ToString(1);

                    // Hinzufügen der Werte zur Zeile.
                    statesRow.VALUE.Add(status);
                    statesRow.VALUE.Add(option);

                    // Hinzufügen der Zeile zur Tabelle.
                    allowedDocStateTable.ROWS.SAPDIS.Add(statesRow);
                }

            }

            // Four-column check-in table: SAPKEY, FILENAME, CAD_VERSION and CAD_VERSION_EXT at Idx
            // "0" to "3", filled from SAPKey, Filepath, App_Version and App_Version_Ext of each
            // object.
            TABLE ObjDocs = new TABLE();
            ObjDocs.NAME = "DOCUMENTS_CHECKIN";

            NAME fieldId_doc = new NAME();
            fieldId_doc.Text = "SAPKEY";
            fieldId_doc.Idx = Convert.ToString(0);

            NAME fieldFileName = new NAME();
            fieldFileName.Text = "FILENAME";
            fieldFileName.Idx = Convert.ToString(1);

            NAME fieldCAD_Version = new NAME();
            fieldCAD_Version.Text = "CAD_VERSION";
            fieldCAD_Version.Idx = Convert.ToString(2);

            NAME fieldCAD_Version_Ext = new NAME();
            fieldCAD_Version_Ext.Text = "CAD_VERSION_EXT";
            fieldCAD_Version_Ext.Idx = Convert.ToString(3);


            ObjDocs.HEADER.NAME.Add(fieldId_doc);
            ObjDocs.HEADER.NAME.Add(fieldFileName);
            ObjDocs.HEADER.NAME.Add(fieldCAD_Version);
            ObjDocs.HEADER.NAME.Add(fieldCAD_Version_Ext);

            objDSCData.TABLES.TABLE.Add(ObjDocs);


            // determine file type by extension for sorting

            var CADfileTypeOrder = new List<string>() { "m3d" };  // put native cad at the end


            // Sort key for check-in order: 0 for any type not in CADfileTypeOrder, or the index in
            // CADfileTypeOrder plus one (listed types), written as three digits and followed by the
            // lowercased type. Example: "pdf" gives "000pdf" and "m3d" gives "001m3d", so listed
            // types sort after all other types, as the comment above says.
            Func<string, string> extensionOrder = ObjectType => ((CADfileTypeOrder.IndexOf(ObjectType.ToLower()) is int idx && idx >= 0) ? idx + 1 : 0).ToString("D3") + ObjectType.ToLower();


            // Rows are sent in this sorted order, not in the input order: first by the three-digit
            // type key, then by APLevel, then by Components. For types pdf, m3d, dwg the keys are
            // "000pdf", "001m3d", "000dwg", so dwg and pdf come first (ordered by name) and m3d
            // comes last. OrderBy is stable, so full ties keep their input order, and a null
            // ObjectType throws here.
            var orderedObjects = SAP_Objs.OrderBy(o => extensionOrder(o.ObjectType.ToLower())).ThenBy(c => c.APLevel).ThenBy(x => x.Components);


            // Hinzufügen der einzelnen Dokumente zur Tabelle.
            foreach (var SAPObj in orderedObjects)
            {
                // Each sorted object gives exactly one row, so the number of rows equals the
                // number of objects passed in.
                SAPDIS ObjRow = new SAPDIS();

                VALUE sapKeyVal = new VALUE();
                sapKeyVal.Text = SAPObj.SAPKey;
                sapKeyVal.Idx = Convert.ToString(0);

                VALUE FilePathVal = new VALUE();
                FilePathVal.Text = SAPObj.Filepath;
                FilePathVal.Idx = Convert.ToString(1);

                VALUE CADApp_VersionVal = new VALUE();
                CADApp_VersionVal.Text = SAPObj.App_Version;
                CADApp_VersionVal.Idx = Convert.ToString(2);

                VALUE CADApp_Version_Ext = new VALUE();
                CADApp_Version_Ext.Text = SAPObj.App_Version_Ext;
                CADApp_Version_Ext.Idx = Convert.ToString(3);

                ObjRow.VALUE.Add(sapKeyVal);
                ObjRow.VALUE.Add(FilePathVal);
                ObjRow.VALUE.Add(CADApp_VersionVal);
                ObjRow.VALUE.Add(CADApp_Version_Ext);

                ObjDocs.ROWS.SAPDIS.Add(ObjRow);
            }

            return JF_Tools.ObjectToXml<DSCData_cls>(objDSCData);
        }

        /// <summary>
        /// Create Dictionary with State as key and option as value from IncludeExcludeStateAsString that might look like: ACTIVE;CAD_OPEN!NOT!OBSOTETE
        /// </summary>
        /// <param name="IncludeExcludeStateAsString"></param>
        /// <returns></returns>
        public static Dictionary<string, string> createDictFromString(string IncludeExcludeStateAsString)
        {
            // Key is the lowercased state name, and the value is "I" for the include part or "E"
            // for the exclude part.
            Dictionary<string, string> DictAllowedDocStates = new Dictionary<string, string>();

            // The pattern match fails only for null, which returns null below; any string, even an
            // empty one, returns a dictionary.
            if (IncludeExcludeStateAsString is string States_String)
            {

                // use string separator to get include and exclude strings
                var ifString_ElseString = States_String.ToLower().Split(new string[] { "!NOT!".ToLower() }, StringSplitOptions.None);

                // The input is lowercased first and the separator is lowercased too, so "!NOT!",
                // "!not!" and mixed case all split the same way. Example:
                // "ACTIVE;CAD_OPEN!NOT!OBSOTETE" gives active=I, cad_open=I, obsotete=E.
                var ifStatusParts = ifString_ElseString[0].Split(new char[] { ';' });
                foreach (var stat in ifStatusParts)
                {
                    // Empty parts from leading, trailing or doubled ';' are skipped, and repeated
                    // states keep only their first entry; spaces are not trimmed, so "a; b" stores
                    // " b".
                    if (stat != "" && !DictAllowedDocStates.ContainsKey(stat))
                    {
                        DictAllowedDocStates.Add(stat, "I");
                    }
                }

                // Only the text between the first and second separator is read as the exclude
                // list; anything after a second "!not!" is ignored.
                if (ifString_ElseString.Length > 1)
                {
                    var elseStatusParts = ifString_ElseString[1].Split(new char[] { ';' });
                    foreach (var stat in elseStatusParts)
                    {
                        if (stat != "" && !DictAllowedDocStates.ContainsKey(stat))
                        {
                            DictAllowedDocStates.Add(stat, "E");
                        }
                    }
                }
                // The dictionary is returned even when empty, and callers add the
                // ALLOWED_DOC_STATUS table only when it holds at least one entry.
                return DictAllowedDocStates;
            }

            // Reached only for null input, which callers treat the same as an empty filter.
            return null;
        }

        // Erstellen des Request Objekts für das abrtechnen des CheckOut.
        public static object CancelCheckOut(List<string> SAP_Objs)
        {
            // Erstellen des DSC Data Object.
            DSCData_cls objDSCData = new DSCData_cls();

            // Setzen des szenario namen.
            objDSCData.Process = "addplm.proc.service.PlmServiceFunctionDocCheckoutCancel";

            // Setzen der Version.
            objDSCData.Version = Convert.ToString(Version);

            // Erstellen der zu prüfenden Tabelle.
            TABLE ObjDoc = new TABLE();
            // Same one-column SAPKEY table as in the other document requests, with one row per key
            // in list order.
            ObjDoc.NAME = "DOCUMENTS";

            NAME fieldId = new NAME();
            fieldId.Text = "SAPKEY";
            fieldId.Idx = Convert.ToString(0);

            ObjDoc.HEADER.NAME.Add(fieldId);
            objDSCData.TABLES.TABLE.Add(ObjDoc);


            // Hinzufügen der einzelnen Dokumente zur Tabelle.
            foreach (string key in SAP_Objs)
            {
                // An empty key list sends the header with no rows; a null list throws when the
                // foreach starts.
                SAPDIS ObjRow = new SAPDIS();
                VALUE ObjVal = new VALUE();
                ObjVal.Text = key;
                ObjVal.Idx = Convert.ToString(0);
                ObjRow.VALUE.Add(ObjVal);

                ObjDoc.ROWS.SAPDIS.Add(ObjRow);
            }

            // The serialized XML string is returned as object, so callers must cast it back to
            // string to use it as text.
            return JF_Tools.ObjectToXml<DSCData_cls>(objDSCData);
        }

        // Erstellen des Request Objekts für das lesen der Komponenten.
        public static object ReadComponents(string sap_key)
        {
            // Erstellen des DSC Data Object.
            DSCData_cls objDSCData = new DSCData_cls();
            // Setzen des szenario namen.
            objDSCData.Process = "addplm.proc.service.PlmServiceFunctionComponentsRead";

            // Setzen der Version.
            objDSCData.Version = Convert.ToString(Version);

            // Erstellen der zu prüfenden Tabelle.
            TABLE objDoc = new TABLE();
            // Same SAPKEY table layout, but for exactly one document.
            objDoc.NAME = "DOCUMENTS";

            NAME fieldId = new NAME();
            fieldId.Text = "SAPKEY";
            fieldId.Idx = Convert.ToString(0);

            objDoc.HEADER.NAME.Add(fieldId);
            objDSCData.TABLES.TABLE.Add(objDoc);

            // The single row always holds the one given key, so this request always names one
            // document, and a null key is passed to the serializer as a null text value.
            SAPDIS objRow = new SAPDIS();
            VALUE objVal = new VALUE();
            objVal.Text = sap_key;
            objVal.Idx = Convert.ToString(0);
            objRow.VALUE.Add(objVal);
            objDoc.ROWS.SAPDIS.Add(objRow);

            // The serialized XML string is returned as object, the same as CancelCheckOut, so
            // callers cast it back to string.
            return JF_Tools.ObjectToXml<DSCData_cls>(objDSCData);
        }
    }
}
