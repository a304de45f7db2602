/*
 * Pairs conditions with appearances and merges the appearances whose conditions match a data
 * value, and maps key presses plus state bits to action codes. ConditionValueAppearance keeps
 * conditions in an ordered list and their appearances in a hashtable keyed by condition.
 * ResolveAppearance walks that list in order, and change notifications from conditions and
 * appearances are passed on through one PropertyChanged event. After binary deserialization the
 * constructor rebuilds the list and table first, then OnDeserialization rehashes the table and
 * reattaches the appearance handlers. KeyActionMappingsBase holds KeyActionMappingBase entries,
 * loads default mappings lazily on first use, and tests each mapping's required and disallowed
 * masks against the caller's state.
 */
namespace Infragistics.Win
{
    // Type: Infragistics.Win.ConditionValueAppearance
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.CalcEngine;

    [Serializable]
    [TypeConverter(typeof(ConditionValueAppearance.ConditionValueAppearanceTypeConverter))]
    public class ConditionValueAppearance : IValueAppearance, ICloneable, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Maps each condition to its appearance. A key may hold null, for example after the
        /// indexer setter assigns null; the indexer getter then creates an Appearance on demand.
        /// </summary>
        private Hashtable appearanceTable;
        /// <summary>
        /// Gives the order used by ResolveAppearance, Clone, serialization and the type converter.
        /// Add, Remove and the indexer setter update it together with the table, and Count reads
        /// the table's size.
        /// </summary>
        private List<ICondition> conditionList;
        /// <summary>
        /// When true, every matching condition is merged in list order; when false, resolution
        /// stops at the first match. Only the non-default false value is serialized.
        /// </summary>
        private bool applyAllMatchingConditions = true;
        /// <summary>
        /// Set while Clear runs, so the per-item Remove calls raise no events and Clear raises a
        /// single one at the end.
        /// </summary>
        private bool suppressPropertyChanged;
        /// <summary>
        /// Serialized conditions are named with this prefix followed by their list index, for
        /// example Condition_0 and Condition_1. The deserialization constructor recognizes them by
        /// this prefix.
        /// </summary>
        private const string CONDITION_PREFIX = "Condition_";
        private const bool ApplyAllMatchingConditionsDefault = true;

        public event EventHandler PropertyChanged;

        public ConditionValueAppearance()
        {
            this.appearanceTable = new Hashtable();
            this.conditionList = new List<ICondition>();
        }

        /// <summary>
        /// Used by the InstanceDescriptor that the type converter produces. The arrays are
        /// parallel, so conditions[i] gets appearances[i]. A duplicate or null condition makes
        /// Hashtable.Add throw.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ConditionValueAppearance(ICondition[] conditions, Appearance[] appearances)
        {
            if (conditions == null)
            {
                throw new ArgumentNullException("conditions");
            }
            if (appearances == null)
            {
                throw new ArgumentNullException("appearances");
            }
            if (conditions.Length != appearances.Length)
            {
                throw new ArgumentException("There must be an equal number of conditions and appearances");
            }
            this.conditionList = new List<ICondition>(conditions.Length);
            this.appearanceTable = new Hashtable(conditions.Length);
            for (int index = 0; index < conditions.Length; ++index)
            {
                this.conditionList.Add(conditions[index]);
                this.appearanceTable.Add(conditions[index], appearances[index]);
            }
        }

        public bool ApplyAllMatchingConditions
        {
            get
            {
                return this.applyAllMatchingConditions;
            }
            set
            {
                // Raises PropertyChanged only on an actual change, so assigning the current value
                // is silent.
                if (this.applyAllMatchingConditions == value)
                {
                    return;
                }
                this.applyAllMatchingConditions = value;
                this.FirePropertyChanged();
            }
        }

        public int Count
        {
            get
            {
                return this.appearanceTable.Count;
            }
        }

        public IEnumerator Conditions
        {
            get
            {
                // The enumerator comes from the list, so adding or removing conditions while
                // enumerating throws InvalidOperationException on the next MoveNext.
                return this.conditionList.GetEnumerator();
            }
        }

