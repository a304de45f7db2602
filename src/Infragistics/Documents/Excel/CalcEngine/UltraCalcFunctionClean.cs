/*
 * Removes non-printable characters from a text argument: every character below code 32 plus the
 * five codes listed in the switch. A StringBuilder is created only at the first such character, so
 * text without any is passed back as the same string.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionClean : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue text = numberStack.Pop();

            // An error input is returned as the very value popped, not rewrapped.
            if (text.IsError)
                return text;

            string str = text.ToString();

            if (!String.IsNullOrEmpty(str))
            {
                StringBuilder stringBuilderUltra = null;
                bool isNonPrintable;
                for (int i = 0; i < str.Length; i++)
                {
                    char currentChar = str[i];

                    switch (currentChar)
                    {
                        case (char)0x81:
                        case (char)0x8D:
                        case (char)0x8F:
                        case (char)0x90:
                        case (char)0x9D:
                            isNonPrintable = true;
                            break;
                        default:
                            if (currentChar < 32)
                            {
                                isNonPrintable = true;
                            }
                            else
                            {
                                isNonPrintable = false;
                            }
                            break;
                    }

                    if (isNonPrintable)
                    {
                        if (stringBuilderUltra == null)
                        {
                            // Capacity is one less than the input because at least this character
                            // is dropped. The characters before it are all printable and are
                            // copied in one call.
                            stringBuilderUltra = new StringBuilder(str.Length - 1);
                            if (0 < i)
                            {
                                stringBuilderUltra.Append(str, 0, i);
                            }
                        }
                    }
                    else if (stringBuilderUltra != null)
                    {
                        stringBuilderUltra.Append(currentChar);
                    }
                }

                if (stringBuilderUltra != null)
                {
                    str = stringBuilderUltra.ToString();
                }
            }

            return new ExcelCalcValue(str);
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override string Name
        {
            get { return "clean"; }
        }

        #endregion //Base class overrides
    }
}
