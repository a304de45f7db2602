/*
 * Defines the exception raised by the calc engine. Its message can be a composite format string
 * with parameters, a line and a column. When it is, the message is built once, in the constructor.
 * Any parameter that is the LocationPlaceholder sentinel is replaced by localized location text
 * formatted with that line and column. The raw string, the parameters and the position stay
 * available internally through read-only properties.
 */
namespace Infragistics.Win.CalcEngine
{
    using System;
    using System.ComponentModel;

    public class UltraCalcException : Exception
    {
        private int column;
        private int line;
        private object[] messageParams;
        private string messageRaw;
        /// <summary>
        /// The sentinel is matched by reference identity only, so only this exact instance triggers
        /// the substitution in ConstructMessage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly object LocationPlaceholder = new object();

        public UltraCalcException()
        {
        }

        public UltraCalcException(string message) : base(message)
        {
        }

        public UltraCalcException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The base message is computed before these fields are assigned. messageParams must be
        /// non-null, because ConstructMessage reads its Length.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public UltraCalcException(string messageRaw, int line, int column, object[] messageParams) : base(ConstructMessage(messageRaw, line, column, messageParams))
        {
            this.messageRaw = messageRaw;
            this.line = line;
            this.column = column;
            this.messageParams = messageParams;
        }

        private static string ConstructMessage(string messageRaw, int line, int column, object[] messageParams)
        {
            // The result goes into a new array, so the caller's array, which the constructor keeps
            // as MessageParams, still holds the sentinel.
            object[] objArray = new object[messageParams.Length];
            for (int i = 0; i < messageParams.Length; i++)
            {
                object obj2 = messageParams[i];
                if (obj2 == LocationPlaceholder)
                {
                    objArray[i] = Utilities.GetString("Error_Location", new object[] { line, column });
                }
                else
                {
                    objArray[i] = obj2;
                }
            }
            return string.Format(messageRaw, objArray);
        }

        /// <summary>
        /// The text of an error raised inside the calc engine itself rather than by a formula.
        /// </summary>
        internal static string GetInternalErrorText()
        {
            return Utilities.GetString("Error_Internal");
        }

        internal int Column
        {
            get { return this.column; }
        }

        /// <summary>
        /// This is the resource text before any line or column is substituted.
        /// </summary>
        internal string ErrorLocationRaw
        {
            get { return Utilities.GetString("Error_Location"); }
        }

        /// <summary>
        /// This is true only after the four-argument constructor with a non-null messageRaw. The
        /// other constructors leave messageRaw null.
        /// </summary>
        internal bool HasDynamicMessage
        {
            get { return (this.messageRaw != null); }
        }

        internal int Line
        {
            get { return this.line; }
        }

        internal object[] MessageParams
        {
            get { return this.messageParams; }
        }

        internal string MessageRaw
        {
            get { return this.messageRaw; }
        }
    }
}