        public Infragistics.Win.Appearance this[ICondition condition]
        {
            get
            {
                // An unknown condition throws. A known condition whose stored value is null gets a
                // fresh Appearance, which is stored back and hooked so its later edits raise
                // PropertyChanged.
                if (!this.appearanceTable.ContainsKey(condition))
                {
                    throw new IndexOutOfRangeException();
                }
                Infragistics.Win.Appearance app = this.appearanceTable[condition] as Infragistics.Win.Appearance;
                if (app == null)
                {
                    this.appearanceTable[condition] = new Infragistics.Win.Appearance();
                    app = this.appearanceTable[condition] as Infragistics.Win.Appearance;
                    app.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                }
                return app;
            }
            set
            {
                // A condition missing from the list is appended, so it is evaluated last. One
                // event is raised if either the list or the table changed.
                bool changed = false;
                if (!this.conditionList.Contains(condition))
                {
                    this.conditionList.Add(condition);
                    changed = true;
                }
                // Compares references. For a new condition the table returns null, so assigning
                // null adds the condition to the list but leaves the table unchanged.
                if (this.appearanceTable[condition] != value)
                {
                    this.appearanceTable[condition] = value;
                    changed = true;
                }
                if (!changed)
                {
                    return;
                }
                this.FirePropertyChanged();
            }
        }

        public override string ToString()
        {
            return string.Format("ConditionValueAppearance - {0} Condition(s)", this.Count);
        }

