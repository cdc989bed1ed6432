/*
 * Keeps teacher head counts keyed by level; TotalCount sums all values, and LevelCount returns 0
 * for a level with no entry, since TryGetValue leaves the out value at its default.
 */
using System.Collections.Generic;

namespace HeadMaster.Data
{
    /// <summary>
    /// The teachers' head count per level.
    /// </summary>
    public class TeacherInfo
    {
        public Dictionary<int, int> _teachers = new Dictionary<int, int>();

        public int TotalCount
        {
            get
            {
                int total = 0;
                foreach (int count in this._teachers.Values)
                {
                    total += count;
                }
                return total;
            }
        }

        public int LevelCount(int level)
        {
            int count;
            this._teachers.TryGetValue(level, out count);
            return count;
        }
    }
}
