/*
 * Holds two global callbacks that any code can subscribe to. Each Send method invokes its callback
 * only when something is subscribed, so sending with no listeners does nothing.
 */
using UnityEngine;

public class EventSystem : Singleton<EventSystem>
{
	public System.Action cancelTasksHandler;

	public System.Action loginSceneLoadCompleteHandler;

	public EventSystem ()
	{
	}

	/// <summary>
	/// 发送取消任务（网络请求，资源下载）事件
	/// </summary>
	public void SendCancelTasksEvent ()
	{
		if (cancelTasksHandler != null) {
			cancelTasksHandler ();
		}
	}

	/// <summary>
	/// 发送登录场景加载完毕事件
	/// </summary>
	public void SendLoginSceneLoadCompleteEvent ()
	{
		if (loginSceneLoadCompleteHandler != null) {
			loginSceneLoadCompleteHandler ();
		}
	}
}
