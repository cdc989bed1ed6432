/*
 * Drives one event through the popup: Handle records the event, turns the panel on with all
 * buttons hidden, then lets OnHandle fill it; the default fills title, content and a middle button
 * whose click finishes the event. Finish hides the popup and hands the event back to the manager,
 * which lets the manager's Update open the next waiting one.
 */
using UnityEngine;
using UnityEngine.Events;

using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Base
{
    /// <summary>
    /// Shows one event in the popup and applies the player's button; by default the popup's
    /// text with one middle button that finishes the event.
    /// </summary>
    public abstract class CommonHandler
    {
        protected PopupControl _popup_control;
        protected PopupMsg _popup_msg;
        protected EventInfo _event_info;
        protected SchoolInfo _school_info;
        protected IEventManager _event_manager;

        public CommonHandler(GameObject panel, SchoolInfo school, IEventManager manager)
        {
            this._popup_control = panel.GetComponent<PopupControl>();
            this._school_info = school;
            this._event_manager = manager;
        }

        public void Handle(EventInfo info)
        {
            this._event_info = info;
            // Show hides every button, so it must come before OnHandle, whose SetButton calls turn
            // the used buttons back on.
            this._popup_control.Show();
            this.OnHandle(info);
        }

        protected virtual void OnHandle(EventInfo info)
        {
            this._popup_control.SetTitle(this._popup_msg.title);
            this._popup_control.SetContent(this._popup_msg.content);
            this._popup_control.SetButton(PopupButton.Middle, this._popup_msg.middle, new UnityAction(OnClick));
        }

        protected virtual void OnClick()
        {
            this.Finish();
        }

        protected void Finish()
        {
            this._popup_control.Hide();
            this._event_manager.FinishEvent(this._event_info);
        }
    }
}
