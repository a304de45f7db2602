/*
 * Shows a StatusConfig in a property grid as a one-line summary of its three status rules, and
 * leaves other conversions to PropertySorter.
 */
using VALSALOR.Tools.OrderedPropertyGrid;

using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Globalization;

namespace VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig {
   public class StatusConfigConverter : PropertySorter {

      public StatusConfigConverter() : base() { }

      /// <summary>
      /// Reports conversion to StatusConfig itself as possible, and passes other targets to the
      /// base class.
      /// </summary>
      public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
         if (destinationType == typeof(StatusConfig))
            return true;

         return base.CanConvertTo(context, destinationType);
      }

      /// <summary>
      /// Values go into brackets as they are, e.g. Set P.Stat=[R] - If P.Stat=[A] - NOT if
      /// P.Stat=[X] - , and a null property prints empty brackets.
      /// </summary>
      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
         if (destinationType == typeof(string) && value is StatusConfig) {
            StatusConfig pgsTempVar = (StatusConfig)value;
            var sb = new StringBuilder();
            sb.Append("Set P.Stat=[" + pgsTempVar.JobPlanerObjectStatusSetTo + "] - ");
            sb.Append("If P.Stat=[" + pgsTempVar.JobPlanerObjectStateChangeAllowIfStatusIsLike + "] - ");
            sb.Append("NOT if P.Stat=[" + pgsTempVar.JobPlanerObjectStateChangeAllowIfStatusIsNOTLike + "] - ");

            return sb.ToString();
         }

         return base.ConvertTo(context, culture, value, destinationType);
      }
   }
}
