/*
 * Data filter for a color picker: when the editor hands its value to the owner, a string is turned
 * into a Color through NamedColor.GetColor and marked handled. A null value, an empty color or the
 * other direction passes the value through unchanged.
 */
using System;

using Infragistics.Win			;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.AppStyling.Runtime
{
	#region ColorPickerDataFilter Class

	internal class ColorPickerDataFilter : IEditorDataFilter
	{
        public object Convert( EditorDataFilterConvertArgs conversionArgs )
        {
            if ( conversionArgs.Direction == ConversionDirection.EditorToOwner )
            {
                if ( conversionArgs.Value != null )
                {
                    System.Drawing.Color color = NamedColor.GetColor( (string)conversionArgs.Value );
                    if ( color.IsEmpty == false )
                    {
                        conversionArgs.Handled = true;
                        return color;
                    }
                }
            }

            return conversionArgs.Value;
        }
	}
	#endregion // ColorPickerDataFilter Class
}
