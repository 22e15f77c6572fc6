/*
 * One row of the slot ranking list. Once userData is assigned, Start fills the name, formatted
 * winnings and avatar. It also places the row by rank, using the total row count from the
 * manager's rankInfo. The avatar is loaded asynchronously through PlayerIconCache, so the photo
 * may appear after the text.
 */
using UnityEngine;
using UnityEngine.UI;


public class BigSlotRankCell : BaseView {

    public Text playerNameTxt;
    public Text playerWinMoneyTxt;
    public Image playerPhotoImg;
    public Image rankImg;
    public Transform topLineObj;
    public Transform bottomLineObj;

    public Model.BigSlotRankUserData userData;

    protected override void Init() {

    }

    /// <summary>
    /// userData must be assigned before Start; a row without data stays blank.
    /// </summary>
    void Start() {
        FreshPlayerData();
       
    }

    public void FreshPlayerData() {
        if (userData == null) {
            return;
        }
        SetFlag();
        GameObjectUtility.ThaiTextFont(playerNameTxt);
        GameObjectUtility.ThaiTextFont(playerWinMoneyTxt);
        // Text references are looked up by child name here, replacing whatever was assigned in the
        // inspector.
        playerNameTxt = transform.FindChild("PlayerName").GetComponent<Text>();
        playerNameTxt.text = userData.nickName;

        playerWinMoneyTxt = transform.FindChild("AwardMoney").GetComponent<Text>();
        playerWinMoneyTxt.text = NumberFormatter.ValueToStringAddCommaMoney(userData.money);
        SetImage();
    }

    /// <summary>
    /// User type 0 loads the icon from both fbID and uID; any other type loads the visitor icon by
    /// uID.
    /// </summary>
    public void SetImage(){
        Sprite sprite = null;
        if(userData.userType==0){
            Singleton<PlayerIconCache>.Instance.GetFBPlayerIcon(this, userData.fbID, userData.uID,(Texture2D texture)=>{
                if (texture != null) {
                    // The sprite covers the whole texture with a centre pivot; a null texture
                    // leaves the photo unchanged.
                    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    if (sprite != null) {
                        playerPhotoImg = transform.FindChild("Mask/PersonInfoPhoto").GetComponent<Image>();
                        playerPhotoImg.sprite = sprite;
                    }
                }
            });
        }else{
            Singleton<PlayerIconCache>.Instance.GetVisitorPlayerIcon(this, userData.uID,(Texture2D texture)=>{
                if (texture != null) {
                    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    if (sprite != null) {
                        playerPhotoImg = transform.FindChild("Mask/PersonInfoPhoto").GetComponent<Image>();
                        playerPhotoImg.sprite = sprite;
                    }
                }
            });
        }
    }

    /// <summary>
    /// Ranks 1 and 2 show only the top line, rank 3 shows both, and lower ranks show only the
    /// bottom line.
    /// </summary>
    public void SetFlag(){
        topLineObj = transform.FindChild("TopLine");
        bottomLineObj = transform.FindChild("BottonLine");
        if(userData.rank == 1){
            bottomLineObj.gameObject.SetActive(false);
            topLineObj.gameObject.SetActive(true);
        }else if(userData.rank == 2){
            bottomLineObj.gameObject.SetActive(false);
            topLineObj.gameObject.SetActive(true);
        }else if(userData.rank == 3){
            bottomLineObj.gameObject.SetActive(true);
            topLineObj.gameObject.SetActive(true);
        }else{
            bottomLineObj.gameObject.SetActive(true);
            topLineObj.gameObject.SetActive(false);
        }
        // Rows are centred on at most 10 entries, even when the list is longer.
        int count = Singleton<BigSlotManage>.Instance.rankInfo.rankDatas.Count;
        if(count>=10){
            count = 10;
        }
        // y = count*146/2 - (rank-1)*146 in integer maths, with rank 1 lowered by 2 more. With 10
        // rows, rank 1 sits at 728 and rank 4 at 292.
        if(userData.rank ==1){
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, count * 146 / 2 - (userData.rank - 1) * 146 - 2f, 0);
        }else{
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, count * 146 / 2 - (userData.rank - 1) * 146, 0);
        }

    }
}
