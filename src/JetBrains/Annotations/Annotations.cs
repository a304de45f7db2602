/*
 * Flag enums that describe how a symbol is used implicitly and which targets that marking covers.
 */
using System;

namespace JetBrains.Annotations
{
    [Flags]
    internal enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 7 (1|2|4) and leaves out InstantiatedNoFixedConstructorSignature (8).
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }


    [Flags]
    internal enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}
