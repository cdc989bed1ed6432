/*
 * Drives event handlers and triggers through the Game harness and checks what they change in the
 * school: transfer popups, the sports ask and hold pair over two turns, and a trigger whose month
 * span wraps past the year end. Each test builds a fresh Game or SchoolInfo and registers handlers
 * under the names of the events it raises. It then alternates Next, which opens the next queued
 * event, with Click, which presses a visible button by its 1-based position. The trigger tests set
 * CurrentMonth and call NextTurn so that the TimeManager decides which trigger runs.
 */
using System.Collections;
using System.Collections.Generic;

using Xunit;

using HeadMaster.Base;
using HeadMaster.Data;
using HeadMaster.Event;

namespace HeadMaster.Tests
{
    public class EventTests
    {
        /// <summary>
        /// Builds the argument table for a transfer event. The grade is fixed at 1, and info maps a
        /// level number to a student count: with info {1:1, 2:2}, the popup text gives the two
        /// counts in that order.
        /// </summary>
        private static Hashtable Transfer(int count, int fees, Hashtable info)
        {
            Hashtable args = new Hashtable();
            args["grade"] = 1;
            args["count"] = count;
            args["fees"] = fees;
            args["info"] = info;
            return args;
        }

        [Fact]
        public void TransferInIsOnlyCountedWhenDeclinedAndEnrolledWithItsFees()
        {
            Game game = new Game();
            game._manager.AddHandler("FirstTransferIn", new FirstTransferInHandler(game._scene._popup_panel, game._school, game._manager));
            Hashtable info = new Hashtable();
            info[1] = 1;
            info[2] = 2;
            // Two identical events are queued so that the same arguments show both outcomes: the
            // first is declined and the second is accepted.
            game.Raise("FirstTransferIn", Transfer(3, 900, info));
            game.Raise("FirstTransferIn", Transfer(3, 900, info));

            // Grade key 1 appears one higher in the popup text, and the fee of 900 is taken
            // straight from the args.
            Assert.Equal("学生转入\n有3名学生希望转入2年级，其中S级1人，A级2人，可收学费900元。\n", game.Next());
            // Button 1 declines. The transfer is still counted, but Money stays 0 and
            // GetGradeInfo(1, false) still returns null.
            Assert.Null(game.Click(1));
            Assert.Equal(1, game._school.EnrollInfo._transfer_count);
            Assert.Equal(0, game._school.Money);
            Assert.Null(game._school.StudentInfo.GetGradeInfo(1, false));

            game.Next();
            // Button 2 accepts. The count rises to 2, the 900 fee is added to Money, and all 3
            // students land in grade 1 with skill None.
            Assert.Null(game.Click(2));
            Assert.Equal(2, game._school.EnrollInfo._transfer_count);
            Assert.Equal(900, game._school.Money);
            Assert.Equal(3, game._school.StudentInfo.GetGradeInfo(1, false).GetSkillCount(StudentSkill.None));
        }

        [Fact]
        public void TransferOutRemovesTheStudents()
        {
            Game game = new Game();
            game._manager.AddHandler("FirstTransferOut", new FirstTransferOutHandler(game._scene._popup_panel, game._school, game._manager));
            // Grade 1 starts with three level-2 students, so the transfer out of two can be
            // checked by subtraction.
            game._school.StudentInfo.AppendStudent(1, 2, StudentSkill.None, 3);
            Hashtable info = new Hashtable();
            info[2] = 2;
            game.Raise("FirstTransferOut", Transfer(2, 0, info));

            Assert.Equal("学生转出\n有2名学生从2年级转出，其中S级0人，A级2人。\n", game.Next());
            // The single button closes the popup; 3 - 2 leaves 1 level-2 student, and the transfer
            // count still rises to 1.
            Assert.Null(game.Click(1));
            Assert.Equal(1, game._school.StudentInfo.GetGradeInfo(1, false).GetLevelCount(2));
            Assert.Equal(1, game._school.EnrollInfo._transfer_count);
        }

