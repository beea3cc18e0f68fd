/*
 * Shows a queue of up to 16 text messages in a sliding dialog, one at a time. Callers reset the
 * queue with ClearMessage, fill it with AddMessage, then call DispMessage to show the first entry,
 * and NextMessage advances until every queued entry has been shown. An entry may carry a MAPCHIP
 * or GETGOLD tag. A map-chip tag sets a sprite and starts a delayed present animation, and it
 * hides the close button until DispButton shows it again. A gold tag credits gold through
 * GameManager, or through a /user/add web request when no GameManager is assigned.
 */
using UnityEngine;
using System.Collections;

using Newtonsoft.Json.Linq;

public class TipsDialogManager : MonoSingleton<TipsDialogManager> {
    public UILabel labelMessage;
    /// <summary>
    /// Fixed capacity of 16 entries. stringNum is the next free slot, so more than 16 AddMessage
    /// calls without a ClearMessage run past the end of the array.
    /// </summary>
    private string[] messageQue = new string[16];

    public FairyDialogManager dialogFairy;
    private int nowStringNo;
    private int stringNum;
    public bool isBackFairy;

    public UIController _uiController;
    public GameManager _gameManager;
    public GameObject backSprite;
    public HomeManager _homeManager;
    public ItemMenuManager _itemManager;
    public UISprite  spriteMapChip;
    public GameObject objPresent;
    public GameObject buttonClose;
    public ParticleSystem presentParticle;

    void Start () {
    }

    void Update () {
    }

    public void ClearMessage() {
        nowStringNo = 0;
        stringNum = 0;

        for (var i = 0; i < messageQue.Length; i++) {
            messageQue[i] = string.Empty;
        }
    }
    public void AddMessage(string message) {
        if (backSprite != null) {
            backSprite.SetActive(true);
        }

        // Literal backslash-n sequences in the text become real line breaks.
        messageQue[stringNum] = message.Replace("\\n","\n");
        stringNum++;
    }

    public void DispMessage() {
        this.gameObject.SetActive(true);

        string message = messageQue[nowStringNo];
        // DispMessage always shows the entry at nowStringNo and passes it through StringManager.T,
        // a step NextMessage does not take.
        string msg = StringManager.T(message).Replace("\\n","\n");

        try {
            // Tags are handled, and objPresent hidden, only when spriteMapChip is assigned.
            // Otherwise any tag text is shown as it stands.
            if (spriteMapChip != null) {
                objPresent.SetActive(false);
                if (msg.Contains("MAPCHIP:")) {
                    // Tag parsing takes the characters from index 9 up to the first ']' and shows
                    // only what follows. The tag must therefore open the message, with one
                    // character before its prefix. For example, "[GETGOLD:500]You found gold"
                    // credits 500 and shows "You found gold".
                    string no = msg.Substring(9, msg.IndexOf("]") - 9);
                    msg = msg.Substring(msg.IndexOf("]") + 1);

                    spriteMapChip.spriteName = no;
                    buttonClose.SetActive(false);
                    StartCoroutine(makePresent());

                }
                if (msg.Contains("GETGOLD:")) {
                    string strGold = msg.Substring(9, msg.IndexOf("]") - 9);
                    int gold = int.Parse(strGold);
                    if (_gameManager != null) {
                        _gameManager.PlusGold(gold);
                    } else {
                        JObject obj = new JObject();
                        obj["gold"] = gold;
                        MonoAutoSingleton<WebApiManager>.Instance.Request("/user/add", obj, delegate(JToken res) {
                            RenriRia.CS.Singleton<UserData>.Instance.Gold = (int)res["gold"];
                        });
                    }
                    msg = msg.Substring(msg.IndexOf("]") + 1);
                }
            }

            labelMessage.text = msg;
        }
        catch (System.Exception e) {
            Debug.LogWarning("Cannot parse msg " + msg);
            Debug.LogError(e);
        }

        SoundManager.PlaySE("decide");
        // Resetting before PlayForward replays the slide-in from its start on every call, even
        // when the dialog is already visible.
        this.GetComponent<TweenPosition>().ResetToBeginning();
        this.GetComponent<TweenPosition>().PlayForward();
    }

    IEnumerator makePresent() {

        yield return new WaitForSeconds (0.5f);
        objPresent.SetActive(true);
        objPresent.GetComponent<UIPlayTween>().resetOnPlay = true;
        objPresent.GetComponent<UIPlayTween>().Play(true);
        SoundManager.PlaySE("appearDungeon");
        presentParticle.Play();
    }
    public void DispButton() {
        buttonClose.SetActive(true);
    }

    public void NextMessage() {
        nowStringNo ++;
        Debug.Log(nowStringNo + "," + stringNum);
        // Once the index passes the last filled slot, the dialog deactivates. backSprite stays
        // active until CloseDialog.
        if (nowStringNo >= stringNum) {
            this.gameObject.SetActive(false);
        } else {
            string message = messageQue[nowStringNo];
            // A map-chip tag is only stripped here, so the sprite and present animation come only
            // from DispMessage. Gold tags are credited the same way as in DispMessage.
            if (message.Contains("MAPCHIP:")) {
                message = message.Substring(message.IndexOf("]") + 1);
            }
            if (message.Contains("GETGOLD:")) {
                string strGold = message.Substring(9, message.IndexOf("]") - 9);
                int gold = int.Parse(strGold);
                if (_gameManager != null) {
                    _gameManager.PlusGold(gold);
                } else {
                    JObject obj = new JObject();
                    obj["gold"] = gold;
                    MonoAutoSingleton<WebApiManager>.Instance.Request("/user/add", obj, delegate(JToken res) {
                        RenriRia.CS.Singleton<UserData>.Instance.Gold = (int)res["gold"];
                    });
                }
                message = message.Substring(message.IndexOf("]") + 1);
            }

            labelMessage.text = message;
        }
    }

    public void CloseDialog() {
        SoundManager.PlaySE("button_on");
        backSprite.SetActive(false);
        this.gameObject.SetActive(false);
        if (isBackFairy && dialogFairy != null) {
            dialogFairy.Play(true, true, true, true, false, true);
        }
    }

    public void SetBack() {
        backSprite.SetActive(true);
    }
}
