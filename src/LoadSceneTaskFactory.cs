/// <summary>
/// Maps SceneLoaderManager's scene name constants onto their load tasks and task names.
/// CreatLoadSceneTask builds the matching task with the given percent and predecessor and adds it
/// to TaskManager. CompeleteLoadSceneTask later marks the same task as completed, looking up its
/// TaskName through LoadSceneTaskName. For example, hallSceneName creates a LoadHallSceneTask
/// registered as LoadScene_Hall, and completing hallSceneName completes LoadScene_Hall. The two
/// switches must stay in step, so a new scene needs a case in both as well as its own Task class. A
/// name that LoadSceneTaskName does not know maps to TaskName.Null.
/// </summary>
public static class LoadSceneTaskFactory
{
    public static void CreatLoadSceneTask(string sceneName, uint percent, TaskName preTaskName)
    {
        Task task = null;
        switch (sceneName)
        {
            case SceneLoaderManager.loginSceneName:
                task = new LoadLoginSceneTask(percent, preTaskName);
                break;
            case SceneLoaderManager.hallSceneName:
                task = new LoadHallSceneTask(percent, preTaskName);
                break;
            case SceneLoaderManager.roomListSceneName:
                task = new LoadRoomlistSceneTask(percent, preTaskName);
                break;
            case SceneLoaderManager.roomSceneName:
                task = new LoadRoomSceneTask(percent, preTaskName);
                break;
            case SceneLoaderManager.competitionName:
                task = new LoadCompetitionSceneTask(percent, preTaskName);
                break;
            case SceneLoaderManager.bigSlotSceneName:
                task = new LoadBigSlotSceneTask(percent, preTaskName);
                break;
        }
        MonoBehaviorSingleton<TaskManager>.Instance.AddTask(task);
    }

    public static void CompeleteLoadSceneTask(string loadScene)
    {
        MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(LoadSceneTaskName(loadScene));
    }

    internal static TaskName LoadSceneTaskName(string sceneName)
    {
        switch (sceneName)
        {
            case SceneLoaderManager.loginSceneName:
                return TaskName.LoadScene_Login;
            case SceneLoaderManager.hallSceneName:
                return TaskName.LoadScene_Hall;
            case SceneLoaderManager.roomListSceneName:
                return TaskName.LoadScene_Roomlist;
            case SceneLoaderManager.roomSceneName:
                return TaskName.LoadScene_Room;
            case SceneLoaderManager.competitionName:
                return TaskName.LoadScene_Competition;
            case SceneLoaderManager.bigSlotSceneName:
                return TaskName.LoadScene_BigSlot;
            default:
                return TaskName.Null;
        }
    }
}
