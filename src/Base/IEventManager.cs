namespace HeadMaster.Base
{
    /// <summary>
    /// Where triggers raise events and handlers finish them.
    /// </summary>
    public interface IEventManager
    {
        EventInfo AllocEvent();

        void AppendEvent(EventInfo info);

        void FinishEvent(EventInfo info);
    }
}
