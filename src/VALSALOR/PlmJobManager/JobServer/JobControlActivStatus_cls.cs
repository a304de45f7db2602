/*
 * Holds one job-control rule or status entry: which job control it targets (Type plus a
 * ';'-separated Name pattern list), the status to set, and a description. It can test a name
 * against its patterns with LikeName and render itself as a short summary or as a multi-line info
 * block. Every constructor first assigns every field through its property, so no string is left
 * null; the overloads that take arguments then also stamp the current time.
 */
using System;
using System.Text;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable]
    public class JobControlActivStatus_cls
    {
        /// <summary>
        /// Backing fields for the properties below; each constructor assigns all eight of them.
        /// </summary>
        private bool _IsActiv;
        private string _RuleName;
        private JobControlActivStatusTypeEnum _Type;
        private string _Name_lp;
        private JobControlActivStatusEnum _Status;
        private string _Description;
        private DateTime _TimeStamp;
        private string _JobPacketName;

        /// <summary>
        /// An empty rule: active, with both enums set to UNK, empty strings and TimeStamp at
        /// DateTime.MinValue rather than the current time.
        /// </summary>
        public JobControlActivStatus_cls()
        {
            IsActiv = true;
            RuleName = "";
            Type = JobControlActivStatusTypeEnum.UNK;
            Name_lp = "";
            Status = JobControlActivStatusEnum.UNK;
            Description = "";
            TimeStamp = DateTime.MinValue;
            JobPacketName = "";
        }

        public JobControlActivStatus_cls(JobControlActivStatusTypeEnum Type_p, string Name_p, JobControlActivStatusEnum Status_p, string Description_p)
        {
            IsActiv = true;
            RuleName = "";
            Type = JobControlActivStatusTypeEnum.UNK;
            Name_lp = "";
            Status = JobControlActivStatusEnum.UNK;
            Description = "";
            TimeStamp = DateTime.MinValue;
            JobPacketName = "";

            // Name_p goes through the Name setter, so it is stored unexpanded in Name_lp. RuleName
            // stays empty, so ToString uses the Type/Name/Status format for these instances.
            Type = Type_p;
            Name = Name_p;
            Status = Status_p;
            Description = Description_p;
            TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Same as the four-argument constructor, but it also records the job packet that produced
        /// the entry.
        /// </summary>
        public JobControlActivStatus_cls(JobControlActivStatusTypeEnum Type_p, string Name_p, JobControlActivStatusEnum Status_p, string Description_p, string JobPacketName_p)
        {
            IsActiv = true;
            RuleName = "";
            Type = JobControlActivStatusTypeEnum.UNK;
            Name_lp = "";
            Status = JobControlActivStatusEnum.UNK;
            Description = "";
            TimeStamp = DateTime.MinValue;
            JobPacketName = "";

            Type = Type_p;
            Name = Name_p;
            Status = Status_p;
            Description = Description_p;
            TimeStamp = DateTime.Now;
            JobPacketName = JobPacketName_p;
        }

        #region Properties

        /// <summary>
        /// The numeric prefixes in the DisplayName values make an alphabetically sorted property
        /// grid show the properties in this order.
        /// </summary>
        [System.ComponentModel.DisplayName("01 - Rule is activ")]
        [System.ComponentModel.Description("defines the rule is activ or not (default: true)")]
        public bool IsActiv
        {
            get { return _IsActiv; }
            set { _IsActiv = value; }
        }


        [System.ComponentModel.DisplayName("02 - Rule Name")]
        [System.ComponentModel.Description("defines the name of this rule")]
        public string RuleName
        {
            get { return _RuleName; }
            set { _RuleName = value; }
        }

        [System.ComponentModel.DisplayName("03 - Type")]
        [System.ComponentModel.Description("defines the type of the job control active status")]
        public JobControlActivStatusTypeEnum Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        [System.ComponentModel.DisplayName("04 - Type Name")]
        [System.ComponentModel.Description("defines the name of the job control type, you can define multiple names seperated with ; and you can use wildcards (*)\r\nyou can also use environment variables\r\nExample: host-01;%ComputerName%;jf-*\r\nHint...: if Type Name is set to #Current# then the name will automatically be set to the current job packet settings")]
        public string Name
        {
            // The setter stores the raw text; the getter returns it after passing it through
            // StringEnvironValuesGet. LikeName, ToString and InfoStringGet all read this expanded
            // form.
            get { return VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(Name_lp); }
            set { Name_lp = value; }
        }
        /// <summary>
        /// Private store for the raw pattern text; the constructors reset it directly and the
        /// public Name setter writes to it.
        /// </summary>
        private string Name_lp
        {
            get { return _Name_lp; }
            set { _Name_lp = value; }
        }

        [System.ComponentModel.DisplayName("05 - Status")]
        [System.ComponentModel.Description("defines the status Of the job control that should be set")]
        public JobControlActivStatusEnum Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        [System.ComponentModel.DisplayName("06 - Description")]
        [System.ComponentModel.Description("defines a description / note, that will be displayed In the JobServer at JobControlInfo")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Browsable(false) hides TimeStamp and JobPacketName from the property grid, so the user
        /// cannot edit them there; they are set by code.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DateTime TimeStamp
        {
            get { return _TimeStamp; }
            set { _TimeStamp = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public String JobPacketName
        {
            get { return _JobPacketName; }
            set { _JobPacketName = value; }
        }
        #endregion Properties

        /// <summary>
        /// True if text_p matches any ';'-separated pattern in Name, compared without regard to
        /// case; empty entries are skipped, so an empty Name never matches. Example: Name
        /// "host-01;jf-*" matches "VALSALOR-07".
        /// </summary>
        public bool LikeName(string text_p)
        {
            int indx = default(int);
            string likeNameSplit_l = default(string);
            // RemoveEmptyEntries drops the empty pieces left by separators such as "a;;b" or a
            // trailing ';'.
            string[] likeNameSplitArray_l = Name.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            for (indx = 0; indx <= checked(likeNameSplitArray_l.Length - 1); indx = checked(indx + 1))
            {
                likeNameSplit_l = likeNameSplitArray_l[indx];

                // LikeString applies the Visual Basic Like pattern syntax, so besides '*' the
                // pattern characters '?', '#' and '[...]' are wildcards too. Both sides are
                // lower-cased before the compare. A null text_p throws here.
                if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(text_p.ToLower(), likeNameSplit_l.ToLower(),
                    Microsoft.VisualBasic.CompareMethod.Text))
                {
                    return true;
                }
                else
                {
                    // Only JobGroup rules get this second try: a pattern that is not a Like match
                    // still matches when the text ends with it. For example, a pattern "group-a"
                    // with the text "plant/Group-A" fails Like but passes EndsWith.
                    if (Type == JobControlActivStatusTypeEnum.JobGroup)
                    {
                        if (text_p.ToLower().EndsWith(likeNameSplit_l.ToLower()))
                        {
                            return true;
                        }
                    }
                }
            }

            // Reached only when no entry matched, including when Name splits into zero entries.
            return false;
        }

        public override string ToString()
        {
            string JobControlActivStatus_cls_str_l;

            // A named rule is shown only by its name. For example, RuleName "NightStop" gives
            // "Rule: NightStop", while an unnamed entry gives "Type:[...] Name:[...] Status:[...]
            // Description:[...]" with the expanded Name.
            if (!string.IsNullOrEmpty(RuleName))
            {
                JobControlActivStatus_cls_str_l = "Rule: " + RuleName;
            }
            else
            {
                JobControlActivStatus_cls_str_l = string.Format("Type:[{0}] Name:[{1}] Status:[{2}] Description:[{3}]", Type.ToString(), Name, Status.ToString(), Description);
            }
            return JobControlActivStatus_cls_str_l;
        }

        /// <summary>
        /// Builds five lines: status time, client host, job packet, rule summary and description.
        /// Each label is padded to width 18 by StringPadRight, so the values line up. The time and
        /// host come from the arguments, not from the TimeStamp field, and the packet name comes
        /// from JobPacketName.
        /// </summary>
        public string InfoStringGet(string HostName_p, DateTime TimeStamp_p)
        {
            StringBuilder ActivStatusInfo_l = new StringBuilder();


            string ActiveState_l = "";
            // Any status other than Activ or Inactiv leaves the state word empty, so the first label
            // reads just " at".
            if (Status == JobControlActivStatusEnum.Activ)
            {
                ActiveState_l = "Activated";
            }
            if (Status == JobControlActivStatusEnum.Inactiv)
            {
                ActiveState_l = "Deactivated";
            }

            // STATUS ZEIT AUSGEBEN
            ActivStatusInfo_l.AppendLine(String.Format("{0} {1}", VALSALOR.Tools.JF_ToolsString.StringPadRight(string.Format("{0} at", ActiveState_l), 18, '.', ":", '~'), TimeStamp_p.ToString("dd.MM.yyyy HH:mm:ss")));

            // JOB CLIENT 
            ActivStatusInfo_l.AppendLine(String.Format("{0} {1}", VALSALOR.Tools.JF_ToolsString.StringPadRight("Job Client", 18, '.', ":", '~'), HostName_p));

            // JOB PACKET 
            ActivStatusInfo_l.AppendLine(String.Format("{0} {1}", VALSALOR.Tools.JF_ToolsString.StringPadRight("Job Packet", 18, '.', ":", '~'), JobPacketName));

            // REGEL AUSGEBEN
            ActivStatusInfo_l.AppendLine(
                String.Format("{0} Type:[{1}] Name:[{2}] Status:[{3}]",
                    VALSALOR.Tools.JF_ToolsString.StringPadRight("JobCtrlActiv Rule", 18, '.', ":", '~'),
                    Type.ToString(),
                    Name,
                    Status.ToString()
                    )
            );

            // BESCHREIBUNG
            ActivStatusInfo_l.AppendLine(String.Format("{0} {1}", VALSALOR.Tools.JF_ToolsString.StringPadRight("Description", 18, '.', ":", '~'), Description));

            return ActivStatusInfo_l.ToString();
        }
    }
}
