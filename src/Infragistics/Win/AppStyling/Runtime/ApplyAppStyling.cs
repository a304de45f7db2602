/*
 * Defines four int-backed styling choices, numbered 0 to 3.
 */
using System;

namespace Infragistics.Win.AppStyling.Runtime
{
    public enum ApplyAppStyling : int
    {
        /// <summary>
        /// Zero, so an unset field of this enum reads as Always.
        /// </summary>
        Always = 0,
        Never = 1,
        UseControlSettingAndDefaultToEnabled = 2,
        UseControlSettingAndDefaultToDisabled = 3,
    }
}
