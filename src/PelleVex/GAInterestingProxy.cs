using System;
using System.Collections.Generic;
using System.Reflection;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// The table phrases ("interesting" config of the game at the table: rows "id,text,...").
    /// A phrase message carries its id; these look the text up.
    /// </summary>
    public class GAInterestingProxy : Proxy
    {
        public new const string NAME = "InterestingProxy";

        public GAInterestingProxy() : base(NAME)
        {
        }

        /// <summary>Ids of the "interesting" configs of every game (GAConfigManager's per-game lists).</summary>
        private static List<uint> InterestingKeys()
        {
            List<uint> keys = new List<uint>();
            foreach (Type nested in typeof(GAConfigManager).GetNestedTypes(BindingFlags.Public))
            {
                if (nested.IsEnum && Enum.IsDefined(nested, "interesting"))
                {
                    keys.Add(Convert.ToUInt32(Enum.Parse(nested, "interesting")));
                }
            }
            return keys;
        }

        /// <summary>The phrase rows of the game at the table (empty when none is loaded).</summary>
        public List<string> Func_GetRows()
        {
            foreach (uint key in InterestingKeys())
            {
                try
                {
                    return GAConfigManager.instance.ParseCur(key);
                }
                catch (Exception)
                {
                    // Not the config of the game at the table.
                }
            }
            return new List<string>();
        }

        /// <summary>The text of the phrase with this id; empty when unknown.</summary>
        public string GetInterestringText(string id)
        {
            foreach (string row in Func_GetRows())
            {
                string[] item = row.Split(',');
                if (item.Length > 1 && item[0].Trim() == id)
                {
                    return item[1].Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>The text of the phrase whose id ends with this one (ids are game prefix + number).</summary>
        public string GetTextByLastID(string id)
        {
            foreach (string row in Func_GetRows())
            {
                string[] item = row.Split(',');
                if (item.Length > 1 && item[0].Trim().EndsWith(id))
                {
                    return item[1].Trim();
                }
            }
            return string.Empty;
        }
    }
}
