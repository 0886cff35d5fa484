using System;
using System.Collections.Generic;
using UnityEngine;

// the start switches, read from the shipped resource EntryPointConfig (Resources/EntryPointConfig.txt):
// lines "Name = value"; a missing file or line leaves the default
public static class EntryPointConfig
{
    static string s_text;
    static Dictionary<string, string> s_values;

    public static bool NoProgramUpdate { get { return GetBool("NoProgramUpdate"); } }
    public static bool NoResourceUpdate { get { return GetBool("NoResourceUpdate"); } }
    public static bool ForceEvaluation { get { return GetBool("ForceEvaluation"); } }
    public static bool ForceGuest { get { return GetBool("ForceGuest"); } }
    public static bool SepFile { get { return GetBool("SepFile"); } }
    public static bool CreateConsole { get { return GetBool("CreateConsole"); } }

    public static EntryPoint.LuaCheckLevelEnum LuaCheckingLevel
    {
        get
        {
            string s;
            EntryPoint.LuaCheckLevelEnum level;
            if (Values().TryGetValue("LuaCheckingLevel", out s) && Enum.TryParse(s, true, out level))
            {
                return level;
            }
            return EntryPoint.LuaCheckLevelEnum.Strict;
        }
    }

    public static string getConfigText()
    {
        Values();
        return s_text;
    }

    static bool GetBool(string name)
    {
        string s;
        return Values().TryGetValue(name, out s) && (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase));
    }

    static Dictionary<string, string> Values()
    {
        if (s_values != null)
        {
            return s_values;
        }
        TextAsset asset = Resources.Load("EntryPointConfig") as TextAsset;
        s_text = asset != null ? asset.text : string.Empty;
        s_values = new Dictionary<string, string>();
        foreach (string line in s_text.Split('\n'))
        {
            int eq = line.IndexOf('=');
            if (eq > 0)
            {
                s_values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
        return s_values;
    }
}
