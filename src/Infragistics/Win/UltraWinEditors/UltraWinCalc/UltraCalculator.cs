/*
 * Implements a Windows Forms calculator control that does no arithmetic of its own. Every button
 * press is handed to a lazily created CalculatorEngine, whether it comes from a key, a ParseString
 * token or a direct call. The engine's DisplayString is then copied into Text, which is stored on
 * the text UI element. The engine's events are re-raised from the control through its Events list.
 * Buttons is built lazily in fixed index ranges that the memory and custom checks and the
 * accessibility grid rely on, and four lazily created appearance holders feed the Resolve methods.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
    /// <summary>
    /// Adds designer support, a component role for app styling and ISupportInitialize to the base
    /// control. Between BeginInit and EndInit the isInitializing flag lets DecimalSymbol and
    /// GroupSymbol be assigned even while auto-detection is on.
    /// </summary>
    [ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraCalculator.png")]
    [Infragistics.Shared.ProductLicense("UltraCalculator")]
    [LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [DefaultEvent("AfterCalculationComplete")]
    [DefaultProperty("Buttons")]
    [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator")]
    [Designer("Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    public class UltraCalculator : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize
    {
        /// <summary>
        /// Default for ShowFocus. ResetShowFocus restores it, and ShouldSerializeShowFocus reports
        /// true only when the flag is set, which matches this false default.
        /// </summary>
        private const bool showFocusDefault = false;
        /// <summary>
        /// Set only by the internal constructor, which is used when the calculator is hosted in a
        /// drop-down; the public constructor leaves it null.
        /// </summary>
        private UltraCalculatorDropDown ultraCalculatorDropDown;
        private Infragistics.Shared.UltraLicense license;
        /// <summary>
        /// Backing field for DefaultCalculatorEngine. It is created on first access with all ten
        /// engine events wired, and Dispose unwires them and sets it back to null.
        /// </summary>
        private CalculatorEngine defaultCalculatorEngine;
        /// <summary>
        /// Cached so that the same delegate instance is attached to every appearance holder and to
        /// the buttons collection.
        /// </summary>
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        /// <summary>
        /// The four holders are created only when their Appearance property is read or written. The
        /// Has* properties treat a null holder as having no appearance, so the Reset and
        /// ShouldSerialize methods never create one.
        /// </summary>
        private AppearanceHolder appearanceHolder;
        private AppearanceHolder buttonAppearanceHolder;
        private AppearanceHolder editAppearanceHolder;
        private AppearanceHolder buttonHotTrackingAppearanceHolder;
        /// <summary>
        /// Backing field for Buttons; the getter fills it with the 35 basic buttons on first
        /// access.
        /// </summary>
        private CalculatorButtonCollection buttons;
        private bool showFocus;
        private Container components;
        private bool showCustomButtons;
        /// <summary>
        /// Root UI element, created lazily by ControlUIElement. Text reads and writes its
        /// TextElement, so any access to Text creates this element.
        /// </summary>
        private UltraCalculatorUIElement mainElement;
        private CalculatorStyle calculatorStyle;
        private UIElementBorderStyle borderStyle;

        /// <summary>
        /// Index ranges into Buttons as InitializeBasicButtonCollection builds them. IsMemoryButton
        /// and IsCustomButton classify a button only by its position against these ranges, so
        /// inserting or reordering buttons changes which buttons they report. The last three
        /// constants name single positions inside the special range 32–34.
        /// </summary>
        internal const int BasicMemoryButtonFirst = 0;
        internal const int BasicMemoryButtonLast = 3;
        internal const int BasicStandardButtonFirst = 4;
        internal const int BasicStandardButtonLast = 23;
        internal const int BasicCustomButtonFirst = 24;
        internal const int BasicCustomButtonLast = 31;
        internal const int BasicSpecialButtonFirst = 32;
        internal const int BasicSpecialButtonLast = 34;
        internal const int BasicClearButton = 34;
        internal const int BasicClearEntryButton = 33;
        internal const int BasicBackspaceButton = 32;

        /// <summary>
        /// Negative codes used in BasicButtonLayout for grid cells that hold no button.
        /// NavigateChildren maps -3 to the edit area and -2 to the memory indicator, and treats -1
        /// as a gap to step over. Being negative, they cannot collide with a Buttons index.
        /// </summary>
        private const int EditAreaIndex = -3;
        private const int MemoryIndicatorIndex = -2;
        private const int EmptySpaceIndex = -1;

        /// <summary>
        /// Created once on first access through the virtual Create methods and then reused. Reuse
        /// matters because NavigateChildren identifies these two children by reference comparison.
        /// </summary>
        private AccessibleObject memIndicatorAccessibleObject;
        private AccessibleObject editAreaAccessibleObject;
        /// <summary>
        /// True between ISupportInitialize.BeginInit and EndInit; only the DecimalSymbol and
        /// GroupSymbol setters read it.
        /// </summary>
        private bool isInitializing;

        /// <summary>
        /// Looks up the first button whose Key equals key and pushes it. A key that matches no
        /// button yields null, which is passed unchanged to the internal overload.
        /// </summary>
        public void PushButton(string key)
        {
            PushButton(GetButtonFromKey(key));
        }

        /// <summary>
        /// Pushes a button into the engine and copies the new display into Text. The memory
        /// indicator text is captured before and after the press because a memory operation can
        /// give or take away the engine's memory value. The whole element tree is dirtied only when
        /// that text changed, since a plain digit press needs only the Text update.
        /// </summary>
        internal void PushButton(CalculatorButton button)
        {
            string previousMemoryText = GetMemoryText();
            DefaultCalculatorEngine.PushButton(button);
            // The Text setter raises TextChanged only when the string actually differs.
            Text = DefaultCalculatorEngine.DisplayString;
            if (previousMemoryText != GetMemoryText())
            {
                ControlUIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Replays typed text as button presses, starting from a cleared engine. SplitParseString
        /// turns the text into button keys, and null means it met a character it cannot map; the
        /// engine's HandleParseError then decides whether an error text is shown. Tokens are pushed
        /// in order through OnCalcButtonClick. The first token that matches no button key ends the
        /// replay, and presses already applied stay in place. Example: "12+3=" pushes 1, 2, +, 3
        /// and = in that order.
        /// </summary>
        public void ParseString(string text)
        {
            DefaultCalculatorEngine.ClearAll();
            string[] tokens = SplitParseString(text);
            if (tokens == null)
            {
                string displayText = string.Empty;
                // displayText reaches Text only when HandleParseError returns true; otherwise the
                // engine has been cleared but Text is not refreshed here.
                if (DefaultCalculatorEngine.HandleParseError(text, out displayText))
                {
                    Text = displayText;
                    if (this.UIElement != null)
                    {
                        this.UIElement.DirtyChildElements(true);
                    }
                }
                return;
            }

            // An empty token array makes this loop do nothing, leaving only the cleared engine.
            // SplitParseString returns an empty array for a colon followed by a digit or operator.
            for (int index = 0; index <= tokens.GetUpperBound(0); index++)
            {
                CalculatorButton button = GetButtonFromKey(tokens[index]);
                if (button == null)
                {
                    return;
                }
                OnCalcButtonClick(button);
            }
        }

        /// <summary>
        /// Clear, ClearEntry and BackSpace each change engine state and then copy DisplayString
        /// into Text. Unlike a button push, they never compare the memory text or dirty the element
        /// tree.
        /// </summary>
        public void Clear()
        {
            DefaultCalculatorEngine.ClearAll();
            Text = DefaultCalculatorEngine.DisplayString;
        }

        public void ClearEntry()
        {
            DefaultCalculatorEngine.ClearEntry();
            Text = DefaultCalculatorEngine.DisplayString;
        }

        public void BackSpace()
        {
            DefaultCalculatorEngine.BackSpace();
            Text = DefaultCalculatorEngine.DisplayString;
        }

        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_ShowFocus")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public bool ShowFocus
        {
            get { return showFocus; }
            set { showFocus = value; }
        }

        /// <summary>
        /// True only when ShowFocus is on, so the default false value is not written out by the
        /// designer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeShowFocus()
        {
            return showFocus;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowFocus()
        {
            showFocus = showFocusDefault;
        }

        /// <summary>
        /// Read straight from the engine; DefaultCalculatorEngine creates the engine first if it
        /// does not yet exist.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal bool HasCalculationErrorOccured
        {
            get { return DefaultCalculatorEngine.HasErrorOccurred; }
        }

        /// <summary>
        /// These overrides of BackgroundImage, BackColor, ForeColor and Font only hide the
        /// inherited properties from the property grid and code completion, and values pass
        /// straight through to the base control. BackColor is also assigned by SyncBackColor, which
        /// derives it from the style role, Appearance and BackColorInternal.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        /// <summary>
        /// The engine's current numeric value. It is read-only here and changes only through button
        /// presses and the methods that call into the engine.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_DisplayValue")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public decimal DisplayValue
        {
            get { return DefaultCalculatorEngine.DisplayValue; }
        }

        /// <summary>
        /// The engine's display text. It can differ from Text after Text is assigned directly,
        /// because Text lives on the UI element rather than in the engine.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_DisplayValue")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Browsable(false)]
        public string DisplayString
        {
            get { return DefaultCalculatorEngine.DisplayString; }
        }

        /// <summary>
        /// Text is stored on the calculator's text UI element rather than in the base control's
        /// text. Setting it does not feed the value back into the engine, so the next button press
        /// replaces it with DisplayString. TextChanged is raised only when the string changes.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_Text")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Browsable(false)]
        public override string Text
        {
            get { return this.UltraCalculatorUIElement.TextElement.Text; }
            set
            {
                if (this.UltraCalculatorUIElement.TextElement.Text != value)
                {
                    this.UltraCalculatorUIElement.TextElement.Text = value;
                    base.OnTextChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// The label drawn as the memory indicator. GetMemoryText returns it only while the engine
        /// holds a memory value. The setter dirties through UIElement, which creates the root
        /// element if needed.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_MemoryText")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public string MemoryDisplayText
        {
            get { return memoryText; }
            set
            {
                memoryText = value;
                this.UIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// The auto-detect flags, the decimal and group symbols, digit grouping and group size all
        /// live on the engine. The control only forwards them, and each ShouldSerialize and Reset
        /// pair defers to the engine's own defaults.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_AutoDetectDecimalSymbol")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool AutoDetectDecimalSymbol
        {
            get { return DefaultCalculatorEngine.AutoDetectDecimalSymbol; }
            set { DefaultCalculatorEngine.AutoDetectDecimalSymbol = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeAutoDetectDecimalSymbol()
        {
            return DefaultCalculatorEngine.ShouldSerializeAutoDetectDecimalSymbol();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoDetectDecimalSymbol()
        {
            DefaultCalculatorEngine.ResetAutoDetectDecimalSymbol();
        }

        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_DecimalSymbol")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public string DecimalSymbol
        {
            get { return DefaultCalculatorEngine.DecimalSymbol; }
            set
            {
                // At design time and outside BeginInit/EndInit, assigning a symbol while
                // auto-detection is on throws. During initialization the check is skipped, so
                // serialized values can be applied whatever the order of the assignments. At run
                // time the setter never checks.
                if (AutoDetectDecimalSymbol && this.DesignMode && !isInitializing)
                {
                    throw new Exception(Infragistics.Shared.SR.GetString("LE_UltraCalculator_Exception_DecimalSymbol"));
                }
                DefaultCalculatorEngine.DecimalSymbol = value;
                // Text is refreshed from DisplayString after the symbol changes; the GroupSymbol
                // setter below does not refresh Text.
                Text = DefaultCalculatorEngine.DisplayString;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeDecimalSymbol()
        {
            return DefaultCalculatorEngine.ShouldSerializeDecimalSymbol();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDecimalSymbol()
        {
            DefaultCalculatorEngine.ResetDecimalSymbol();
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_AutoDetectGroupSymbol")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool AutoDetectGroupSymbol
        {
            get { return DefaultCalculatorEngine.AutoDetectGroupSymbol; }
            set { DefaultCalculatorEngine.AutoDetectGroupSymbol = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeAutoDetectGroupSymbol()
        {
            return DefaultCalculatorEngine.ShouldSerializeAutoDetectGroupSymbol();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoDetectGroupSymbol()
        {
            DefaultCalculatorEngine.ResetAutoDetectGroupSymbol();
        }

        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_DecimalSymbol")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public string GroupSymbol
        {
            get { return DefaultCalculatorEngine.GroupSymbol; }
            set
            {
                if (AutoDetectGroupSymbol && this.DesignMode && !isInitializing)
                {
                    throw new Exception(Infragistics.Shared.SR.GetString("LE_UltraCalculator_Exception_GroupSymbol"));
                }
                DefaultCalculatorEngine.GroupSymbol = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeGroupSymbol()
        {
            return DefaultCalculatorEngine.ShouldSerializeGroupSymbol();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupSymbol()
        {
            DefaultCalculatorEngine.ResetGroupSymbol();
        }

        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_DigitGrouping")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public bool DigitGrouping
        {
            get { return DefaultCalculatorEngine.DigitGrouping; }
            set { DefaultCalculatorEngine.DigitGrouping = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeDigitGrouping()
        {
            return DefaultCalculatorEngine.ShouldSerializeDigitGrouping();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDigitGrouping()
        {
            DefaultCalculatorEngine.ResetDigitGrouping();
        }

        /// <summary>
        /// The setter refreshes Text from the engine after the change, unlike the DigitGrouping
        /// setter above, which only forwards the value.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_GroupSize")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public int GroupSize
        {
            get { return DefaultCalculatorEngine.GroupSize; }
            set
            {
                DefaultCalculatorEngine.GroupSize = value;
                Text = DefaultCalculatorEngine.DisplayString;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeGroupSize()
        {
            return DefaultCalculatorEngine.ShouldSerializeGroupSize();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupSize()
        {
            DefaultCalculatorEngine.ResetGroupSize();
        }

        /// <summary>
        /// Initial size of 256 by 216 pixels for a newly placed control.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(256, 216); }
        }

        [Editor(typeof(System.Drawing.Design.UITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Infragistics.Shared.LocalizedDescription("LDR_UltraCalculator_P_Buttons")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public CalculatorButtonCollection Buttons
        {
            // The field is assigned before InitializeBasicButtonCollection runs because that
            // method reads Buttons repeatedly; assigning afterwards would re-enter this getter
            // without end. The change handler is attached before any button is added. Any
            // notification raised while adding therefore reaches OnSubObjectPropChanged, which
            // ignores it until the control is Created.
            get
            {
                if (buttons == null)
                {
                    buttons = new CalculatorButtonCollection(this);
                    buttons.SubObjectPropChanged += SubObjectPropChangeHandler;
                    InitializeBasicButtonCollection();
                }
                return buttons;
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_CalculatorStyle")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DefaultValue(Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorStyle.Basic)]
        public CalculatorStyle CalculatorStyle
        {
            get { return calculatorStyle; }
            set { calculatorStyle = value; }
        }

        /// <summary>
        /// A real change clears the cached style values so BorderStyleResolved recomputes on its
        /// next read, then dirties the elements and notifies listeners. Assigning the current value
        /// does nothing.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_BorderStyle")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                if (borderStyle != value)
                {
                    borderStyle = value;
                    StyleUtils.DirtyCachedPropertyVals(this);
                    this.UltraCalculatorUIElement.DirtyChildElements(true);
                    NotifyPropChange(PropertyID.BorderStyle);
                }
            }
        }

        /// <summary>
        /// The ShowMemoryButtons and ShowCustomButtons setters dirty the element tree on every
        /// assignment, even an unchanged one, and send no property-change notification.
        /// IsButtonVisible reads both flags.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_ShowMemoryButtons")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowMemoryButtons
        {
            get { return showMemoryButtons; }
            set
            {
                showMemoryButtons = value;
                this.UltraCalculatorUIElement.DirtyChildElements(true);
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_ShowCustomButtons")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowCustomButtons
        {
            get { return showCustomButtons; }
            set
            {
                showCustomButtons = value;
                this.UltraCalculatorUIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Each Reset*Appearance method acts only when its holder exists and holds an appearance,
        /// so resetting never creates a holder. All four report the change as
        /// PropertyID.Appearance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            if (HasAppearance)
            {
                appearanceHolder.Reset();
                this.UltraCalculatorUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.Appearance);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonHotTrackingAppearance()
        {
            if (HasButtonHotTrackingAppearance)
            {
                ButtonHotTrackingAppearance.Reset();
                this.UltraCalculatorUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.Appearance);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonAppearance()
        {
            if (HasButtonAppearance)
            {
                buttonAppearanceHolder.Reset();
                this.UltraCalculatorUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.Appearance);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEditAppearance()
        {
            if (HasEditAppearance)
            {
                editAppearanceHolder.Reset();
                this.UltraCalculatorUIElement.DirtyChildElements(true);
                NotifyPropChange(PropertyID.Appearance);
            }
        }

        /// <summary>
        /// The ShouldSerialize*Appearance methods return false when no holder has been created;
        /// otherwise the holder decides.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeAppearance()
        {
            if (HasAppearance)
            {
                return appearanceHolder.ShouldSerialize();
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeButtonHotTrackingAppearance()
        {
            if (HasButtonHotTrackingAppearance)
            {
                return buttonHotTrackingAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeButtonAppearance()
        {
            if (HasButtonAppearance)
            {
                return buttonAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeEditAppearance()
        {
            if (HasEditAppearance)
            {
                return editAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// The Has* properties are null-safe checks on the holders. The appearance getters below
        /// create a holder on read, so code that only needs to test for an appearance should use
        /// these properties.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get
            {
                if (appearanceHolder != null)
                {
                    return appearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasButtonAppearance
        {
            get
            {
                if (buttonAppearanceHolder != null)
                {
                    return buttonAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasEditAppearance
        {
            get
            {
                if (editAppearanceHolder != null)
                {
                    return editAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasButtonHotTrackingAppearance
        {
            get
            {
                if (buttonHotTrackingAppearanceHolder != null)
                {
                    return buttonHotTrackingAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        /// <summary>
        /// The getter creates the holder on first read, so reading Appearance just to inspect it
        /// allocates one. The setter does nothing only when a holder already holds an appearance
        /// identical to value. Otherwise it creates the holder if needed, assigns the value and
        /// notifies. The three appearance properties below follow the same pattern with their own
        /// holders.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_Appearance")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase Appearance
        {
            get
            {
                if (appearanceHolder == null)
                {
                    appearanceHolder = new AppearanceHolder();
                    appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return appearanceHolder.Appearance;
            }
            set
            {
                if (appearanceHolder == null || !appearanceHolder.HasAppearance || value != appearanceHolder.Appearance)
                {
                    if (appearanceHolder == null)
                    {
                        appearanceHolder = new AppearanceHolder();
                        appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }
                    appearanceHolder.Appearance = value;
                    NotifyPropChange(PropertyID.Appearance);
                }
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_ButtonHotTrackingAppearance")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase ButtonHotTrackingAppearance
        {
            get
            {
                if (buttonHotTrackingAppearanceHolder == null)
                {
                    buttonHotTrackingAppearanceHolder = new AppearanceHolder();
                    buttonHotTrackingAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return buttonHotTrackingAppearanceHolder.Appearance;
            }
            set
            {
                if (buttonHotTrackingAppearanceHolder == null || !buttonHotTrackingAppearanceHolder.HasAppearance || value != buttonHotTrackingAppearanceHolder.Appearance)
                {
                    if (buttonHotTrackingAppearanceHolder == null)
                    {
                        buttonHotTrackingAppearanceHolder = new AppearanceHolder();
                        buttonHotTrackingAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }
                    buttonHotTrackingAppearanceHolder.Appearance = value;
                    NotifyPropChange(PropertyID.Appearance);
                }
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_ButtonAppearance")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase ButtonAppearance
        {
            get
            {
                if (buttonAppearanceHolder == null)
                {
                    buttonAppearanceHolder = new AppearanceHolder();
                    buttonAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return buttonAppearanceHolder.Appearance;
            }
            set
            {
                if (buttonAppearanceHolder == null || !buttonAppearanceHolder.HasAppearance || value != buttonAppearanceHolder.Appearance)
                {
                    if (buttonAppearanceHolder == null)
                    {
                        buttonAppearanceHolder = new AppearanceHolder();
                        buttonAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }
                    buttonAppearanceHolder.Appearance = value;
                    NotifyPropChange(PropertyID.Appearance);
                }
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_EditAppearance")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase EditAppearance
        {
            get
            {
                if (editAppearanceHolder == null)
                {
                    editAppearanceHolder = new AppearanceHolder();
                    editAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return editAppearanceHolder.Appearance;
            }
            set
            {
                if (editAppearanceHolder == null || !editAppearanceHolder.HasAppearance || value != editAppearanceHolder.Appearance)
                {
                    if (editAppearanceHolder == null)
                    {
                        editAppearanceHolder = new AppearanceHolder();
                        editAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }
                    editAppearanceHolder.Appearance = value;
                    NotifyPropChange(PropertyID.Appearance);
                }
            }
        }

        /// <summary>
        /// Each event is stored in the control's Events list under one of the static keys declared
        /// near the end of the class. Engine events reach them through the CalculatorEngine_
        /// handlers and the On* raisers.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_BeforeButtonClicked")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event BeforeButtonClickedEventHandler BeforeButtonClicked
        {
            add { this.Events.AddHandler(EVENT_BEFOREBUTTONCLICKED, value); }
            remove { this.Events.RemoveHandler(EVENT_BEFOREBUTTONCLICKED, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_AfterCalculationComplete")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event EventHandler AfterCalculationComplete
        {
            add { this.Events.AddHandler(EVENT_AFTERCALCULATIONCOMPLETE, value); }
            remove { this.Events.RemoveHandler(EVENT_AFTERCALCULATIONCOMPLETE, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_BeforeCalculatePending")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event BeforeCalculatePendingEventHandler BeforeCalculatePending
        {
            add { this.Events.AddHandler(EVENT_BEFORECALCULATEPENDING, value); }
            remove { this.Events.RemoveHandler(EVENT_BEFORECALCULATEPENDING, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_AfterCalculatePending")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event EventHandler AfterCalculatePending
        {
            add { this.Events.AddHandler(EVENT_AFTERCALCULATEPENDING, value); }
            remove { this.Events.RemoveHandler(EVENT_AFTERCALCULATEPENDING, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_BeforeCalculateImmediate")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event BeforeCalculateImmediateEventHandler BeforeCalculateImmediate
        {
            add { this.Events.AddHandler(EVENT_BEFORECALCULATEIMMEDIATE, value); }
            remove { this.Events.RemoveHandler(EVENT_BEFORECALCULATEIMMEDIATE, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_AfterCalculateImmediate")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event EventHandler AfterCalculateImmediate
        {
            add { this.Events.AddHandler(EVENT_AFTERCALCULATEIMMEDIATE, value); }
            remove { this.Events.RemoveHandler(EVENT_AFTERCALCULATEIMMEDIATE, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_DefaultCalculationFail")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event BeforeDefaultCalculationFailEventHandler DefaultCalculationFail
        {
            add { this.Events.AddHandler(EVENT_DEFAULTCALCULATIONFAIL, value); }
            remove { this.Events.RemoveHandler(EVENT_DEFAULTCALCULATIONFAIL, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_BeforeActionButtonPressed")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event BeforeCalculateImmediateEventHandler BeforeActionButtonPressed
        {
            add { this.Events.AddHandler(EVENT_BEFOREACTIONBUTTONPRESSED, value); }
            remove { this.Events.RemoveHandler(EVENT_BEFOREACTIONBUTTONPRESSED, value); }
        }

        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_AfterActionButtonPressed")]
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        public event EventHandler AfterActionButtonPressed
        {
            add { this.Events.AddHandler(EVENT_AFTERACTIONBUTTONPRESSED, value); }
            remove { this.Events.RemoveHandler(EVENT_AFTERACTIONBUTTONPRESSED, value); }
        }

        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_E_AfterButtonClicked")]
        public event CalculatorButtonEventHandler AfterButtonClicked
        {
            add { this.Events.AddHandler(EVENT_AFTERBUTTONCLICKED, value); }
            remove { this.Events.RemoveHandler(EVENT_AFTERBUTTONCLICKED, value); }
        }

        /// <summary>
        /// Puts the field back to Default and dirties the elements directly. It sends no
        /// property-change notification.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBorderStyle()
        {
            borderStyle = UIElementBorderStyle.Default;
            ControlUIElement.DirtyChildElements(true);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeBorderStyle()
        {
            return borderStyle != UIElementBorderStyle.Default;
        }

        /// <summary>
        /// ShowMemoryButtons defaults to true, so it is serialized only when turned off.
        /// ResetShowMemoryButtons notifies and dirties only when the value actually changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeShowMemoryButtons()
        {
            return !showMemoryButtons;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowMemoryButtons()
        {
            if (!showMemoryButtons)
            {
                showMemoryButtons = true;
                NotifyPropChange(PropertyID.ShowMemoryButtons);
                ControlUIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// ShowCustomButtons starts false, so it is serialized only when on; the reset notifies and
        /// dirties only when it clears a true value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeShowCustomButtons()
        {
            return showCustomButtons;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowCustomButtons()
        {
            if (showCustomButtons)
            {
                showCustomButtons = false;
                NotifyPropChange(PropertyID.ShowCustomButtons);
                ControlUIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// "M" is also the initializer of memoryText. Both methods compare against and restore that
        /// literal, so the three places must stay in step.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeMemoryDisplayText()
        {
            return memoryText != "M";
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMemoryDisplayText()
        {
            memoryText = "M";
            ControlUIElement.DirtyChildElements(true);
        }

        /// <summary>
        /// Internal accessors. IsDesignMode exposes the protected DesignMode to internal callers.
        /// </summary>
        internal UltraCalculatorDropDown UltraCalculatorDropDown
        {
            get { return ultraCalculatorDropDown; }
        }

        internal bool IsDesignMode
        {
            get { return this.DesignMode; }
        }

        /// <summary>
        /// Returns the cached value when one exists. Otherwise it computes the value from the
        /// control's style role and the BorderStyle property, falls back to Default, and stores the
        /// result in the cache. A real change through the BorderStyle setter clears this cache.
        /// </summary>
        internal UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                object value;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.BorderStyle, out value))
                {
                    value = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.BorderStyle, StyleUtils.Role.UltraCalculator, BorderStyle, UIElementBorderStyle.Default);
                }
                return (UIElementBorderStyle)value;
            }
        }

        /// <summary>
        /// The edit area has no border property of its own, so Default is passed as the control
        /// value and Inset is used as the fallback when the style supplies nothing.
        /// </summary>
        internal UIElementBorderStyle BorderStyleEditAreaResolved
        {
            get
            {
                object value;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.BorderStyleEditArea, out value))
                {
                    value = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.BorderStyleEditArea, StyleUtils.Role.UltraCalculatorEditArea, UIElementBorderStyle.Default, UIElementBorderStyle.Inset);
                }
                return (UIElementBorderStyle)value;
            }
        }

        private string memoryText = "M";
        private bool showMemoryButtons = true;
        /// <summary>
        /// Characters SplitParseString treats as tokens: the four operators, '=', and ':', which
        /// starts a one-letter memory or clear command.
        /// </summary>
        private char[] parsingSymbolTable = new char[] { '*', '/', '-', '+', ':', '=' };
        /// <summary>
        /// Color assigned through BackColorInternal. SyncBackColor combines it with the style role
        /// and Appearance to produce BackColor, and Color.Empty means none was set.
        /// </summary>
        private Color backColorInternal = Color.Empty;

        /// <summary>
        /// Validates the license. A FileNotFoundException during validation is caught and leaves
        /// license null. Both constructors allow transparent back colors.
        /// </summary>
        public UltraCalculator()
        {
            try
            {
                license = LicenseManager.Validate(typeof(UltraCalculator), this) as Infragistics.Shared.UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
        }

        /// <summary>
        /// Used when hosted by a drop-down. It skips license validation, so license stays null, and
        /// makes the control non-selectable.
        /// </summary>
        internal UltraCalculator(UltraCalculatorDropDown ultraCalculatorDropDown)
        {
            this.ultraCalculatorDropDown = ultraCalculatorDropDown;
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
        }

        /// <summary>
        /// Unwires the ten engine handlers so the engine no longer references this control, then
        /// clears the field. A later DefaultCalculatorEngine read would create a fresh, rewired
        /// engine. The handlers are removed with new delegate instances, which .NET matches by
        /// target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (defaultCalculatorEngine != null)
                {
                    defaultCalculatorEngine.BeforeCalculateImmediate -= new BeforeCalculateImmediateEventHandler(CalculatorEngine_BeforeCalculateImmediate);
                    defaultCalculatorEngine.BeforeCalculatePending -= new BeforeCalculatePendingEventHandler(CalculatorEngine_BeforeCalculatePending);
                    defaultCalculatorEngine.DefaultCalculationFail -= new BeforeDefaultCalculationFailEventHandler(CalculatorEngine_DefaultCalculationFail);
                    defaultCalculatorEngine.AfterCalculateImmediate -= new EventHandler(CalculatorEngine_AfterCalculateImmediate);
                    defaultCalculatorEngine.BeforeActionButtonPressed -= new BeforeCalculateImmediateEventHandler(CalculatorEngine_BeforeActionButtonPressed);
                    defaultCalculatorEngine.AfterCalculatePending -= new EventHandler(CalculatorEngine_AfterCalculatePending);
                    defaultCalculatorEngine.AfterActionButtonPressed -= new EventHandler(CalculatorEngine_AfterActionButtonPressed);
                    defaultCalculatorEngine.AfterCalculationComplete -= new EventHandler(CalculatorEngine_AfterCalculationComplete);
                    defaultCalculatorEngine.BeforeButtonClicked -= new BeforeButtonClickedEventHandler(CalculatorEngine_BeforeButtonClicked);
                    defaultCalculatorEngine.AfterButtonClicked -= new CalculatorButtonEventHandler(CalculatorEngine_AfterButtonClicked);
                    defaultCalculatorEngine = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empty; both constructors call it.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Each CalculatorEngine_ handler re-raises its engine event with this control as the
        /// sender instead of the engine.
        /// </summary>
        private void CalculatorEngine_AfterCalculationComplete(object sender, EventArgs e)
        {
            OnAfterCalculationComplete(this, e);
        }

        private void CalculatorEngine_BeforeButtonClicked(object sender, OnBeforeButtonClickedEventArgs e)
        {
            OnBeforeButtonClicked(this, e);
        }

        private void CalculatorEngine_AfterActionButtonPressed(object sender, EventArgs e)
        {
            OnAfterActionButtonPressed(this, e);
        }

        private void CalculatorEngine_AfterCalculateImmediate(object sender, EventArgs e)
        {
            OnAfterCalculateImmediate(this, e);
        }

        private void CalculatorEngine_AfterCalculatePending(object sender, EventArgs e)
        {
            OnAfterCalculatePending(this, e);
        }

        /// <summary>
        /// After listeners of DefaultCalculationFail run, Text is refreshed from the engine so the
        /// display shows the engine's state after the failure.
        /// </summary>
        private void CalculatorEngine_DefaultCalculationFail(object sender, OnDefaultCalculationFailEventArgs e)
        {
            OnDefaultCalculationFail(this, e);
            Text = DefaultCalculatorEngine.DisplayString;
        }

        private void CalculatorEngine_BeforeActionButtonPressed(object sender, OnCalculateImmediateEventArgs e)
        {
            OnBeforeActionButtonPressed(this, e);
        }

        private void CalculatorEngine_BeforeCalculateImmediate(object sender, OnCalculateImmediateEventArgs e)
        {
            OnBeforeCalculateImmediate(this, e);
        }

        private void CalculatorEngine_BeforeCalculatePending(object sender, OnCalculatePendingEventArgs e)
        {
            OnBeforeCalculatePending(this, e);
        }

        private void CalculatorEngine_AfterButtonClicked(object sender, CalculatorButtonEventArgs e)
        {
            OnAfterButtonClicked(e);
        }

        /// <summary>
        /// Created on first access and wired to all ten engine events before it is returned, so no
        /// engine event can fire before the control is listening. Nearly every member of this class
        /// reaches the engine only through this getter.
        /// </summary>
        protected CalculatorEngine DefaultCalculatorEngine
        {
            get
            {
                if (defaultCalculatorEngine == null)
                {
                    defaultCalculatorEngine = new CalculatorEngine();
                    defaultCalculatorEngine.BeforeCalculateImmediate += new BeforeCalculateImmediateEventHandler(CalculatorEngine_BeforeCalculateImmediate);
                    defaultCalculatorEngine.BeforeCalculatePending += new BeforeCalculatePendingEventHandler(CalculatorEngine_BeforeCalculatePending);
                    defaultCalculatorEngine.DefaultCalculationFail += new BeforeDefaultCalculationFailEventHandler(CalculatorEngine_DefaultCalculationFail);
                    defaultCalculatorEngine.AfterCalculateImmediate += new EventHandler(CalculatorEngine_AfterCalculateImmediate);
                    defaultCalculatorEngine.BeforeActionButtonPressed += new BeforeCalculateImmediateEventHandler(CalculatorEngine_BeforeActionButtonPressed);
                    defaultCalculatorEngine.AfterCalculatePending += new EventHandler(CalculatorEngine_AfterCalculatePending);
                    defaultCalculatorEngine.AfterActionButtonPressed += new EventHandler(CalculatorEngine_AfterActionButtonPressed);
                    defaultCalculatorEngine.AfterCalculationComplete += new EventHandler(CalculatorEngine_AfterCalculationComplete);
                    defaultCalculatorEngine.BeforeButtonClicked += new BeforeButtonClickedEventHandler(CalculatorEngine_BeforeButtonClicked);
                    defaultCalculatorEngine.AfterButtonClicked += new CalculatorButtonEventHandler(CalculatorEngine_AfterButtonClicked);
                }
                return defaultCalculatorEngine;
            }
        }

        /// <summary>
        /// Creates the root element on first use; UltraCalculatorUIElement and UIElement both come
        /// through here.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (mainElement == null)
                {
                    mainElement = new UltraCalculatorUIElement(this);
                }
                return mainElement;
            }
        }

        private UltraCalculatorUIElement UltraCalculatorUIElement
        {
            get { return ControlUIElement as UltraCalculatorUIElement; }
        }

        [Browsable(false)]
        public UIElement UIElement
        {
            get { return ControlUIElement; }
        }

        /// <summary>
        /// With ShowFocus on, gaining or losing focus dirties the element tree so the focus cue is
        /// redrawn. With it off, focus changes trigger no repaint here.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (ShowFocus && this.UIElement != null)
            {
                this.UIElement.DirtyChildElements(true);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (ShowFocus && this.UIElement != null)
            {
                this.UIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Role that app styling uses for this control; StyleUtils relies on it when resolving
        /// border styles and appearances.
        /// </summary>
        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraCalculator);
        }

        /// <summary>
        /// Routes change notifications from the appearance holders and the button collection, and
        /// does nothing until the control is Created. The main appearance also resynchronizes
        /// BackColor, because SyncBackColor derives BackColor from it. The first matching source
        /// handles the change and returns. Button changes are reported as PropertyID.Buttons and
        /// all appearance changes as PropertyID.Appearance.
        /// </summary>
        protected void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
        {
            if (Created)
            {
                if (HasAppearance && propChangeInfo.Source == appearanceHolder.RootAppearance)
                {
                    SyncBackColor();
                    this.UltraCalculatorUIElement.DirtyChildElements(true);
                    NotifyPropChange(PropertyID.Appearance, propChangeInfo);
                    return;
                }
                if (HasButtonAppearance && buttonAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    this.UltraCalculatorUIElement.DirtyChildElements(true);
                    NotifyPropChange(PropertyID.Appearance, propChangeInfo);
                    return;
                }
                if (HasButtonHotTrackingAppearance && buttonHotTrackingAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    this.UltraCalculatorUIElement.DirtyChildElements(true);
                    NotifyPropChange(PropertyID.Appearance, propChangeInfo);
                    return;
                }
                if (HasEditAppearance && editAppearanceHolder.RootAppearance == propChangeInfo.Source)
                {
                    this.UltraCalculatorUIElement.DirtyChildElements(true);
                    NotifyPropChange(PropertyID.Appearance, propChangeInfo);
                    return;
                }
                if (buttons == propChangeInfo.Source)
                {
                    this.UltraCalculatorUIElement.DirtyChildElements(true);
                    NotifyPropChange(PropertyID.Buttons, propChangeInfo);
                }
            }
        }

        protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (subObjectPropChangeHandler == null)
                {
                    subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(OnSubObjectPropChanged);
                }
                return subObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Tries Convert.ToDecimal on Text with the current culture and treats any exception as
        /// non-numeric. An empty Text throws and returns false, and so does an error message shown
        /// in the display.
        /// </summary>
        public bool IsDisplayTextNumeric()
        {
            bool isNumeric;
            try
            {
                Convert.ToDecimal(Text);
                isNumeric = true;
            }
            catch
            {
                isNumeric = false;
            }
            return isNumeric;
        }

        /// <summary>
        /// Builds the 35 basic buttons in index order, and their positions must match the Basic*
        /// constants and BasicButtonLayout. Buttons whose captions come from the string table or
        /// from the current decimal symbol are added through AddBasicButton. The rest use their
        /// default init info unchanged.
        /// </summary>
        private void InitializeBasicButtonCollection()
        {
            AddBasicButton(0, Infragistics.Shared.SR.GetString("CalcMemClear"));
            AddBasicButton(1, Infragistics.Shared.SR.GetString("CalcMemRestore"));
            AddBasicButton(2, Infragistics.Shared.SR.GetString("CalcMemStore"));
            AddBasicButton(BasicMemoryButtonLast, Infragistics.Shared.SR.GetString("CalcMemAdd"));

            for (int index = BasicStandardButtonFirst; index <= 14; index++)
            {
                Buttons.Add(CalculatorButton.GetBasicInitInfoFromIndex(index), true);
            }

            // The decimal button's caption is taken from the engine's DecimalSymbol when the
            // collection is built. Later DecimalSymbol changes are not applied to it here.
            AddBasicButton(15, DefaultCalculatorEngine.DecimalSymbol);

            for (int index = 16; index <= 19; index++)
            {
                Buttons.Add(CalculatorButton.GetBasicInitInfoFromIndex(index), true);
            }

            AddBasicButton(20, Infragistics.Shared.SR.GetString("CalcFuncSqrt"));
            AddBasicButton(21, Infragistics.Shared.SR.GetString("CalcFuncPercent"));
            AddBasicButton(22, Infragistics.Shared.SR.GetString("CalcFuncInverse"));

            // Starts at BasicStandardButtonLast, so this adds index 23 followed by the eight
            // custom buttons 24 through 31.
            for (int index = BasicStandardButtonLast; index <= BasicCustomButtonLast; index++)
            {
                Buttons.Add(CalculatorButton.GetBasicInitInfoFromIndex(index), true);
            }

            AddBasicButton(BasicBackspaceButton, Infragistics.Shared.SR.GetString("CalcBackspace"));
            AddBasicButton(BasicClearEntryButton, Infragistics.Shared.SR.GetString("CalcClearEntry"));
            AddBasicButton(BasicClearButton, Infragistics.Shared.SR.GetString("CalcClear"));
        }

        /// <summary>
        /// Builds a button from the init info for index, passing its Text, type and both key codes
        /// together with the supplied text.
        /// </summary>
        private void AddBasicButton(int index, string text)
        {
            var initInfo = CalculatorButton.GetBasicInitInfoFromIndex(index);
            Buttons.Add(initInfo.Text, text, true, initInfo.Type, initInfo.KeyCode, initInfo.SecondaryKeyCode);
        }

        /// <summary>
        /// Converts typed text into button keys one character at a time. Operators and '=' map to
        /// themselves, digits map to themselves, the DecimalSymbol becomes ".", and GroupSymbol
        /// characters are dropped. A multi-character symbol never matches a single character. Any
        /// other character returns null, including a space outside a colon command. Example with
        /// symbols "." and ",": "1,200*3=" yields 1 2 0 0 * 3 =.
        /// </summary>
        private string[] SplitParseString(string text)
        {
            ArrayList tokens = new ArrayList();
            for (int index = 0; index < text.Length; index++)
            {
                if (IsToken(text[index]))
                {
                    if (text[index] == ':')
                    {
                        int command = text.Length;
                        for (int next = index + 1; next < text.Length; next++)
                        {
                            if (text[next] != ' ')
                            {
                                command = next;
                                break;
                            }
                        }
                        // Moves index onto the command letter, and the loop's increment then steps
                        // past it. A colon followed only by spaces ends parsing and keeps the
                        // tokens found so far.
                        index = command;
                        if (index == text.Length)
                        {
                            break;
                        }
                        // A colon followed by an operator, another colon or a digit returns an
                        // empty array rather than null. ParseString then pushes nothing and skips
                        // HandleParseError; ": 5" is one such input. Otherwise c, m, p and r give
                        // MC, MS, M+ and MR, and any other letter gives C.
                        if (IsToken(text[index]) || char.IsDigit(text[index]))
                        {
                            return new string[0];
                        }
                        switch (text[index])
                        {
                            case 'c':
                                tokens.Add("MC");
                                break;
                            case 'm':
                                tokens.Add("MS");
                                break;
                            case 'p':
                                tokens.Add("M+");
                                break;
                            case 'r':
                                tokens.Add("MR");
                                break;
                            default:
                                tokens.Add("C");
                                break;
                        }
                    }
                    else
                    {
                        tokens.Add(text[index].ToString());
                    }
                }
                else if (char.IsDigit(text[index]))
                {
                    tokens.Add(text[index].ToString());
                }
                else if (text[index].ToString() == DecimalSymbol)
                {
                    tokens.Add(".");
                }
                else if (text[index].ToString() != GroupSymbol)
                {
                    return null;
                }
            }
            string[] result = new string[tokens.Count];
            tokens.CopyTo(result);
            return result;
        }

        /// <summary>
        /// Linear search of parsingSymbolTable.
        /// </summary>
        private bool IsToken(char token)
        {
            for (int index = 0; index <= parsingSymbolTable.GetUpperBound(0); index++)
            {
                if (token == parsingSymbolTable[index])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string while the engine holds no memory value. The button-push methods
        /// compare its result before and after a press to detect memory changes.
        /// </summary>
        internal string GetMemoryText()
        {
            if (!DefaultCalculatorEngine.HasMemoryValue)
            {
                return "";
            }
            return memoryText;
        }

        /// <summary>
        /// Returns the first button whose Key equals key, scanning in collection order, or null
        /// when none matches.
        /// </summary>
        private CalculatorButton GetButtonFromKey(string key)
        {
            for (int index = 0; index < Buttons.Count; index++)
            {
                if (Buttons[index].Key == key)
                {
                    return Buttons[index];
                }
            }
            return null;
        }

        /// <summary>
        /// The same steps as the internal PushButton. ParseString replays its tokens through this
        /// method.
        /// </summary>
        internal void OnCalcButtonClick(CalculatorButton button)
        {
            string previousMemoryText = GetMemoryText();
            DefaultCalculatorEngine.PushButton(button);
            Text = DefaultCalculatorEngine.DisplayString;
            if (previousMemoryText != GetMemoryText())
            {
                ControlUIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Classification is purely by position in Buttons. A button not in the collection has
        /// IndexOf -1 and counts as neither memory nor custom.
        /// </summary>
        internal bool IsMemoryButton(CalculatorButton button)
        {
            int index = Buttons.IndexOf(button);
            if (index >= BasicMemoryButtonFirst)
            {
                return index <= BasicMemoryButtonLast;
            }
            return false;
        }

        internal bool IsCustomButton(CalculatorButton button)
        {
            int index = Buttons.IndexOf(button);
            if (index >= BasicCustomButtonFirst)
            {
                return index <= BasicCustomButtonLast;
            }
            return false;
        }

        /// <summary>
        /// A button is visible only when it is non-null, its own Visible is set, its group is not
        /// hidden by ShowCustomButtons or ShowMemoryButtons, and the control itself is Visible.
        /// </summary>
        internal bool IsButtonVisible(CalculatorButton button)
        {
            if (button == null || !button.Visible)
            {
                return false;
            }
            if (!ShowCustomButtons && IsCustomButton(button))
            {
                return false;
            }
            if (!ShowMemoryButtons && IsMemoryButton(button))
            {
                return false;
            }
            return Visible;
        }

        /// <summary>
        /// Any key bound to any button, as primary or alternate code, counts as an input key. Such
        /// a key is delivered to OnKeyDown instead of being taken by dialog-key processing.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            for (int index = 0; index < Buttons.Count; index++)
            {
                if (keyData == Buttons[index].KeyCode || keyData == Buttons[index].KeyCodeAlternate)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exposes the protected IsInputKey check to internal callers.
        /// </summary>
        internal bool InternalIsInputKey(Keys keyData)
        {
            return IsInputKey(keyData);
        }

        /// <summary>
        /// Each event has a private (sender, e) overload that discards sender and calls the
        /// protected virtual raiser, which derived classes can override.
        /// </summary>
        private void OnAfterCalculationComplete(object sender, EventArgs e)
        {
            OnAfterCalculationComplete(e);
        }

        /// <summary>
        /// Raises the event only when a handler is attached and the control has been Created;
        /// before creation the event is dropped. A null e throws only when a handler exists. The
        /// raisers below, apart from OnAfterButtonClicked, follow the same pattern.
        /// </summary>
        protected virtual void OnAfterCalculationComplete(EventArgs e)
        {
            EventHandler handler = this.Events[EVENT_AFTERCALCULATIONCOMPLETE] as EventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        private void OnBeforeButtonClicked(object sender, OnBeforeButtonClickedEventArgs e)
        {
            OnBeforeButtonClicked(e);
        }

        protected virtual void OnBeforeButtonClicked(OnBeforeButtonClickedEventArgs e)
        {
            BeforeButtonClickedEventHandler handler = this.Events[EVENT_BEFOREBUTTONCLICKED] as BeforeButtonClickedEventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        private void OnBeforeCalculatePending(object sender, OnCalculatePendingEventArgs e)
        {
            OnBeforeCalculatePending(e);
        }

        protected virtual void OnBeforeCalculatePending(OnCalculatePendingEventArgs e)
        {
            BeforeCalculatePendingEventHandler handler = this.Events[EVENT_BEFORECALCULATEPENDING] as BeforeCalculatePendingEventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        private void OnAfterCalculatePending(object sender, EventArgs e)
        {
            OnAfterCalculatePending(e);
        }

        protected virtual void OnAfterCalculatePending(EventArgs e)
        {
            EventHandler handler = this.Events[EVENT_AFTERCALCULATEPENDING] as EventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        private void OnBeforeCalculateImmediate(object sender, OnCalculateImmediateEventArgs e)
        {
            OnBeforeCalculateImmediate(e);
        }

        protected virtual void OnBeforeCalculateImmediate(OnCalculateImmediateEventArgs e)
        {
            BeforeCalculateImmediateEventHandler handler = this.Events[EVENT_BEFORECALCULATEIMMEDIATE] as BeforeCalculateImmediateEventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        private void OnAfterCalculateImmediate(object sender, EventArgs e)
        {
            OnAfterCalculateImmediate(e);
        }

        protected virtual void OnAfterCalculateImmediate(EventArgs e)
        {
            EventHandler handler = this.Events[EVENT_AFTERCALCULATEIMMEDIATE] as EventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        private void OnBeforeActionButtonPressed(object sender, OnCalculateImmediateEventArgs e)
        {
            OnBeforeActionButtonPressed(e);
        }

        protected virtual void OnBeforeActionButtonPressed(OnCalculateImmediateEventArgs e)
        {
            BeforeCalculateImmediateEventHandler handler = this.Events[EVENT_BEFOREACTIONBUTTONPRESSED] as BeforeCalculateImmediateEventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        private void OnAfterActionButtonPressed(object sender, EventArgs e)
        {
            OnAfterActionButtonPressed(e);
        }

        protected virtual void OnAfterActionButtonPressed(EventArgs e)
        {
            EventHandler handler = this.Events[EVENT_AFTERACTIONBUTTONPRESSED] as EventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        private void OnDefaultCalculationFail(object sender, OnDefaultCalculationFailEventArgs e)
        {
            OnDefaultCalculationFail(e);
        }

        protected virtual void OnDefaultCalculationFail(OnDefaultCalculationFailEventArgs e)
        {
            BeforeDefaultCalculationFailEventHandler handler = this.Events[EVENT_DEFAULTCALCULATIONFAIL] as BeforeDefaultCalculationFailEventHandler;
            if (handler != null)
            {
                if (!Created)
                {
                    return;
                }
                if (e == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_9"), Infragistics.Shared.SR.GetString("LE_V2_Exception_10"));
                }
                handler(this, e);
            }
        }

        /// <summary>
        /// This raiser has no Created check and no null check, so it fires before the handle exists
        /// and passes e through as given.
        /// </summary>
        protected virtual void OnAfterButtonClicked(CalculatorButtonEventArgs e)
        {
            CalculatorButtonEventHandler handler = this.Events[EVENT_AFTERBUTTONCLICKED] as CalculatorButtonEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The public overload always applies the defaults; the internal overload lets callers
        /// merge ButtonAppearance alone.
        /// </summary>
        public void ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            ResolveButtonAppearance(ref appData, ref requestedProps, true);
        }

        /// <summary>
        /// Merges ButtonAppearance first, which clears the flags it supplied, and stops once every
        /// requested flag is satisfied. No style role is consulted for buttons in this method.
        /// </summary>
        internal void ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveDefaults)
        {
            if (HasButtonAppearance)
            {
                buttonAppearanceHolder.Appearance.MergeData(ref appData, ref requestedProps);
                if (requestedProps == 0)
                {
                    return;
                }
            }
            if (resolveDefaults)
            {
                ResolveButtonAppearanceDefaults(ref appData, ref requestedProps);
            }
        }

        /// <summary>
        /// Fills only border colors that are still requested and not yet set. BorderColor gets
        /// ControlDark. BorderColor3DBase gets ButtonAppearance.BackColor when that was explicitly
        /// set, otherwise Control.
        /// </summary>
        internal void ResolveButtonAppearanceDefaults(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                appData.BorderColor = SystemColors.ControlDark;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }
            if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
            {
                Color borderBase;
                // HasButtonAppearance is tested first because reading ButtonAppearance would
                // otherwise create a holder.
                if (!HasButtonAppearance || !ButtonAppearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    borderBase = SystemColors.Control;
                }
                else
                {
                    borderBase = ButtonAppearance.BackColor;
                }
                appData.BorderColor3DBase = borderBase;
                requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
            }
        }

        /// <summary>
        /// Resolves in this order: the edit-area style role, before or after EditAppearance as
        /// ResolutionOrderInfo directs, then hard defaults. The defaults are a Window back color,
        /// middle vertical and right horizontal text alignment, a Control 3D base and a ControlDark
        /// border. Default steps only fill properties still requested and not yet set. Example:
        /// with no style and an EditAppearance that sets only BackColor, that BackColor is kept and
        /// the other four defaults apply.
        /// </summary>
        public void ResolveEditAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            Infragistics.Win.AppStyling.ResolutionOrderInfo order;
            Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.UltraCalculatorEditArea, out order);
            if (order.UseStyleBefore && role != null)
            {
                role.ResolveAppearance(ref appData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
            }
            if (HasEditAppearance && order.UseControlInfo)
            {
                editAppearanceHolder.Appearance.MergeData(ref appData, ref requestedProps);
                // Returning early skips the style-after pass and all defaults once nothing is left
                // to resolve.
                if (requestedProps == 0)
                {
                    return;
                }
            }
            if (order.UseStyleAfter && role != null)
            {
                role.ResolveAppearance(ref appData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
            }
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appData.BackColor = SystemColors.Window;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appData.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }
            if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
            {
                appData.BorderColor3DBase = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
            }
            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                appData.BorderColor = SystemColors.ControlDark;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }
            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appData.TextHAlign = HAlign.Right;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }
        }

        /// <summary>
        /// Uses the same order for the control as a whole, with its own role and Appearance. The
        /// only hard defaults here are the disabled back and fore colors.
        /// </summary>
        public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            Infragistics.Win.AppStyling.ResolutionOrderInfo order;
            Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.UltraCalculator, out order);
            if (order.UseStyleBefore && role != null)
            {
                role.ResolveAppearance(ref appData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
            }
            if (HasAppearance && order.UseControlInfo)
            {
                appearanceHolder.Appearance.MergeData(ref appData, ref requestedProps);
                if (requestedProps == 0)
                {
                    return;
                }
            }
            if (order.UseStyleAfter && role != null)
            {
                role.ResolveAppearance(ref appData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
            }
            if ((requestedProps & AppearancePropFlags.BackColorDisabled) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled))
            {
                appData.BackColorDisabled = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
            }
            if ((requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
            {
                appData.ForeColorDisabled = SystemColors.ControlDark;
                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
            }
        }

        /// <summary>
        /// Merges only ButtonHotTrackingAppearance, and only when StyleUtils allows control
        /// settings. No role or defaults are applied here, so unresolved flags are left for the
        /// caller.
        /// </summary>
        public void ResolveHotTrackingAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            if (HasButtonHotTrackingAppearance && StyleUtils.UseControlInfo(this))
            {
                buttonHotTrackingAppearanceHolder.Appearance.MergeData(ref appData, ref requestedProps);
            }
        }

        /// <summary>
        /// The memory methods call the engine and dirty the whole element tree so the memory
        /// indicator can appear or disappear. Only MemoryRecall also refreshes Text, because it
        /// changes the displayed value.
        /// </summary>
        public void MemoryStore()
        {
            DefaultCalculatorEngine.MemoryStore();
            ControlUIElement.DirtyChildElements(true);
        }

        public void MemoryStore(decimal number)
        {
            DefaultCalculatorEngine.MemoryStore(number);
            ControlUIElement.DirtyChildElements(true);
        }

        public void MemoryAdd()
        {
            DefaultCalculatorEngine.MemoryAdd();
            ControlUIElement.DirtyChildElements(true);
        }

        public void MemoryAdd(decimal number)
        {
            DefaultCalculatorEngine.MemoryAdd(number);
            ControlUIElement.DirtyChildElements(true);
        }

        public void MemoryRecall()
        {
            DefaultCalculatorEngine.MemoryRecall();
            Text = DefaultCalculatorEngine.DisplayString;
            ControlUIElement.DirtyChildElements(true);
        }

        public void MemoryClear()
        {
            DefaultCalculatorEngine.MemoryClear();
            ControlUIElement.DirtyChildElements(true);
        }

        /// <summary>
        /// Returns the Key of the engine's memory value; DefaultCalculatorEngine creates the engine
        /// first if needed.
        /// </summary>
        [Browsable(false)]
        public string MemoryValue
        {
            get { return DefaultCalculatorEngine.MemoryValue.Key; }
        }

        /// <summary>
        /// A design-time-only entry that opens an about dialog editor in the property grid; the
        /// getter itself returns null.
        /// </summary>
        [DesignOnly(true)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraCalculator_P_About")]
        [Infragistics.Shared.LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object About
        {
            get { return null; }
        }

        /// <summary>
        /// An explicit interface member. It is null when the drop-down constructor was used or
        /// validation threw FileNotFoundException.
        /// </summary>
        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            get { return license; }
        }

        /// <summary>
        /// Base processing and KeyDown subscribers see the key first. Only when none of them marks
        /// it handled is it mapped to a button.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            e.Handled = ProcessKeyDown(e.KeyData);
        }

        /// <summary>
        /// Scans buttons in collection order and pushes the first whose primary or alternate key
        /// code equals keyData exactly, modifiers included, so Shift+X does not match X. When two
        /// buttons share a code, the lower index wins. The return value reports whether any button
        /// matched.
        /// </summary>
        internal bool ProcessKeyDown(Keys keyData)
        {
            for (int index = 0; index < Buttons.Count; index++)
            {
                if (keyData == Buttons[index].KeyCode)
                {
                    PushButton(Buttons[index]);
                    return true;
                }
                if (keyData == Buttons[index].KeyCodeAlternate)
                {
                    PushButton(Buttons[index]);
                    return true;
                }
            }
            return false;
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new UltraCalculatorAccessibleObject(this);
        }

        /// <summary>
        /// Virtual so derived controls can supply their own accessible objects. Each is requested
        /// once and cached by the properties below, which store the wrapper's AccessibleObject
        /// rather than the wrapper.
        /// </summary>
        protected virtual AccessibleObject CreateMemoryIndicatorAccessibilityInstance()
        {
            return new MemoryIndicatorAccessibleObject(this).AccessibleObject;
        }

        protected virtual AccessibleObject CreateEditAreaAccessibilityInstance()
        {
            return new EditAreaAccessibleObject(this).AccessibleObject;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject MemoryIndicatorAccessibilityObject
        {
            get
            {
                if (memIndicatorAccessibleObject == null)
                {
                    memIndicatorAccessibleObject = CreateMemoryIndicatorAccessibilityInstance();
                }
                return memIndicatorAccessibleObject;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject EditAreaAccessibilityObject
        {
            get
            {
                if (editAreaAccessibleObject == null)
                {
                    editAreaAccessibleObject = CreateEditAreaAccessibilityInstance();
                }
                return editAreaAccessibleObject;
            }
        }

        /// <summary>
        /// Moves between accessible children on the BasicButtonLayout grid. The child is first
        /// mapped to a code: -2 for the memory indicator, -3 for the edit area, otherwise its
        /// Buttons index, from either a button or a button's accessible object. The first grid cell
        /// holding that code is the start. The method returns null when the child is unknown or has
        /// no cell.
        /// </summary>
        internal AccessibleObject NavigateChildren(AccessibleNavigation direction, object child)
        {
            int childIndex;
            if (child == MemoryIndicatorAccessibilityObject)
            {
                childIndex = MemoryIndicatorIndex;
            }
            else if (child == EditAreaAccessibilityObject)
            {
                childIndex = EditAreaIndex;
            }
            else
            {
                CalculatorButton button = child as CalculatorButton;
                if (button == null && child is CalculatorButton.CalculatorButtonAccessibleObject)
                {
                    button = ((CalculatorButton.CalculatorButtonAccessibleObject)child).Button;
                }
                if (button == null)
                {
                    return null;
                }
                childIndex = Buttons.IndexOf(button);
                if (childIndex < 0)
                {
                    return null;
                }
            }

            int row = -1;
            int column = -1;
            int rowCount = BasicButtonLayout.GetUpperBound(0) + 1;
            int columnCount = BasicButtonLayout.GetUpperBound(1) + 1;
            for (int r = 0; r < rowCount; r++)
            {
                for (int c = 0; c < columnCount; c++)
                {
                    if (BasicButtonLayout[r, c] == childIndex)
                    {
                        row = r;
                        column = c;
                        break;
                    }
                }
                if (row != -1)
                {
                    break;
                }
            }
            if (row == -1)
            {
                return null;
            }

            // Steps one cell at a time until a cell holds something other than the start code or a
            // gap. Cells repeating the start code are skipped because wide items span several
            // columns. Example: from button 32 at row 1, column 3, Right passes column 4, which is
            // also 32, and lands on 33. Leaving the grid, returning to the start cell or an
            // unsupported direction returns null.
            int startRow = row;
            int startColumn = column;
            int target;
            do
            {
                switch (direction)
                {
                    case AccessibleNavigation.Up:
                        row--;
                        break;
                    case AccessibleNavigation.Down:
                        row++;
                        break;
                    case AccessibleNavigation.Left:
                        column--;
                        break;
                    case AccessibleNavigation.Right:
                        column++;
                        break;
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                        // Next and Previous walk the grid in row-major order. From button 34 at
                        // row 1, column 7, Next gives position 7 + 8 + 1 = 16, which is row 2,
                        // column 0, button 24. Previous from row 0, column 0 gives position -1, so
                        // row 0 and column -1, and the bounds check returns null.
                        int step = direction != AccessibleNavigation.Previous ? 1 : -1;
                        int position = column + row * columnCount + step;
                        row = position / columnCount;
                        column = position % columnCount;
                        break;
                    default:
                        return null;
                }
                if (row < 0 || column < 0 || row >= rowCount || column >= columnCount)
                {
                    return null;
                }
                if (startRow == row && startColumn == column)
                {
                    return null;
                }
                target = BasicButtonLayout[row, column];
                // Gap cells sit only in row 1, columns 0 and 1, next to the memory indicator.
                // Moving Down into a gap, for example from the edit area, returns the memory
                // indicator. Moving Up into a gap, from button 24 or 28, returns the edit area.
                // Other directions keep stepping past gaps.
                if (target == EmptySpaceIndex)
                {
                    if (direction == AccessibleNavigation.Down)
                    {
                        return MemoryIndicatorAccessibilityObject;
                    }
                    if (direction == AccessibleNavigation.Up)
                    {
                        return EditAreaAccessibilityObject;
                    }
                }
            } while (target == childIndex || target == EmptySpaceIndex);

            // The grid's largest button code is 34, so a code at or beyond the current
            // Buttons.Count returns null rather than throwing.
            if (target == MemoryIndicatorIndex)
            {
                return MemoryIndicatorAccessibilityObject;
            }
            if (target == EditAreaIndex)
            {
                return EditAreaAccessibilityObject;
            }
            if (target >= 0 && target < Buttons.Count)
            {
                return Buttons[target].AccessibilityObject;
            }
            return null;
        }

        /// <summary>
        /// BeginInit sets the flag before its virtual hook runs, and EndInit clears it only after
        /// its hook runs. Overrides of both hooks therefore run while the symbol setters still
        /// accept assignments.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            isInitializing = true;
            OnBeginInit();
        }

        void ISupportInitialize.EndInit()
        {
            OnEndInit();
            isInitializing = false;
        }

        protected virtual void OnBeginInit()
        {
        }

        protected virtual void OnEndInit()
        {
        }

        /// <summary>
        /// Derives BackColor rather than storing it, combining the main style role, the resolution
        /// order, Appearance and backColorInternal. Appearance is passed only if one exists, so no
        /// holder is created. It runs on control creation, on app-style changes, on
        /// BackColorInternal changes and on main-appearance changes.
        /// </summary>
        internal void SyncBackColor()
        {
            Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetMainRole(this);
            Infragistics.Win.AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);
            AppearanceBase appearance = HasAppearance ? this.Appearance : null;
            this.BackColor = Infragistics.Win.Utilities.ResolveControlBackColor(role, order, appearance, backColorInternal);
        }

        /// <summary>
        /// A serialized, hidden back color that SyncBackColor feeds into the derived BackColor.
        /// Assigning the current value does nothing.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(Color), "")]
        public Color BackColorInternal
        {
            get { return backColorInternal; }
            set
            {
                if (value != backColorInternal)
                {
                    backColorInternal = value;
                    SyncBackColor();
                }
            }
        }

        /// <summary>
        /// Syncs after base processing. Earlier main-appearance changes were ignored by
        /// OnSubObjectPropChanged because the control was not yet Created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            SyncBackColor();
        }

        internal void OnAppStyleChanged()
        {
            SyncBackColor();
        }

        /// <summary>
        /// Keys for the Events list. Each event's add, remove and raiser must use the same key.
        /// </summary>
        private static readonly object EVENT_BEFOREBUTTONCLICKED = new object();
        private static readonly object EVENT_BEFORECALCULATEPENDING = new object();
        private static readonly object EVENT_AFTERCALCULATEPENDING = new object();
        private static readonly object EVENT_AFTERCALCULATIONCOMPLETE = new object();
        private static readonly object EVENT_BEFORECALCULATEIMMEDIATE = new object();
        private static readonly object EVENT_AFTERCALCULATEIMMEDIATE = new object();
        private static readonly object EVENT_DEFAULTCALCULATIONFAIL = new object();
        private static readonly object EVENT_BEFOREACTIONBUTTONPRESSED = new object();
        private static readonly object EVENT_AFTERACTIONBUTTONPRESSED = new object();
        private static readonly object EVENT_AFTERBUTTONCLICKED = new object();

        /// <summary>
        /// A logical grid of 6 rows by 8 columns used by NavigateChildren. Row 0 is all edit area.
        /// Row 1 holds two gaps, the memory indicator and the two-column backspace and clear entry
        /// buttons plus clear. Rows 2–5 hold custom buttons 24–31 in columns 0–1, memory buttons
        /// 0–3 in column 2, and standard buttons 4–23 filled column by column. Values are Buttons
        /// indices or the negative codes.
        /// </summary>
        private static readonly int[,] BasicButtonLayout = new int[,]
        {
            { -3, -3, -3, -3, -3, -3, -3, -3 },
            { -1, -1, -2, 32, 32, 33, 33, 34 },
            { 24, 28, 0, 4, 8, 12, 16, 20 },
            { 25, 29, 1, 5, 9, 13, 17, 21 },
            { 26, 30, 2, 6, 10, 14, 18, 22 },
            { 27, 31, 3, 7, 11, 15, 19, 23 }
        };

        /// <summary>
        /// Exposes the control as a grouping whose children are the edit area at index 0, the
        /// memory indicator at 1 and then each button. GetChild(5) therefore returns
        /// Buttons[3].AccessibilityObject, and out-of-range indices fall back to the base
        /// implementation.
        /// </summary>
        protected class UltraCalculatorAccessibleObject : Control.ControlAccessibleObject
        {
            public UltraCalculatorAccessibleObject(UltraCalculator calculator) : base(calculator)
            {
            }

            private UltraCalculator Calculator
            {
                get { return Owner as UltraCalculator; }
            }

            public override AccessibleRole Role
            {
                get { return AccessibleRole.Grouping; }
            }

            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                if (index == 0)
                {
                    return Calculator.EditAreaAccessibilityObject;
                }
                if (index == 1)
                {
                    return Calculator.MemoryIndicatorAccessibilityObject;
                }
                int buttonIndex = index - 2;
                if (buttonIndex >= 0 && buttonIndex < Calculator.Buttons.Count)
                {
                    return Calculator.Buttons[buttonIndex].AccessibilityObject;
                }
                return base.GetChild(index);
            }

            /// <summary>
            /// Two fixed children plus one per button, matching GetChild.
            /// </summary>
            public override int GetChildCount()
            {
                return Calculator.Buttons.Count + 2;
            }
        }

        /// <summary>
        /// Presents the display as read-only static text whose name defaults to the current Text.
        /// Navigate passes its own AccessibleObject, which NavigateChildren compares with the
        /// cached EditAreaAccessibilityObject.
        /// </summary>
        protected class EditAreaAccessibleObject : AccessibleObjectWrapper
        {
            private UltraCalculator calculator;

            public EditAreaAccessibleObject(UltraCalculator calculator)
            {
                this.calculator = calculator;
            }

            protected override Control GetMarshallingControl()
            {
                return calculator;
            }

            public override string Name
            {
                get
                {
                    string name = base.Name;
                    // A name set explicitly through the base wins; only a null base name falls
                    // back to the display text.
                    if (name == null)
                    {
                        name = calculator.Text;
                    }
                    return name;
                }
                set { base.Name = value; }
            }

            public override System.Windows.Forms.AccessibleObject Parent
            {
                get { return calculator.AccessibilityObject; }
            }

            public override AccessibleRole Role
            {
                get { return AccessibleRole.StaticText; }
            }

            public override AccessibleStates State
            {
                get { return AccessibleStates.ReadOnly; }
            }

            /// <summary>
            /// Setting Value writes into calculator.Text, which updates the display but not the
            /// engine.
            /// </summary>
            public override string Value
            {
                get { return calculator.Text; }
                set { calculator.Text = value; }
            }

            public override System.Windows.Forms.AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                return calculator.NavigateChildren(navdir, AccessibleObject);
            }

            /// <summary>
            /// Finds the CalculatorTextUIElement under the root element and converts its rectangle
            /// to screen coordinates. It returns Rectangle.Empty when no element or control is
            /// found, or when the control is disposed or disposing.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    UIElement textElement = calculator.UIElement;
                    if (textElement != null)
                    {
                        textElement = textElement.GetDescendant(typeof(CalculatorTextUIElement));
                    }
                    Control control = textElement != null ? textElement.Control : null;
                    if (control != null && !control.IsDisposed && !control.Disposing)
                    {
                        return control.RectangleToScreen(textElement.Rect);
                    }
                    return Rectangle.Empty;
                }
            }
        }

        /// <summary>
        /// Presents the memory indicator as read-only static text named by MemoryDisplayText unless
        /// a name was set. It navigates through the same grid as the other children.
        /// </summary>
        protected class MemoryIndicatorAccessibleObject : AccessibleObjectWrapper
        {
            private UltraCalculator calculator;

            public MemoryIndicatorAccessibleObject(UltraCalculator calculator)
            {
                this.calculator = calculator;
            }

            protected override Control GetMarshallingControl()
            {
                return calculator;
            }

            public override string Name
            {
                get
                {
                    string name = base.Name;
                    if (name == null)
                    {
                        // Uses the configured label whether or not the engine currently holds a
                        // memory value.
                        name = calculator.MemoryDisplayText;
                    }
                    return name;
                }
                set { base.Name = value; }
            }

            public override System.Windows.Forms.AccessibleObject Parent
            {
                get { return calculator.AccessibilityObject; }
            }

            public override AccessibleRole Role
            {
                get { return AccessibleRole.StaticText; }
            }

            public override AccessibleStates State
            {
                get { return AccessibleStates.ReadOnly; }
            }

            public override System.Windows.Forms.AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                return calculator.NavigateChildren(navdir, AccessibleObject);
            }

            /// <summary>
            /// Takes the indicator to be the last direct child of the root element that is a
            /// TextUIElement but not the calculator's display element.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    UIElement calculatorElement = calculator.UIElement;
                    UIElement indicatorElement = null;
                    if (calculatorElement != null)
                    {
                        foreach (UIElement childElement in calculatorElement.ChildElements)
                        {
                            if (childElement is TextUIElement && !(childElement is CalculatorTextUIElement))
                            {
                                indicatorElement = childElement;
                            }
                        }
                    }
                    Control control = calculatorElement != null ? calculatorElement.Control : null;
                    if (control != null && !control.IsDisposed && !control.Disposing)
                    {
                        return control.RectangleToScreen(indicatorElement.Rect);
                    }
                    return Rectangle.Empty;
                }
            }
        }
    }
}
