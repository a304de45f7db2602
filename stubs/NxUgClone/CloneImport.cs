// Shared by the stand-ins for NX's clone utility ug_clone and NX's Teamcenter import utility tcin_import (linked into
// both): the import of the parts a clone log names. The log: "&LOG Default_Cloning_Action: OVERWRITE|USE_EXISTING",
// "&LOG Default_Part_Type:", "&LOG Default_DB_Owner: <user> <group>", then per part a block from "&LOG Part:" or
// "&LOG TOP_ASSEMBLY Part:" "<file>" to a bare "&LOG" line with "Cloning_Action:", "Naming_Technique: USER_NAME
// Clone_Name: @DB/<item>/<rev>[/<non-master type>/<name>]", "Part_Type:", "Part_Name:", "Part_Description:" and
// "DB_Owner: <user> <group>".
// The NX database folder NXSTUB_TC_DB_DP gets the part under its clone name (<item>_<rev>.prt for the master,
// <item>_<rev>_<type>_<name>.prt for a non-master); an existing one is kept with USE_EXISTING (or a part's own
// Cloning_Action USE_EXISTING) and replaced with OVERWRITE. When the site's Teamcenter database is named
// (TCSTUB_DB_PROVIDER, TCSTUB_DB_CONNECTION), the import makes there what Teamcenter holds for the part: the item
// (of the part type, name and description of the log) and its revision when missing, and the dataset of the part
// related to the revision by IMAN_specification (the master: UGMASTER "<item>-<rev>"; a non-master: UGPART under its
// name, related by IMAN_<type>), owned by the log's DB_Owner (else the login's user and group); OVERWRITE of an
// existing dataset sets its modification date and user. One line a part goes to standard output; a part file that
// does not exist is written to standard error and makes the run end with 1.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;

internal static class CloneImport
{
    sealed class ClonePart
    {
        public string File;
        public string Action;
        public string CloneName;
        public string Type;
        public string Name;
        public string Description;
        public string Owner;
    }

    static string Value(string line)
    {
        return line.Substring(line.IndexOf(':') + 1).Trim();
    }

    static List<ClonePart> Read(string log, out string defaultAction, out string defaultType, out string defaultOwner)
    {
        defaultAction = "USE_EXISTING";
        defaultType = "";
        defaultOwner = "";
        var parts = new List<ClonePart>();
        ClonePart part = null;
        foreach (string raw in File.ReadAllLines(log))
        {
            string line = raw.Trim();
            if (line.StartsWith("&LOG Default_Cloning_Action:")) { defaultAction = Value(line); }
            else if (line.StartsWith("&LOG Default_Part_Type:")) { defaultType = Value(line).Trim('"'); }
            else if (line.StartsWith("&LOG Default_DB_Owner:")) { defaultOwner = Value(line); }
            else if (line.StartsWith("&LOG Part:") || line.StartsWith("&LOG TOP_ASSEMBLY Part:"))
            {
                part = new ClonePart { File = line.Substring(line.IndexOf("Part:") + 5).Trim().Trim('"') };
                parts.Add(part);
            }
            else if (part == null) { continue; }
            else if (line == "&LOG") { part = null; }
            else if (line.StartsWith("&LOG Cloning_Action:")) { part.Action = Value(line); }
            else if (line.Contains("Clone_Name: @DB/")) { part.CloneName = line.Substring(line.IndexOf("Clone_Name: @DB/") + 16).Trim(); }
            else if (line.StartsWith("&LOG Part_Type:")) { part.Type = Value(line).Trim('"'); }
            else if (line.StartsWith("&LOG Part_Name:")) { part.Name = Value(line).Trim('"'); }
            else if (line.StartsWith("&LOG Part_Description:")) { part.Description = Value(line).Trim('"'); }
            else if (line.StartsWith("&LOG DB_Owner:")) { part.Owner = Value(line); }
        }
        return parts;
    }

    /// <summary>Imports the parts of the clone log; returns the exit code.</summary>
    public static int Run(string log, string db_DP, string user, string group)
    {
        string defaultAction, defaultType, defaultOwner;
        var parts = Read(log, out defaultAction, out defaultType, out defaultOwner);
        DbConnection site = Environment.GetEnvironmentVariable("TCSTUB_DB_PROVIDER") == null ? null : TcSiteDatabase.Open();
        int failed = 0;
        try
        {
            foreach (ClonePart part in parts.Where(p => p.CloneName != null))
            {
                string[] names = part.CloneName.Split('/');
                string item = names[0], rev = names.Length > 1 ? names[1] : "";
                string nonMasterType = names.Length > 3 ? names[2] : null, nonMasterName = names.Length > 3 ? names[3] : null;
                string target = Path.Combine(db_DP, nonMasterType == null ? string.Format("{0}_{1}.prt", item, rev) : string.Format("{0}_{1}_{2}_{3}.prt", item, rev, nonMasterType, nonMasterName));
                string use = part.Action == null || part.Action == "DEFAULT_DISP" ? defaultAction : part.Action;
                if (!File.Exists(part.File))
                {
                    Console.Error.WriteLine("part not found: " + part.File);
                    failed++;
                    continue;
                }
                if (File.Exists(target) && use != "OVERWRITE")
                {
                    Console.WriteLine("Using existing {0} for {1}", part.CloneName, part.File);
                    continue;
                }
                File.Copy(part.File, target, true);
                string made = "";
                if (site != null)
                {
                    string[] owner = (string.IsNullOrEmpty(part.Owner) ? defaultOwner : part.Owner).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    made = TeamcenterObjectsMake(site, item, rev, nonMasterType, nonMasterName, string.IsNullOrEmpty(part.Type) ? defaultType : part.Type,
                        string.IsNullOrEmpty(part.Name) ? item : part.Name, part.Description ?? "",
                        owner.Length > 0 ? owner[0] : user, owner.Length > 1 ? owner[1] : group, use == "OVERWRITE");
                }
                Console.WriteLine("Imported {0} as @DB/{1}{2}", part.File, part.CloneName, made);
            }
        }
        finally
        {
            if (site != null) { site.Dispose(); }
        }
        return failed == 0 ? 0 : 1;
    }

