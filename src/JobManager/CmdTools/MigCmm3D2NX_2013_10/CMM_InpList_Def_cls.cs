/*
 * Classes that XML serialization maps an inspector input list onto: a selection root holding a
 * list of entries, each with an item id, a revision id and a dataset name. The XmlElement
 * attribute on the list makes each entry a repeated "item" element directly under the root, with
 * no wrapper element around the list.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;

namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
    public class CMM_InpList_Def_cls
    {
        #region NX Inspector Input List xml Format with an itemId selector / items in the list with their dataset
        //
        // Inspector Inputlist Format - hotelI is the ITEMID - dataseit is the DataSet name (no infile - extension !!!!)
        //<?xml version="1.0" encoding="UTF-8"?>
        //<selection xmlns="http://sap.com/xi/A1S/Codelist">
        //	   <item>
        //		  <id>hotelI</id>
        //		  <dataset>TestDatensatz_1</dataset>
        //	   </item>
        //</selection>
        //
        #endregion NX


        public class item_cls
        {
            // fields
            string _id;
            string _revisionId;
            string _dataset;



            public string id
            {
                get { return _id; }
                set { _id = value; }
            }

            public string revisionId
            {
                get { return _revisionId; }
                set { _revisionId = value; }
            }

            public string dataset
            {
                get { return _dataset; }
                set { _dataset = value; }
            }


            /// <summary>
            /// Gives a one-line form for log output, e.g. id "A1", revision "B", dataset "D"
            /// becomes "ItemId:[A1] // IrId:[B] // DS:[D]"; null fields show as empty brackets.
            /// </summary>
            public override string ToString()
            {
                return string.Format("ItemId:[{0}] // IrId:[{1}] // DS:[{2}]", id, revisionId, dataset);
            }
        }

        public class selection
        {
            List<item_cls> _items;

            /// <summary>
            /// The list is created here, so a new selection starts with an empty list rather than
            /// null and callers can add items at once.
            /// </summary>
            public selection()
            {
                items = new List<item_cls>();
                items.Clear();
            }


            [XmlElement(ElementName = "item")]
            public List<item_cls> items
            {
                get { return _items; }
                set { _items = value; }
            }
        }
    }
}
