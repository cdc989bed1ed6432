using System.Collections;

namespace HeadMaster.Base
{
    /// <summary>
    /// One raised event: its name picks the handler, its args carry the details.
    /// </summary>
    public class EventInfo
    {
        public string _name;
        public Hashtable _args = new Hashtable();
    }
}
