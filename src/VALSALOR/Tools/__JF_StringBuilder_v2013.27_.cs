/*
 * Removes chosen characters from the end of a StringBuilder in place. The single-char overload and
 * the blank/CR/LF overload both lead into the char-array TrimEndChar.
 */
namespace VALSALOR.Tools
{
  public class JF_StringBuilder
  {
    public JF_StringBuilder()
    {
    }

    public static void TrimEndBlankCrLf(ref System.Text.StringBuilder SB_pr)
    //based on MyAppl_String_TrimEndChar
    {
      VALSALOR.Tools.JF_StringBuilder.TrimEndChar(
          ref SB_pr ,
          new char[] { ' ' , '\r' , '\n' } ) ;
    }

    public static void TrimEndChar(
        ref  System.Text.StringBuilder SB_pr ,
        char        Char_p)                   //ParamArr: JF_StringTrimEndChar../.-['StringTrimEndNstncClsfct-CS](v2015.25) 
    {
      char[] ChrA = new char[1];
      ChrA[0] = Char_p;
      TrimEndChar(ref SB_pr , ChrA);
    }

    public static void TrimEndChar(
        ref System.Text.StringBuilder SB_pr ,
        char[] Chars_p)           //ParamArr: JF_StringTrimEndChar../.-['StringTrimEndNstncClsfct-CS](v2015.25) 
    {
      // Drops the last character while it is one of Chars_p, so "ab \r\n" trimmed of ' ', '\r' and
      // '\n' becomes "ab". An empty builder or an empty set stops at once.
      while ( SB_pr.Length > 0
          &&  VALSALOR.Tools.JF_StringBuilder.TrimEndChar_IsInChar(
                   //scope of class not necessary, but clarifies
                 SB_pr[SB_pr.Length - 1] ,
                 Chars_p) 
            )                                                                
      {
        SB_pr.Remove(SB_pr.Length - 1 , 1);  
      }
    }

     /// <summary>
     /// A plain linear search of the set.
     /// </summary>
     private static bool TrimEndChar_IsInChar(
         char Char_p ,
         char[] Chars_p)
    {
      foreach ( char Char_it in Chars_p)
      {
        if ( Char_p == Char_it)
        {
          return true;
        }
      }
      return false;
    }

  } //cls
} //NameSpace VALSALOR.Tools
