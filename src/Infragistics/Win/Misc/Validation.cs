namespace Infragistics.Win.Misc
{
    using System;

    /// <summary>
    /// A class that provides information about the results of a validation operation.
    /// </summary>
    public class Validation
    {
        /// <summary>
        /// Cached tri-state: Default means not yet computed, and it is filled on the first read of
        /// IsValid. Results is assumed not to change after construction.
        /// </summary>
        DefaultableBoolean isValid;
        private ValidationResultsCollection results;
        private ValidationResultsCollection errors;
        private ValidationTrigger trigger;

        /// <summary>
        /// Initializes a new instance of the <see cref="Validation"/> class.
        /// </summary>
        /// <param name="results">Validation results associated with the validation operation.</param>
        /// <param name="trigger">The event that was responsible for initiating the validation operation.</param>
        internal Validation(ValidationResultsCollection results, ValidationTrigger trigger)
        {
            if (results == null)
                throw new ArgumentNullException("results");

            this.results = results;
            this.trigger = trigger;
        }

        /// <summary>
        /// Gets a value indicating whether the validation operation succeeded in the validation of all fields.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (isValid == DefaultableBoolean.Default)
                {
                    isValid = DefaultableBoolean.True;

                    // The first result with any status other than Valid makes the whole operation
                    // invalid. With no results, the operation is valid.
                    for (int i = 0, count = this.results.Count; i < count; i++)
                    {
                        ValidationResult result = this.results[i];
                        if (result.Status != ValidationStatus.Valid)
                        {
                            isValid = DefaultableBoolean.False;
                            break;
                        }
                    }
                }

                if (isValid != DefaultableBoolean.True)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Gets a collection of results for the validation operation.
        /// </summary>
        public ValidationResultsCollection Results
        {
            get { return this.results; }
        }

        /// <summary>
        /// Gets a collection of validation errors for the validation operation.
        /// </summary>
        public ValidationResultsCollection Errors
        {
            get
            {
                // Built lazily, once. Results added to Results later are not reflected in Errors.
                if (this.errors == null)
                {
                    this.errors = new ValidationResultsCollection();
                    for (int i = 0, count = this.results.Count; i < count; i++)
                    {
                        ValidationResult result = this.results[i];
                        // Selects by result.IsValid, while the IsValid property above checks
                        // Status, so the two may disagree for some statuses.
                        if (!result.IsValid)
                            this.errors.Add(result);
                    }
                }

                return this.errors;
            }
        }

        /// <summary>
        /// Gets the event type that caused the validation operation.
        /// </summary>
        public ValidationTrigger Trigger
        {
            get { return this.trigger; }
        }

        /// <summary>
        /// Gets an instance of a Validation that specifies the validation operation succeeded without breaking a single validation rule.
        /// </summary>
        static private Validation validInstance;
        /// <summary>
        /// A shared instance with no results, so IsValid is always true for it. It is created
        /// lazily without locking.
        /// </summary>
        static internal Validation Valid
        {
            get
            {
                if (validInstance == null)
                {
                    // The collection is created with false, unlike the parameterless collections
                    // used elsewhere in this class.
                    ValidationResultsCollection results = new ValidationResultsCollection(false);

                    validInstance = new Validation(results, ValidationTrigger.Default);
                }

                return validInstance;
            }
        }

        static internal Validation FromValidationResult(ValidationResult result, ValidationTrigger trigger)
        {
            if (result == null)
                throw new ArgumentNullException();

            ValidationResultsCollection results = new ValidationResultsCollection();
            results.Add(result);

            return new Validation(results, trigger);
        }
    }
}
