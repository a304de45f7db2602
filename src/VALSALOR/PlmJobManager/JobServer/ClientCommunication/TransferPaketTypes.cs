/*
 * Defines the data objects and exceptions exchanged when jobs are handed out and reported back.
 * ErrorInformation_cls carries an error message and writes only that message to XML through its
 * own IXmlSerializable code. ExecutingJobInfo_cls holds a finished job's run statistics and saves
 * or loads them as one XML file in the job folder. JobToExecute_cls describes a process to start
 * and collects its exit code and running time. In both job classes, TimeSpan values cross XML as
 * strings through companion properties, and Equals compares only selected fields.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer.ClientCommunication
{
    /// <summary>
    /// Holds an error message and, optionally, the exception it came from. Only the message takes
    /// part in XML serialization and in equality.
    /// </summary>
    [Serializable]
    public class ErrorInformation_cls : IXmlSerializable
    {
        private string ErrorMessage_lp;
        /// <summary>
        /// Kept in memory only: WriteXml never writes it, so after an XML round trip ErrorException
        /// is null.
        /// </summary>
        private Exception ErrorException_lp;

        public ErrorInformation_cls()
        {
        }

        public ErrorInformation_cls(string ErrorMessage) : this(ErrorMessage, null)
        {
        }

        /// <summary>
        /// ErrorException must not be null, because its Message is read while the arguments for the
        /// chained constructor are built and a null reference throws there.
        /// </summary>
        public ErrorInformation_cls(Exception ErrorException) : this(ErrorException.Message, ErrorException)
        {
        }

        public ErrorInformation_cls(string ErrorMessage, Exception ErrorException)
        {
            ErrorMessage_lp = ErrorMessage;
            ErrorException_lp = ErrorException;
        }

        public string ErrorMessage
        {
            get
            {
                return ErrorMessage_lp;
            }
        }

        public Exception ErrorException
        {
            get
            {
                return ErrorException_lp;
            }
        }

        /// <summary>
        /// Two instances with the same message are equal even if their exceptions differ. The exact
        /// runtime types must match, so an instance of a subclass never equals a base instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (ReferenceEquals(obj, this))
            {
                return true;
            }
            else if (!ReferenceEquals(GetType(), obj.GetType()))
            {
                return false;
            }
            else 
            {
                var Item = (ErrorInformation_cls)obj;
                return (VALSALOR.Tools.JF_Tools.ObjectsAreEqual(ErrorMessage_lp, Item.ErrorMessage_lp));
            }
        }

        // Die Implementierung von ReadXml und WriteXml ist notwendig, damit der Subtyp 
        // zusätzlich zu den von den Basistypen geerbten Daten serialisiert wird.

        // IXmlSerializable.GetSchema 
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        // IXmlSerializable.ReadXml 
        public void ReadXml(System.Xml.XmlReader reader)
        {
            System.Xml.Serialization.XmlSerializer serializer1 = new System.Xml.Serialization.XmlSerializer(typeof(string));
            // Emptiness is recorded before Read moves the reader off the start element. For an
            // empty wrapper element the method returns at once and leaves the message unchanged.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
                return;
            // Each pass consumes one child element with this exact name, and the last one wins if
            // there are several. A child with any other name makes ReadStartElement throw.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("Errormessage_lp");
                ErrorMessage_lp = Conversions.ToString(serializer1.Deserialize(reader));
                reader.ReadEndElement();
                // Skips whitespace so that the loop test sees the wrapper's end tag and does not
                // stop on a text node.
                reader.MoveToContent();
            }
            // Consumes the wrapper's end tag, so the caller's reader is left just after this
            // object, as XmlSerializer expects.
            reader.ReadEndElement();
        }

        // IXmlSerializable.WriteXml 
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            System.Xml.Serialization.XmlSerializer serializer1 = new System.Xml.Serialization.XmlSerializer(typeof(string));
            // Only the child element is written, because the caller writes the wrapper element.
            // The name must match the one ReadXml expects, including its casing.
            writer.WriteStartElement("Errormessage_lp");
            serializer1.Serialize(writer, ErrorMessage_lp);
            writer.WriteEndElement();
        }
    }


    [Serializable]
    public class TransportPaketReceiveTimeoutException : TimeoutException
    {
        public TransportPaketReceiveTimeoutException(string message) : base(message)
        {
        }
    }


    [Serializable]
    public class TransportPaketReceiveErrorException : ApplicationException
    {
        public TransportPaketReceiveErrorException(string message) : base(message)
        {
        }

        public TransportPaketReceiveErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }


    [Serializable()]
    public class TransportAbortedException : ApplicationException
    {
        public TransportAbortedException(string message) : base(message)
        {
        }
    }


    [Serializable]
    public class TransportPaketDeserializationException : System.ApplicationException
    {
        /// <summary>
        /// The message text is fixed, so the actual cause is available only through InnerException.
        /// </summary>
        public TransportPaketDeserializationException(Exception innerException) : base("TransportPaket konnte nicht deserialisiert werden!", innerException)
        {
        }
    }


    /// <summary>
    /// Run statistics of one executed job. The instance is saved as XML in the job folder and read
    /// back from there.
    /// </summary>
    [Serializable()]
    public class ExecutingJobInfo_cls
    {
        public string Name;
        [XmlIgnore()]
        public int JobNumber;
        [XmlIgnore()]
        public TimeSpan RunTime;
        public DateTime EndTimeLocal;
        public DateTime EndTimeUTC;
        [XmlIgnore()]
        public TimeSpan CpuTime;
        public long MemoryPrivateBytes;
        public long MemoryPrivateBytesPeak;

        public ExecutingJobInfo_cls()
        {
            JobNumber = -1;
        }

        public ExecutingJobInfo_cls(string Name, TimeSpan RunTime, DateTime EndTimeLocal, DateTime EndTimeUTC, TimeSpan CpuTime, long MemoryPrivateBytes, long MemoryPrivateBytesPeak)
        {
            JobNumber = -1;
            this.Name = Name;
            this.RunTime = RunTime;
            this.EndTimeLocal = EndTimeLocal;
            this.EndTimeUTC = EndTimeUTC;
            this.CpuTime = CpuTime;
            this.MemoryPrivateBytes = MemoryPrivateBytes;
            this.MemoryPrivateBytesPeak = MemoryPrivateBytesPeak;
        }

        /// <summary>
        /// The getter uses TimeSpan's default text form, for example 1 h 2 min 3 s gives
        /// "01:02:03", and the setter parses it back. Text that TimeSpan.Parse rejects throws while
        /// the object is being deserialized.
        /// </summary>
        [XmlElement("RunTime", DataType = "duration")]
        public string RunTimeXML
        {
            get
            {
                return RunTime.ToString();
            }
            set
            {
                RunTime = TimeSpan.Parse(value);
            }
        }


        /// <summary>
        /// Same scheme as RunTimeXML, for CpuTime under the element name "CpuTime".
        /// </summary>
        [XmlElement("CpuTime", DataType = "duration")]
        public string CpuTimeXML
        {
            get
            {
                return CpuTime.ToString();
            }
            set
            {
                CpuTime = TimeSpan.Parse(value);
            }
        }


        /// <summary>
        /// Uses the same fixed file name as WriteToFile(DirectoryInfo), so both overloads meet at
        /// one file.
        /// </summary>
        public static ExecutingJobInfo_cls LoadFromFile(DirectoryInfo JobFolder)
        {
            return ExecutingJobInfo_cls.LoadFromFile(XmlDPNE_Get(JobFolder));
        }

        /// <summary>
        /// Returns null on any failure, whether the file is missing, cannot be read, or does not
        /// deserialize. Callers must check for null.
        /// </summary>
        public static ExecutingJobInfo_cls LoadFromFile(string JobInformationFileDPNE)
        {
            try
            { 
                // Information aus der Datei lesen
                return VALSALOR.Tools.JF_Tools.ObjectFromXml<ExecutingJobInfo_cls>(File.ReadAllText(JobInformationFileDPNE));
            }
            catch (Exception Exp)
            {
                return null;
            }
        }


        public void WriteToFile(DirectoryInfo JobFolder)
        {
            WriteToFile(XmlDPNE_Get(JobFolder));
        }

        public void WriteToFile(string JobInformationFileDPNE)
        {
            try
            {
                // Information in Datei speichern
                File.WriteAllText(JobInformationFileDPNE, VALSALOR.Tools.JF_Tools.ObjectToXml(this));
            }
            catch (Exception Exp)
            {
                // nix, ist absichtlich
            }
        }


        /// <summary>
        /// Example: a folder with FullName C:\Jobs\J1 gives C:\Jobs\J1\zzJobExecutionInfo.xml.
        /// </summary>
        private static string XmlDPNE_Get(DirectoryInfo JobFolder)
        {
            return Path.Combine(JobFolder.FullName, "zzJobExecutionInfo.xml");
        }

        /// <summary>
        /// Compares Name, RunTime, CpuTime and both memory values. EndTimeLocal, EndTimeUTC and
        /// JobNumber are ignored, so two records that differ only in end time are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (ReferenceEquals(obj, this))
            {
                return true;
            }
            else if (!ReferenceEquals(GetType(), obj.GetType()))
            {
                return false;
            }
            else 
            {
                var Item = (ExecutingJobInfo_cls)obj;
                if (!VALSALOR.Tools.JF_Tools.ObjectsAreEqual(Name, Item.Name))
                {
                    return false;
                }
                else if (!VALSALOR.Tools.JF_Tools.ObjectsAreEqual(RunTime, Item.RunTime))
                {
                    return false;
                }
                else if (!VALSALOR.Tools.JF_Tools.ObjectsAreEqual(CpuTime, Item.CpuTime))
                {
                    return false;
                }
                else if (!VALSALOR.Tools.JF_Tools.ObjectsAreEqual(MemoryPrivateBytes, Item.MemoryPrivateBytes))
                {
                    return false;
                }
                else if (!VALSALOR.Tools.JF_Tools.ObjectsAreEqual(MemoryPrivateBytesPeak, Item.MemoryPrivateBytesPeak))
                {
                    return false;
                }
                else 
                {
                    return true;
                }
            }
        }
    }


    /// <summary>
    /// Description of a process to run: the executable, arguments, optional credentials, extra data
    /// and window mode. ExitCode and RunningTimeSpan are stored here as well.
    /// </summary>
    [Serializable()]
    public class JobToExecute_cls
    {
        private string JobPaketName_lp;
        private int ResourcePoints_lp;
        private string ExecuteFileName_lp;
        private string ExecuteArguments_lp;
        /// <summary>
        /// Every constructor sets this to NotSpecified. That value is also the enum's zero, so it
        /// is the default anyway.
        /// </summary>
        private WindowMode JobWindowMode_lp;
        private string UserName_lp;
        private string Password_lp;
        private string AdditionalData_lp;
        /// <summary>
        /// Remains 0 until someone assigns a value.
        /// </summary>
        private int ExitCode_lp;
        // Aktuelle Laufzeit (Beginn des Prozesses bishierher)
        [XmlIgnore()]
        private TimeSpan RunningTimeSpan_lp;

        public JobToExecute_cls()
        {
            JobWindowMode_lp = WindowMode.NotSpecified;
        }

        /// <summary>
        /// The longer overloads chain to this one, so every constructor sets the package name,
        /// resource points, file name and window mode first.
        /// </summary>
        public JobToExecute_cls(string JobPaketName, int ResourcePoints_p, string ExecuteFileName)
        {
            JobWindowMode_lp = WindowMode.NotSpecified;
            JobPaketName_lp = JobPaketName;
            ExecuteFileName_lp = ExecuteFileName;
            ResourcePoints_lp = ResourcePoints_p;
        }

        public JobToExecute_cls(string JobPaketName, int ResourcePoints_p, string ExecuteFileName, string ExecuteArguments) : this(JobPaketName, ResourcePoints_p, ExecuteFileName)
        {
            ExecuteArguments_lp = ExecuteArguments;
        }

        public JobToExecute_cls(string JobPaketName, int ResourcePoints_p, string ExecuteFileName, string ExecuteArguments, string UserName, string Password) : this(JobPaketName, ResourcePoints_p, ExecuteFileName, ExecuteArguments)
        {
            UserName_lp = UserName;
            Password_lp = Password;
        }

        public JobToExecute_cls(string JobPaketName, int ResourcePoints_p, string ExecuteFileName, string ExecuteArguments, string UserName, string Password, string AdditionalData) : this(JobPaketName, ResourcePoints_p, ExecuteFileName, ExecuteArguments, UserName, Password)
        {
            AdditionalData_lp = AdditionalData;
        }

        public string JobPaketName
        {
            get
            {
                return JobPaketName_lp;
            }
            set
            {
                JobPaketName_lp = value;
            }
        }

        public int ResourcePoints
        {
            get
            {
                return ResourcePoints_lp;
            }
            set
            {
                ResourcePoints_lp = value;
            }
        }

        public string ExecuteFileName
        {
            get
            {
                return ExecuteFileName_lp;
            }
            set
            {
                ExecuteFileName_lp = value;
            }
        }

        public string ExecuteArguments
        {
            get
            {
                return ExecuteArguments_lp;
            }
            set
            {
                ExecuteArguments_lp = value;
            }
        }

        public WindowMode JobWindowMode
        {
            get
            {
                return JobWindowMode_lp;
            }
            set
            {
                JobWindowMode_lp = value;
            }
        }

        public string UserName
        {
            get
            {
                return UserName_lp;
            }
            set
            {
                UserName_lp = value;
            }
        }

        public string Password
        {
            get
            {
                return Password_lp;
            }
            set
            {
                Password_lp = value;
            }
        }

        public string AdditionalData
        {
            get
            {
                return AdditionalData_lp;
            }
            set
            {
                AdditionalData_lp = value;
            }
        }

        public int ExitCode
        {
            get
            {
                return ExitCode_lp;
            }
            set
            {
                ExitCode_lp = value;
            }
        }

        [XmlIgnore()]
        public TimeSpan RunningTimeSpan
        {
            get
            {
                return RunningTimeSpan_lp;
            }
            set
            {
                RunningTimeSpan_lp = value;
            }
        }

        /// <summary>
        /// Stands in for RunningTimeSpan in XML under the element name "RunningTimeSpan".
        /// Convert.ToString gives the same text as TimeSpan.ToString, for example "00:05:00".
        /// </summary>
        [XmlElement("RunningTimeSpan", DataType = "duration")]
        public string RunningTimeSpanXML
        {
            get
            {
                return Convert.ToString(RunningTimeSpan);
            }
            set
            {
                RunningTimeSpan = TimeSpan.Parse(value);
            }
        }

        /// <summary>
        /// Only JobPaketName is compared, so two jobs with the same package name but different
        /// executables count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (ReferenceEquals(obj, this))
            {
                return true;
            }
            else if (!ReferenceEquals(GetType(), obj.GetType()))
            {
                return false;
            }
            else 
            {
                var Item = (JobToExecute_cls)obj;
                return VALSALOR.Tools.JF_Tools.ObjectsAreEqual(JobPaketName_lp, Item.JobPaketName_lp);
            }
        }

        /// <summary>
        /// Example: package "Pack1" and file "run.cmd" give "Pack1:run.cmd". A null part is treated
        /// as empty text by string concatenation.
        /// </summary>
        public override string ToString()
        {
            return JobPaketName + ":" + ExecuteFileName;
        }

        public enum WindowMode
        {
            NotSpecified,
            Normal,
            Minimized,
            Hidden
        }
    }
}
