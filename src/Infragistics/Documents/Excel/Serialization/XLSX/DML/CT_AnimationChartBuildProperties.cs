namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// CT_AnimationChartBuildProperties (Animation Chart Build Properties) 
    /// This element specifies how to build the animation for a chart.
    /// </summary>
    internal class CT_AnimationChartBuildProperties
    {
        /// <summary>
        /// Only a named default; the field below starts null, and Write emits animBg only when a
        /// value is passed, so an omitted attribute is left for the reader to treat as true.
        /// </summary>
        internal const bool DefaultAnimBg = true;

        /// <summary>
        /// Null means the bld attribute was absent, which the format reads as the byCategory build
        /// order.
        /// </summary>
        private ST_AnimationChartBuildType bldField = null;

        /// <summary>
        /// Nullable so an absent attribute can be told apart from an explicit false and is not
        /// written back on save.
        /// </summary>
        private bool? animBgField = null;

        public CT_AnimationChartBuildProperties()
        {
        }

        /// <summary>
        /// Animation Chart Build
        /// This element specifies the type of animation for a build. If not specified a chart is animated in the "byCategory" build order.
        /// </summary>
        public ST_AnimationChartBuildType Bld
        {
            get { return bldField; }
            set { bldField = value; }
        }

        /// <summary>
        /// Animated Background
        /// This attribute specifies whether or not to animate the background of the current chart. The default value for this 
        /// attribute is true.
        /// </summary>
        public bool? AnimBg
        {
            get { return animBgField; }
            set { animBgField = value; }
        }

        #region Read (from XLSX spreadsheetml)

        /// <summary>
        /// Load contents from XML spreadsheetml.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> to use when reading.</param>
        /// <param name="bld">Receives the value of the 'bld' attribute.</param>
        /// <param name="animBg">Receives the value of the 'animBg' attribute.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out ST_AnimationChartBuildType bld, out bool? animBg)
        {
            // Both outputs start null so an attribute missing from the element stays null rather
            // than taking a default.
            bld = null;
            animBg = null;

            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo name = attVal.AttributeName;
                // Names are compared in their strict qualified form, so a prefixed or transitional
                // spelling of the same attribute still matches these cases.
                switch (name.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "bld":
                        // Parse never returns null here; an unrecognised token gives an instance
                        // with both values null, which later writes as a null attribute value.
                        bld = ST_AnimationChartBuildType.Parse(attVal.Value);
                        break;

                    // Attributes not listed in this switch are ignored without an error.
                    case "animBg":
                        animBg = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attVal.Value);
                        break;
                }
            }
        }

        #endregion Read (from XLSX spreadsheetml)

        #region Write (to XLSX spreadsheetml)

        /// <summary>
        /// Writes the object's content to XML.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> to use when writing.</param>
        internal static void Write(
            Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName,
            bool? animBg = null, ST_AnimationChartBuildType bld = null)
        {
            // Only the start element is written; closing it is left to the caller, so further
            // attributes or children can still follow.
            partManager.XmlWriteManager.WriteStartElement(
                elementName,
                "a");

            string value = null;
            string name = null;

            // animBg is written before bld; each attribute appears only when its argument is
            // non-null, so calling with defaults writes a bare element.
            if (animBg != null)
            {
                name = "animBg";
                value = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(animBg.Value);
                partManager.XmlWriteManager.WriteAttribute(name, value);
            }
            if (bld != null)
            {
                name = "bld";
                value = bld.ToXLSX();
                partManager.XmlWriteManager.WriteAttribute(name, value);
            }
        }

        #endregion Write (to XLSX spreadsheetml)

        /// <summary>
        /// Returns the runtime type name, which is enough to tell nodes apart when debugging a
        /// parsed tree.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
    }
}
