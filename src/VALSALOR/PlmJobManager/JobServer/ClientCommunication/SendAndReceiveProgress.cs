namespace VALSALOR.PlmJobManager.JobServer.ClientCommunication
{
    /// <summary>
    /// The state of a transfer that the send and receive events of ISendAndReceive_cls pass to their handlers.
    /// </summary>
    public class SendAndReceiveProgress
    {
    }
}
