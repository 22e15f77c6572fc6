/// <summary>
/// Login step in the task chain: registered as HTTP_Login after preTaskName, it starts Facebook
/// login when the player's login type is Facebook and UUID login otherwise.
/// </summary>
public class HttpLoginTask : Task
{
    public HttpLoginTask(uint percent, TaskName preTaskName)
    {
        InitTask(TaskName.HTTP_Login, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        if (Singleton<Player>.Instance.PlayerLoginType == Config.LoginType.kLoginTypeFb)
        {
            MonoBehaviorSingleton<LoginManager>.Instance.PlayerLogin_FB();
        }
        else
        {
            MonoBehaviorSingleton<LoginManager>.Instance.PlayerLogin_UUID();
        }
    }
}
