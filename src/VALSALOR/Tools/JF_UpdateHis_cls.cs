using System;
using System.Collections.Generic;

namespace VALSALOR.Tools
{
    /// <summary>
    /// The update history of a settings file: each entry (number, date, text) names a one-time
    /// conversion of the settings. It is saved with the settings, so a conversion whose entry is
    /// already in the history does not run again on the next load.
    /// </summary>
    [Serializable]
    public class JF_UpdateHis_cls
    {
        private List<UpdateDat_cls> _UpdateDats;

        public JF_UpdateHis_cls()
        {
            this.UpdateDats = new List<UpdateDat_cls>();
        }

        public List<UpdateDat_cls> UpdateDats
        {
            get { return _UpdateDats; }
            set { _UpdateDats = value; }
        }

        /// <summary>
        /// True when the history holds no entry with the same number, date and text.
        /// </summary>
        public bool UpdateNeeded(UpdateDat_cls UpdateDat_p)
        {
            if (this.UpdateDats == null)
            {
                return true;
            }
            foreach (UpdateDat_cls updateDat_l in this.UpdateDats)
            {
                if (updateDat_l.UpdateNo == UpdateDat_p.UpdateNo && updateDat_l.UpdateDate == UpdateDat_p.UpdateDate && updateDat_l.UpdateText == UpdateDat_p.UpdateText)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the entry to the history.
        /// </summary>
        public void UpdateDataAdd(ref UpdateDat_cls UpdateDat_p)
        {
            if (this.UpdateDats == null)
            {
                this.UpdateDats = new List<UpdateDat_cls>();
            }
            this.UpdateDats.Add(UpdateDat_p);
        }

        [Serializable]
        public class UpdateDat_cls
        {
            private int _UpdateNo;
            private DateTime _UpdateDate;
            private string _UpdateText;

            public UpdateDat_cls()
            {
                this.UpdateText = "";
            }

            public UpdateDat_cls(ref int UpdateNo_p, ref DateTime UpdateDate_p, ref string UpdateText_p)
            {
                this.UpdateNo = UpdateNo_p;
                this.UpdateDate = UpdateDate_p;
                this.UpdateText = UpdateText_p;
            }

            public int UpdateNo
            {
                get { return _UpdateNo; }
                set { _UpdateNo = value; }
            }

            public DateTime UpdateDate
            {
                get { return _UpdateDate; }
                set { _UpdateDate = value; }
            }

            public string UpdateText
            {
                get { return _UpdateText; }
                set { _UpdateText = value; }
            }
        }
    }
}
