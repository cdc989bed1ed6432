namespace HeadMaster.Data
{
    /// <summary>
    /// Activities: whether the next sports meeting is held, and the public cost spent so far.
    /// </summary>
    public class ActivityInfo
    {
        public bool SportsFlag { get; set; }

        public int _public_cost;

        public void AddPublicCost(int cost)
        {
            this._public_cost += cost;
        }
    }
}
