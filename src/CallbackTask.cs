/*
 * A loading task that runs an optional action and then tells TaskManager that the Callback task is
 * complete.
 */
using System;

public class CallbackTask : Task
{
    private Action callback;

    public CallbackTask(Action callback, uint percent, TaskName preTaskName)
    {
        this.callback = callback;
        InitTask(TaskName.Callback, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        if (callback != null)
        {
            callback();
        }
        // Completion is reported even when callback is null.
        MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.Callback);
    }
}
