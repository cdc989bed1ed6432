/*
 * Tracks one grade's students as, per level, an int array indexed by StudentSkill, so a level's
 * head count is the sum of its array and a skill's count is one slot summed over levels. Study,
 * skill and quality points are floats; getters for missing keys return 0, and updates add to that
 * value.
 */
using System.Collections.Generic;

namespace HeadMaster.Data
{
    /// <summary>
    /// One grade: head counts per level and skill, study points per level, skill points per skill
    /// id, incident cooldowns, and the grade's quality and emotion points. Absent entries read as 0.
    /// </summary>
    public class GradeInfo
    {
        /// <summary>
        /// Each array has RoundC + 1 = 4 slots, None to RoundC, created zeroed the first time a
        /// level receives students.
        /// </summary>
        public Dictionary<int, int[]> _students = new Dictionary<int, int[]>();
        public Dictionary<int, float> _study_points = new Dictionary<int, float>();
        public Dictionary<int, float> _skill_points = new Dictionary<int, float>();
        public Dictionary<int, int> _event_keeps = new Dictionary<int, int>();
        public float _qualt_point;
        public float _emotn_point;

        /// <summary>
        /// Sums every level's slots; with level 1 as [2,1,0,0] and level 2 as [0,0,3,1] it gives 7.
        /// </summary>
        public int TotalCount
        {
            get
            {
                int total = 0;
                foreach (int level in this._students.Keys)
                {
                    total += this.GetLevelCount(level);
                }
                return total;
            }
        }

        public int GetLevelCount(int level)
        {
            int total = 0;
            int[] counts;
            if (this._students.TryGetValue(level, out counts))
            {
                foreach (int count in counts)
                {
                    total += count;
                }
            }
            return total;
        }

        /// <summary>
        /// A level with no entry counts 0 for any skill.
        /// </summary>
        public int GetLevelSkill(int level, StudentSkill skill)
        {
            int[] counts;
            if (this._students.TryGetValue(level, out counts))
            {
                return counts[(int)skill];
            }
            return 0;
        }

        public int GetSkillCount(StudentSkill skill)
        {
            int total = 0;
            foreach (int level in this._students.Keys)
            {
                total += this.GetLevelSkill(level, skill);
            }
            return total;
        }

        public void AppendStudent(int level, StudentSkill skill, int count)
        {
            if (!this._students.ContainsKey(level))
            {
                this._students[level] = new int[(int)StudentSkill.RoundC + 1];
            }
            this._students[level][(int)skill] += count;
        }

        public void RemoveStudent(int level, StudentSkill skill, int count)
        {
            this.AppendStudent(level, skill, -count);
        }

        /// <summary>
        /// Moves students between skills inside one level, so the level's head count is unchanged;
        /// moving 2 from None to RoundA turns [5,0,0,0] into [3,2,0,0].
        /// </summary>
        public void ChangeStudent(int level, StudentSkill from, StudentSkill to, int count)
        {
            this.RemoveStudent(level, from, count);
            this.AppendStudent(level, to, count);
        }

        public float GetStudyPoint(int level)
        {
            return GetOrZero(this._study_points, level);
        }

        public void SetStudyPoint(int level, float value)
        {
            this._study_points[level] = value;
        }

        /// <summary>
        /// Changes the study points of every level that has students.
        /// </summary>
        public void UpdStudyPoint(float change)
        {
            // Levels whose slots sum to 0 are skipped, so empty levels keep their points; with
            // change 2.5, a level with 3 students and 10 points goes to 12.5.
            foreach (int level in this._students.Keys)
            {
                if (this.GetLevelCount(level) > 0)
                {
                    this.SetStudyPoint(level, this.GetStudyPoint(level) + change);
                }
            }
        }

        public void UpdQualtPoint(float change)
        {
            this._qualt_point += change;
        }

        public float GetEmotnPoint()
        {
            return this._emotn_point;
        }

        public float GetSkillPoint(int id)
        {
            return GetOrZero(this._skill_points, id);
        }

        public void UpdSkillPoint(int id, float change)
        {
            // A missing id starts from 0, so a first update of 1.5 stores 1.5.
            this._skill_points[id] = this.GetSkillPoint(id) + change;
        }

        public int GetEventKeep(int id)
        {
            int value;
            // TryGetValue leaves value at 0 for an id that has never been set.
            this._event_keeps.TryGetValue(id, out value);
            return value;
        }

        public void SetEventKeep(int id, int value)
        {
            this._event_keeps[id] = value;
        }

        private static float GetOrZero(Dictionary<int, float> table, int key)
        {
            float value;
            table.TryGetValue(key, out value);
            return value;
        }
    }
}
