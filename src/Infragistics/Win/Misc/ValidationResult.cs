/*
 * Holds the outcome of validating one value: its status, the settings used and the value itself,
 * all read-only from outside the assembly, with IsValid derived from the status.
 */
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
public class ValidationResult {
    private object value;
    private ValidationStatus status;
    private ValidationSettings validationSettings;

    internal ValidationResult(
        ValidationStatus status, 
        ValidationSettings validationSettings,
        object value ) 
    {
        this.Initialize(status, validationSettings, value);
    }

    /// <summary>
    /// Internal code can call this again to refill an existing instance; the constructor delegates
    /// here so both paths set the same fields.
    /// </summary>
    internal void Initialize(
        ValidationStatus status, 
        ValidationSettings validationSettings,
        object value ) 
    {
        this.status = status;
        this.validationSettings = validationSettings;
        this.value  = value;
    }

    public ValidationStatus Status {
        get {
            return status;
        }
    }

    public ValidationSettings ValidationSettings {            
        get {
            return this.validationSettings;
        }
    }

    /// <summary>
    /// Any status other than Valid counts as not valid.
    /// </summary>
    internal bool IsValid {
        get {
            return this.Status == ValidationStatus.Valid;
        }
    }

    public object Value {
        get {
            return this.value;
        }
    }
}
}
