/*
 * Runs the term start and stop handlers end to end through the Game harness, and then through a
 * full GameControl start. NewSchool seeds grades 0 to 3, two teacher entries and a per-student
 * charge of 300. Each test registers a handler with the panel it opens and sets the month so that
 * NextTurn reaches an edge of the trigger's span. It then reads the popup and clicks through the
 * follow-up panel, asserting between clicks that Money and TeachFlag change only once the last
 * panel closes.
 */
using UnityEngine;
using Xunit;

using HeadMaster.Data;
using HeadMaster.Event;
using HeadMaster.Example;

namespace HeadMaster.Tests
{
    public class TermTests
    {
        /// <summary>
        /// Grade 0 holds three level-2 students, grade 1 two of level 3, grade 2 one RoundA student
        /// of level 1, and grade 3 one of level 4. Teacher keys 1 and 2 get counts 1 and 2.
        /// </summary>
        private static Game NewSchool()
        {
            Game game = new Game();
            StudentInfo students = game._school.StudentInfo;
            students.AppendStudent(0, 2, StudentSkill.None, 3);
            students.AppendStudent(1, 3, StudentSkill.None, 2);
            students.AppendStudent(2, 1, StudentSkill.RoundA, 1);
            students.AppendStudent(3, 4, StudentSkill.None, 1);
            game._school.TeacherInfo._teachers[1] = 1;
            game._school.TeacherInfo._teachers[2] = 2;
            game._school.EnrollInfo.EnrollCharge = 300;
            return game;
        }

        [Fact]
        public void FirstTermStartPaysFeesWhenTheCoursePanelCloses()
        {
            Game game = NewSchool();
            game._manager.AddHandler("FirstTeachStart", new FirstTeachStartHandler(
                game._scene._popup_panel, game._school, game._manager, game._scene._course_panel));
            // From month 8 the turn enters month 9, the first month of the 9-to-1 span, which
            // queues FirstTeachStart.
            game._school.TimeManager.CurrentMonth = 8;
            game._school.TimeManager.AddTrigger(9, 1, new FirstTeachTrigger(game._school, game._manager));
            game._school.NextTurn();

            // Fees: 3*300*80/100 + 2*300*100/100 + 1*300*50/100; grade 3 pays none.
            Assert.Equal("第一学期开学\n2026-2027学年第一学期开始了。新生3人，在校学生共6人，教师3人。" +
                "学生中S级1人，A级3人；教师中特级教师1人，高级教师2人。本学期学费共1470元。\n", game.Next());
            // Button 1 opens the course panel. While it is open no fee is paid and TeachFlag stays
            // false.
            Assert.Equal("课程安排\n", game.Click(1));
            Assert.Equal(0, game._school.Money);
            Assert.False(game._school.TeachFlag);

            // Closing the course panel pays the 1470 and starts teaching. Every grade moves up
            // one, so grade 0 is gone, the grade count drops from four to three, the three level-2
            // students now sit in grade 1 and the RoundA student in grade 3.
            Assert.Null(game.Click(1));
            Assert.Equal(1470, game._school.Money);
            Assert.True(game._school.TeachFlag);
            Assert.Null(game._school.StudentInfo.GetGradeInfo(0, false));
            Assert.Equal(3, game._school.StudentInfo._grades.Count);
            Assert.Equal(3, game._school.StudentInfo.GetGradeInfo(1, false).GetLevelCount(2));
            Assert.Equal(1, game._school.StudentInfo.GetGradeInfo(3, false).GetLevelSkill(1, StudentSkill.RoundA));
            Assert.False(game._manager.Update());
        }

