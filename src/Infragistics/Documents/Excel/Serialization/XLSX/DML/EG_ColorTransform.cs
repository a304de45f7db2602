namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using Directives
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    #endregion

    /// <summary>
    /// Holds the optional colour-adjustment children of one colour element. Every child is null
    /// until set, and a null child is never written.
    /// </summary>
    internal class EG_ColorTransform
    {
        #region Constructor

        public EG_ColorTransform()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of the 'alpha' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/alpha.
        /// </summary >
        public CT_PositiveFixedPercentage Alpha
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'alphaMod' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/alphaMod.
        /// </summary >
        public CT_PositivePercentage AlphaMod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'alphaOff' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/alphaOff.
        /// </summary >
        public CT_FixedPercentage AlphaOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'blue' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/blue.
        /// </summary >
        public CT_Percentage Blue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'blueMod' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/blueMod.
        /// </summary >
        public CT_Percentage BlueMod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'blueOff' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/blueOff.
        /// </summary >
        public CT_Percentage BlueOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'comp' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/comp.
        /// </summary >
        public CT_ComplementTransform Comp
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'gamma' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/gamma.
        /// </summary >
        public CT_GammaTransform Gamma
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'gray' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/gray.
        /// </summary >
        public CT_GrayscaleTransform Gray
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'green' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/green.
        /// </summary >
        public CT_Percentage Green
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'greenMod' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/greenMod.
        /// </summary >
        public CT_Percentage GreenMod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'greenOff' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/greenOff.
        /// </summary >
        public CT_Percentage GreenOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'hue' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/hue.
        /// </summary >
        public CT_PositiveFixedAngle Hue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'hueMod' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/hueMod.
        /// </summary >
        public CT_PositivePercentage HueMod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'hueOff' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/hueOff.
        /// </summary >
        public CT_Angle HueOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'inv' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/inv.
        /// </summary >
        public CT_InverseTransform Inv
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'invGamma' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/invGamma.
        /// </summary >
        public CT_InverseGammaTransform InvGamma
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'lum' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/lum.
        /// </summary >
        public CT_Percentage Lum
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'lumMod' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/lumMod.
        /// </summary >
        public CT_Percentage LumMod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'lumOff' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/lumOff.
        /// </summary >
        public CT_Percentage LumOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'red' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/red.
        /// </summary >
        public CT_Percentage Red
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'redMod' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/redMod.
        /// </summary >
        public CT_Percentage RedMod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'redOff' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/redOff.
        /// </summary >
        public CT_Percentage RedOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'sat' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/sat.
        /// </summary >
        public CT_Percentage Sat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'satMod' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/satMod.
        /// </summary >
        public CT_Percentage SatMod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'satOff' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/satOff.
        /// </summary >
        public CT_Percentage SatOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'shade' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/shade.
        /// </summary >
        public CT_PositiveFixedPercentage Shade
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'tint' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/tint.
        /// </summary >
        public CT_PositiveFixedPercentage Tint
        {
            get;
            set;
        }
        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Saves the instance of the EG_ColorTransform into the specified partManager.
        /// </summary>
        /// <param name="partManager">The instance of the <see cref="XmlPartManagerBase"/> used to create the serialized
        /// part into.</param>
        /// <param name="saveManager">The instance of the save manager.</param>
        /// <param name="writer">The instance of the <see cref="XmlWriteManager"/> used to write the xml content of the part.</param>
        /// <param name="elementName">The name of the element.</param>
        /// <remarks>
        /// <para class="body">
        /// This method will write the current instance into the specified partManager. In addition, all
        /// child elements that are not of simple .NET types will also be serialized as child parts/relationships
        /// to the current one where applicable.
        /// </para>
        /// </remarks>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Children are written in the order of these checks, so reordering the blocks reorders
            // the elements in the output. Only non-null children produce output, so an instance
            // with nothing set writes nothing.
            if (this.Alpha != null)
            {
				// The three alpha children are written through DMLUtils helpers rather than their
				// own Save, and each helper receives the element name built here.
				DMLUtils.Write_CT_PositiveFixedPercentage(partManager, this.Alpha, "http://purl.oclc.org/ooxml/drawingml/main/alpha");
            }

            if (this.AlphaMod != null)
            {
				DMLUtils.Write_CT_PositivePercentage(partManager, this.AlphaMod, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod");
            }

            if (this.AlphaOff != null)
            {
				DMLUtils.Write_CT_FixedPercentage(partManager, this.AlphaOff, "http://purl.oclc.org/ooxml/drawingml/main/alphaOff");
            }

            if (this.Blue != null)
            {
				DMLUtils.Write_CT_Percentage(partManager, this.Blue, "http://purl.oclc.org/ooxml/drawingml/main/blue");
            }

            if (this.BlueMod != null)
            {
				DMLUtils.Write_CT_Percentage(partManager, this.BlueMod, "http://purl.oclc.org/ooxml/drawingml/main/blueMod");
            }

            if (this.BlueOff != null)
            {
				DMLUtils.Write_CT_Percentage(partManager, this.BlueOff, "http://purl.oclc.org/ooxml/drawingml/main/blueOff");
            }

            // From this point on, each child writes itself through its own Save with the same part
            // manager, save manager and writer. The element name comes from this call, not from
            // the child.
            if (this.Comp != null)
            {
                this.Comp.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/comp");
            }

            if (this.Gamma != null)
            {
                this.Gamma.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gamma");
            }

            if (this.Gray != null)
            {
                this.Gray.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gray");
            }

            if (this.Green != null)
            {
                this.Green.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/green");
            }

            if (this.GreenMod != null)
            {
                this.GreenMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/greenMod");
            }

            if (this.GreenOff != null)
            {
                this.GreenOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/greenOff");
            }

            if (this.Hue != null)
            {
                this.Hue.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hue");
            }

            if (this.HueMod != null)
            {
                this.HueMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hueMod");
            }

            if (this.HueOff != null)
            {
                this.HueOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hueOff");
            }

            if (this.Inv != null)
            {
                this.Inv.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/inv");
            }

            if (this.InvGamma != null)
            {
                this.InvGamma.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/invGamma");
            }

            // Lum, LumMod and LumOff are written in the same pass as the other children. Only
            // LumMod and LumOff round-trip through the workbook colour model below.
            if (this.Lum != null)
            {
                this.Lum.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lum");
            }

            if (this.LumMod != null)
            {
                this.LumMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lumMod");
            }

            if (this.LumOff != null)
            {
                this.LumOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lumOff");
            }

            if (this.Red != null)
            {
                this.Red.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/red");
            }

            if (this.RedMod != null)
            {
                this.RedMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/redMod");
            }

            if (this.RedOff != null)
            {
                this.RedOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/redOff");
            }

            if (this.Sat != null)
            {
                this.Sat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sat");
            }

            if (this.SatMod != null)
            {
                this.SatMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/satMod");
            }

            if (this.SatOff != null)
            {
                this.SatOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/satOff");
            }

            // Shade and Tint share a type, but only Shade is carried to and from
            // WorkbookColorTransform. A Tint set here is saved but lost on conversion.
            if (this.Shade != null)
            {
                this.Shade.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/shade");
            }

            if (this.Tint != null)
            {
                this.Tint.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tint");
            }
        }

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="propId">The id of the property to set.</param>
        /// <param name="value">The value that needs to be set.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Every case replaces the property with the result of an 'as' cast. A value of the
            // wrong type, or null, therefore sets the property to null, and that child is then
            // skipped by Save.
            switch (propId)
            {
                // Alpha, Shade and Tint expect CT_PositiveFixedPercentage, AlphaMod and HueMod
                // expect CT_PositivePercentage, and AlphaOff expects CT_FixedPercentage. Passing a
                // plain CT_Percentage for these yields null.
                case ElementPropertyIds.Alpha:
                    this.Alpha = value as CT_PositiveFixedPercentage;
                    return;
                case ElementPropertyIds.AlphaMod:
                    this.AlphaMod = value as CT_PositivePercentage;
                    return;
                case ElementPropertyIds.AlphaOff:
                    this.AlphaOff = value as CT_FixedPercentage;
                    return;
                case ElementPropertyIds.Blue:
                    this.Blue = value as CT_Percentage;
                    return;
                case ElementPropertyIds.BlueMod:
                    this.BlueMod = value as CT_Percentage;
                    return;
                case ElementPropertyIds.BlueOff:
                    this.BlueOff = value as CT_Percentage;
                    return;
                case ElementPropertyIds.Comp:
                    this.Comp = value as CT_ComplementTransform;
                    return;
                case ElementPropertyIds.Gamma:
                    this.Gamma = value as CT_GammaTransform;
                    return;
                case ElementPropertyIds.Gray:
                    this.Gray = value as CT_GrayscaleTransform;
                    return;
                // Unlike the alpha group, the green, lum, red and sat ids all expect
                // CT_Percentage.
                case ElementPropertyIds.Green:
                    this.Green = value as CT_Percentage;
                    return;
                case ElementPropertyIds.GreenMod:
                    this.GreenMod = value as CT_Percentage;
                    return;
                case ElementPropertyIds.GreenOff:
                    this.GreenOff = value as CT_Percentage;
                    return;
                // Hue expects CT_PositiveFixedAngle, while HueOff expects CT_Angle. The two are
                // not interchangeable here.
                case ElementPropertyIds.Hue:
                    this.Hue = value as CT_PositiveFixedAngle;
                    return;
                case ElementPropertyIds.HueMod:
                    this.HueMod = value as CT_PositivePercentage;
                    return;
                case ElementPropertyIds.HueOff:
                    this.HueOff = value as CT_Angle;
                    return;
                case ElementPropertyIds.Inv:
                    this.Inv = value as CT_InverseTransform;
                    return;
                case ElementPropertyIds.InvGamma:
                    this.InvGamma = value as CT_InverseGammaTransform;
                    return;
                case ElementPropertyIds.Lum:
                    this.Lum = value as CT_Percentage;
                    return;
                case ElementPropertyIds.LumMod:
                    this.LumMod = value as CT_Percentage;
                    return;
                case ElementPropertyIds.LumOff:
                    this.LumOff = value as CT_Percentage;
                    return;
                case ElementPropertyIds.Red:
                    this.Red = value as CT_Percentage;
                    return;
                case ElementPropertyIds.RedMod:
                    this.RedMod = value as CT_Percentage;
                    return;
                case ElementPropertyIds.RedOff:
                    this.RedOff = value as CT_Percentage;
                    return;
                case ElementPropertyIds.Sat:
                    this.Sat = value as CT_Percentage;
                    return;
                case ElementPropertyIds.SatMod:
                    this.SatMod = value as CT_Percentage;
                    return;
                case ElementPropertyIds.SatOff:
                    this.SatOff = value as CT_Percentage;
                    return;
                case ElementPropertyIds.Shade:
                    this.Shade = value as CT_PositiveFixedPercentage;
                    return;
                case ElementPropertyIds.Tint:
                    this.Tint = value as CT_PositiveFixedPercentage;
                    // An id outside this group falls out of the switch and is ignored, leaving
                    // every property unchanged.
                    return;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item has the specified property.
        /// </summary>
        /// <param name="propId">The id of the property to check for.</param>
        /// <returns>True if the property has any value.</returns>
        public bool HasProperty(ElementPropertyIds propId)
        {
            // This answers whether the id belongs to this group, not whether the property
            // currently holds a value. It returns true for a listed id even when that property is
            // null.
            switch (propId)
            {
                case ElementPropertyIds.Alpha:
                case ElementPropertyIds.AlphaMod:
                case ElementPropertyIds.AlphaOff:
                case ElementPropertyIds.Blue:
                case ElementPropertyIds.BlueMod:
                case ElementPropertyIds.BlueOff:
                case ElementPropertyIds.Comp:
                case ElementPropertyIds.Gamma:
                case ElementPropertyIds.Gray:
                case ElementPropertyIds.Green:
                case ElementPropertyIds.GreenMod:
                case ElementPropertyIds.GreenOff:
                case ElementPropertyIds.Hue:
                case ElementPropertyIds.HueMod:
                case ElementPropertyIds.HueOff:
                case ElementPropertyIds.Inv:
                case ElementPropertyIds.InvGamma:
                case ElementPropertyIds.Lum:
                case ElementPropertyIds.LumMod:
                case ElementPropertyIds.LumOff:
                case ElementPropertyIds.Red:
                case ElementPropertyIds.RedMod:
                case ElementPropertyIds.RedOff:
                case ElementPropertyIds.Sat:
                case ElementPropertyIds.SatMod:
                case ElementPropertyIds.SatOff:
                case ElementPropertyIds.Shade:
                case ElementPropertyIds.Tint:
                    // Every id handled by SetProperty must also be listed here and the other way
                    // round, so callers that test membership before setting reach the right group.
                    return true;
            }

            // Any id not listed belongs to some other group.
            return false;
        }

        #endregion

        #region Conversion Methods

        #region ToWorkbookColorTransform

        /// <summary>
        /// Converts the instance of <see cref="EG_ColorTransform"/> to the corresponding <see cref="WorkbookColorTransform"/> instance.
        /// </summary>
        /// <returns>The converted transform, or null when none of the supported values are set.</returns>
        public WorkbookColorTransform ToWorkbookColorTransform()
        {
            // Only Alpha, LumMod, LumOff and Shade map to the workbook model. When all four are
            // null the result is null, even if other children such as Tint or Sat are set.
            if (this.Alpha == null && this.LumMod == null && this.LumOff == null && this.Shade == null)
                return null;

            // Each value stays null unless its child is present, so the workbook transform can
            // tell an absent adjustment from a zero one.
            double? alpha = null;
            double? lumMod = null;
            double? lumOff = null;
            double? shade = null;

            // Each stored percentage is turned into a fraction by ST_Percentage.ToFraction.
            // InitializeFrom uses FromFraction for the reverse step, so the two must use the same
            // scale.
            if (this.Alpha != null)
                alpha = ST_Percentage.ToFraction(this.Alpha.Value);

            if (this.LumMod != null)
                lumMod = ST_Percentage.ToFraction(this.LumMod.Value); ;

            if (this.LumOff != null)
                lumOff = ST_Percentage.ToFraction(this.LumOff.Value);

            if (this.Shade != null)
                shade = ST_Percentage.ToFraction(this.Shade.Value);

            // The four constructor arguments are passed as null, and only the four values read
            // above are assigned through the initializer.
            return new WorkbookColorTransform(null, null, null, null)
            {
                Alpha = alpha,
                LuminanceModulation = lumMod,
                LuminanceOffset = lumOff,
                Shade = shade
            };
        }

        #endregion // ToWorkbookColorTransform

        #region InitializeFrom

        /// <summary>
        /// Initializes the instance of <see cref="EG_ColorTransform"/> from the specified <see cref="WorkbookColorTransform"/> instance.
        /// </summary>
        /// <param name="transform">The transform whose values are copied.</param>
        public void InitializeFrom(WorkbookColorTransform transform)
        {
            // A null transform, or one whose ShouldSerialize returns false, leaves this instance
            // untouched, including any children set earlier.
            if (transform == null || !transform.ShouldSerialize())
                return;

            // Only non-null values overwrite a child. A child set before this call, whose value is
            // null in the transform, is kept rather than cleared.
            if (transform.Alpha != null)
                this.Alpha = new CT_PositiveFixedPercentage() { Value = (ST_PositiveFixedPercentage)ST_Percentage.FromFraction(transform.Alpha.Value) };

            if (transform.LuminanceModulation != null)
                this.LumMod = new CT_Percentage() { Value = ST_Percentage.FromFraction(transform.LuminanceModulation.Value) };

            if (transform.LuminanceOffset != null)
                this.LumOff = new CT_Percentage() { Value = ST_Percentage.FromFraction(transform.LuminanceOffset.Value) };

            if (transform.Shade != null)
                this.Shade = new CT_PositiveFixedPercentage() { Value = (ST_PositiveFixedPercentage)ST_Percentage.FromFraction(transform.Shade.Value) };
        }

        #endregion // InitializeFrom

        #endregion // Conversion Methods
        #endregion //Methods
    }

    // This group contains elements that determine the fill formatting for a line.

    /// <summary>
    /// Group: Line Fill Properties.
    /// </summary>
    /// <remarks>
    /// This group contains elements that determine the fill formatting for a line.
    /// </remarks>
    internal class EG_LineFillProperties : EG_FillPropertiesBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_LineFillProperties"/> class.
        /// </summary>
        public EG_LineFillProperties()
        {
        }
        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Saves the instance of the EG_LineFillProperties into the specified partManager.
        /// </summary>
        /// <param name="partManager">The instance of the <see cref="XmlPartManagerBase"/> used to create the serialized
        /// part into.</param>
        /// <param name="saveManager">The instance of the save manager.</param>
        /// <param name="writer">The instance of the <see cref="XmlWriteManager"/> used to write the xml content of the part.</param>
        /// <param name="elementName">The name of the element.</param>
        /// <remarks>
        /// <para class="body">
        /// This method will write the current instance into the specified partManager. In addition, all
        /// child elements that are not of simple .NET types will also be serialized as child parts/relationships
        /// to the current one where applicable.
        /// </para>
        /// </remarks>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Line fill adds no children of its own, so saving, setting and membership tests all
            // come from EG_FillPropertiesBase.
            base.Save(partManager, saveManager, writer, elementName);
        }

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="propId">The id of the property to set.</param>
        /// <param name="value">The value that needs to be set.</param>
        public override void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids are handled entirely by the base, so the fill ids it accepts are the only ones
            // this group accepts.
            base.SetProperty(propId, value);
        }

        /// <summary>
        /// Gets a value indicating whether the item has the specified property.
        /// </summary>
        /// <param name="propId">The id of the property to check for.</param>
        /// <returns>True if the property has any value.</returns>
        public override bool HasProperty(ElementPropertyIds propId)
        {
            return base.HasProperty(propId);
        }
        #endregion
        #endregion
    }
}
