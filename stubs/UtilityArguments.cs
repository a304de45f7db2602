// Shared by the stand-ins for the Teamcenter and NX utilities (linked into each of their projects): the utilities'
// "-name=value" arguments, a "-name" alone giving "", names without regard to case, the first occurrence of a name
// counting, as with the utilities' argument lookup; arguments that do not start with "-" are passed over.
using System;
using System.Collections.Generic;

internal static class UtilityArguments
{
    public static Dictionary<string, string> Parse(string[] args)
    {
        var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string arg in args)
        {
            if (!arg.StartsWith("-")) { continue; }
            int eq = arg.IndexOf('=');
            string name = eq < 0 ? arg.Substring(1) : arg.Substring(1, eq - 1);
            string value = eq < 0 ? "" : arg.Substring(eq + 1).Trim('"');
            if (!options.ContainsKey(name)) { options[name] = value; }
        }
        return options;
    }
}
