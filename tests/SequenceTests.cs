/*
 * Tests Sequence's queue and ExerciseData scoring. Most tests use a three-task sequence: two Word
 * tasks worth 1 and 2, and one Excel task worth 3. The assembly attribute turns off parallel runs
 * for every test class, because checks stamp the static AppLogic.sequenceTime and AppLogicTests
 * change shared static data.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TKCApp.Tests
{
    public class SequenceTests
    {
        private static Sequence NewSequence()
        {
            return new Sequence()
            {
                requirements = new Sequence.Requirement[] {
                    new Sequence.Requirement("a", 1, AppType.Word),
                    new Sequence.Requirement("b", 2, AppType.Word),
                    new Sequence.Requirement("c", 3, AppType.Excel)
                }
            };
        }

        [Fact]
        public void SequentialCheckCompletesOnlyAfterThePreviousTask()
        {
            var seq = NewSequence();

            // A failed check keeps the queue on task 0, so a later check with the third flag set
            // fails. After ResetQueue and a passing first check, the same call succeeds. On a
            // fresh sequence it succeeds at once, since task 0 has no task before it.
            seq.Check(false);
            Assert.False(seq.Check(true, true, true));

            seq.ResetQueue();
            seq.Check(true);
            Assert.True(seq.Check(true, true, true));

            Assert.True(NewSequence().Check(true, true, true));
        }

        [Fact]
        public void CompletedTaskStaysCompletedAndItsTimeIsStampedOnce()
        {
            var seq = NewSequence();
            AppLogic.sequenceTime = new System.TimeSpan(0, 1, 5);
            // Task 0 is stamped "01:05" here.
            seq.Check(true);

            AppLogic.sequenceTime = new System.TimeSpan(0, 3, 0);
            seq.ResetQueue();
            // A done task keeps reporting completed even when its check fails, and its first stamp
            // is not overwritten. Only after Clear does a new pass stamp the current "03:00".
            Assert.True(seq.Check(false));
            Assert.Equal("01:05", seq.requirements[0].finishTime);

            seq.Clear();
            seq.ResetQueue();
            seq.Check(true);
            Assert.Equal("03:00", seq.requirements[0].finishTime);
            // The time is reset by hand because this class has no Dispose.
            AppLogic.sequenceTime = System.TimeSpan.Zero;
        }

        [Fact]
        public void CheckWithExplicitIdDoesNotMoveTheQueue()
        {
            var seq = NewSequence();

            // With an explicit id only that task is marked, and Current stays 0.
            seq.Check(true, true, false, 2);

            Assert.Equal(0, seq.Current);
            Assert.True(seq.requirements[2].completed);
            Assert.False(seq.requirements[0].completed);
        }

        [Fact]
        public void AddUpScoreSumsEachSectionsTasks()
        {
            var data = new ExerciseData();
            var sections = new ExerciseData.BaseData[] { data.Word, data.Excel };
            var seq = NewSequence();
            seq.requirements[1].completed = true;
            seq.requirements[2].completed = true;

            // Word gets score 2 (only b) out of 1 + 2 = 3, and Excel gets 3 of 3. Outlook is not
            // among the passed sections, so its maximum stays 0.
            foreach (var req in seq.requirements)
                data.AddUpScore(req, sections);

            Assert.Equal(2, data.Word.score);
            Assert.Equal(3, data.Word.maxScore);
            Assert.Equal(3, data.Excel.score);
            Assert.Equal(3, data.Excel.maxScore);
            Assert.Equal(0, data.Outlook.maxScore);
        }

        [Fact]
        public void HasActiveStageOnlyWhenAStageIsActive()
        {
            var outlook = new ExerciseData().Outlook;
            // Stage 0 is marked finished and then active, which still gives no active stage;
            // making stage 1 active does.
            outlook.SetFinishedStage(0);
            outlook.SetActiveStage(0);
            Assert.False(outlook.HasActiveStage());

            outlook.SetActiveStage(1);
            Assert.True(outlook.HasActiveStage());
        }
    }
}
