using System.Text;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Base
{
    /// <summary>
    /// The score panel shown at a term's end: each grade's head count per level; it closes as the
    /// course panel does.
    /// </summary>
    public class ScoreControl : CourseControl
    {
        public Text _content;
        public SchoolInfo _school_info;

        /// <summary>
        /// Lists the scores of the last generated term, or every score when all is true.
        /// </summary>
        public void Show(bool all, UnityAction callback)
        {
            List<ScoreInfo> scores = this._school_info.StudentInfo._scores;
            ScoreInfo last = scores.Count > 0 ? scores[scores.Count - 1] : null;
            StringBuilder text = new StringBuilder();
            foreach (ScoreInfo score in scores)
            {
                if (!all && (score._year != last._year || score._term != last._term))
                {
                    continue;
                }
                text.AppendFormat("{0}年第{1}学期 {2}年级：", score._year, score._term, score._grade);
                foreach (KeyValuePair<int, int> pair in score._counts)
                {
                    text.AppendFormat(" {0}{1}人", ConfManager.Instance.StudentLevels[pair.Key].name, pair.Value);
                }
                text.Append("\n");
            }
            this._content.text = text.ToString();
            this.Show(callback);
        }
    }
}
