/*
 * Walks an ordered list of requirements with a cursor. Check marks either an explicit id or the
 * requirement under the cursor, and advances the cursor only in the latter case. A completed
 * requirement stays completed until Clear, and on first completion it stamps its finish time as
 * mm:ss. ResetQueue rewinds the cursor, while Clear resets flags and times but leaves the cursor
 * alone.
 */
using System;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Outlook;

namespace TKCApp
{
    public class Sequence
    {
        public string name;
        public AppType appType;
        public Requirement[] requirements;
        public int id;

        private int currentRequirement = 0;

        public bool CheckNext(bool value)
        {
            // Completion is OR-ed with the stored flag, and the method returns the value passed in
            // rather than the stored one.
            requirements[currentRequirement].completed = value || requirements[currentRequirement].completed;
            ++currentRequirement;
            return value;
        }

        public bool Check(Func<bool> _action, bool _conditions = true, bool _sequential = false, int _id = -1)
            => Check(_action(), _conditions, _sequential, _id);


        public bool Check(bool _value, bool _conditions = true, bool _sequential = false, int _id = -1)
        {
            int id = _id > -1 ? _id : currentRequirement;
            // A sequential check passes only if the previous requirement is done. Checking id 2
            // with value true while requirement 1 is open yields false unless 2 was already
            // completed, and id 0 has no predecessor to wait for.
            bool value = requirements[id].completed || (_value == true && _conditions && (!_sequential || (_sequential == true && (id == 0 || requirements[id-1].completed))));
            requirements[id].completed = value;
            // The time is taken from AppLogic.sequenceTime when completion is first recorded and
            // is not overwritten later.
            if(value && requirements[id].finishTime == "") requirements[id].finishTime = String.Format("{0:D2}:{1:D2}", AppLogic.sequenceTime.Minutes, AppLogic.sequenceTime.Seconds);

            // An explicit id leaves the cursor where it is.
            if(_id == -1)
                ++currentRequirement;
            return value;
        }

        public void FinalCheck()
        {
            foreach (Requirement x in requirements)
                if (x.completed == false) return;
        }

        public int Current { get => currentRequirement; set => currentRequirement = value; }

        public void ResetQueue() => currentRequirement = 0;
        public void Clear()
        {
            foreach (Requirement x in requirements)
            {
                x.completed = false;
                x.finishTime = "";
            }
        }

        public void Reach()
        {
            // Marks indexes 0 through the cursor inclusive, so a cursor of 2 completes
            // requirements 0, 1 and 2.
            for (int i = currentRequirement; i >= 0; --i)
                requirements[currentRequirement-i].completed = true;
        }

        public class Requirement
        {
            public string name;
            public bool sequential;
            public bool completed;
            public int score;
            public AppType appType;
            public string prettyNumber;
            public string finishTime = "";

            /// <summary>
            /// Defaults to one point and AppType.All.
            /// </summary>
            public Requirement(string _name, int _score = 1, AppType _appType = AppType.All)
            {
                score = _score;
                name = _name;
                appType = _appType;
            }
            /// <summary>
            /// Like the sequence checks, this can only set completion, never clear it.
            /// </summary>
            public void Check(bool value) => completed = value || completed;
        }
    }
}
