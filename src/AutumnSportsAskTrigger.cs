/*
 * Two triggers queue autumn sports events through the event manager. The ask trigger allocates and
 * appends an AutumnSportsAsk event every time it works. The hold trigger appends AutumnSportsHold
 * only while the school's activity sports flag is set. Both return true from OnCheck, so neither
 * adds a check of its own.
 */
using HeadMaster.Base;
using HeadMaster.Conf;
using HeadMaster.Data;

namespace HeadMaster.Event
{
    public class AutumnSportsAskTrigger : CommonTrigger
    {
        public AutumnSportsAskTrigger(SchoolInfo school, IEventManager manager):
            base(school, manager)
        {
        }

        protected override void OnWork()
        {
            EventInfo info = this._event_manager.AllocEvent();
            info._name = "AutumnSportsAsk";
            this._event_manager.AppendEvent(info);
        }

        protected override bool OnCheck()
        {
            return true;
        }
    }

    public class AutumnSportsHoldTrigger : CommonTrigger
    {
        public AutumnSportsHoldTrigger(SchoolInfo school, IEventManager manager) :
            base(school, manager)
        {
        }

        protected override void OnWork()
        {
            // The flag is read each time the trigger works. While it is cleared, no event is
            // allocated or queued.
            if (!this._school_info.ActivityInfo.SportsFlag)
            {
                return;
            }
            EventInfo info = this._event_manager.AllocEvent();
            info._name = "AutumnSportsHold";
            this._event_manager.AppendEvent(info);
        }

        protected override bool OnCheck()
        {
            return true;
        }
    }
}