        [Fact]
        public void SportsMeetingIsHeldOnlyWhenAccepted()
        {
            Game game = new Game();
            foreach (string season in new string[] { "Spring", "Autumn" })
            {
                // Handlers are named season plus suffix. The same string keys both the event the
                // triggers raise and the PopupMsgs entry that the handler reads.
                game._manager.AddHandler(season + "SportsAsk", new SportsAskHandler(
                    game._scene._popup_panel, game._school, game._manager, season + "SportsAsk"));
                game._manager.AddHandler(season + "SportsHold", new SportsHoldHandler(
                    game._scene._popup_panel, game._school, game._manager, season + "SportsHold"));
            }
            TimeManager time = game._school.TimeManager;
            // Each sports trigger spans one month: the asks run in months 4 and 10, the holds in 5
            // and 11.
            time.AddTrigger(4, 4, new SpringSportsAskTrigger(game._school, game._manager));
            time.AddTrigger(5, 5, new SpringSportsHoldTrigger(game._school, game._manager));
            time.AddTrigger(10, 10, new AutumnSportsAskTrigger(game._school, game._manager));
            time.AddTrigger(11, 11, new AutumnSportsHoldTrigger(game._school, game._manager));

            // From month 9, NextTurn steps into month 10, where the autumn ask fires.
            time.CurrentMonth = 9;
            game._school.NextTurn();
            Assert.Equal("秋季运动会\n下个月是否举办秋季运动会？\n", game.Next());
            // Button 2 accepts and sets SportsFlag to true, so the turn into month 11 queues the
            // hold popup.
            Assert.Null(game.Click(2));
            game._school.NextTurn();
            Assert.Equal("秋季运动会\n秋季运动会举行了，学生们踊跃参加。\n", game.Next());
            Assert.Null(game.Click(1));

            time.CurrentMonth = 3;
            game._school.NextTurn();
            Assert.StartsWith("春季运动会\n下个月", game.Next());
            // Button 1 declines the spring meeting, so the turn into month 5 queues nothing and
            // Update returns false.
            Assert.Null(game.Click(1));
            game._school.NextTurn();
            Assert.False(game._manager.Update());
        }

        /// <summary>
        /// Records each lifecycle call together with the month it ran in, so the test can compare
        /// order and span as a single list.
        /// </summary>
        private class RecordTrigger : CommonTrigger
        {
            public List<string> _calls = new List<string>();

            public RecordTrigger(SchoolInfo school) :
                base(school, null)
            {
            }

            protected override void OnStart()
            {
                this._calls.Add("Start" + this._school_info.TimeManager.CurrentMonth);
            }

            protected override void OnWork()
            {
                this._calls.Add("Work" + this._school_info.TimeManager.CurrentMonth);
            }

            protected override void OnStop()
            {
                this._calls.Add("Stop" + this._school_info.TimeManager.CurrentMonth);
            }
        }

        [Fact]
        public void TriggerSpanWrapsPastDecemberAndWorksOnlyWhileTeaching()
        {
            SchoolInfo school = new SchoolInfo();
            school.TimeManager.CurrentYear = 2026;
            school.TimeManager.CurrentMonth = 9;
            RecordTrigger trigger = new RecordTrigger(school);
            // A span from 11 to 2 crosses the year end.
            school.TimeManager.AddTrigger(11, 2, trigger);

            // Two turns go from month 9 through 10 to 11. Before TeachStart, the turn into month
            // 11 records Start but no Work.
            school.NextTurn();
            school.NextTurn();
            school.TeachStart(false);
            // Five turns reach months 12, 1, 2, 3 and 4. The expected list has Work only inside
            // the span, Stop recorded while the month is still 2, and nothing for months 3 or 4;
            // the year rises by one when the months pass December.
            for (int i = 0; i < 5; i++)
            {
                school.NextTurn();
            }
            Assert.Equal(new string[] { "Start11", "Work12", "Work1", "Work2", "Stop2" }, trigger._calls);
            Assert.Equal(2027, school.TimeManager.CurrentYear);
        }
    }
}
