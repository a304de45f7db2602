/*
 * Contract for archive providers: two Compress overloads pack a source path into an archive, one
 * of them filtered by include and exclude file masks, and Decompress unpacks an archive to a
 * destination; every call takes an NLog logger.
 */
using NLog;
using System.Collections.Generic;

namespace VALSALOR.PlmJobManager.JobServer.ClientCommunication.Compression
{
    public interface ICompression
    {
        string DesiredArchiveFileExtension { get; }

        void Compress(string sourceDP, string zipDPNE, Logger Logger);

        void Compress(string sourceDP, string archiveDPNE, IEnumerable<string> includeFilemasks, IEnumerable<string> excludeFilemasks, Logger Log);

        void Decompress(string archiveDPNE, string destinationDP, Logger Log);
    }
}
