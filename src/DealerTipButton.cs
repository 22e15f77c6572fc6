/*
 * Shows the tip button only while the local player is seated and the room type is at most
 * kRoomType5. The check runs on Start and on every stand-up event.
 */
using UnityEngine;
using UnityEngine.UI;

public class DealerTipButton : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		gameObject.SetActive (Singleton<Player>.Instance.IsSitdown);
		RoomTypeLimited ();
		Singleton<Player>.Instance.playerStandupHandler += PlayerStandup;

	}

	public void PlayerStandup (bool standup)
	{
		gameObject.SetActive (!standup);
		// This runs after the seat toggle, so a restricted room keeps the button hidden even after
		// sitting down.
		RoomTypeLimited ();
	}

	void RoomTypeLimited ()
	{
		if (Singleton<RoomManager>.Instance.roomType > Config.RoomType.kRoomType5) {
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDestroy ()
	{
		Singleton<Player>.Instance.playerStandupHandler -= PlayerStandup;
	}
}
