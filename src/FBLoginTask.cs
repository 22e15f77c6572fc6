/// <summary>
/// Task named GetFBToken whose run calls LoginManager's FBLogin.
/// </summary>
public class FBLoginTask : Task
{
    public FBLoginTask(uint percent, TaskName preTaskName)
    {
        InitTask(TaskName.GetFBToken, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<LoginManager>.Instance.FBLogin();
    }
}
