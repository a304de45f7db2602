namespace VALSALOR.PlmJobManager.JobServer
{
    public static partial class GlobalConstants
    {
        /// <summary>
        /// Which jobs the task scheduler grid shows; passed by name to the task scheduler query.
        /// </summary>
        public enum TaskSheduler_DataGrid_Filter_Enum
        {
            ActiveLast05
        }

        /// <summary>
        /// The process step state a task scheduler row shows; the grid colours rows whose step reads Done.
        /// </summary>
        public enum TaskShedulerProcessStepControl_Enum
        {
            Done
        }
    }
}