        public void Add(ICondition condition, Infragistics.Win.Appearance appearance)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }
            if (appearance == null)
            {
                throw new ArgumentNullException("appearance");
            }
            // A new condition goes to the end of the evaluation order, and a replaced condition
            // keeps its position.
            if (!this.conditionList.Contains(condition))
            {
                this.conditionList.Add(condition);
            }
            else
            {
                // Both the old appearance handler and the condition handler are detached before
                // being attached again below, so replacing an entry never leaves two subscriptions
                // on the same object.
                Infragistics.Win.Appearance oldAppearance = this.appearanceTable[condition] as Infragistics.Win.Appearance;
                if (oldAppearance != null)
                {
                    oldAppearance.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                }
                condition.PropertyChanged -= new EventHandler(this.OnConditionPropertyChanged);
            }
            this.appearanceTable[condition] = appearance;
            appearance.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
            condition.PropertyChanged += new EventHandler(this.OnConditionPropertyChanged);
            this.FirePropertyChanged();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ApplyFormulaProvider(IFormulaProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            IEnumerator enumerator = this.Conditions;
            while (enumerator.MoveNext())
            {
                ICondition condition = (ICondition)enumerator.Current;
                // Strips any number of nested ComplementCondition wrappers, so a formula inside a
                // complement still receives the provider.
                while (condition is ComplementCondition)
                {
                    condition = ((ComplementCondition)condition).Condition;
                }
                if (condition is FormulaCondition)
                {
                    ((FormulaCondition)condition).FormulaProvider = provider;
                }
                else if (condition is ConditionGroup)
                {
                    this.ApplyFormulaProviderHelper(provider, condition as ConditionGroup);
                }
            }
        }

        /// <summary>
        /// Recursive step for groups. It applies the same unwrapping and dispatch to each member
        /// and descends into nested groups to any depth; a null or empty group returns at once.
        /// </summary>
        private void ApplyFormulaProviderHelper(IFormulaProvider provider, ConditionGroup conditionGroup)
        {
            if (conditionGroup == null || conditionGroup.Count == 0)
                return;
            IEnumerator enumerator = conditionGroup.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ICondition condition = (ICondition)enumerator.Current;
                while (condition is ComplementCondition)
                {
                    condition = ((ComplementCondition)condition).Condition;
                }
                if (condition is FormulaCondition)
                {
                    ((FormulaCondition)condition).FormulaProvider = provider;
                }
                else if (condition is ConditionGroup)
                {
                    this.ApplyFormulaProviderHelper(provider, condition as ConditionGroup);
                }
            }
        }

        public void Clear()
        {
            // The previous flag is saved and restored rather than reset to false, so a Clear made
            // while events are already suppressed stays silent.
            bool oldSuppress = this.suppressPropertyChanged;
            this.suppressPropertyChanged = true;
            // Removes from the end, so each index stays valid as the list shrinks. The bound is
            // the table count, so the list and table must be the same size.
            for (int index = this.Count - 1; index >= 0; --index)
            {
                this.Remove(this.conditionList[index]);
            }
            this.suppressPropertyChanged = oldSuppress;
            this.FirePropertyChanged();
        }

        public void Remove(ICondition condition)
        {
            // An unknown condition, or one whose stored value is null, leaves appearance null, and
            // the next line then throws NullReferenceException. A null condition makes the
            // Hashtable indexer throw ArgumentNullException.
            Infragistics.Win.Appearance appearance = (Infragistics.Win.Appearance)this.appearanceTable[condition];
            appearance.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
            condition.PropertyChanged -= new EventHandler(this.OnConditionPropertyChanged);
            this.appearanceTable.Remove(condition);
            this.conditionList.Remove(condition);
            this.FirePropertyChanged();
        }

        /// <summary>
        /// GetObjectData writes the table only when this returns true, so a null or empty table is
        /// omitted.
        /// </summary>
        protected bool ShouldSerializeAppearanceTable()
        {
            if (this.appearanceTable != null)
            {
                return this.appearanceTable.Count > 0;
            }
            return false;
        }

        protected bool ShouldSerializeApplyAllMatchingConditions()
        {
            return !this.ApplyAllMatchingConditions;
        }

        /// <summary>
        /// Does nothing when there are no subscribers or while Clear has events suppressed.
        /// </summary>
        protected void FirePropertyChanged()
        {
            if (this.PropertyChanged == null || this.suppressPropertyChanged)
            {
                return;
            }
            this.PropertyChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Passes on the condition as sender with its original arguments, so listeners can tell
        /// which condition changed.
        /// </summary>
        private void OnConditionPropertyChanged(object sender, EventArgs e)
        {
            if (this.PropertyChanged == null || this.suppressPropertyChanged)
            {
                return;
            }
            this.PropertyChanged(sender, e);
        }

        /// <summary>
        /// A change inside any tracked appearance is reported as a change of this object, with this
        /// object as sender.
        /// </summary>
        private void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            this.FirePropertyChanged();
        }

        /// <summary>
        /// Conditions are tested in list order. The loop ends as soon as flags is zero, and that
        /// check comes before each test, so an empty flag set returns without evaluating anything.
        /// For example, with A, B and C where B and C match and ApplyAllMatchingConditions is
        /// false, only B's appearance is merged.
        /// </summary>
        public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, object dataValue, IConditionContextProvider contextProvider)
        {
            for (int i = 0; i < conditionList.Count; i++)
            {
                if (flags == 0)
                    return;

                ICondition condition = this.conditionList[i];
                if (condition.Matches(dataValue, contextProvider))
                {
                    // Goes through the indexer, so a condition stored with a null appearance is
                    // given a new empty Appearance rather than failing.
                    Infragistics.Win.Appearance app = this[condition];
                    app.MergeData(ref appData, ref flags);

                    if (!this.ApplyAllMatchingConditions)
                        return;
                }
            }
        }

        public object Clone()
        {
            // Each condition and its appearance are cloned and added through Add, so the copy
            // hooks its own handlers and shares no condition or appearance objects with the
            // source. Null conditions are skipped.
            ConditionValueAppearance conditionedAppearance = new ConditionValueAppearance();
            for (int index = 0; index < this.Count; ++index)
            {
                ICondition condition = this.conditionList[index];
                if (condition != null)
                {
                    ICondition clonedCondition = condition.Clone() as ICondition;
                    conditionedAppearance.Add(clonedCondition, this[condition].Clone() as Infragistics.Win.Appearance);
                }
            }
            // Set on the field directly, because the new object has no subscribers and needs no
            // event.
            conditionedAppearance.applyAllMatchingConditions = this.applyAllMatchingConditions;
            return conditionedAppearance;
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each condition is stored under its list index, so a skipped null condition leaves a
            // gap in the numbering. The deserialization constructor does not depend on consecutive
            // numbers.
            for (int index = 0; index < this.Count; ++index)
            {
                ICondition condition = this.conditionList[index];
                if (condition != null)
                {
                    Utils.SerializeObjectProperty(info, ConditionValueAppearance.CONDITION_PREFIX + index.ToString(), condition);
                }
            }
            if (this.ShouldSerializeAppearanceTable())
            {
                Utils.SerializeObjectProperty(info, "ConditionAppearanceTable", this.appearanceTable);
            }
            // ApplyAllMatchingConditions is written only when it is false; a missing entry means
            // the default true.
            if (!this.ShouldSerializeApplyAllMatchingConditions())
            {
                return;
            }
            Utils.SerializeProperty(info, "ApplyAllMatchingConditions", this.ApplyAllMatchingConditions);
        }

        /// <summary>
        /// Chains to the default constructor so the list and table exist before any entry is read,
        /// and entries may arrive in any order.
        /// </summary>
        protected ConditionValueAppearance(SerializationInfo info, StreamingContext context)
            : this()
        {
            foreach (SerializationEntry serializationEntry in info)
            {
                if (serializationEntry.Name.Length > ConditionValueAppearance.CONDITION_PREFIX.Length && serializationEntry.Name.Substring(0, ConditionValueAppearance.CONDITION_PREFIX.Length) == ConditionValueAppearance.CONDITION_PREFIX)
                {
                    ICondition condition = Utils.DeserializeObjectProperty(serializationEntry) as ICondition;
                    if (condition != null)
                    {
                        this.conditionList.Add(condition);
                        // Removing before adding guarantees exactly one subscription for each
                        // condition.
                        condition.PropertyChanged -= new EventHandler(this.OnConditionPropertyChanged);
                        condition.PropertyChanged += new EventHandler(this.OnConditionPropertyChanged);
                    }
                }
                else
                {
                    switch (serializationEntry.Name)
                    {
                        case "ConditionAppearanceTable":
                            Hashtable hashtable = Utils.DeserializeObjectProperty(serializationEntry) as Hashtable;
                            // A missing entry, or one that is not a Hashtable, keeps the empty
                            // table created by the default constructor.
                            if (hashtable == null)
                                break;
                            this.appearanceTable = hashtable;
                            break;
                        case "ApplyAllMatchingConditions":
                            bool flag = (bool)Utils.DeserializeProperty(serializationEntry, typeof(bool), true);
                            this.applyAllMatchingConditions = flag;
                            break;
                    }
                }
            }
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (this.appearanceTable == null)
            {
                return;
            }
            // A deserialized Hashtable rebuilds its buckets only in its own OnDeserialization, so
            // this call must come before the enumeration below.
            this.appearanceTable.OnDeserialization(null);
            IDictionaryEnumerator enumerator = this.appearanceTable.GetEnumerator();
            // One delegate instance is shared by all values, and only values that are
            // AppearanceBase instances are hooked.
            SubObjectPropChangeEventHandler propChangeEventHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
            while (enumerator.MoveNext())
            {
                AppearanceBase appearanceBase = enumerator.Value as AppearanceBase;
                if (appearanceBase != null)
                {
                    appearanceBase.SubObjectPropChanged += propChangeEventHandler;
                }
            }
        }

        /// <summary>
        /// Lets designer code generation rebuild the object through the constructor that takes
        /// parallel condition and appearance arrays.
        /// </summary>
        public sealed class ConditionValueAppearanceTypeConverter : TypeConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null)
                {
                    throw new ArgumentNullException("destinationType");
                }
                if (destinationType == typeof(InstanceDescriptor) && value is ConditionValueAppearance)
                {
                    ConditionValueAppearance conditionedAppearance = value as ConditionValueAppearance;
                    // If that constructor cannot be found, the base converter handles the request.
                    ConstructorInfo constructor = typeof(ConditionValueAppearance).GetConstructor(new Type[2]
                    {
            typeof (ICondition[]),
            typeof (Infragistics.Win.Appearance[])
                    });
                    if (constructor != null)
                    {
                        // The arrays follow list order. The indexer creates an appearance for a
                        // null table value and throws if a listed condition is missing from the
                        // table.
                        Infragistics.Win.Appearance[] appearances = new Infragistics.Win.Appearance[conditionedAppearance.conditionList.Count];
                        for (int index = 0; index < conditionedAppearance.conditionList.Count; ++index)
                        {
                            ICondition condition = conditionedAppearance.conditionList[index];
                            appearances[index] = conditionedAppearance[condition];
                        }
                        // The final false marks the descriptor as incomplete, because the
                        // constructor call does not carry ApplyAllMatchingConditions.
                        return new InstanceDescriptor(constructor, new object[2]
                        {
              conditionedAppearance.conditionList.ToArray(),
              appearances
                        }, false);
                    }
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}


