/*
 * Handler for the DoFight2Work event that only picks its popup text from the configured messages.
 * Everything else is inherited from CommonHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class DoFight2WorkHandler : CommonHandler
    {
        public DoFight2WorkHandler(GameObject panel, SchoolInfo school, IEventManager manager) :
            base(panel, school, manager)
        {
            this._popup_msg = ConfManager.Instance.PopupMsgs["DoFight2Work"];
        }
    }
}
