using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Condition function of the older file model: six function sets, each with its logic value.
    /// </summary>
    [Serializable]
    public class Condition : TTObject
    {
        /// <summary>
        /// Function sets the condition function of the project model holds.
        /// </summary>
        private const int OUTPUTS = 5;

        public FncSet[] mOutputs;
        public int[] mLogic;

        public Condition(string name, FncSet[] outputs, int[] logic)
            : base(name)
        {
            mOutputs = outputs;
            mLogic = logic;
        }

        /// <summary>
        /// The condition function with number nr of the project model: the first five function
        /// sets with their logic values (the "o" line the project file holds).
        /// </summary>
        public TTCondition ConvertToTTCondition(DoipTable table, short nr)
        {
            TTCondition condition = new TTCondition(Name, nr);
            string[] options = new string[OUTPUTS + 1];
            options[0] = "o";
            for (int i = 0; i < OUTPUTS; i++)
            {
                condition.SetOutput(i, GConvertor.ConvertFncSet(mOutputs[i], table));
                options[i + 1] = mLogic[i].ToString();
            }
            condition.SetOptions(options);
            return condition;
        }
    }
}
