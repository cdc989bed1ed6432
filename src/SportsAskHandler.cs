using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    /// <summary>
    /// Asks whether a sports meeting is held: the left button declines and the right one accepts,
    /// which the hold trigger reads next month through SportsFlag.
    /// </summary>
    public class SportsAskHandler : CommonHandler
    {
        public SportsAskHandler(GameObject panel, SchoolInfo school, IEventManager manager, string name) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs[name];
        }

        protected override void OnHandle(EventInfo info)
        {
            this._popup_control.SetTitle(this._popup_msg.title);
            this._popup_control.SetContent(this._popup_msg.content);
            this._popup_control.SetButton(PopupButton.Left, this._popup_msg.left, new UnityAction(OnClick));
            this._popup_control.SetButton(PopupButton.Right, this._popup_msg.right, new UnityAction(OnAcceptClick));
        }

        protected override void OnClick()
        {
            this._school_info.ActivityInfo.SportsFlag = false;
            this.Finish();
        }

        protected void OnAcceptClick()
        {
            this._school_info.ActivityInfo.SportsFlag = true;
            this.Finish();
        }
    }

    /// <summary>
    /// The sports meeting held; it only shows its popup.
    /// </summary>
    public class SportsHoldHandler : CommonHandler
    {
        public SportsHoldHandler(GameObject panel, SchoolInfo school, IEventManager manager, string name) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs[name];
        }
    }
}
