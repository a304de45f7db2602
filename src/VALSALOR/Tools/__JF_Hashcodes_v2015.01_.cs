/*
 * Computes SHA1 or MD5 hashes of a file or a stream. The file overload opens the file read-only
 * and hands it to the stream overload, which picks the algorithm, using SHA1 when none is given.
 * Both record a failure with ProjectData.SetProjectError and then wrap it in a new Exception.
 */
using System.IO ;
using System.Security.Cryptography ;

using Microsoft.VisualBasic.CompilerServices ;


namespace VALSALOR.Tools
{
public class JF_HashCodes_Rev2015_01
  {
  
  public enum HashcodeAlgorithm
     {
   SHA1 ,
   MD5 ,
  }

    public static byte[] ComputeHashcode(
        string fileDPNE_p ,
        HashcodeAlgorithm? algorithm_p = null)
    {
      try
      {
        using (FileStream fileStream = File.Open(
               fileDPNE_p ,
               FileMode.Open ,
               FileAccess.Read ,
               FileShare.Read ))
          return ComputeHashcode(fileStream, algorithm_p) ;
      }
      catch (System.Exception ex)
      {
        ProjectData.SetProjectError(ex);
        // The stream overload already wraps its errors, so taking InnerException passes on the
        // original cause and its message rather than the wrapper.
        System.Exception innermostException = ex.InnerException ?? ex;
        throw new System.Exception(string.Format("Error while computing hashcode for file {0}: {1}" , fileDPNE_p , innermostException.Message) , innermostException);
      }
    }

    public static byte[] ComputeHashcode(
        Stream stream_p ,
        HashcodeAlgorithm? algorithm_p = null)
    {
      
      algorithm_p = algorithm_p ?? HashcodeAlgorithm.SHA1 ;

      try
      {
        HashAlgorithm hashAlgorithm = algorithm_p.Value == HashcodeAlgorithm.MD5 ? new MD5CryptoServiceProvider() : new SHA1CryptoServiceProvider();
        // Reads from the stream's current position to its end; the result is 20 bytes for SHA1 and
        // 16 for MD5.
        return hashAlgorithm.ComputeHash(stream_p);
      }
      catch (System.Exception ex)
      {
        ProjectData.SetProjectError(ex);
        throw new System.Exception(string.Format("Error while computing hashcode for stream: {0}" , ex.Message) , ex);
      }
    }
  } 
} //NameSpace VALSALOR.Tools
