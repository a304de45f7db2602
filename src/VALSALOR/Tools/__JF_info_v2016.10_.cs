/*
 * Holds a key, name and description as strings that start empty and reset to empty.
 */
namespace VALSALOR.Tools
{
  public class JF_Info_cls
  {
    public string Key ;  public string Name ; public string Descr ;

    public JF_Info_cls()
    {
      ResetToDefaultData();
    }

    public void ResetToDefaultData()
    {
      this.Key = "";
      this.Name = "";
      this.Descr = "";
    }

    public override string ToString()
    {
      // Example: Key "a", Name "b", Descr "c" gives "Key:a // Name:b // Desc:c".
      return
        string.Format("Key:{0} // Name:{1} // Desc:{2}",
              Key , Name , Descr)
        ;
    } //ToString
  } //cls
} //ns
