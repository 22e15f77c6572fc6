/*
 * Base of the loading tasks. A task waits on the names in preTasks, and ExecuteCompleteTask
 * removes a finished one, running the task once the list is empty. ExecuteTask reports percent to
 * TaskManager.StartProgress only the first time, even after Reset, then runs ExecuteTaskContents.
 */
using System.Collections.Generic;

public abstract class Task
{
    public TaskName name;

    public uint percent;

    public uint taskRoundId;

    public bool isCompleted = false;

    public bool isExecuting = false;

    public bool isForceCancel = false;

    public List<TaskName> preTasks = new List<TaskName>();

    private bool isProgressStarted = false;

    public void InitTask(TaskName taskName, uint percent, TaskName preTaskName)
    {
        this.name = taskName;
        this.percent = percent;
        Reset(preTaskName);
    }

    public bool IsNeedPreTask()
    {
        return preTasks.Count > 0;
    }

    public void Reset(TaskName preTaskName)
    {
        isCompleted = false;
        isExecuting = false;
        preTasks.Clear();
        // TaskName.Null means no pre-task, so the task can run at once.
        if (preTaskName != TaskName.Null)
        {
            preTasks.Add(preTaskName);
        }
    }

    public void ExecuteTask()
    {
        isExecuting = true;
        if (!isProgressStarted)
        {
            isProgressStarted = true;
            MonoBehaviorSingleton<TaskManager>.Instance.StartProgress(percent);
        }
        ExecuteTaskContents();
    }

    public void ExecuteCompleteTask(TaskName taskName)
    {
        // A name that is not in the list is ignored, and each call made with an already empty list
        // runs the task again.
        preTasks.Remove(taskName);
        if (!IsNeedPreTask())
        {
            ExecuteTask();
        }
    }

    public abstract void ExecuteTaskContents();
}
