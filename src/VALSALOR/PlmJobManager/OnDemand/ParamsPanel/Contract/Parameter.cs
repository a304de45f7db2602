namespace VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract
{
    /// <summary>
    /// One named job parameter of a parameter panel; Parameters writes it as /Name="Value".
    /// </summary>
    public class Parameter
    {
        public Parameter() { }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