namespace Infragistics.Win
{
    // Type: Infragistics.Win.KeyActionMappingBase
    using System;
    using System.Windows.Forms;
    using Infragistics.Shared;

    /// <summary>
    /// One mapping from a key code, two state bitmasks and two SpecialKeys masks to an action code.
    /// DoesMappingApply decides whether the mapping fits the current input.
    /// </summary>
    public abstract class KeyActionMappingBase : DisposableObject
    {
        private Keys keyCode;
        /// <summary>
        /// Stored and returned as given; this class never interprets the action code.
        /// </summary>
        private Enum actionCode;
        /// <summary>
        /// Bits that must all be clear in the caller's state for the mapping to apply.
        /// </summary>
        private long stateDisallowed;
        /// <summary>
        /// Bits that must all be set in the caller's state for the mapping to apply; zero makes the
        /// state test always pass.
        /// </summary>
        private long stateRequired;
        private SpecialKeys specialKeysDisallowed;
        private SpecialKeys specialKeysRequired;
        /// <summary>
        /// When a matching mapping has this set, KeyActionMappingsBase.GetActionMappings stops
        /// collecting further mappings.
        /// </summary>
        private bool byPassTrailingActions;
        /// <summary>
        /// Only stored and returned by this class.
        /// </summary>
        private DefaultableBoolean suppressKeyPressWhenHandled;

