/*
 * Translates dataset type names between three vocabularies: the CLI-style names of
 * UgDataSetTypeNamesCLI_Enum, the Tc-style names of UgDataSetTypeNamesTc_Enum, and the wording
 * used in NX syslog files. The enums serve only as name tables. The single public method takes the
 * direction from its selector, compares the input through IsName against a fixed sequence of
 * member names, and returns the name of the first matching target member as a string. Input that
 * matches nothing is not rejected: it is passed on with its case changed, with a UG or NX prefix
 * removed, or wrapped in a generic syslog phrase. Nothing is stored between calls.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    public static class NameMapping
    {

        /// <summary>
        /// Selects which of the three translations DataSetTypes_MapTcCliName performs; a value
        /// outside these three members makes it return an empty string.
        /// </summary>
        public enum UGDataSetTypes_MapTcCli_Enum
        {
            Cli_To_Tc,
            Tc_To_Cli,
            UgDataSetType_To_UgDataSetTypeNamesUsedInNxSyslogFiles
        }


        /// <summary>
        /// Source names for the Cli_To_Tc and syslog translations and target names for Tc_To_Cli;
        /// because IsName ignores case, members such as IdeasPart also match input written in lower
        /// case.
        /// </summary>
        public enum UgDataSetTypeNamesCLI_Enum
        {
            master,
            specification,
            altrep,
            scenario,
            manifestation,
            simulation,
            motion,
            cae_motion,
            cae_geometry,
            cae_mesh,
            cae_solution,
            IdeasPart,
            IdeasAssembly,
            IdeasDrawing,
            ProPrt,
            ProCyretix,
            ProDrw,
            CATPart,
            CATProduct,
            CATDrawing,
            unknown
        }


        /// <summary>
        /// Member names become syslog text once underscores are replaced with spaces, so
        /// UG_master_part_file is returned as "UG master part file".
        /// </summary>
        public enum UgDataSetTypeNamesNxSyslog_Enum
        {
            UG_master_part_file,
            UG_part_file,
            UG_altrep_file,
            UG_scenario_file,
            UG_manifestation_file,
            NX_simulation_file,
            CAE_geometry_part_file,
            CAE_mesh_part_file,
            CAE_solution_part_file,
            unknown
        }

        /// <summary>
        /// Target names for Cli_To_Tc and source names for Tc_To_Cli; only the members the method
        /// tests explicitly are translated, and any other Tc name goes through the fallback rules
        /// at the end of each branch.
        /// </summary>
        public enum UgDataSetTypeNamesTc_Enum
        {
            UGMASTER,
            UGPART,
            UGALTREP,
            UGSCENARIO,
            UGMANIFESTATION,
            NXSIMULATION,
            CAESOLUTION,
            CAEMESH,
            CAEGEOM,
            NXMotion,
            IdeasPart,
            IdeasAssembly,
            IdeasDrawing,
            ProPrt,

            ProCyretix,
            ProDrw,
            CATPart,
            CATProduct,
            CATDrawing,
            DirectModel,
            DirectModelAssembly,

            STEP,
            StepAssemblyFile,
            DXF,
            PDF,
            XML,

            UNKNOWN,

            zzNoTypeJustAnSeperator
        }

        public enum UgDataSetPTypeNamesTc_Enum
        {
            IMAN_specification,
            IMAN_UG_altrep,
            IMAN_UG_scenario,
            IMAN_manifestation,
            IMAN_Simulation
        }

        /// <summary>
        /// Compares with the enum member's name under current-culture rules with case ignored, so
        /// the ToLower calls the caller makes before matching do not change the outcome.
        /// </summary>
        private static bool IsName(string value, Enum name)
        {
            return string.Compare(value, name.ToString(), StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        /// <summary>
        /// Converts Ug DataSetTypes(Tc/Cli/SyslogFiles)
        /// </summary>
        public static string DataSetTypes_MapTcCliName(string UGDataSetTypeName_p, UGDataSetTypes_MapTcCli_Enum Map_Enum_p)
        {
            // Each case tests the input against a fixed sequence of names and returns on the first
            // hit; a null input throws NullReferenceException at the first ToLower call in any of
            // the three branches.
            switch (Map_Enum_p)
            {
                case UGDataSetTypes_MapTcCli_Enum.Cli_To_Tc:
                    {
                        string name = UGDataSetTypeName_p.ToLower();

                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.altrep))
                            return UgDataSetTypeNamesTc_Enum.UGALTREP.ToString();
                        // Both cae_motion and motion map to NXMotion, while the reverse branch
                        // turns NXMotion back into motion, so cae_motion does not survive a round
                        // trip.
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.cae_motion) ||
                            IsName(name, UgDataSetTypeNamesCLI_Enum.motion))
                            return UgDataSetTypeNamesTc_Enum.NXMotion.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.manifestation))
                            return UgDataSetTypeNamesTc_Enum.UGMANIFESTATION.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.scenario))
                            return UgDataSetTypeNamesTc_Enum.UGSCENARIO.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.master))
                            return UgDataSetTypeNamesTc_Enum.UGMASTER.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.specification))
                            return UgDataSetTypeNamesTc_Enum.UGPART.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.simulation))
                            return UgDataSetTypeNamesTc_Enum.NXSIMULATION.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.cae_geometry))
                            return UgDataSetTypeNamesTc_Enum.CAEGEOM.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.cae_mesh))
                            return UgDataSetTypeNamesTc_Enum.CAEMESH.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.cae_solution))
                            return UgDataSetTypeNamesTc_Enum.CAESOLUTION.ToString();

                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.IdeasPart))
                            return UgDataSetTypeNamesTc_Enum.IdeasPart.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.IdeasAssembly))
                            return UgDataSetTypeNamesTc_Enum.IdeasAssembly.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.IdeasDrawing))
                            return UgDataSetTypeNamesTc_Enum.IdeasDrawing.ToString();

                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.ProPrt))
                            return UgDataSetTypeNamesTc_Enum.ProPrt.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.ProCyretix))
                            return UgDataSetTypeNamesTc_Enum.ProCyretix.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.ProDrw))
                            return UgDataSetTypeNamesTc_Enum.ProDrw.ToString();

                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.CATPart))
                            return UgDataSetTypeNamesTc_Enum.CATPart.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.CATProduct))
                            return UgDataSetTypeNamesTc_Enum.CATProduct.ToString();
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.CATDrawing))
                            return UgDataSetTypeNamesTc_Enum.CATDrawing.ToString();

                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.unknown))
                            return UgDataSetTypeNamesTc_Enum.UNKNOWN.ToString();

                        // Unmatched names pass through upper-cased, e.g. "dxf" gives "DXF" and
                        // "step" gives "STEP", which equal Tc enum member names even though no
                        // test above covers them.
                        return UGDataSetTypeName_p.ToUpper();
                    }

                case UGDataSetTypes_MapTcCli_Enum.Tc_To_Cli:
                    {
                        string name = UGDataSetTypeName_p.ToLower();

                        // Only the Tc members tested here are translated explicitly; ProPrt,
                        // CATPart and the rest reach the lower-casing at the end, e.g. "ProPrt"
                        // becomes "proprt", which Cli_To_Tc still turns back into "ProPrt" because
                        // IsName ignores case.
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.UGALTREP))
                            return UgDataSetTypeNamesCLI_Enum.altrep.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.NXMotion))
                            return UgDataSetTypeNamesCLI_Enum.motion.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.UGMANIFESTATION))
                            return UgDataSetTypeNamesCLI_Enum.manifestation.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.UGSCENARIO))
                            return UgDataSetTypeNamesCLI_Enum.scenario.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.UGMASTER))
                            return UgDataSetTypeNamesCLI_Enum.master.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.UGPART))
                            return UgDataSetTypeNamesCLI_Enum.specification.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.NXSIMULATION))
                            return UgDataSetTypeNamesCLI_Enum.simulation.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.CAEGEOM))
                            return UgDataSetTypeNamesCLI_Enum.cae_geometry.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.CAEMESH))
                            return UgDataSetTypeNamesCLI_Enum.cae_mesh.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.CAESOLUTION))
                            return UgDataSetTypeNamesCLI_Enum.cae_solution.ToString();

                        if (IsName(name, UgDataSetTypeNamesTc_Enum.IdeasPart))
                            return UgDataSetTypeNamesCLI_Enum.IdeasPart.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.IdeasAssembly))
                            return UgDataSetTypeNamesCLI_Enum.IdeasAssembly.ToString();
                        if (IsName(name, UgDataSetTypeNamesTc_Enum.IdeasDrawing))
                            return UgDataSetTypeNamesCLI_Enum.IdeasDrawing.ToString();

                        if (IsName(name, UgDataSetTypeNamesTc_Enum.UNKNOWN))
                            return UgDataSetTypeNamesCLI_Enum.unknown.ToString();

                        // A name starting with UG or NX in any case loses those two characters and
                        // is lower-cased, e.g. "UGFOO" gives "foo", and an input of exactly "UG"
                        // or "NX" gives an empty string; the prefix test runs on an upper-cased
                        // copy, but the substring is cut from the input as given.
                        if (UGDataSetTypeName_p.ToUpper().StartsWith("UG"))
                            return UGDataSetTypeName_p.Substring(2).ToLower();
                        if (UGDataSetTypeName_p.ToUpper().StartsWith("NX"))
                            return UGDataSetTypeName_p.Substring(2).ToLower();
                        return UGDataSetTypeName_p.ToLower();
                    }

                case UGDataSetTypes_MapTcCli_Enum.UgDataSetType_To_UgDataSetTypeNamesUsedInNxSyslogFiles:
                    {
                        // Assigns through one else-if chain instead of returning early, because
                        // every result, the fallback included, must pass through the underscore
                        // replacement below.
                        string NewName = "";
                        string name = UGDataSetTypeName_p.ToLower();

                        // Only CLI names are recognised here: simulation and motion both yield "NX
                        // simulation file", while cae_motion, IdeasPart and any other name take
                        // the generic "UG <name> file" fallback.
                        if (IsName(name, UgDataSetTypeNamesCLI_Enum.altrep))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.UG_altrep_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.manifestation))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.UG_manifestation_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.scenario))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.UG_scenario_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.master))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.UG_master_part_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.specification))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.UG_part_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.simulation) ||
                                 IsName(name, UgDataSetTypeNamesCLI_Enum.motion))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.NX_simulation_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.cae_geometry))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.CAE_geometry_part_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.cae_mesh))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.CAE_mesh_part_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.cae_solution))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.CAE_solution_part_file.ToString();
                        else if (IsName(name, UgDataSetTypeNamesCLI_Enum.unknown))
                            NewName = UgDataSetTypeNamesNxSyslog_Enum.unknown.ToString();
                        else
                            NewName = "UG " + UGDataSetTypeName_p.ToLower() + " file";

                        // Applies to the fallback as well, so "cae_motion" becomes "UG cae motion
                        // file", while "unknown" stays "unknown".
                        NewName = NewName.Replace("_", " ");

                        return NewName;
                    }

                // Reached only for a selector value outside the three defined members, such as an
                // integer cast to the enum.
                default:
                    return "";
            }
        }

    }
}
