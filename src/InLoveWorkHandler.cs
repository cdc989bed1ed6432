/*
 * Handler for the InLoveWork emotion event. It sets its popup text from the configured messages
 * and keeps EmotionEvHandler's click effects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class InLoveWorkHandler : EmotionEvHandler
    {
        public InLoveWorkHandler(GameObject panel, SchoolInfo school, IEventManager manager) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs["InLoveWork"];
        }
    }
}
