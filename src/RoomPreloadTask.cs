/// <summary>
/// 预加载牌桌各层的资源
/// </summary>
public class RoomPreloadTask : Task
{
    public RoomPreloadTask(uint percent, TaskName preTaskName = TaskName.Null)
    {
        // With the default TaskName.Null the task has no pre-task.
        InitTask(TaskName.Room_Preload, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        // Only the PlayerView asset of the LayerController.category bundle is loaded, and the
        // callback reports Room_Preload done without checking the requester.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<UnityEngine.GameObject>("PlayerView", LayerController.category, requester =>
        {
            MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.Room_Preload);
        });
    }
}
