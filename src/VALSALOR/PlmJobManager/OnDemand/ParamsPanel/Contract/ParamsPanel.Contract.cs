/*
 * Contract for a parameter panel: it raises a parameterless DataChanged event, exposes its
 * Parameters and a ParamValueLine string, and validates them through CheckParamsAndValues.
 */
using VALSALOR.Tools;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract
{
    public interface IParamsPanel
    {
        event DataChangedEventHandler DataChanged;
        Parameters Parameters { get; set; }
        string ParamValueLine { get; }
        bool CheckParamsAndValues();


        public delegate void DataChangedEventHandler();
    }
}
