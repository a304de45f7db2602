/*
 * Holds the NX version fields as strings and builds display strings from them. The constructor
 * empties every stored field, so the derived getters can call string methods on a fresh instance.
 * NX_VERSION and NX_VERSION_forSAPECTR join product name, upper-cased version and minor version.
 * UGII_FULL_VERSION_Detail looks for the full version, without its leading "v", inside the long
 * details text and caches the text a helper returns for it. CopyData copies field by field from
 * another instance.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class NXVersionInfo_cls
    {
        public NXVersionInfo_cls()
        {
            // A null in UGII_VERSION would make ToUpper throw in NX_VERSION, and a null in
            // UGII_FULL_VERSION would make TrimStart throw, so every field starts as "" rather
            // than null.
            ResetToDefaultValues();
        }

        public void ResetToDefaultValues()
        {
            UGII_FULL_VERSION = "";
            UGII_FULL_VERSION_AllDetails = "";
            UGII_MAJOR_VERSION = "";
            UGII_MINOR_VERSION = "";
            UGII_PRODUCT_NAME = "";
            UGII_SUBMINOR_VERSION = "";
            UGII_VERSION = "";
        }

        /// <summary>
        /// Copies the seven stored strings. The ref parameter is never reassigned, so the caller's
        /// reference is unchanged. The cached _UGII_FULL_VERSION_Detail is not copied.
        /// </summary>
        public void CopyData(ref NXVersionInfo_cls NXVersionInfo_Obj_p)
        {
            NXVersionInfo_cls NXVersionInfo_Obj = NXVersionInfo_Obj_p;
            this.UGII_FULL_VERSION = NXVersionInfo_Obj.UGII_FULL_VERSION;
            this.UGII_FULL_VERSION_AllDetails = NXVersionInfo_Obj.UGII_FULL_VERSION_AllDetails;
            this.UGII_MAJOR_VERSION = NXVersionInfo_Obj.UGII_MAJOR_VERSION;
            this.UGII_MINOR_VERSION = NXVersionInfo_Obj.UGII_MINOR_VERSION;
            this.UGII_PRODUCT_NAME = NXVersionInfo_Obj.UGII_PRODUCT_NAME;
            this.UGII_SUBMINOR_VERSION = NXVersionInfo_Obj.UGII_SUBMINOR_VERSION;
            this.UGII_VERSION = NXVersionInfo_Obj.UGII_VERSION;

            // Clears only the local variable, not the caller's reference.
            NXVersionInfo_Obj = null;
        }

        string _UGII_PRODUCT_NAME;
        string _UGII_VERSION;
        string _UGII_FULL_VERSION;
        string _UGII_FULL_VERSION_AllDetails;
        string _UGII_MAJOR_VERSION;
        string _UGII_MINOR_VERSION;
        string _UGII_SUBMINOR_VERSION;

        public string UGII_PRODUCT_NAME
        {
            get { return _UGII_PRODUCT_NAME; }
            set { _UGII_PRODUCT_NAME = value; }
        }
        public string UGII_VERSION
        {
            get { return _UGII_VERSION; }
            set { _UGII_VERSION = value; }
        }
        public string UGII_FULL_VERSION
        {
            get { return _UGII_FULL_VERSION; }
            set { _UGII_FULL_VERSION = value; }
        }

        public string UGII_FULL_VERSION_NoV
        {
            get { return UGII_FULL_VERSION.TrimStart('v', 'V'); }
        }


        public string UGII_FULL_VERSION_AllDetails
        {
            get { return _UGII_FULL_VERSION_AllDetails; }
            set { _UGII_FULL_VERSION_AllDetails = value; }
        }
        public string UGII_MAJOR_VERSION
        {
            get { return _UGII_MAJOR_VERSION; }
            set { _UGII_MAJOR_VERSION = value; }
        }
        public string UGII_MINOR_VERSION
        {
            get { return _UGII_MINOR_VERSION; }
            set { _UGII_MINOR_VERSION = value; }
        }
        public string UGII_SUBMINOR_VERSION
        {
            get { return _UGII_SUBMINOR_VERSION; }
            set { _UGII_SUBMINOR_VERSION = value; }
        }

        public string NX_VERSION
        {
            // Example: product "NX" and version "v10" give "NX V10".
            get { return $"{UGII_PRODUCT_NAME} {UGII_VERSION.ToUpper()}"; }
        }

        public string NX_VERSION_forSAPECTR
        {
            // Same inputs with minor version "0" give "NX V10.0".
            get { return $"{UGII_PRODUCT_NAME} {UGII_VERSION.ToUpper()}.{UGII_MINOR_VERSION}"; }
        }

        /// <summary>
        /// Cache for the getter below. It is overwritten only when a match is found, so an earlier
        /// result is returned again when a later check finds no match.
        /// </summary>
        string _UGII_FULL_VERSION_Detail = "";
        public string UGII_FULL_VERSION_Detail
        {
            get
            {
                // When UGII_FULL_VERSION is "", the trimmed value is "" and Contains("") is true,
                // so the helper is still called.
                if (UGII_FULL_VERSION_AllDetails.Contains(UGII_FULL_VERSION_NoV))
                {
                    //NX 10.0.3.5 MP4 
                    _UGII_FULL_VERSION_Detail = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(UGII_FULL_VERSION_AllDetails, UGII_FULL_VERSION_NoV, ".", 1, 0, "").Trim();
                }

                return _UGII_FULL_VERSION_Detail;
            }

        }

        public override string ToString()
        {
            // Reads UGII_FULL_VERSION_Detail, so calling ToString can refresh that cache.
            return $"[UGII_FULL_VERSION:{UGII_FULL_VERSION}][Det.All:{UGII_FULL_VERSION_AllDetails}][Det.Ver:{UGII_FULL_VERSION_Detail}]";
        }

    }
}
