using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's tasks from the support server's task answer.
    /// </summary>
    public class TaskList
    {
        private static List<TaskItem> task_list = new List<TaskItem>();

        /// <summary>
        /// The tasks of a type; type 0 gives them all.
        /// </summary>
        public static List<TaskItem> GetTaskList(int type)
        {
            if (type == 0)
            {
                return new List<TaskItem>(task_list);
            }
            return task_list.FindAll(item => item.task_type == type);
        }

        /// <summary>
        /// Reads "item;item;..." (items as TaskItem.Parse reads them).
        /// </summary>
        public static void OnTaskList(string msg)
        {
            task_list = new List<TaskItem>();
            foreach (string text in msg.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                task_list.Add(TaskItem.Parse(text));
            }
        }
    }
}
