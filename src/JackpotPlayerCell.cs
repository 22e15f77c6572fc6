/*
 * Fills one row of the jackpot winner list from the JackpotPlayerData in info, which must be set
 * before Start runs. The row shows the name, the chip amount, the date, the photo and five winning
 * cards. Each card sprite loads asynchronously from the pokers bundle.
 */
using UnityEngine;
using UnityEngine.UI;

public class JackpotPlayerCell : MonoBehaviour {

    public JackpotData.JackpotPlayerData info;

    public GameObject photo;

    public Text nickName;

    public Text chips;

    public Text date;

    public Image poker1;

    public Image poker2;

    public Image poker3;

    public Image poker4;

    public Image poker5;

	void Start () {
        GameObjectUtility.ThaiTextFont(nickName);
        nickName.text = info.nickname; 

        // gamemoney, timestamp, utype and uid arrive as strings and are parsed here; a non-numeric
        // value throws and stops the rest of Start.
        chips.text = NumberFormatter.ValueToStringAddCommaMoney(ulong.Parse(info.gamemoney),true);

        string formatTime = LocalizeTime.TimeFormatYMD(long.Parse(info.timestamp));
        date.text = formatTime;

        byte utype = byte.Parse(info.utype);
        uint uid = uint.Parse(info.uid);
        string username = info.username;
        photo.GetComponent<LoadPhoto>().GetIconFromWWW(utype,uid,username);

        LoadPokers();
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Skips the first two characters of wincards and parses five two-digit decimal values at
    /// offsets 2, 4, 6, 8 and 10, so the string needs at least 12 characters; the characters "12"
    /// would give byte 12.
    /// </summary>
    void LoadPokers() {
        string pokerStr = info.wincards;
        byte p1 = byte.Parse(pokerStr.Substring(2,2));
        byte p2 = byte.Parse(pokerStr.Substring(4, 2));
        byte p3 = byte.Parse(pokerStr.Substring(6, 2));
        byte p4 = byte.Parse(pokerStr.Substring(8, 2));
        byte p5 = byte.Parse(pokerStr.Substring(10, 2));

        RefreshPoker(poker1,p1);
        RefreshPoker(poker2,p2);
        RefreshPoker(poker3,p3);
        RefreshPoker(poker4,p4);
        RefreshPoker(poker5,p5);
    }

    void RefreshPoker(Image image,byte p) {
        Poker poker = new Poker(p);
        string pokerName = Poker.PokerPictureName(poker);
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(pokerName, "pokers", (requester) =>
            {
                // this != null is Unity's destroyed-object check, so a row destroyed before its
                // sprite arrives is left untouched.
                if (requester != null && this != null)
                {
                    Sprite sp = requester.GetSprite(pokerName);
                    if (sp != null)
                    {
                        image.sprite = sp;
                    }
                }
            });
    }
}
