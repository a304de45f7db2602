/*
 * Declares the contracts through which controls, formulas and a calculation manager interact,
 * together with the enums those contracts pass around. A formula provider exposes a formula string
 * together with its reference, its participant and the manager. The manager compiles formula
 * strings against a base reference into IUltraCalcFormula objects, and it registers and removes
 * formulas, references and participants. References form a tree through Parent and child lookups,
 * and each one carries a value and an optional formula. Compiled formulas expose their tokens as
 * value or function tokens, and a function token can name an operator from
 * UltraCalcOperatorFunction.
 */
using System;

namespace Infragistics.Win.CalcEngine
{
    /// <summary>
    /// This is marked as flags, although it currently defines one bit. GetChildReferences receives
    /// it, so it selects which child references are returned.
    /// </summary>
    [Flags]
    public enum ChildReferenceType : int
    {
        ReferencesWithFormulas = 1,
    }

    /// <summary>
    /// This ties a formula string to the reference, participant and manager it belongs to. Formula
    /// is the only settable member; the other three are read-only.
    /// </summary>
    public interface IFormulaProvider
    {
        string Formula { get; set; }
        IUltraCalcReference Reference { get; }
        IUltraCalcParticipant Participant { get; }
        IUltraCalcManager CalcManager { get; }
    }

    /// <summary>
    /// This extends the basic provider with a lookup that maps an arbitrary context object to a
    /// reference, and with the node used by the formula dialog.
    /// </summary>
    public interface IFormulaProviderEx : IFormulaProvider
    {
        IUltraCalcReference GetReferenceFromContext(object context);
        ReferenceNode FormulaDialogReferenceNode { get; }
    }

    /// <summary>
    /// This is a two-way conversion between plain objects and UltraCalcValue. The same context
    /// object is passed in both directions, so an implementation can use it to pick the conversion
    /// for each case.
    /// </summary>
    public interface IFormulaValueConverter
    {
        object ConvertFromUltraCalcValue(UltraCalcValue calcValue, object context);
        UltraCalcValue ConvertToUltraCalcValue(object value, object context);
    }

    public interface IUltraCalcFormula
    {
        bool HasSyntaxError { get; }
        string SyntaxError { get; }
        IUltraCalcFormulaToken[] GetTokens();
        string FormulaString { get; }
        bool HasAlwaysDirty { get; }
        IUltraCalcReference BaseReference { get; }
        UltraCalcValue Evaluate(IUltraCalcReference reference);
        IUltraCalcReferenceCollection References { get; }
    }

    /// <summary>
    /// Type reports one of the two token kinds in UltraCalcFormulaTokenType. IUltraCalcValueToken
    /// and IUltraCalcFunctionToken are the sub-interfaces declared here.
    /// </summary>
    public interface IUltraCalcFormulaToken
    {
        UltraCalcFormulaTokenType Type { get; }
    }

    public interface IUltraCalcFunctionToken : IUltraCalcFormulaToken
    {
        int ArgumentCount { get; }
        string FunctionName { get; }
        /// <summary>
        /// This property is nullable, so a function token may carry no operator. Callers must check
        /// HasValue before reading it.
        /// </summary>
        UltraCalcOperatorFunction? FunctionOperator { get; }
    }

    public interface IUltraCalcManager
    {
        bool EnsureCalculated(IUltraCalcReference reference, bool wait);
        /// <summary>
        /// This turns a formula string into an IUltraCalcFormula, the same type that AddFormula,
        /// RemoveFormula and IUltraCalcFormula.Evaluate work with. The second overload adds a flag
        /// for the syntax-error event.
        /// </summary>
        IUltraCalcFormula CompileFormula(IUltraCalcReference baseReference, string formula);
        IUltraCalcFormula CompileFormula(IUltraCalcReference baseReference, string formula, bool suppressSyntaxErrorEvent);
        void AddFormula(IUltraCalcFormula formula);
        void RemoveFormula(IUltraCalcFormula formula);
        void NotifyValueChanged(IUltraCalcReference reference);
        void RemoveReference(IUltraCalcReference reference);
        void RemoveRowReference(IUltraCalcReference reference);
        void AddReference(IUltraCalcReference reference);
        void AddRowReference(IUltraCalcReference reference);
        void RowsCollectionReferenceSorted(IUltraCalcReference reference);
        void RowsCollectionReferenceResynched(IUltraCalcReference reference);
        void RowsCollectionVisibilityChanged(IUltraCalcReference reference);
        IUltraCalcReference GetReference(string name);
        void AddParticipant(IUltraCalcParticipant participant);
        void RemoveParticipant(IUltraCalcParticipant participant);
        /// <summary>
        /// This returns the FormulaCalculationErrorEventArgs it built, so the caller can inspect
        /// the result after raising the error.
        /// </summary>
        FormulaCalculationErrorEventArgs RaiseFormulaError(IUltraCalcReference reference, object errorValue, UltraCalcErrorValue calcErrorValue, System.Drawing.Icon errorIcon);
        event UltraCalcReferenceEventHandler CalcEngineDirtyValue;
        event UltraCalcReferenceEventHandler CalcEngineRecalcValue;
        /// <summary>
        /// This is a generic entry point: the meaning of data and of the returned object depends on
        /// the UltraCalcAction value passed in.
        /// </summary>
        object PerformAction(UltraCalcAction action, object data);
        void ProcessEventQueue();
    }