        protected KeyActionMappingBase(Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired, bool byPassTrailingActions)
        {
            this.Initialize(keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, specialKeysRequired, byPassTrailingActions);
        }

        protected KeyActionMappingBase(Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
        {
            // Same as the full constructor with ByPassTrailingActions set to false.
            this.Initialize(keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, specialKeysRequired, false);
        }

        /// <summary>
        /// Fields are assigned directly, so the 0 to 7 range check in the SpecialKeys property
        /// setters does not run here.
        /// </summary>
        private void Initialize(Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired, bool byPassTrailingActions)
        {
            this.keyCode = keyCode;
            this.actionCode = actionCode;
            this.stateDisallowed = stateDisallowed;
            this.stateRequired = stateRequired;
            this.specialKeysDisallowed = specialKeysDisallowed;
            this.specialKeysRequired = specialKeysRequired;
            this.byPassTrailingActions = byPassTrailingActions;
        }

        public bool ByPassTrailingActions
        {
            get
            {
                return this.byPassTrailingActions;
            }
            set
            {
                this.byPassTrailingActions = value;
            }
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        protected override void OnDispose()
        {
        }

        public virtual Keys KeyCode
        {
            get
            {
                return this.keyCode;
            }
            set
            {
                this.keyCode = value;
            }
        }

        public Enum ActionCode
        {
            get
            {
                return this.actionCode;
            }
            set
            {
                this.actionCode = value;
            }
        }

        public long StateDisallowed
        {
            get
            {
                return this.stateDisallowed;
            }
            set
            {
                this.stateDisallowed = value;
            }
        }

        public long StateRequired
        {
            get
            {
                return this.stateRequired;
            }
            set
            {
                this.stateRequired = value;
            }
        }

        public SpecialKeys SpecialKeysDisallowed
        {
            get
            {
                return this.specialKeysDisallowed;
            }
            set
            {
                // Values outside 0 to 7 throw ArgumentException before anything is stored.
                if ((int)value < 0 || (int)value > 7)
                    throw new ArgumentException();
                this.specialKeysDisallowed = value;
            }
        }

        public SpecialKeys SpecialKeysRequired
        {
            get
            {
                return this.specialKeysRequired;
            }
            set
            {
                // Same range rule as SpecialKeysDisallowed.
                if ((int)value < 0 || (int)value > 7)
                    throw new ArgumentException();
                this.specialKeysRequired = value;
            }
        }

        /// <summary>
        /// Every test must pass. For example, with stateRequired 0101 and stateDisallowed 0010,
        /// state 1101 passes, while state 0111 fails because it has the disallowed bit set. The
        /// special-key masks are checked the same way.
        /// </summary>
        public bool DoesMappingApply(Keys keyCode, long state, SpecialKeys specialKeys)
        {
            if (keyCode != this.keyCode)
                return false;
            if ((state & this.stateRequired) != this.stateRequired)
                return false;
            if ((state & this.stateDisallowed) != 0L)
                return false;
            if ((specialKeys & this.specialKeysRequired) != this.specialKeysRequired)
                return false;
            return (specialKeys & this.specialKeysDisallowed) == 0;
        }

        public DefaultableBoolean SuppressKeyPressWhenHandled
        {
            get
            {
                return this.suppressKeyPressWhenHandled;
            }
            set
            {
                this.suppressKeyPressWhenHandled = value;
            }
        }
    }
}

namespace Infragistics.Win
{
    // Type: Infragistics.Win.KeyActionMappingsBase
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Infragistics.Shared;

