using System;

namespace JetBrains.Annotations {


    /// <summary>
    /// Indicates that the marked method builds string by format pattern and (optional) arguments.
    /// Parameter, which contains format string, should be given in constructor. The format string
    /// should be in <see cref="string.Format(IFormatProvider,string,object[])"/>-like form.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    internal sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// Specifies which parameter of an annotated method should be treated as format-string
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            // Holds the name of the format-string parameter, matched by name and not by position.
            FormatParameterName = formatParameterName;
        }

        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// Indicates that the function argument should be a string literal and match one
    /// of the parameters of the caller function. For example, ReSharper annotates
    /// the parameter of <see cref="System.ArgumentNullException"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    internal sealed class InvokerParameterNameAttribute : Attribute
    { }

    /// <summary>
    /// Indicates that the marked symbol is used implicitly (e.g. via reflection, in an external library, etc)
    /// so this symbol will not be marked as unused (as well as by other usage inspections).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    internal sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// A bare [LocalizationRequired] means required = true.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) { }
        public LocalizationRequiredAttribute(bool required) { Required = required; }

        public bool Required { get; private set; }
    }

    
    /// <summary>
    /// A class to restrict a class to specified types
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true,Inherited=true)]
    [BaseTypeRequired(typeof(Attribute))]
    internal sealed class BaseTypeRequiredAttribute : Attribute
    {
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }
        [NotNull]
        public Type BaseType { get; private set; }
    }

}