    /// <summary>
    /// The manager is both read and assigned through this property, which pairs with AddParticipant
    /// and RemoveParticipant on IUltraCalcManager.
    /// </summary>
    public interface IUltraCalcParticipant
    {
        IUltraCalcManager CalcManager { get; set; }
        IUltraCalcReference RootReference { get; }
        ReferenceNode GetDesignerReferences(IFormulaProvider formulaProvider);
        bool SuppressCalcSettings { get; }
        void RecreateReference();
    }

    /// <summary>
    /// References form a tree through Parent and GetChildReferences. Each one carries a Value, an
    /// optional Formula and both an AbsoluteName and a NormalizedAbsoluteName.
    /// </summary>
    public interface IUltraCalcReference
    {
        bool RecalcVisible { get; set; }
        bool RecalcDeferred { get; set; }
        bool HasRelativeIndex { get; }
        bool HasAbsoluteIndex { get; }
        bool HasScopeAll { get; }
        IUltraCalcReference CreateRange(string fromReference, string toReference);
        IUltraCalcReference ResolveReference(IUltraCalcReference reference, ResolveReferenceType referenceType);
        void MarkRelativeIndices(IUltraCalcReference inReference);
        bool IsDataReference { get; }
        IUltraCalcReference Parent { get; }
        bool IsSiblingReference(IUltraCalcReference reference);
        bool IsDisposedReference { get; }
        IUltraCalcReference[] GetChildReferences(ChildReferenceType referenceType);
        string AbsoluteName { get; }
        string ElementName { get; }
        UltraCalcValue Value { get; set; }
        IUltraCalcFormula Formula { get; }
        object Context { get; }
        IUltraCalcReference CreateReference(string referenceString);
        IUltraCalcReferenceCollection References { get; }
        bool ContainsReference(IUltraCalcReference inReference);
        bool IsSubsetReference(IUltraCalcReference inReference);
        bool IsEnumerable { get; }
        string NormalizedAbsoluteName { get; }
    }

    public interface IUltraCalcValueToken : IUltraCalcFormulaToken
    {
        UltraCalcValue Value { get; }
    }

    /// <summary>
    /// The values run from 0 to 6. ControlsGroup (3) is numbered after the NamedReference entries
    /// rather than next to Control.
    /// </summary>
    public enum ReferenceNodeType : int
    {
        Control = 0,
        NamedReferencesGroup = 1,
        NamedReference = 2,
        ControlsGroup = 3,
        NamedReferencesAllGroup = 4,
        NamedReferencesUnassignedGroup = 5,
        NamedReferencesOtherGroup = 6,
    }

    public enum ResolveReferenceType : int
    {
        LeftHandSide = 0,
        RightHandSide = 1,
    }

    public enum UltraCalcAction : int
    {
        Recalc = 0,
        AddReferenceToRecalcChain = 1,
    }

    /// <summary>
    /// These are six error kinds numbered 0 to 5.
    /// </summary>
    public enum UltraCalcErrorCode : int
    {
        Reference = 0,
        Value = 1,
        Div = 2,
        NA = 3,
        Num = 4,
        Circularity = 5,
    }

    public enum UltraCalcFormulaTokenType : int
    {
        Value = 0,
        Function = 1,
    }

    /// <summary>
    /// This defines 15 operators numbered 0 to 14. The binary arithmetic operators come first, then
    /// comparisons, then Concatenate, Exponent, Percent and the two unary signs.
    /// </summary>
    public enum UltraCalcOperatorFunction : int
    {
        Add = 0,
        Subtract = 1,
        Multiply = 2,
        Divide = 3,
        Equal = 4,
        NotEqual = 5,
        GreaterThanOrEqual = 6,
        GreaterThan = 7,
        LessThanOrEqual = 8,
        LessThan = 9,
        Concatenate = 10,
        Exponent = 11,
        Percent = 12,
        UnaryMinus = 13,
        UnaryPlus = 14,
    }

    public delegate void UltraCalcReferenceEventHandler(object sender, UltraCalcReferenceEventArgs e);
}
