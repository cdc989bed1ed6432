/*
 * Reports outgoing transfer students. The event args hold grade, count and an encoded
 * level-to-count table. OnHandle shows the S and A level counts using the same decoding as the
 * transfer-in handler. Its single button records the transfer through TransferStat, removes each
 * level's count of no-skill students from the grade, and finishes. The player has no way to
 * decline.
 */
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
    public class FirstTransferOutHandler : CommonHandler
    {
        public FirstTransferOutHandler(GameObject panel, SchoolInfo school, IEventManager manager) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs["FirstTransferOut"];
        }

        protected override void OnHandle(EventInfo info)
        {
            int grade = int.Parse(info._args["grade"].ToString());
            int count = int.Parse(info._args["count"].ToString());

            int type1 = ConfManager.Instance.SchoolParams["StudentSLevel"];
            int type2 = ConfManager.Instance.SchoolParams["StudentALevel"];

            Dictionary<int, int> infos = HashCodeTool.Decode(info._args["info"] as Hashtable);
            int type1_count = 0;
            // A level missing from the decoded table is shown as 0 students.
            if (infos.ContainsKey(type1))
            {
                type1_count = infos[type1];
            }
            int type2_count = 0;
            if (infos.ContainsKey(type2))
            {
                type2_count = infos[type2];
            }

            this._popup_control.SetTitle(this._popup_msg.title);
            this._popup_control.SetContent(string.Format(this._popup_msg.content,
                count,
                grade + 1,
                ConfManager.Instance.StudentLevels[type1].name, type1_count,
                ConfManager.Instance.StudentLevels[type2].name, type2_count));
            this._popup_control.SetButton(PopupButton.Middle, this._popup_msg.middle, new UnityAction(OnClick));
        }

        protected override void OnClick()
        {
            int grade = int.Parse(this._event_info._args["grade"].ToString());
            Dictionary<int, int> infos = HashCodeTool.Decode(this._event_info._args["info"] as Hashtable);
            
            this._school_info.EnrollInfo.TransferStat();
            foreach (KeyValuePair<int, int> pair in infos)
            {
                // Each pair maps a level to a count, and that many no-skill students of the level
                // are removed from the grade.
                this._school_info.StudentInfo.RemoveStudent(grade, pair.Key, StudentSkill.None, pair.Value);
            }

            this.Finish();
        }
    }
}
