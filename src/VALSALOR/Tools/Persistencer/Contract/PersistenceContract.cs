using System;

namespace VALSALOR.Tools.Persistencer.Contract
{
    /// <summary>
    /// Marks a public property that a Persistencer loads, saves and resets. ValueName is the
    /// storage name (empty: the property name); DefaultValue is used when nothing is stored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PersistenceAttribute : Attribute
    {
        public string ValueName { get; set; }

        public object DefaultValue { get; set; }
    }

    /// <summary>
    /// The storage location (URI) given to a Persistencer is missing or not valid for it.
    /// </summary>
    public class InvalidPersistenceUriException : Exception
    {
        public InvalidPersistenceUriException(string message) : base(message)
        {
        }

        public InvalidPersistenceUriException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A value could not be written to the storage.
    /// </summary>
    public class PersistenceWriteErrorException : Exception
    {
        public PersistenceWriteErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// No Persistencer is registered for the scheme of the storage URI.
    /// </summary>
    public class NoSuiteablePersistencerForUriSchemeFoundException : Exception
    {
        public NoSuiteablePersistencerForUriSchemeFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