    /// <summary>
    /// An ordered, editable collection of key mappings. It fills itself with the subclass's
    /// defaults the first time it is used while still empty.
    /// </summary>
    public abstract class KeyActionMappingsBase : DisposableObjectCollectionBase
    {
        private int initialCapacity;
        /// <summary>
        /// Becomes true once the defaults are loaded or the collection is cleared explicitly. Clear
        /// therefore leaves a collection that stays empty, and Reset clears this flag so the
        /// defaults come back on next use.
        /// </summary>
        private bool mappingsAlreadyLoaded;
        private KeyActionMappingsBase.ActionStateMappingsCollection actionStateMappingsCollection;

        /// <summary>
        /// Supplies the read-only table that IsActionAllowed consults; it is requested once and
        /// then cached.
        /// </summary>
        protected abstract KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection();

        /// <summary>
        /// Implementations fill the collection, and may do so through Add, which returns at once
        /// because the loaded flag is already set.
        /// </summary>
        public abstract void LoadDefaultMappings();

        protected KeyActionMappingsBase(int initialCapacity)
        {
            this.initialCapacity = initialCapacity;
        }

        public override int Count
        {
            get
            {
                // Reading Count triggers the lazy load of defaults, so a fresh collection reports
                // the default mappings rather than zero.
                this.VerifyMappingsAreLoaded();
                return base.Count;
            }
        }

