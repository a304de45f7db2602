using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
    [TypeConverter(typeof(InboxControlStyleSettings.InboxControlStyleSettingsConverter))]
    [LocalizedDescription("LD_InboxControlStyleSettings")]
    public class InboxControlStyleSettings : SubObjectBase
    {
        public InboxControlStyleSettings() : this("", DefaultableBoolean.Default) { }
        public InboxControlStyleSettings(DefaultableBoolean useAppStyling) : this("", useAppStyling) { }

        private class PropValueHolder
        {
            private object _originalControlValue;
            private object _lastStyleValue;

            internal PropValueHolder(object originalControlValue, object lastStyleValue)
            {
                _originalControlValue = originalControlValue;
                _lastStyleValue = lastStyleValue;
            }

            internal object LastStyleValue
            {
                get { return _lastStyleValue; }
                set { _lastStyleValue = value; }
            }

            internal object OriginalControlValue
            {
                get { return _originalControlValue; }
                set { _originalControlValue = value; }
            }
        }

        public sealed class InboxControlStyleSettingsConverter : ExpandableObjectConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Always use any custom conversion we have
                if (destinationType == typeof(InstanceDescriptor))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor) && value is InboxControlStyleSettings)
                {
                    InboxControlStyleSettings commonSettings = (InboxControlStyleSettings)value;
                    InstanceDescriptor result = null;
                    if (String.IsNullOrEmpty(commonSettings.StyleSetName))
                        result = new InstanceDescriptor(value.GetType().GetConstructor(new Type[] { typeof(DefaultableBoolean) }), new object[] { commonSettings.UseAppStyling }, true);
                    else
                        result = new InstanceDescriptor(value.GetType().GetConstructor(new Type[] { typeof(String), typeof(DefaultableBoolean) }), new object[] { commonSettings.StyleSetName, commonSettings.UseAppStyling }, true);
                    if (result != null)
                        return result;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        private InboxControlStyler _inboxControlStyler;
        private System.Windows.Forms.Control _control;
        private const string DEFAULT_SETTINGS_STYLESETNAME = "";
        private const DefaultableBoolean DEFAULT_SETTINGS_USEAPPSTYLING = DefaultableBoolean.Default;

        private ComponentRole _componentRole;
        private string _styleSetName = DEFAULT_SETTINGS_STYLESETNAME;
        private DefaultableBoolean _useAppStyling = DEFAULT_SETTINGS_USEAPPSTYLING;
        private string _styleLibraryName = "";


        private Dictionary<string, PropValueHolder> __propValues;
        public InboxControlStyleSettings(string styleSetName, DefaultableBoolean useAppStyling)
        {
            this._styleSetName = styleSetName;
            this._useAppStyling = useAppStyling;
        }

        [LocalizedDescription("LD_InboxControlStyleSettings_P_StyleLibraryName")]
        [LocalizedCategory("LC_Behavior")]
        [System.ComponentModel.DefaultValue("")]
        public string StyleLibraryName
        {
            get { return this._styleLibraryName; }
            set
            {
                if (value == null) value = string.Empty;

                if (value != this._styleLibraryName)
                {
                    this._styleLibraryName = value;

                    this.VerifyComponentRoleStyleLibraryName();

                    this.NotifyPropChange((Enum)InboxControlStylerPropertyIds.StyleLibraryName);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string StyleLibraryNameResolved
        {
            get
            {
                if (this.StyleLibraryName != null && this.StyleLibraryName.Length > 0)
                    return this.StyleLibraryName;

                return this.InboxControlStyler.DefaultStyleLibraryName;
            }
        }
        [LocalizedDescription("LD_InboxControlStyleSettings_P_StyleSetName")]
        [LocalizedCategory("LC_Behavior")]
        public string StyleSetName
        {
            get
            {
                return this._styleSetName;
            }
            set
            {
                if (value != _styleSetName)
                {
                    this._styleSetName = value;
                    if (this.IsInitialized) this.ComponentRole.StyleSetName = value;

                    
                    NotifyPropChange((Enum)InboxControlStylerPropertyIds.StyleSetName);
                }
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeStyleSetName()
        {
            return this._styleSetName != InboxControlStyleSettings.DEFAULT_SETTINGS_STYLESETNAME;
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetStyleSetName()
        {
            this.StyleSetName = InboxControlStyleSettings.DEFAULT_SETTINGS_STYLESETNAME;
        }

        [System.ComponentModel.Browsable(false)]
        public string StyleSetNameResolved
        {
            get
            {
                if (this.StyleSetName != null && this.StyleSetName.Trim().Length > 0)
                    return this.StyleSetName;

                return this.InboxControlStyler.DefaultStyleSetName;
            }
        }
        [LocalizedDescription("LD_InboxControlStyleSettings_P_UseAppStyling")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean UseAppStyling
        {
            get
            {
                return this._useAppStyling;
            }
            set
            {
                if (value != _useAppStyling)
                {
                    this._useAppStyling = value;

                    this.VerifyComponentRoleEnabled();

                    NotifyPropChange((Enum)InboxControlStylerPropertyIds.UseAppStyling);
                }
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeUseAppStyling()
        {
            return this._useAppStyling != InboxControlStyleSettings.DEFAULT_SETTINGS_USEAPPSTYLING;
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetUseAppStyling()
        {
            this.UseAppStyling = InboxControlStyleSettings.DEFAULT_SETTINGS_USEAPPSTYLING;
        }

        /// <summary>
        /// Returns true if AppStyling should be applied based on the settings(do not include the security setting that prevents styling from being applied)
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool UseAppStylingResolved
        {
            get
            {
                // The styler's mode is checked first so that it can override the control setting.
                if (this.InboxControlStyler.ApplyAppStyling == ApplyAppStyling.Always) return true;
                if (this.InboxControlStyler.ApplyAppStyling == ApplyAppStyling.Never) return false;

                if (this.UseAppStyling == DefaultableBoolean.True) return true;
                if (this.UseAppStyling == DefaultableBoolean.False) return false;

                if (this.InboxControlStyler.ApplyAppStyling == ApplyAppStyling.UseControlSettingAndDefaultToDisabled)
                    return false;

                return true;
            }
        }

        internal ComponentRole ComponentRole
        {
            get
            {
                return this._componentRole;
            }
        }

        internal System.Windows.Forms.Control Control
        {
            get
            {
                return this._control;
            }
            set
            {
                if (!object.ReferenceEquals(this._control, value))
                {
                    this._control = value;
                }
            }
        }

        internal InboxControlStyler InboxControlStyler
        {
            get { return this._inboxControlStyler; }
            set
            {
                this._inboxControlStyler = value;
            }
        }

        internal bool IsInitialized
        {
            get { return this._componentRole != null; }
        }

        private bool PropertiesRequirePostHandleCreation
        {
            get
            {
                return this.Control is System.Windows.Forms.PropertyGrid;
            }
        }

        private Dictionary<string, PropValueHolder> PropValues
        {
            get
            {
                if (__propValues == null)
                    __propValues = new Dictionary<string, PropValueHolder>(StyleManager.GetComponentProperties(this.ComponentRole.Name).Length);
                return this.__propValues;
            }
        }

        /// <summary>
        /// Initializes an object with the component role to which these setting apply
        /// </summary>
        /// <param name="componentRole">the owning componentrole</param>        
        internal void InitializeComponentRole(ComponentRole componentRole)
        {
            if (componentRole != null)
            {
                this._componentRole = componentRole;

                this.VerifyComponentRoleEnabled();
                this.VerifyComponentRoleStyleSetName();
                this.VerifyComponentRoleStyleLibraryName();

                this.OnComponentRoleStyleChanged();
            }
        }

        internal void OnComponentRoleStyleChanged()
        {
            if (this.Disposed)
                return;

            this.OnComponentRoleStyleChanged(false);
        }

        private void OnComponentRoleStyleChanged(bool reset)
        {
            if (!this.IsInitialized)
                return;

            if (this._inboxControlStyler != null && this._inboxControlStyler.IsDesignMode)
                return;

            if (this._control.Site != null && this._control.Site.DesignMode)
                return;



            // if it isn't be created yet.
            if (!this._control.IsHandleCreated && this.PropertiesRequirePostHandleCreation)
            {
                this._control.HandleCreated -= new EventHandler(OnControlHandleCreated);

                if (!reset)
                    this._control.HandleCreated += new EventHandler(OnControlHandleCreated);
            }

            // get all the properties supported by the control
            PropertyDescriptorCollection propCol = TypeDescriptor.GetProperties(this._control.GetType());

            AppStyleProperty[] props = StyleManager.GetComponentProperties(this.ComponentRole.Name);

            ResolutionOrderInfo resolutionInfo = reset ? new ResolutionOrderInfo(ResolutionOrder.ControlOnly) : this.ComponentRole.GetResolutionOrderInfo();

            bool useControlInfo = resolutionInfo.UseControlInfo;
            bool controlOnly = resolutionInfo.UseControlInfo && !resolutionInfo.UseStyleAfter && !resolutionInfo.UseStyleBefore;
            bool useStyle = resolutionInfo.UseStyleAfter || resolutionInfo.UseStyleBefore;
            bool styleOnly = !resolutionInfo.UseControlInfo && (resolutionInfo.UseStyleAfter || resolutionInfo.UseStyleBefore);
            bool noResolution = !resolutionInfo.UseControlInfo && !resolutionInfo.UseStyleAfter && !resolutionInfo.UseStyleBefore;

            if (props != null)
            {
                foreach (Infragistics.Win.AppStyling.Definitions.AppStyleProperty p in props)
                {
                    // grab the name out of the refernece
                    string propName = p.PropertyName;
                    PropertyDescriptor propDescr = propCol.Find(propName, true);

                    if (propDescr != null)
                    {
                        object currValue = propDescr.GetValue(this._control);
                        PropValueHolder propValueHolder;

                        // see if we've tried to style this control before.
                        if (this.PropValues.TryGetValue(propName, out propValueHolder))
                        {
                            // if the last value we set from a role is different than the current value,
                            // then it must have been set by the user/app, so save it
                            bool changedByApp = propValueHolder.LastStyleValue is UnSetValue
                                ? propDescr.ShouldSerializeValue(this._control)
                                : !object.Equals(currValue, propValueHolder.LastStyleValue);

                            if (changedByApp)
                            {
                                // only do if it shouldserialize(because if we don't call reset when it shouldn't serialize 
                                // but the value is non-empty, then the runtime will set it and serialize it)
                                if (propDescr.ShouldSerializeValue(this._control))
                                    propValueHolder.OriginalControlValue = currValue;
                                else
                                    propValueHolder.OriginalControlValue = UnSetValue.Default;
                            }
                        }
                        else
                        {
                            object originalControlValue;

                            if (propDescr.ShouldSerializeValue(this._control))
                                originalControlValue = currValue;
                            else
                                originalControlValue = Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings.UnSetValue.Default;

                            // add it to the collection in case we end up setting it
                            propValueHolder = new PropValueHolder(originalControlValue, null);
                            this.PropValues.Add(propName, propValueHolder);
                        }

                        try
                        {
                            if (styleOnly)
                            {
                                // if there is a value in this component role
                                if (this.ComponentRole.HasProperty(propName))
                                {
                                    object value = this.ComponentRole.GetProperty(propName);
                                    // set it
                                    propDescr.SetValue(this._control, value);

                                    // remember what we set
                                    propValueHolder.LastStyleValue = value;
                                }
                                else
                                {
                                    // make sure we reset the value if it doesnt exist in the style
                                    this.ResetValue(propDescr);

                                    // remember what we set
                                    propValueHolder.LastStyleValue = UnSetValue.Default;
                                }
                            }
                            else if (controlOnly)
                            {
                                // reset the value
                                if (propValueHolder.OriginalControlValue is UnSetValue)
                                    this.ResetValue(propDescr);
                                else
                                    propDescr.SetValue(this._control, propValueHolder.OriginalControlValue);
                            }
                            else if (useStyle && this.ComponentRole.HasProperty(propName))
                            {
                                // we should always set the value if it exists in the style
                                object value = this.ComponentRole.GetProperty(propName);
                                // set it
                                propDescr.SetValue(this._control, value);

                                // remember what we set
                                propValueHolder.LastStyleValue = value;
                            }
                            else if (useControlInfo)
                            {
                                if (propValueHolder.OriginalControlValue is UnSetValue)
                                    this.ResetValue(propDescr);
                                else
                                    propDescr.SetValue(this._control, propValueHolder.OriginalControlValue);
                            }
                            else if (noResolution)
                            {
                                // make sure we reset the value if it doesnt exist in the style
                                this.ResetValue(propDescr);

                                // remember what we set
                                propValueHolder.LastStyleValue = UnSetValue.Default;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                if (reset)
                    this.PropValues.Clear();
            }
        }

        private class UnSetValue
        {
            private UnSetValue() { }

            internal static readonly UnSetValue Default = new UnSetValue();
        }

        private void ResetValue(PropertyDescriptor property)
        {
            if (!property.ShouldSerializeValue(this._control))
                return;

            if (property.CanResetValue(this._control))
            {
                property.ResetValue(this._control);
                return;
            }

            this.ResetValueCustom(property);
        }

        private void ResetValueCustom(PropertyDescriptor property)
        {
            object value = null;

            switch (property.Name)
            {
                case "ActiveLinkColor":
                case "DisabledLinkColor":
                case "LinkColor":
                case "VisitedLinkColor":
                case "CommandsBackColor":
                case "CommandsForeColor":
                    value = Color.Empty;
                    break;

                case "LineColor":
                    value = SystemColors.ScrollBar;
                    break;

                case "CalendarTitleForeColor":
                case "TitleForeColor":
                    value = SystemColors.ActiveCaptionText;
                    break;
                case "CalendarTitleBackColor":
                case "TitleBackColor":
                    value = SystemColors.ActiveCaption;
                    break;

                case "CalendarTrailingForeColor":
                case "TrailingForeColor":
                    value = SystemColors.GrayText;
                    break;

                case "CalendarForeColor":
                    value = SystemColors.ControlText;
                    break;

                case "CalendarMonthBackground":
                    value = SystemColors.Window;
                    break;

                case "HelpBackColor":
                    value = SystemColors.Control;
                    break;

                case "HelpForeColor":
                    value = SystemColors.ControlText;
                    break;

                case "ViewBackColor":
                    value = SystemColors.Window;
                    break;

                case "ViewForeColor":
                    value = SystemColors.WindowText;
                    break;

                default:
                    if (property.Name == "Size" && this._control is System.Windows.Forms.Splitter)
                    {
                        value = new Size(3, 3);
                        break;
                    }

                    value = UnSetValue.Default;
                    break;
            }

            if (!object.ReferenceEquals(value, UnSetValue.Default))
                property.SetValue(this._control, value);
        }

        internal void VerifyComponentRoleEnabled()
        {
            // make sure to handle ishouldserialize by doing this after the _customstyler has been assigned.
            if (this.IsInitialized)
                this.ComponentRole.Enabled = this.UseAppStylingResolved;
        }



        internal void VerifyComponentRoleStyleLibraryName()
        {
            if (this.IsInitialized)
                this.ComponentRole.StyleLibraryName = this.StyleLibraryNameResolved;
        }


        internal void VerifyComponentRoleStyleSetName()
        {
            // make sure to handle ishouldserialize by doing this after the _customstyler has been assigned.
            if (this.IsInitialized && this.ComponentRole.StyleSetName != this.StyleSetNameResolved)
                this.ComponentRole.StyleSetName = this.StyleSetNameResolved;
        }

        private void OnControlHandleCreated(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Control)sender).HandleCreated -= new EventHandler(OnControlHandleCreated);

            // We should use BeginInvoke so it occurs after all the handle created messages are posted.
            //
            ((System.Windows.Forms.Control)sender).BeginInvoke(new System.Windows.Forms.MethodInvoker(OnComponentRoleStyleChangedDelayed));
        }

        private void OnComponentRoleStyleChangedDelayed()
        {
            if (!this.Disposed && this._control != null)
                this.OnComponentRoleStyleChanged();
        }

        public void Reset()
        {
            this.ResetStyleSetName();
            this.ResetUseAppStyling();
            this.StyleLibraryName = "";
        }

        public bool ShouldSerialize()
        {
            return true;
        }
        protected override void OnDispose()
        {
            if (this.Control != null && !Control.IsDisposed && !Control.Disposing)
                this.OnComponentRoleStyleChanged(true);

            if (this._control != null)
                this._control.HandleCreated -= new EventHandler(OnControlHandleCreated);

            if (this._componentRole != null)
                this._componentRole.Dispose();

            base.OnDispose();
        }
    }
    internal class RegisteredStyleInfo
    {
        private RoleNodeCollection rootRoles;
        private ComponentRoleInfoCollection components;
        private SharedObjectInfoCollection sharedObjects;

        internal RegisteredStyleInfo()
        {
            this.rootRoles = new RoleNodeCollection();
            this.components = new ComponentRoleInfoCollection();
            this.sharedObjects = new SharedObjectInfoCollection();
        }

        public RoleNodeCollection RootRoles { get { return this.rootRoles; } }
        public ComponentRoleInfoCollection ComponentRoles { get { return this.components; } }
        public SharedObjectInfoCollection SharedObjects { get { return this.sharedObjects; } }
    }

    public class RoleNode
    {
        private string name;
        private string description;
        private RoleNode parent;
        private RoleNodeCollection nodes;
        private RoleState states;
        private SupportedRoleProperties supportedProperties;

        internal RoleNode(string name, string description, RoleNode parent, RoleState states, SupportedRoleProperties supportedProperties)
        {
            this.name = name;
            this.description = description;
            this.parent = parent;
            this.states = states;
            this.supportedProperties = supportedProperties;
        }

        public string Description { get { return description; } }
        public string Name { get { return this.name; } }
        public RoleNodeCollection Nodes
        {
            get
            {
                if (this.nodes == null)
                    this.nodes = new RoleNodeCollection();
                return this.nodes;
            }
        }
        public RoleNode Parent { get { return this.parent; } }
        public RoleState States { get { return this.states; } }

        public RoleState GetCommonStates()
        {
            RoleState common = this.states;

            if (this.nodes != null)
            {
                foreach (RoleNode node in this.nodes)
                    common &= node.GetCommonStates();
            }

            return common;
        }

        public RoleState GetAllStates()
        {
            RoleState all = this.states;

            if (this.nodes != null)
            {
                foreach (RoleNode node in this.nodes)
                    all |= node.GetAllStates();
            }

            return all;
        }

        public bool IsPropertySupported(SupportedRoleProperties property)
        {
            return (this.supportedProperties & property) == property;
        }
    }

    /// <summary>
    /// A collection of <see cref="RoleNode"/> instances.
    /// </summary>
    public class RoleNodeCollection : DisposableObjectCollectionBase
    {
        internal RoleNodeCollection()
        {
        }

        protected override int InitialCapacity { get { return 2; } }

        public override bool IsReadOnly { get { return true; } }

        public RoleNode this[int index] { get { return this.GetItem(index) as RoleNode; } }

        public RoleNode this[string name]
        {
            get
            {
                int count = this.Count;

                for (int i = 0; i < count; i++)
                {
                    if (StyleUtilities.AreEqual(this[i].Name, name))
                        return this[i];
                }

                return null;
            }
        }

        internal int Add(RoleNode node)
        {
            return this.List.Add(node);
        }

        internal void Sort()
        {
            this.List.Sort(new ItemComparer());

            int count = this.Count;

            for (int i = 0; i < count; i++)
                this[i].Nodes.Sort();
        }

        private class ItemComparer : System.Collections.IComparer
        {
            int System.Collections.IComparer.Compare(object x, object y)
            {
                RoleNode rx = x as RoleNode;
                RoleNode ry = y as RoleNode;

                return string.Compare(rx.Name, ry.Name);
            }
        }
    }
}
