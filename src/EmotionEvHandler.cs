/*
 * Applies an emotion event when the player clicks. It reads the id and grade arguments that
 * TeachTrigger stored, looks up that id's configured effects, and charges the public cost. It then
 * shifts the grade's study and quality points before finishing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class EmotionEvHandler : CommonHandler
    {
        public EmotionEvHandler(GameObject panel, SchoolInfo school, IEventManager manager) :
            base(panel, school, manager)
        {
        }

        protected override void OnClick()
        {
            int id = int.Parse(this._event_info._args["id"].ToString());
            int grade = int.Parse(this._event_info._args["grade"].ToString());
            EmotionEinfo info = ConfManager.Instance.EmotionEinfos[id];

            this._school_info.ActivityInfo.AddPublicCost(info.pub_change);

            // TeachTrigger raises these events only for grades whose info was non-null, so the
            // stored grade is expected to resolve here.
            GradeInfo tmp_info = this._school_info.StudentInfo.GetGradeInfo(grade, false);
            tmp_info.UpdStudyPoint(info.std_change);
            tmp_info.UpdQualtPoint(info.qua_change);

            this.Finish();
        }
    }
}