        protected override int InitialCapacity
        {
            get
            {
                return this.initialCapacity;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        protected KeyActionMappingsBase.ActionStateMappingsCollection ActionStateMappings
        {
            get
            {
                // If the factory returns null, the property calls it again on every access, and
                // IsActionAllowed returns false.
                if (this.actionStateMappingsCollection == null)
                    this.actionStateMappingsCollection = this.CreateActionStateMappingsCollection();
                return this.actionStateMappingsCollection;
            }
        }

        public bool IsActionAllowed(Enum actionCode, long currentState)
        {
            if (this.ActionStateMappings != null)
                return this.ActionStateMappings.IsActionAllowed(actionCode, currentState);
            return false;
        }

        public int Add(KeyActionMappingBase mapping)
        {
            // Loads the defaults first so the new mapping is appended after them. Otherwise the
            // non-empty collection would stop the defaults from ever loading.
            this.VerifyMappingsAreLoaded();
            return this.List.Add(mapping);
        }

        public void Clear()
        {
            this.List.Clear();
            // Marks the collection as loaded so it is not filled with the defaults again on next
            // use.
            this.mappingsAlreadyLoaded = true;
        }

        public KeyActionMappingBase[] GetActionMappings(Keys keyCode, long state, SpecialKeys specialKeyState)
        {
            this.VerifyMappingsAreLoaded();
            if (this.Count < 1)
                return null;
            List<KeyActionMappingBase> actionMappingBaseList = new List<KeyActionMappingBase>(3);
            foreach (KeyActionMappingBase mapping in this)
            {
                if (mapping.DoesMappingApply(keyCode, state, specialKeyState))
                {
                    actionMappingBaseList.Add(mapping);
                    if (mapping.ByPassTrailingActions)
                        break;
                }
            }
            return actionMappingBaseList.ToArray();
        }

        public static SpecialKeys GetCurrentSpecialKeyState()
        {
            Keys keys = Control.ModifierKeys;
            SpecialKeys specialKeys = 0;
            if ((keys & Keys.Shift) != Keys.None)
                specialKeys |= SpecialKeys.Shift;
            if ((keys & Keys.Control) != Keys.None)
                specialKeys |= SpecialKeys.Ctrl;
            if ((keys & Keys.Alt) != Keys.None)
                specialKeys |= SpecialKeys.Alt;
            return specialKeys;
        }

        public void Insert(int index, KeyActionMappingBase mapping)
        {
            this.VerifyMappingsAreLoaded();
            this.List.Insert(index, mapping);
        }

        public bool IsKeyMapped(Keys keyData, long state)
        {
            this.VerifyMappingsAreLoaded();
            if (this.Count < 1)
                return false;
            SpecialKeys specialKeys = 0;
            if ((keyData & Keys.Control) != Keys.None)
            {
                keyData &= ~Keys.Control;
                specialKeys |= SpecialKeys.Ctrl;
            }
            if ((keyData & Keys.Shift) != Keys.None)
            {
                keyData &= ~Keys.Shift;
                specialKeys |= SpecialKeys.Shift;
            }
            if ((keyData & Keys.Alt) != Keys.None)
            {
                keyData &= ~Keys.Alt;
                specialKeys |= SpecialKeys.Alt;
            }
            foreach (KeyActionMappingBase mapping in this)
            {
                if (mapping.DoesMappingApply(keyData, state, specialKeys))
                    return true;
            }
            return false;
        }

        public void Remove(KeyActionMappingBase mapping)
        {
            this.List.Remove(mapping);
        }

        public void Remove(int index)
        {
            this.VerifyMappingsAreLoaded();
            this.List.RemoveAt(index);
        }

        public void RemoveRange(int index, int count)
        {
            this.VerifyMappingsAreLoaded();
            this.List.RemoveRange(index, count);
        }

        public void Reset()
        {
            this.Clear();
            this.mappingsAlreadyLoaded = false;
        }

        protected void VerifyMappingsAreLoaded()
        {
            if (this.mappingsAlreadyLoaded)
                return;
            if (base.Count < 1)
            {
                this.mappingsAlreadyLoaded = true;
                this.LoadDefaultMappings();
            }
        }

        /// <summary>
        /// An immutable record stating which state bits an action needs set and which it needs
        /// clear.
        /// </summary>
        protected class ActionStateMapping
        {
            private Enum actionCode;
            private long stateDisallowed;
            private long stateRequired;

            public ActionStateMapping(Enum actionCode, long stateDisallowed, long stateRequired)
            {
                this.actionCode = actionCode;
                this.stateDisallowed = stateDisallowed;
                this.stateRequired = stateRequired;
            }

            public Enum ActionCode
            {
                get
                {
                    return this.actionCode;
                }
            }

            public long StateDisallowed
            {
                get
                {
                    return this.stateDisallowed;
                }
            }

            public long StateRequired
            {
                get
                {
                    return this.stateRequired;
                }
            }
        }

        /// <summary>
        /// A fixed, read-only set of action-state rules created from an array. The array's length
        /// is used as the initial capacity.
        /// </summary>
        protected class ActionStateMappingsCollection : DisposableObjectCollectionBase
        {
            private int initialCapacity;

            public ActionStateMappingsCollection(KeyActionMappingsBase.ActionStateMapping[] actionStateMappings)
            {
                this.initialCapacity = actionStateMappings.Length;
                this.List.AddRange(actionStateMappings);
            }

            /// <summary>
            /// Returns true if any entry with an equal action code has its masks satisfied by
            /// currentState, so several entries for the same action act as alternatives.
            /// Enum.CompareTo throws ArgumentException if the two action codes are of different
            /// enum types.
            /// </summary>
            public bool IsActionAllowed(Enum actionCode, long currentState)
            {
                int count = this.Count;
                for (int index = 0; index < count; ++index)
                {
                    KeyActionMappingsBase.ActionStateMapping actionStateMapping = (KeyActionMappingsBase.ActionStateMapping)this.List[index];
                    if (actionStateMapping.ActionCode.CompareTo(actionCode) == 0 && (currentState & actionStateMapping.StateRequired) == actionStateMapping.StateRequired && (currentState & actionStateMapping.StateDisallowed) == 0L)
                        return true;
                }
                return false;
            }

            protected override int InitialCapacity
            {
                get
                {
                    return this.initialCapacity;
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }
        }
    }
}
