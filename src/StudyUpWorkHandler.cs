/*
 * Reports and applies study-level rises queued by TeachTrigger.CalcStudyGrow. The info list holds
 * one Hashtable per grade and level whose study point reached its up_limit. Each entry carries the
 * grade, the level and the first skill that has students at that level. OnHandle tallies the
 * entries by level and builds one sentence naming how many students rise from each level to its
 * up_next level. The click moves one student per entry and lowers that level's study point by
 * up_limit.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class StudyUpWorkHandler : CommonHandler
    {
        public StudyUpWorkHandler(GameObject panel, SchoolInfo school, IEventManager manager) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs["StudyUpWork"];
        }

        protected override void OnHandle(EventInfo info)
        {
            int level;
            Hashtable items;

            // Counts entries per level only, so the same level queued in several grades appears
            // once with the combined count.
            Dictionary<int, int> counts = new Dictionary<int, int>();
            foreach (object obj in (info._args["info"] as ArrayList))
            {
                items = obj as Hashtable;
                level = int.Parse(items["level"].ToString());
                if (counts.ContainsKey(level))
                {
                    counts[level] += 1;
                }
                else
                {
                    counts[level] = 1;
                }
            }

            StudentLevel level_obj;
            StringBuilder text = new StringBuilder();
            // Each phrase is the count, 名, the level name, 学生上升到 and the up_next level name,
            // followed by the 、 separator.
            foreach (KeyValuePair<int, int> pair in counts)
            {
                level_obj = ConfManager.Instance.StudentLevels[pair.Key];
                text.Append(pair.Value);
                text.Append("名");
                text.Append(level_obj.name);
                text.Append("学生上升到");
                text.Append(ConfManager.Instance.StudentLevels[level_obj.up_next].name);
                text.Append("、");
            }
            // CalcStudyGrow only raises this event with a non-empty list, so the last character is
            // always the separator, and it becomes the closing 。.
            text.Replace('、', '。', text.Length - 1, 1);

            this._popup_control.SetTitle(this._popup_msg.title);
            this._popup_control.SetContent(string.Format(this._popup_msg.content, text.ToString()));
            this._popup_control.SetButton(PopupButton.Middle, this._popup_msg.middle, new UnityAction(OnClick));
        }

        protected override void OnClick()
        {
            GradeInfo tmp_info;
            Hashtable items;

            foreach (object obj in (this._event_info._args["info"] as ArrayList))
            {
                items = obj as Hashtable;
                int grade = int.Parse(items["grade"].ToString());
                int level = int.Parse(items["level"].ToString());
                int skill = int.Parse(items["skill"].ToString());

                StudentLevel level_obj = ConfManager.Instance.StudentLevels[level];
                tmp_info = this._school_info.StudentInfo.GetGradeInfo(grade, false);
                // Exactly one student moves per entry, keeping its skill, from the level to
                // up_next.
                tmp_info.RemoveStudent(level, (StudentSkill)skill, 1);
                tmp_info.AppendStudent(level_obj.up_next, (StudentSkill)skill, 1);
                // Subtracting up_limit keeps any excess. For example, a point of 120 with an
                // up_limit of 100 leaves 20 on the old level.
                tmp_info.SetStudyPoint(level, tmp_info.GetStudyPoint(level) - level_obj.up_limit);
            }

            this.Finish();
        }
    }
}
