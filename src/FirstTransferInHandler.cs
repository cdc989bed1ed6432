/*
 * Offers incoming transfer students. The event args hold grade, fees, count and a level-to-count
 * table encoded as a Hashtable. OnHandle decodes that table to show the S and A level counts next
 * to the fees. The left button declines and the right button accepts. Both paths call TransferStat
 * and finish. Accepting also adds the fees to the school's money and appends each level's students
 * to the grade with no skill.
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
    public class FirstTransferInHandler : CommonHandler
    {
        public FirstTransferInHandler(GameObject panel, SchoolInfo school, IEventManager manager) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs["FirstTransferIn"];
        }

        protected override void OnHandle(EventInfo info)
        {
            int grade = int.Parse(info._args["grade"].ToString());
            int fees = int.Parse(info._args["fees"].ToString());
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
                ConfManager.Instance.StudentLevels[type2].name, type2_count,
                fees));
            this._popup_control.SetButton(PopupButton.Left, this._popup_msg.left, new UnityAction(OnClick));
            this._popup_control.SetButton(PopupButton.Right, this._popup_msg.right, new UnityAction(OnEnrollClick));
        }

        protected override void OnClick()
        {
            // Declining still records the transfer through TransferStat, but no money or students
            // change.
            this._school_info.EnrollInfo.TransferStat();
            this.Finish();
        }

        /// <summary>
        /// Parses the args again from _event_info instead of reusing anything from OnHandle, so
        /// nothing needs to persist between the two calls.
        /// </summary>
        protected void OnEnrollClick()
        {
            int grade = int.Parse(this._event_info._args["grade"].ToString());
            int fees = int.Parse(this._event_info._args["fees"].ToString());
            Dictionary<int, int> infos = HashCodeTool.Decode(this._event_info._args["info"] as Hashtable);

            this._school_info.IncreaseMoney(fees);
            this._school_info.EnrollInfo.TransferStat();
            // Each pair maps a level to a count, and that many students of the level join the
            // grade.
            foreach (KeyValuePair<int, int> pair in infos)
            {
                this._school_info.StudentInfo.AppendStudent(grade, pair.Key, StudentSkill.None, pair.Value);
            }

            this.Finish();
        }
    }
}
