using HeadMaster.Data;

namespace HeadMaster.Base
{
    /// <summary>
    /// A step the TimeManager runs in its months: Start in the first, Work in each while OnCheck
    /// allows, Stop in the last.
    /// </summary>
    public abstract class CommonTrigger
    {
        protected SchoolInfo _school_info;
        protected IEventManager _event_manager;

        public CommonTrigger(SchoolInfo school, IEventManager manager)
        {
            this._school_info = school;
            this._event_manager = manager;
        }

        public void Start()
        {
            this.OnStart();
        }

        public void Work()
        {
            if (this.OnCheck())
            {
                this.OnWork();
            }
        }

        public void Stop()
        {
            this.OnStop();
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnWork()
        {
        }

        protected virtual void OnStop()
        {
        }

        /// <summary>
        /// By default a trigger works only while the school is teaching.
        /// </summary>
        protected virtual bool OnCheck()
        {
            return this._school_info.TeachFlag;
        }
    }
}