    static string NewPuid(string prefix)
    {
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
    }

    static string PuidOf(DbConnection db, string sql, string value)
    {
        var rows = TcSiteDatabase.Query(db, sql, value);
        return rows.Count == 0 ? null : rows[0][0];
    }

    /// <summary>
    /// The item, revision and dataset of a part in the site's database, made where missing; returns what was made
    /// (" (item, revision and dataset made)" and the like).
    /// </summary>
    static string TeamcenterObjectsMake(DbConnection db, string item, string rev, string nonMasterType, string nonMasterName,
        string partType, string name, string description, string owner, string group, bool overwrite)
    {
        string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        string ownerPuid = PuidOf(db, "SELECT puid FROM PPOM_USER WHERE puser_id = @p0", owner);
        string groupPuid = PuidOf(db, "SELECT puid FROM PPOM_GROUP WHERE pname = @p0", group);
        var made = new List<string>();

        Action<string, string, string, string> objectMake = (puid, objectName, objectDesc, objectType) =>
        {
            TcSiteDatabase.Execute(db, "INSERT INTO PWORKSPACEOBJECT (puid, pobject_name, pobject_desc, pobject_type) VALUES (@p0, @p1, @p2, @p3)", puid, objectName, objectDesc, objectType);
            TcSiteDatabase.Execute(db, "INSERT INTO PPOM_APPLICATION_OBJECT (puid, pcreation_date, plast_mod_date, rowning_useru, rowning_groupu, rlast_mod_useru) " +
                "VALUES (@p0, @p1, @p1, @p2, @p3, @p2)", puid, now, ownerPuid, groupPuid);
        };

        string type = string.IsNullOrEmpty(partType) ? "Item" : partType;
        string itemPuid = PuidOf(db, "SELECT puid FROM PITEM WHERE pitem_id = @p0", item);
        if (itemPuid == null)
        {
            itemPuid = NewPuid("i");
            TcSiteDatabase.Execute(db, "INSERT INTO PITEM (puid, pitem_id) VALUES (@p0, @p1)", itemPuid, item);
            objectMake(itemPuid, name, description, type);
            made.Add("item");
        }
        var revRow = TcSiteDatabase.Query(db, "SELECT puid FROM PITEMREVISION WHERE ritems_tagu = @p0 AND pitem_revision_id = @p1", itemPuid, rev);
        string revPuid = revRow.Count == 0 ? null : revRow[0][0];
        if (revPuid == null)
        {
            revPuid = NewPuid("ir");
            TcSiteDatabase.Execute(db, "INSERT INTO PITEMREVISION (puid, ritems_tagu, pitem_revision_id) VALUES (@p0, @p1, @p2)", revPuid, itemPuid, rev);
            objectMake(revPuid, name, description, type + "Revision");
            made.Add("revision");
        }

        string relation = nonMasterType == null ? "IMAN_specification" : "IMAN_" + nonMasterType;
        string datasetName = nonMasterType == null ? item + "-" + rev : nonMasterName;
        string relationPuid = PuidOf(db, "SELECT puid FROM PIMANTYPE WHERE ptype_name = @p0", relation);
        if (relationPuid == null)
        {
            relationPuid = NewPuid("t");
            TcSiteDatabase.Execute(db, "INSERT INTO PIMANTYPE (puid, ptype_name) VALUES (@p0, @p1)", relationPuid, relation);
        }
        var dataset = TcSiteDatabase.Query(db, "SELECT d.puid FROM PIMANRELATION r JOIN PDATASET d ON d.puid = r.rsecondary_objectu " +
            "JOIN PWORKSPACEOBJECT w ON w.puid = d.puid WHERE r.rprimary_objectu = @p0 AND r.rrelation_typeu = @p1 AND w.pobject_name = @p2", revPuid, relationPuid, datasetName);
        if (dataset.Count == 0)
        {
            string datasetPuid = NewPuid("ds"), anchor = NewPuid("a");
            TcSiteDatabase.Execute(db, "INSERT INTO PDATASET (puid, rrev_chain_anchoru) VALUES (@p0, @p1)", datasetPuid, anchor);
            TcSiteDatabase.Execute(db, "INSERT INTO PREVISIONS (puid, pseq, pvalu_0) VALUES (@p0, 0, @p1)", anchor, datasetPuid);
            objectMake(datasetPuid, datasetName, "", nonMasterType == null ? "UGMASTER" : "UGPART");
            TcSiteDatabase.Execute(db, "INSERT INTO PIMANRELATION (puid, rprimary_objectu, rsecondary_objectu, rrelation_typeu) VALUES (@p0, @p1, @p2, @p3)",
                NewPuid("r"), revPuid, datasetPuid, relationPuid);
            made.Add("dataset " + datasetName);
        }
        else if (overwrite)
        {
            TcSiteDatabase.Execute(db, "UPDATE PPOM_APPLICATION_OBJECT SET plast_mod_date = @p0, rlast_mod_useru = @p1 WHERE puid = @p2", now, ownerPuid, dataset[0][0]);
            made.Add("dataset " + datasetName + " overwritten");
        }
        return made.Count == 0 ? "" : " (" + string.Join(", ", made) + ")";
    }
}
