/*
 * Opens the second term with a popup covering students in grades 1, 2 and 3 and teachers by level,
 * labeled last year to this year. Clicking shows the course panel. When the panel calls back,
 * teaching starts with false and the event finishes. Unlike the first-term start, no tuition is
 * computed or charged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class SecondTeachStartHandler : CommonHandler
    {
        protected CourseControl _course_control;

        public SecondTeachStartHandler(GameObject panel, SchoolInfo school, IEventManager manager, GameObject course_panel) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs["SecondTeachStart"];
            this._course_control = course_panel.GetComponent<CourseControl>();
        }

        protected override void OnHandle(EventInfo info)
        {
            int scount;
            int acount;

            // Grades 1 through 3 are summed, each contributing its total and its S and A counts.
            int total_count = CalcCount(1, out scount, out acount);
            int total_scount = scount;
            int total_acount = acount;

            total_count += CalcCount(2, out scount, out acount);
            total_scount += scount;
            total_acount += acount;

            total_count += CalcCount(3, out scount, out acount);
            total_scount += scount;
            total_acount += acount;

            int tch_total = this._school_info.TeacherInfo.TotalCount;
            int tch_level1 = this._school_info.TeacherInfo.LevelCount(ConfManager.Instance.SchoolParams["TeacherSLevel"]);
            int tch_level2 = this._school_info.TeacherInfo.LevelCount(ConfManager.Instance.SchoolParams["TeacherALevel"]);

            int this_year = this._school_info.TimeManager.CurrentYear;
            // The popup labels the school year CurrentYear - 1 to CurrentYear.
            int last_year = this_year - 1;

            this._popup_control.SetTitle(this._popup_msg.title);
            this._popup_control.SetContent(string.Format(this._popup_msg.content,
                last_year, this_year,
                total_count,
                tch_total,
                ConfManager.Instance.StudentLevels[ConfManager.Instance.SchoolParams["StudentSLevel"]].name, total_scount,
                ConfManager.Instance.StudentLevels[ConfManager.Instance.SchoolParams["StudentALevel"]].name, total_acount,
                ConfManager.Instance.TeacherLevels[ConfManager.Instance.SchoolParams["TeacherSLevel"]].name, tch_level1,
                ConfManager.Instance.TeacherLevels[ConfManager.Instance.SchoolParams["TeacherALevel"]].name, tch_level2));
            this._popup_control.SetButton(PopupButton.Middle, this._popup_msg.middle, new UnityAction(OnClick));
        }

        protected override void OnClick()
        {
            // Finishing is deferred until the course panel calls back.
            this._course_control.Show(new UnityAction(Callback));
        }

        protected virtual void Callback()
        {
            this._school_info.TeachStart(false);
            this.Finish();
        }

        /// <summary>
        /// Returns the grade's TotalCount directly and fills the S and A counts through out values.
        /// A grade with no info yields zero for all three.
        /// </summary>
        private int CalcCount(int grade, out int scount, out int acount)
        {
            scount = 0;
            acount = 0;

            GradeInfo info = this._school_info.StudentInfo.GetGradeInfo(grade, false);
            if (info == null)
            {
                return 0;
            }
            scount = info.GetLevelCount(ConfManager.Instance.SchoolParams["StudentSLevel"]);
            acount = info.GetLevelCount(ConfManager.Instance.SchoolParams["StudentALevel"]);
            return info.TotalCount;
        }
    }
}
