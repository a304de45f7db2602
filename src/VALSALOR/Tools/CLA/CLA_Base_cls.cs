/*
 * Stores one boolean flag in a private field and exposes it unchanged through a public get/set
 * property.
 */
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace VALSALOR.Tools.CLA
{
public class CLA_Base_cls
{

    /// <summary>
    /// Backing field for the property below; starts false until the setter runs.
    /// </summary>
    bool hasAnyValideArguments_lp;

    public bool hasAnyValideArguments
    {
        set
        {
            hasAnyValideArguments_lp = value;
        }

        get
        {
            return hasAnyValideArguments_lp;
        }
    }

}
}
