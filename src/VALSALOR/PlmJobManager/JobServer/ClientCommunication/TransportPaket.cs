using System;


namespace VALSALOR.PlmJobManager.JobServer.ClientCommunication
{
    /// <summary>
    /// Describes a single command and its parameters.
    /// </summary>
    [Serializable]
    public enum Command
    {
        /// <summary>
        /// Confirmation of command receive.
        /// </summary>
        CMD_OK,


        /// <summary>
        /// Indicates a request from the client to send host information (GetHostInfo)
        /// </summary>
        CMD_HostInfoRequest,


        /// <summary>
        /// Indicates the client to send the job file to the server and
        /// in addition a flag whether the log files should be sent as well.
        /// </summary>
        CMD_JobLogArchivSend,

        /// <summary>
        /// Indicates to the client that there is no job for it to do at the moment.
        /// </summary>
        CMD_NoJobToSendAvailable,

        /// <summary>
        /// Indicates to the Client that a new Job has been generatet 
        /// and is now ready for delivery to the client.
        /// </summary>
        CMD_JobServerGeneratesNewJob,

        /// <summary>
        /// Rebooting the client PC.
        /// </summary>
        CMD_RebootJobClient,

        /// <summary>
        /// Service_cls is switched to ManualShutdown because Windows has notified that it is shutting down, 
        /// with an intention a JobServer.Service reboot.
        /// </summary>
        CMD_SwitchToFinishAndReboot,

        /// <summary>
        /// The last member. New commands inserted before it shift its ordinal, which matters
        /// because the enum is serialized.
        /// </summary>
        CMD_END
    }


    /// <summary>
    /// Describes the paket type.
    /// </summary>
    [Serializable]
    public enum PaketTyp
    {
        /// <summary>
        /// Explicit values keep serialized packet types stable. Append new types with new numbers
        /// rather than renumbering.
        /// </summary>
        Command = 0,
        HostInfo = 1,
        JobToExecute = 2,
        Message = 3,
        WaitTimeNew = 4,
        JobResults = 5,
        ErrorInformation = 6,
        KeepAlive = 7,
        JobServerStoped = 8
    }

    /// <summary>
    /// contains infomration about a binary file which is transported within to a JobManager Process 
    /// </summary>
    [Serializable]
    public enum FileType
    {
        /// <summary>
        /// Implicit ordinals 0 to 4. Inserting a member renumbers those after it and breaks packets
        /// that were already serialized.
        /// </summary>
        JobZip,
        JobResults,
        AdditionalFile1,
        AdditionalFile2,
        AdditionalFile3
    }

}
