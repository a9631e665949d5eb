/*
 * Tracks per-application progress and scoring for an exercise in five BaseData sections. Word has
 * three stages and Excel, Outlook, Browser and Explorer have two each. AddUpScore sends a
 * requirement to every section with a matching appType, and that section adds the requirement's
 * points to its totals. Stages are activated, finished and forced by index. A section counts as
 * completed either when FinalCheck finds no open requirement for its app in the current sequence,
 * or when Completed finds all its stages finished.
 */
namespace TKCApp
{
    public class ExerciseData
    {
        public BaseData Word = new BaseData(3, AppType.Word);
        public BaseData Excel = new BaseData(2, AppType.Excel);
        public BaseData Outlook = new BaseData(2, AppType.Outlook);
        public BaseData Browser = new BaseData(2, AppType.Browser);
        public BaseData Explorer = new BaseData(2, AppType.Explorer);

        /// <summary>
        /// A requirement whose appType matches no section adds nothing, and each matching section
        /// gets the full score.
        /// </summary>
        public void AddUpScore(Sequence.Requirement req, BaseData[] sections)
        {
            foreach (var section in sections)
            {
                if (section.appType == req.appType)
                {
                    section.AddUpScore(req);
                }
            }
        }

        public class BaseData
        {
            private bool started = false;
            private bool completed = false;

            private Stage[] stages;

            public int score;
            public int maxScore;
            public string finishTime = "";
            public AppType appType;

            public Stage GetStage(int _id)
            {
                return stages[_id];
            }

            public void FinalCheck()
            {
                // Once a section is completed, later calls leave finishTime unchanged.
                if (completed) return;
                foreach(var req in Data.sequences[AppLogic.currentSequenceIndex].requirements)
                {
                    // Requirements for other apps are ignored, so a section with no requirements
                    // in the current sequence completes on its first call.
                    if (req.appType == this.appType && req.completed == false) return;
                }
                if (finishTime == "") finishTime = Singleton<AppLogic>.Instance.GetExerciseTime();
                completed = true;
            }

            public Stage GetActiveStage()
            {
                // Returns the active stage with the lowest index, or null if none is active.
                foreach (var x in stages)
                    if (x.active) return x;
                return null;
            }

            public void SetFinishedStage(int _id) => stages[_id].finished = true;

            public void SetActiveStage(int _id, bool disableOthers = false)
            {
                if (disableOthers)
                {
                    foreach (var x in stages)
                        x.active = false;
                }
                // A finished stage cannot be reactivated here; passing its index sets it inactive
                // instead, yet still marks the section as started.
                stages[_id].active = !stages[_id].finished;
                started = true;
            }

            /// <summary>
            /// Returned by ref, so a caller can replace the whole array as well as edit its
            /// elements.
            /// </summary>
            public ref Stage[] GetStages()
            {
                return ref stages;
            }

            /// <summary>
            /// Unlike SetActiveStage, this ignores the finished flag and does not set started.
            /// </summary>
            public void ForceStage(int index)
            {
                stages[index].active = true;
                stages[index].force = true;
            }

            public BaseData(int _stageCount, AppType _appType)
            {
                appType = _appType;
                stages = Extensions.InitializeArray<Stage>(_stageCount);
                // Each stage's id equals its array index.
                for(int i = 0; i < _stageCount; ++i) stages[i].id = i;
            }

            public void AddUpScore(Sequence.Requirement req)
            {
                // A completed requirement worth 2 adds 2 to both score and maxScore, and an open
                // one adds 2 to maxScore only. Calling this twice for the same requirement counts
                // it twice.
                score += req.completed ? req.score : 0;

                maxScore += req.score;
            }

            public bool HasActiveStage()
            {
                // Before the first SetActiveStage this returns false, even if ForceStage has made
                // a stage active.
                if (!started) return false;
                for (int i = 0; i < stages.Length; ++i)
                {
                    if (stages[i].active == true) return true;
                }
                return false;
            }

            public bool Completed()
            {
                if (completed) return completed;
                // The result is cached, and a section with zero stages counts as completed.
                for (int i = 0; i < stages.Length; ++i)
                {
                    if (stages[i].finished == false) return false;
                }
                completed = true;
                return true;
            }
        }

        public class Stage
        {
            public int id;
            public bool finished;
            public bool active;
            public bool force;

            public Stage() { }
        }
    }
}
