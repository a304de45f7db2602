/*
 * Holds identifying and naming data for one object together with the packet, computer and result
 * code, message and extended data of its processing, as plain public fields without behaviour or
 * validation.
 */
using System;



namespace VALSALOR.PlmJobManager.JobServer
{
    public class ObjectHeaderData_cls
    {

        public Guid Id;
        public string Puid;
        public string FromSiteID;
        public string ObjectId;
        public string ObjectName;
        public string ObjectFs_NE;
        public string ObjectCliName;
        public string ObjectClass;
        public string ObjectPuid;
        public string ProcessPacketName;
        public string ProcessOnComputer;
        public string ProcessResultCode;
        public string ProcessResultMsg;
        public string ProcessResultExtendedData;
    }
}
