using System.Collections.Generic;

using HeadMaster.Base;

namespace HeadMaster.Data
{
    /// <summary>
    /// The game's calendar: one turn is one month, and January starts a new year. Each turn runs
    /// the triggers whose months hold the new month.
    /// </summary>
    public class TimeManager
    {
        public int CurrentYear { get; set; }
        public int CurrentMonth { get; set; }

        private List<TriggerSpan> _triggers = new List<TriggerSpan>();

        /// <summary>
        /// Runs the trigger from start_month to stop_month; a span may wrap past December.
        /// </summary>
        public void AddTrigger(int start_month, int stop_month, CommonTrigger trigger)
        {
            TriggerSpan span = new TriggerSpan();
            span._start_month = start_month;
            span._stop_month = stop_month;
            span._trigger = trigger;
            this._triggers.Add(span);
        }

        public void NextTurn()
        {
            this.CurrentMonth += 1;
            if (this.CurrentMonth > 12)
            {
                this.CurrentMonth = 1;
                this.CurrentYear += 1;
            }

            int month = this.CurrentMonth;
            foreach (TriggerSpan span in this._triggers)
            {
                bool inside = span._start_month <= span._stop_month
                    ? span._start_month <= month && month <= span._stop_month
                    : span._start_month <= month || month <= span._stop_month;
                if (!inside)
                {
                    continue;
                }
                if (month == span._start_month)
                {
                    span._trigger.Start();
                }
                span._trigger.Work();
                if (month == span._stop_month)
                {
                    span._trigger.Stop();
                }
            }
        }

        private class TriggerSpan
        {
            public int _start_month;
            public int _stop_month;
            public CommonTrigger _trigger;
        }
    }
}
