using System;


namespace VALSALOR.PlmJobManager.JobServer.ClientCommunication
{
    /// <summary>
    /// Implementations are IDisposable, so the owner must dispose the connection after the last
    /// Send or Receive.
    /// </summary>
    public interface ISendAndReceive_cls : IDisposable
    {
        /// <summary>
        /// Sends the specified data to the remote connection.
        /// </summary>
        /// <param name="transportPaket">The transport paket to send.</param>
        /// <param name="SenderMessage"> sender description for logging </param>
        void Send( TransportPaket_cls transportPaket, string SenderMessage );



        /// <summary>
        /// Receives data from the remote connection.
        /// </summary>
        /// <param name="timeout">data timeout</param>
        /// <param name="ReceiverMessage"> reciver description for logging </param>
        TransportPaket_cls Receive( TimeSpan timeout, string ReceiverMessage );



        #region Event  delegates
        /// <summary>
        /// Represents a method establishes a connection to the callback event SendStart.
        /// </summary>
        public delegate void SendStartEventHandler( TransportPaket_cls transportPaket, SendAndReceiveProgress progress );

        /// <summary>
        /// Represents a method establishes a connection to the callback event SendProgress.
        /// </summary>
        public delegate void SendProgressEventHandler( TransportPaket_cls transportPaket, SendAndReceiveProgress progress, ref bool abortTransmission );

        /// <summary>
        /// Represents a method establishes a connection to the callback event SendCompleted.
        /// </summary>
        public delegate void SendCompletedEventHandler( TransportPaket_cls transportPaket, SendAndReceiveProgress progress );

        /// <summary>
        /// Represents a method establishes a connection to the callback event ReceiveStart.
        /// </summary>
        public delegate void ReceiveStartEventHandler( SendAndReceiveProgress progress );

        /// <summary>
        /// Represents a method establishes a connection to the callback event ReceiveProgress.
        /// </summary>
        public delegate void ReceiveProgressEventHandler( SendAndReceiveProgress progress, ref bool abortTransmission );

        /// <summary>
        /// Represents a method establishes a connection to the callback event WaitingForObject.
        /// </summary>
        public delegate void WaitingForObjectNotifyEventHandler( ref bool abort );

        /// <summary>
        /// Represents a method establishes a connection to the callback event JobControlServiceCurrentGet.
        /// </summary>
        public delegate void JobControlServiceCurrentGetEventHandler( ref JobControl_Services_enum JobControl_ServiceCurrent );

        /// <summary>
        /// Represents a method establishes a connection to the callback event ReceiveCompleted.
        /// </summary>
        public delegate void ReceiveCompletedEventHandler( TransportPaket_cls transportPaket, SendAndReceiveProgress progress );

        #endregion Event delegates



        #region Event declarations
        /// <summary>
        /// Occurs when the sending process has been started.
        /// </summary>
        event SendStartEventHandler SendStart;
        /// <summary>
        /// Occurs when the sending process is notifying its status and allows a cancellation by the consumer.
        /// </summary>
        event SendProgressEventHandler SendProgress;
        /// <summary>
        /// Occurs when the sending process has been finished.
        /// </summary>
        event SendCompletedEventHandler SendCompleted;
        /// <summary>
        /// Occurs when the receiving process has been started.
        /// </summary>
        event ReceiveStartEventHandler ReceiveStart;
        /// <summary>
        /// Occurs when the receiving process is notifying its status and allows a cancellation by the consumer.
        /// </summary>
        event ReceiveProgressEventHandler ReceiveProgress;
        /// <summary>
        /// Occurs when JobManager Server is ready for communication.
        /// </summary>
        event WaitingForObjectNotifyEventHandler WaitingForObjectNotify;
        /// <summary>
        /// Occurs when the actual JobControlServiceCurrent is requested the JobManager Server.
        /// </summary>
        event JobControlServiceCurrentGetEventHandler JobControlServiceCurrentGet;
        /// <summary>
        /// Occurs when the receiving process has been finished.
        /// </summary>
        event ReceiveCompletedEventHandler ReceiveCompleted;

        #endregion
    }
}
