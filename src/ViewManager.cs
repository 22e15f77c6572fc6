/*
 * Relays view events: SendViewEvent passes the view type and event to any subscribed handlers, and
 * does nothing when there are none.
 */
using UnityEngine;

public class ViewManager : Singleton<ViewManager>
{
	public delegate void ViewEventCompleted(ViewType type,ViewEvent e);
	public ViewEventCompleted viewEventCompletedHandler;

	public void SendViewEvent(ViewType type,ViewEvent e)
	{
		if(viewEventCompletedHandler != null)
		{
			viewEventCompletedHandler(type,e);
		}
	}
}
