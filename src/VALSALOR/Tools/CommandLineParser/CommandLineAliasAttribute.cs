/*
 * Marks a property with one alternative alias string, which is read back through Alias.
 */
using System;

namespace VALSALOR.Tools.CommandLineParser
{
    [System.AttributeUsage(AttributeTargets.Property)]
    public class CommandLineAliasAttribute : System.Attribute
    {
        public CommandLineAliasAttribute(string alias)
        {
            m_Alias = alias;
        }

        public string Alias
        {
            get { return m_Alias; }
        }

        /// <summary>
        /// The empty default is replaced by the constructor argument.
        /// </summary>
        protected string m_Alias = "";
    }
}
