/*
 * Opens the first term. OnHandle counts students over grades 0, 1 and 2, works out their tuition
 * and counts teachers by level, then fills the popup. Clicking shows the course panel. When the
 * panel calls back, the tuition is added to the school's money, teaching starts with true, and the
 * event finishes. _total_charge carries the tuition from OnHandle to Callback, so OnHandle must
 * run before the click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class FirstTeachStartHandler : CommonHandler
    {
        protected CourseControl _course_control;

        /// <summary>
        /// Tuition summed in OnHandle and paid out in Callback.
        /// </summary>
        private int _total_charge;

        public FirstTeachStartHandler(GameObject panel, SchoolInfo school, IEventManager manager, GameObject course_panel) :
            base(panel, school, manager)
        {
            this._total_charge = 0;

            this._popup_msg = ConfManager.Instance.PopupMsgs["FirstTeachStart"];
            this._course_control = course_panel.GetComponent<CourseControl>();
        }

        protected override void OnHandle(EventInfo info)
        {
            int charge;
            int scount;
            int acount;

            // Grade 0 is counted first and also shown on its own as grade1_count, beside the
            // all-grades total.
            int grade1_count = CalcCharge(0, out charge, out scount, out acount);
            int total_count = grade1_count;
            int total_scount = scount;
            int total_acount = acount;
            // Assigned rather than added, so each OnHandle call starts the tuition total afresh.
            this._total_charge = charge;

            total_count += CalcCharge(1, out charge, out scount, out acount);
            this._total_charge += charge;
            total_scount += scount;
            total_acount += acount;

            total_count += CalcCharge(2, out charge, out scount, out acount);
            this._total_charge += charge;
            total_scount += scount;
            total_acount += acount;

            int tch_total = this._school_info.TeacherInfo.TotalCount;
            int tch_level1 = this._school_info.TeacherInfo.LevelCount(ConfManager.Instance.SchoolParams["TeacherSLevel"]);
            int tch_level2 = this._school_info.TeacherInfo.LevelCount(ConfManager.Instance.SchoolParams["TeacherALevel"]);

            // The popup labels the school year CurrentYear to CurrentYear + 1.
            int this_year = this._school_info.TimeManager.CurrentYear;
            int next_year = this_year + 1;

            this._popup_control.SetTitle(this._popup_msg.title);
            this._popup_control.SetContent(string.Format(this._popup_msg.content,
                this_year, next_year,
                grade1_count, total_count, 
                tch_total,
                ConfManager.Instance.StudentLevels[ConfManager.Instance.SchoolParams["StudentSLevel"]].name, total_scount,
                ConfManager.Instance.StudentLevels[ConfManager.Instance.SchoolParams["StudentALevel"]].name, total_acount,
                ConfManager.Instance.TeacherLevels[ConfManager.Instance.SchoolParams["TeacherSLevel"]].name, tch_level1,
                ConfManager.Instance.TeacherLevels[ConfManager.Instance.SchoolParams["TeacherALevel"]].name, tch_level2,
                this._total_charge));
            this._popup_control.SetButton(PopupButton.Middle, this._popup_msg.middle, new UnityAction(OnClick));
        }

        protected override void OnClick()
        {
            // Finishing is deferred to Callback, so the event stays open while the course panel is
            // shown.
            this._course_control.Show(new UnityAction(Callback));
        }

        protected virtual void Callback()
        {
            // Money is added before TeachStart and Finish, using the total stored by the last
            // OnHandle.
            this._school_info.IncreaseMoney(this._total_charge);
            this._school_info.TeachStart(true);
            this.Finish();
        }

        /// <summary>
        /// Returns the grade's student count over all configured levels. Its out values give the
        /// tuition and the S-level and A-level counts. A grade with no info yields zero for
        /// everything.
        /// </summary>
        private int CalcCharge(int grade, out int charge, out int scount, out int acount)
        {
            charge = 0;
            scount = 0;
            acount = 0;

            GradeInfo info = this._school_info.StudentInfo.GetGradeInfo(grade, false);
            if (info == null)
            {
                return 0;
            }
            int count = 0;
            int total = 0;
            foreach (StudentLevel items in ConfManager.Instance.StudentLevels.Values)
            {
                count = info.GetLevelCount(items.level);
                total += count;
                // Multiplication comes before the integer division, so truncation happens once per
                // level. For example, 3 students × 333 × 50 = 49950, and 49950 / 100 = 499.
                charge += count * this._school_info.EnrollInfo.EnrollCharge * items.charge_radio / 100;
            }
            // The S and A counts are a subset of total and are read separately for display.
            scount = info.GetLevelCount(ConfManager.Instance.SchoolParams["StudentSLevel"]);
            acount = info.GetLevelCount(ConfManager.Instance.SchoolParams["StudentALevel"]);
            return total;
        }
    }
}
