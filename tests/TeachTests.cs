/*
 * Checks what FirstTeachTrigger.Work does to a grade while teaching is on: skill growth against a
 * per-skill student limit and its point cost, skill going only to levels with weight, incidents
 * fired by emotion points with a wait between them, and study rises and drops that move students
 * between levels. Teaching builds a Game, starts teaching and creates grade 1. Each test then
 * seeds students and points, runs Work directly or through NextTurn, and answers any popup through
 * the Game harness.
 */
using System.Collections.Generic;

using Xunit;

using HeadMaster.Conf;
using HeadMaster.Data;
using HeadMaster.Event;

namespace HeadMaster.Tests
{
    public class TeachTests
    {
        /// <summary>
        /// GetGradeInfo(1, true) returns the grade that the tests then seed, and the out parameter
        /// hands it back together with the Game.
        /// </summary>
        private static Game Teaching(out GradeInfo grade)
        {
            Game game = new Game();
            game._school.TeachStart(false);
            grade = game._school.StudentInfo.GetGradeInfo(1, true);
            return game;
        }

        [Fact]
        public void SkillGrowsWithinItsCountLimitAndSpendsPointsOnlyOnAChange()
        {
            GradeInfo grade;
            Game game = Teaching(out grade);
            FirstTeachTrigger trigger = new FirstTeachTrigger(game._school, game._manager);
            // One student without skill sits beside two RoundC ones, which already fill skill 3's
            // slots. The first Work therefore changes nothing and keeps all 120 points.
            grade.AppendStudent(1, StudentSkill.None, 1);
            grade.AppendStudent(1, StudentSkill.RoundC, 2);
            grade.UpdSkillPoint(3, 120);

            // Skill 3 allows two students per grade.
            trigger.Work();
            Assert.Equal(1, grade.GetLevelSkill(1, StudentSkill.None));
            Assert.Equal(120, grade.GetSkillPoint(3));

            // Removing one RoundC student frees a slot. The None student then gains RoundC and 100
            // points are spent: 120 - 100 = 20.
            grade.RemoveStudent(1, StudentSkill.RoundC, 1);
            trigger.Work();
            Assert.Equal(0, grade.GetLevelSkill(1, StudentSkill.None));
            Assert.Equal(2, grade.GetLevelSkill(1, StudentSkill.RoundC));
            Assert.Equal(20, grade.GetSkillPoint(3));
            // Skill growth queues no popup, so Update finds nothing to open.
            Assert.False(game._manager.Update());
        }

        [Fact]
        public void SkillGoesOnlyToLevelsWithWeight()
        {
            // This changes the shared ConfManager level table. The finally block restores the
            // weight so that later tests see the original value even if an assertion throws.
            StudentLevel level_a = ConfManager.Instance.StudentLevels[2];
            int weight = level_a.skill_weight;
            level_a.skill_weight = 0;
            try
            {
                // Repeated twenty times, each on a new Game, only the level-3 student gains RoundA
                // and the zero-weight level-2 student stays None.
                for (int i = 0; i < 20; i++)
                {
                    GradeInfo grade;
                    Game game = Teaching(out grade);
                    grade.AppendStudent(2, StudentSkill.None, 1);
                    grade.AppendStudent(3, StudentSkill.None, 1);
                    grade.UpdSkillPoint(1, 50);
                    new FirstTeachTrigger(game._school, game._manager).Work();
                    Assert.Equal(1, grade.GetLevelSkill(3, StudentSkill.RoundA));
                    Assert.Equal(1, grade.GetLevelSkill(2, StudentSkill.None));
                }
            }
            finally
            {
                level_a.skill_weight = weight;
            }
        }

        [Fact]
        public void IncidentFiresThenCoolsDownAndInLoveAppliesItsChanges()
        {
            GradeInfo grade;
            Game game = Teaching(out grade);
            grade.AppendStudent(2, StudentSkill.None, 2);
            grade._emotn_point = 90;
            game._manager.AddHandler("InLoveWork", new InLoveWorkHandler(game._scene._popup_panel, game._school, game._manager));
            game._manager.AddHandler("CutClassWork", new CutClassWorkHandler(game._scene._popup_panel, game._school, game._manager));
            game._manager.AddHandler("DoFight1Work", new DoFight1WorkHandler(game._scene._popup_panel, game._school, game._manager));
            game._school.TimeManager.CurrentMonth = 2;
            // A 1-to-12 span keeps the trigger working on every turn from month 2 on.
            game._school.TimeManager.AddTrigger(1, 12, new FirstTeachTrigger(game._school, game._manager));

            // Every incident fires at 90 points and then waits 3 turns.
            List<string> titles = new List<string>();
            // Four turns give the InLove, CutClass and DoFight1 titles and then InLove again once
            // its wait has passed. Clicking button 1 closes each popup before the next turn.
            for (int i = 0; i < 4; i++)
            {
                game._school.NextTurn();
                titles.Add(game.Next().Split('\n')[0]);
                Assert.Null(game.Click(1));
            }
            Assert.Equal(new string[] { "早恋", "逃课", "打架", "早恋" }, titles);
            // The expected totals after the four incidents: public cost 400, level-2 study points
            // -40 and quality points -10.
            Assert.Equal(400, game._school.ActivityInfo._public_cost);
            Assert.Equal(-40, grade.GetStudyPoint(2));
            Assert.Equal(-10, grade._qualt_point);
        }

        [Fact]
        public void RisesComeBeforeDropsAndMoveOneStudentWithPointsCarried()
        {
            GradeInfo grade;
            Game game = Teaching(out grade);
            grade.AppendStudent(2, StudentSkill.RoundA, 1);
            grade.AppendStudent(3, StudentSkill.None, 2);
            // Level 2 has 130 study points and level 3 has -120, so a rise and a drop are both
            // pending, yet the first Work reports only the rise.
            grade.SetStudyPoint(2, 130);
            grade.SetStudyPoint(3, -120);
            game._manager.AddHandler("StudyUpWork", new StudyUpWorkHandler(game._scene._popup_panel, game._school, game._manager));
            game._manager.AddHandler("StudyDownWork", new StudyDownWorkHandler(game._scene._popup_panel, game._school, game._manager));
            FirstTeachTrigger trigger = new FirstTeachTrigger(game._school, game._manager);

            trigger.Work();
            Assert.Equal("学习进步\n本月1名A级学生上升到S级。\n", game.Next());
            Assert.Null(game.Click(1));
            // One A student moves up to level 1 and keeps its RoundA skill; 100 is taken off the
            // points, 130 - 100 = 30.
            Assert.Equal(1, grade.GetLevelSkill(1, StudentSkill.RoundA));
            Assert.Equal(0, grade.GetLevelCount(2));
            Assert.Equal(30, grade.GetStudyPoint(2));

            // The drop waits for the second Work. One level-3 student moves to level 4, and -120 +
            // 100 = -20.
            trigger.Work();
            Assert.Equal("学习退步\n本月1名B级学生下降到C级。\n", game.Next());
            Assert.Null(game.Click(1));
            Assert.Equal(1, grade.GetLevelCount(3));
            Assert.Equal(1, grade.GetLevelCount(4));
            Assert.Equal(-20, grade.GetStudyPoint(3));
        }
    }
}
