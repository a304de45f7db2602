/*
 * Marks a property as a command-line switch, with a name and a description that are given to the
 * constructor and exposed read-only.
 */
using System;
using System.ComponentModel;


namespace VALSALOR.Tools.CommandLineParser
{
    [System.AttributeUsage(AttributeTargets.Property)]
    public class CommandLineSwitchAttribute : System.Attribute
    {
        public CommandLineSwitchAttribute(String name, String description)
        {
            m_name = name;
            m_description = description;
        }

        public String Name
        {
            get { return m_name; }
        }

        public String Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// These empty defaults are overwritten by the constructor's arguments, which may be null.
        /// </summary>
        private String m_name = "";
        private String m_description = "";
    }

}
