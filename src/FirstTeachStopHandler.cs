/*
 * Closes the first term. The popup labels the school year, and clicking opens the score panel with
 * false. The panel's callback stops teaching and finishes the event. FirstTeachTrigger.OnStop
 * generates the end-term scores before it queues this event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class FirstTeachStopHandler : CommonHandler
    {
        protected ScoreControl _score_control;

        public FirstTeachStopHandler(GameObject panel, SchoolInfo school, IEventManager manager, GameObject score_panel) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs["FirstTeachStop"];
            this._score_control = score_panel.GetComponent<ScoreControl>();
        }

        protected override void OnHandle(EventInfo info)
        {
            // The current year closes the school year. For example, with CurrentYear 2 the popup
            // reads 1 to 2.
            int this_year = this._school_info.TimeManager.CurrentYear;
            // The popup labels the school year CurrentYear - 1 to CurrentYear.
            int last_year = this_year - 1;

            this._popup_control.SetTitle(this._popup_msg.title);
            this._popup_control.SetContent(string.Format(this._popup_msg.content, last_year, this_year));
            this._popup_control.SetButton(PopupButton.Middle, this._popup_msg.middle, new UnityAction(OnClick));
        }

        protected override void OnClick()
        {
            // Finish is passed through the panel's callback, so the event is not finished until
            // the score panel calls back.
            this._score_control.Show(false, new UnityAction(Callback));
        }

        protected virtual void Callback()
        {
            // TeachStop runs before Finish, so teaching has stopped by the time the next event is
            // handled.
            this._school_info.TeachStop();
            this.Finish();
        }
    }
}
