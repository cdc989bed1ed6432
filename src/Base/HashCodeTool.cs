using System.Collections;
using System.Collections.Generic;

namespace HeadMaster.Base
{
    /// <summary>
    /// Reads an event arg Hashtable of level to count.
    /// </summary>
    public static class HashCodeTool
    {
        public static Dictionary<int, int> Decode(Hashtable table)
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            foreach (DictionaryEntry entry in table)
            {
                result[int.Parse(entry.Key.ToString())] = int.Parse(entry.Value.ToString());
            }
            return result;
        }
    }
}
