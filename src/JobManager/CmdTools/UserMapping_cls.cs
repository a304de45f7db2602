/*
 * Loads an owner-to-user mapping from a semicolon-separated file and groups job objects by their
 * mapped user. A missing file leaves the mapping empty. A read error is printed to the console and
 * keeps the entries added before it. Objects whose owner has no entry are grouped under
 * UsersNotMapped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VALSALOR.PlmJobManager.JobServer;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools
{
    public class UserMapping_cls
    {
        private Dictionary<string,string> userMappingDict;
        public const string UsersNotMapped = "UsersNotMapped";

        public UserMapping_cls(string UserMappingFile_DPNE)
        {
            userMappingDict = new Dictionary<string, string>();

            try
            {
                if (System.IO.File.Exists(UserMappingFile_DPNE))
                {
                    // The first field is the key and the second is the value; further fields are
                    // ignored. A line without ';' or a repeated key throws, which ends loading at
                    // that line.
                    foreach (var line in System.IO.File.ReadAllLines(UserMappingFile_DPNE))
                        userMappingDict.Add(line.Split(new[] { ';' })[0], line.Split(new[] { ';' })[1]);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERR reading user mapping file: " + UserMappingFile_DPNE);
                Console.WriteLine("Exception: " + ex.ToString());
            }
        }

        /// <summary>
        /// Lookup is case-sensitive. An unmapped name is returned as given.
        /// </summary>
        public string MappedUserGet(string userName_p)
        {
            if (userMappingDict.ContainsKey(userName_p))
                return userMappingDict[userName_p];
            return userName_p;
        }

        /// <summary>
        /// Groups keep the input order of objects.
        /// </summary>
        public Dictionary<string, List<ObjectData_cls>> ObjectsToProcessGet(List<ObjectData_cls> JobData1ToProcessObjects_p)
        {
            Dictionary<string, List<ObjectData_cls>> result = new Dictionary<string, List<ObjectData_cls>>();

            foreach (var ObjectData_cls_Obj in JobData1ToProcessObjects_p) 
            {
                string mappedUserName = UsersNotMapped;

                if (userMappingDict.ContainsKey(ObjectData_cls_Obj.ObjectOwner))
                    mappedUserName = MappedUserGet(ObjectData_cls_Obj.ObjectOwner);

                if (result.ContainsKey(mappedUserName) == false)
                    result.Add(mappedUserName, new List<ObjectData_cls>());

                result[mappedUserName].Add(ObjectData_cls_Obj);
            }

            return result;
        }
    }
}