        [Fact]
        public void FirstTermStopShowsTheScoresThenEndsTheTerm()
        {
            Game game = NewSchool();
            game._manager.AddHandler("FirstTeachStop", new FirstTeachStopHandler(
                game._scene._popup_panel, game._school, game._manager, game._scene._score_panel));
            // Teaching is already on. Month 12 turns into 1, the last month of the span, which
            // queues the stop.
            game._school.TeachStart(false);
            game._school.TimeManager.CurrentMonth = 12;
            game._school.TimeManager.AddTrigger(9, 1, new FirstTeachTrigger(game._school, game._manager));
            game._school.NextTurn();

            // The scores are made before the popup opens.
            Assert.Equal(3, game._school.StudentInfo._scores.Count);
            Assert.Equal("第一学期期末\n2026-2027学年第一学期结束了，请查看期末成绩。\n", game.Next());
            // Button 1 opens the score panel with one line per grade for grades 1 to 3, grade 0
            // left out. TeachFlag stays true until the panel closes.
            Assert.Equal("期末成绩\n2026年第1学期 1年级： B级2人\n2026年第1学期 2年级： S级1人\n" +
                "2026年第1学期 3年级： C级1人\n", game.Click(1));
            Assert.True(game._school.TeachFlag);
            Assert.Null(game.Click(1));
            Assert.False(game._school.TeachFlag);
        }

        [Fact]
        public void SecondTermStartsWithoutFeesAndStopsWithItsScores()
        {
            Game game = NewSchool();
            game._manager.AddHandler("SecondTeachStart", new SecondTeachStartHandler(
                game._scene._popup_panel, game._school, game._manager, game._scene._course_panel));
            game._manager.AddHandler("SecondTeachStop", new SecondTeachStopHandler(
                game._scene._popup_panel, game._school, game._manager, game._scene._score_panel));
            // The first term's scores, which the second term's panel leaves out.
            game._school.StudentInfo.GenerateScore(2026, 1, ScoreType.EndTerm);
            // Month 1 turns into 2, the start of the 2-to-7 span.
            game._school.TimeManager.CurrentYear = 2027;
            game._school.TimeManager.CurrentMonth = 1;
            game._school.TimeManager.AddTrigger(2, 7, new SecondTeachTrigger(game._school, game._manager));
            game._school.NextTurn();

            Assert.Equal("第二学期开学\n2026-2027学年第二学期开始了。在校学生共4人，教师3人。" +
                "学生中S级1人，A级0人；教师中特级教师1人，高级教师2人。\n", game.Next());
            // The first click opens the course panel and the second closes it. Unlike the first
            // term, no fee is paid and grade 0 keeps its 3 students, so the grades do not move.
            game.Click(1);
            Assert.Null(game.Click(1));
            Assert.True(game._school.TeachFlag);
            Assert.Equal(0, game._school.Money);
            Assert.Equal(3, game._school.StudentInfo.GetGradeInfo(0, false).TotalCount);

            // Month 6 turns into 7, the end of the span, which queues the stop. The score panel
            // begins with grade 1's second-term line and leaves out the first-term scores.
            game._school.TimeManager.CurrentMonth = 6;
            game._school.NextTurn();
            Assert.Equal("第二学期期末\n2026-2027学年第二学期结束了，请查看期末成绩。\n", game.Next());
            Assert.StartsWith("期末成绩\n2026年第2学期 1年级： B级2人", game.Click(1));
            Assert.Null(game.Click(1));
            Assert.False(game._school.TeachFlag);
        }

        [Fact]
        public void TheStartReachesSeptembersFirstTermPopup()
        {
            // GameControl is wired to the scene's panels the way the example host does it. Start
            // followed by two Update calls reaches the first-term start popup built from the
            // default setup.
            Scene scene = new Scene();
            GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
            control._popup_panel = scene._popup_panel;
            control._course_panel = scene._course_panel;
            control._score_panel = scene._score_panel;
            control.Start();
            control.Update();
            control.Update();

            Assert.Equal("第一学期开学\n2026-2027学年第一学期开始了。新生20人，在校学生共59人，教师15人。" +
                "学生中S级7人，A级16人；教师中特级教师2人，高级教师5人。本学期学费共16230元。\n",
                scene.Top(new System.Collections.Generic.List<UnityEngine.UI.Button>()));
        }
    }
}
