/*
 * Collects validation errors for a parsed command-line argument object whose type derives from
 * CLA_Base_cls. Subclasses implement Validate and call the Required helpers. Each failed check
 * appends one line to a shared buffer, and Ok stays true only while nothing has been appended. All
 * public Required overloads lead to one private check that treats null as missing and can also
 * compare Exists with a wanted state.
 */
using System;
using System.Text;
using VALSALOR.Tools.CLA;
using System.Runtime.CompilerServices;
using System.IO;

namespace JobManager.CmdTools
{
    public abstract class ClaValidatorBase<TCla_cls> where TCla_cls : CLA_Base_cls
    {

        protected TCla_cls cla;

        protected readonly System.Text.StringBuilder validationErrors;


        public abstract void Validate();

        public ClaValidatorBase(TCla_cls cla)
        {
            validationErrors = new System.Text.StringBuilder();

            this.cla = cla;
        }


        public string Errors => validationErrors.ToString();
        /// <summary>
        /// Rebuilds the whole error string on every call.
        /// </summary>
        public bool Ok => string.IsNullOrEmpty(this.Errors);


        public  void Required (string paramName, string paramValue)
        {

            // Whitespace-only counts as missing, and a null value throws at Trim.
            if (paramValue.Trim() == "")
            {

                // The cast selects the FileSystemInfo overload, so the "not specified" message is
                // reused.
                Required(paramName, (FileSystemInfo)null);
            }
             


        }

        public void Required (string paramName, FileSystemInfo fileInfo)
        {
            Required(paramName, fileInfo, exists: null);
        }

        public void RequiredExistent(string paramName, FileSystemInfo fileInfo)
        {
            Required(paramName, fileInfo, exists: true);
        }

        public void RequiredNotExistent(string paramName, FileSystemInfo fileInfo)
        {
            Required(paramName, fileInfo, exists: false);
        }


        void Required( string paramName, FileSystemInfo fileSystemInfo,  bool? exists)
        {
            if (fileSystemInfo == null)
            {
                validationErrors.AppendLine($"the argument [{paramName}] is not specified.");

                return;
            }

            // If exists is null, presence is not checked. For example, RequiredExistent on a
            // missing file compares false with true and appends "does not exist".
            if (exists.HasValue && fileSystemInfo.Exists != exists.Value)
            {
                validationErrors.AppendLine($"{paramName}" + " " + $"[{fileSystemInfo.FullName}]" + " " + (exists.Value ? "does not exist" : "is existing") + ".");

            }
        }


    }
}
