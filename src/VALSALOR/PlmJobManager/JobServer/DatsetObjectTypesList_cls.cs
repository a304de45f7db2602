/*
 * Holds the configured dataset object types together with their TC-specific counterparts, and
 * joins their SQL search keys into one comma-separated string.
 */
using System.Collections.Generic;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class DatsetObjectTypesList_cls
    {
        public List<DatsetObjectTyp> Items;
        public List<TCDatsetObjectTyp> TC_Objecttypes;

        public DatsetObjectTypesList_cls()
        {
            Items = new List<DatsetObjectTyp>();
            TC_Objecttypes = new List<TCDatsetObjectTyp>();
        }


        public override string ToString()
        {
            // For example, items with search keys UGMASTER and UGPART give "UGMASTER,UGPART", and
            // an empty list gives "". The trims remove the trailing comma and any commas left at
            // either end by empty keys.
            string str = "";
            foreach (DatsetObjectTyp dt in Items)
            {
                str += dt.ObjectTypeNameForSQLSelect + ",";
            }
            return str.TrimEnd(new char[] { ',' }).TrimStart(new char[] { ',' });
        }

    }
}
