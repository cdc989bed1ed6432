/*
 * Drives student changes while a term is running and queues each term's start and stop events.
 * OnWork first makes one skill-growth pass and ignores its result. It then tries to raise one
 * emotion event. Only if none fires does it queue at most one study rise or drop event. Each pass
 * scans grades 1 to 3 and skips grades with no info. FirstTeachTrigger and SecondTeachTrigger add
 * OnStart, which queues the term's start event. Their OnStop generates end-term scores for the
 * previous year and then queues the stop event.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class TeachTrigger : CommonTrigger
    {
        public TeachTrigger(SchoolInfo school, IEventManager manager) :
            base(school, manager)
        {
        }

        protected override void OnWork()
        {
            // The return value is ignored, so a skill conversion never blocks the checks that
            // follow.
            this.CalcSkillGrow();

            // An emotion event takes precedence. When one is queued, study changes wait for a
            // later call.
            if (this.CalcEmotnEvent())
            {
                return;
            }

            if (this.CalcStudyGrow())
            {
                return;
            }
        }

        /// <summary>
        /// Queues at most one emotion event and returns true once it has. The grade's emotion point
        /// is truncated to int and matched against each event id's configured ranges. An id whose
        /// keep counter for that grade is above zero is skipped.
        /// </summary>
        protected virtual bool CalcEmotnEvent()
        {
            int score = 0;
            GradeInfo info = null;

            for (int i = 1; i <= 3; i++)
            {
                info = this._school_info.StudentInfo.GetGradeInfo(i, false);
                if (info == null)
                {
                    continue;
                }
                score = (int)info.GetEmotnPoint();

                foreach (KeyValuePair<int, List<EmotionEcalc>> pair in ConfManager.Instance.EmotionEcalcs)
                {
                    if (info.GetEventKeep(pair.Key) > 0)
                    {
                        continue;
                    }

                    foreach (EmotionEcalc obj in pair.Value)
                    {
                        // Both bounds are inclusive. For example, a score of 40 matches a range of
                        // 30 to 40.
                        if (obj.down_limit <= score && obj.up_limit >= score)
                        {
                            if (ConfManager.Instance.Random(0, 100) < obj.rate)
                            {
                                // The keep counter is set before the event is queued, so this id
                                // is skipped for the grade on later calls while the counter stays
                                // above zero.
                                info.SetEventKeep(pair.Key, ConfManager.Instance.Random(obj.keep_down, obj.keep_up + 1));
                                EventInfo event_obj = this._event_manager.AllocEvent();
                                event_obj._name = ConfManager.Instance.EmotionEinfos[pair.Key].name;
                                // EmotionEvHandler parses these id and grade args back when the
                                // event is clicked.
                                event_obj._args["id"] = pair.Key;
                                event_obj._args["grade"] = i;
                                this._event_manager.AppendEvent(event_obj);
                                // Returns on the first event that fires, so later ids and grades
                                // are not tried in this call.
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// For each grade and level whose study point has crossed a threshold, records one entry
        /// naming the first skill, checked from None up to RoundC, that has students at that level.
        /// Rises are tested before drops, so a level lands in at most one list. When any rise
        /// exists, only StudyUpWork is queued and the drop entries are discarded for this call.
        /// </summary>
        protected virtual bool CalcStudyGrow()
        {
            float score;
            Hashtable item;
            StudentSkill skill;

            GradeInfo info = null;
            ArrayList up_items = new ArrayList();
            ArrayList down_items = new ArrayList();
            for (int i = 1; i <= 3; i++)
            {
                info = this._school_info.StudentInfo.GetGradeInfo(i, false);
                if (info == null)
                {
                    continue;
                }

                foreach (StudentLevel obj in ConfManager.Instance.StudentLevels.Values)
                {
                    score = info.GetStudyPoint(obj.level);
                    // Levels with a negative up_next are never queued to rise. Likewise, levels
                    // with a negative down_next are never queued to drop.
                    if (obj.up_next >= 0 && score >= obj.up_limit)
                    {
                        skill = StudentSkill.None;
                        // Stops at the first skill with students. If None has no students but the
                        // next skill has 2, that skill is recorded, and one student per level
                        // moves per event.
                        while (skill <= StudentSkill.RoundC)
                        {
                            if (info.GetLevelSkill(obj.level, skill) > 0)
                            {
                                item = new Hashtable();
                                item["grade"] = i;
                                item["level"] = obj.level;
                                item["skill"] = (int)skill;
                                up_items.Add(item);
                                break;
                            }
                            ++skill;
                        }
                    }
                    else if (obj.down_next >= 0 && score <= obj.down_limit)
                    {
                        skill = StudentSkill.None;
                        while (skill <= StudentSkill.RoundC)
                        {
                            if (info.GetLevelSkill(obj.level, skill) > 0)
                            {
                                item = new Hashtable();
                                item["grade"] = i;
                                item["level"] = obj.level;
                                item["skill"] = (int)skill;
                                down_items.Add(item);
                                break;
                            }
                            ++skill;
                        }
                    }
                }
            }

            // Rises win over drops. Drops found in the same call are queued only when no rise was
            // found.
            if (up_items.Count > 0)
            {
                EventInfo up = this._event_manager.AllocEvent();
                up._name = "StudyUpWork";
                up._args["info"] = up_items;
                this._event_manager.AppendEvent(up);
                return true;
            }

            if (down_items.Count > 0)
            {
                EventInfo down = this._event_manager.AllocEvent();
                down._name = "StudyDownWork";
                down._args["info"] = down_items;
                this._event_manager.AppendEvent(down);
                return true;
            }

            return false;
        }

        /// <summary>
        /// For each grade and configured skill, checks whether the skill point has reached
        /// point_limit while fewer than count_limit students hold the skill. If so, it picks a
        /// level by weight among levels whose skill_down to skill_up range contains the skill id
        /// and that still have no-skill students. One of those students then gains the skill. It
        /// returns true after the first conversion.
        /// </summary>
        protected virtual bool CalcSkillGrow()
        {
            GradeInfo info = null;
            int total = 0;
            int where = 0;
            List<StudentLevel> target_levels = new List<StudentLevel>();
            for (int i = 1; i <= 3; i++)
            {
                info = this._school_info.StudentInfo.GetGradeInfo(i, false);
                if (info == null)
                {
                    continue;
                }

                foreach (StudentSkinfo items in ConfManager.Instance.StudentSkinfos.Values)
                {
                    if (info.GetSkillPoint(items.id) < items.point_limit)
                    {
                        continue;
                    }
                    if (info.GetSkillCount((StudentSkill)items.id) >= items.count_limit)
                    {
                        continue;
                    }

                    target_levels.Clear();
                    total = 0;
                    foreach (StudentLevel obj in ConfManager.Instance.StudentLevels.Values)
                    {
                        // A level qualifies only if its skill range contains the id and it has at
                        // least one student with no skill to convert.
                        if (obj.skill_down <= items.id && obj.skill_up >= items.id 
                            && info.GetLevelSkill(obj.level, StudentSkill.None) > 0)
                        {
                            total += obj.skill_weight;
                            target_levels.Add(obj);
                        }
                    }
                    // A total of zero means no level qualifies, or every qualifying weight is
                    // zero, so this skill is skipped.
                    if (total == 0)
                    {
                        continue;
                    }

                    where = ConfManager.Instance.Random(0, total);
                    // Walks the weights to find the level the draw falls in. With weights 2, 3 and
                    // 5, a draw of 4 is not below 2, drops to 2, and then lands in the second
                    // level.
                    foreach (StudentLevel obj in target_levels)
                    {
                        if (where < obj.skill_weight)
                        {
                            // Spends exactly point_limit, so any skill points above it carry over.
                            info.UpdSkillPoint(items.id, -items.point_limit);
                            info.ChangeStudent(obj.level, StudentSkill.None, (StudentSkill)items.id, 1);
                            return true;
                        }
                        where -= obj.skill_weight;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Queues FirstTeachStart on start. On stop, it generates scores with CurrentYear - 1, 1 and
    /// EndTerm before queuing FirstTeachStop.
    /// </summary>
    public class FirstTeachTrigger : TeachTrigger
    {
        public FirstTeachTrigger(SchoolInfo school, IEventManager manager) :
            base(school, manager)
        {
        }

        protected override void OnStart()
        {
            EventInfo info = this._event_manager.AllocEvent();
            info._name = "FirstTeachStart";
            this._event_manager.AppendEvent(info);
        }

        protected override void OnStop()
        {
            // Scores are generated before the stop event is queued, so they exist before its
            // handler opens the score panel.
            this._school_info.StudentInfo.GenerateScore(
                this._school_info.TimeManager.CurrentYear - 1, 1, ScoreType.EndTerm);

            EventInfo info = this._event_manager.AllocEvent();
            info._name = "FirstTeachStop";
            this._event_manager.AppendEvent(info);
        }
    }

    /// <summary>
    /// Queues SecondTeachStart on start. On stop, it generates scores with CurrentYear - 1, 2 and
    /// EndTerm before queuing SecondTeachStop.
    /// </summary>
    public class SecondTeachTrigger : TeachTrigger
    {
        public SecondTeachTrigger(SchoolInfo school, IEventManager manager) :
            base(school, manager)
        {
        }

        protected override void OnStart()
        {
            EventInfo info = this._event_manager.AllocEvent();
            info._name = "SecondTeachStart";
            this._event_manager.AppendEvent(info);
        }

        protected override void OnStop()
        {
            // Scores are generated before the stop event is queued, so they exist before its
            // handler opens the score panel.
            this._school_info.StudentInfo.GenerateScore(
                this._school_info.TimeManager.CurrentYear - 1, 2, ScoreType.EndTerm);

            EventInfo info = this._event_manager.AllocEvent();
            info._name = "SecondTeachStop";
            this._event_manager.AppendEvent(info);
        }
    }
}
