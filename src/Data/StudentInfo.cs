using System.Collections.Generic;

using HeadMaster.Conf;

namespace HeadMaster.Data
{
    /// <summary>
    /// The students by grade (0 for the new students before their first term, then 1 to 3) and the
    /// scores made at each term's end.
    /// </summary>
    public class StudentInfo
    {
        public Dictionary<int, GradeInfo> _grades = new Dictionary<int, GradeInfo>();
        public List<ScoreInfo> _scores = new List<ScoreInfo>();

        /// <summary>
        /// The grade, or null when it has no entry; with create, a new empty one instead of null.
        /// </summary>
        public GradeInfo GetGradeInfo(int grade, bool create)
        {
            GradeInfo info;
            if (!this._grades.TryGetValue(grade, out info) && create)
            {
                info = new GradeInfo();
                this._grades[grade] = info;
            }
            return info;
        }

        public void AppendStudent(int grade, int level, StudentSkill skill, int count)
        {
            this.GetGradeInfo(grade, true).AppendStudent(level, skill, count);
        }

        public void RemoveStudent(int grade, int level, StudentSkill skill, int count)
        {
            this.GetGradeInfo(grade, false).RemoveStudent(level, skill, count);
        }

        /// <summary>
        /// Records each grade's head count per level for the term.
        /// </summary>
        public void GenerateScore(int year, int term, ScoreType type)
        {
            for (int i = 1; i <= 3; i++)
            {
                GradeInfo info = this.GetGradeInfo(i, false);
                if (info == null)
                {
                    continue;
                }
                ScoreInfo score = new ScoreInfo();
                score._year = year;
                score._term = term;
                score._type = type;
                score._grade = i;
                foreach (int level in info._students.Keys)
                {
                    score._counts[level] = info.GetLevelCount(level);
                }
                this._scores.Add(score);
            }
        }

        /// <summary>
        /// Grade 3 leaves and every other grade moves up one.
        /// </summary>
        public void NextYear()
        {
            Dictionary<int, GradeInfo> grades = new Dictionary<int, GradeInfo>();
            foreach (KeyValuePair<int, GradeInfo> pair in this._grades)
            {
                if (pair.Key < 3)
                {
                    grades[pair.Key + 1] = pair.Value;
                }
            }
            this._grades = grades;
        }

        /// <summary>
        /// Each incident's cooldown counts down by one turn.
        /// </summary>
        public void NextTurn()
        {
            foreach (GradeInfo info in this._grades.Values)
            {
                foreach (int id in new List<int>(info._event_keeps.Keys))
                {
                    if (info.GetEventKeep(id) > 0)
                    {
                        info.SetEventKeep(id, info.GetEventKeep(id) - 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// One grade's head count per level at a term's end.
    /// </summary>
    public class ScoreInfo
    {
        public int _year;
        public int _term;
        public ScoreType _type;
        public int _grade;
        public Dictionary<int, int> _counts = new Dictionary<int, int>();
    }
}
