/*
 * One on/off switch driven by role data entry 209. Init reads that entry and, for state 0 or 2,
 * updates the label, knob position and background sprite and sets the game's IsShowBattaleTip
 * flag. Init runs on Start and on each role-data update while the component is enabled. A click
 * only opens the loading indicator and sends the opposite state, and the next role-data update
 * redraws the switch and closes the indicator.
 */
using UnityEngine;

public class ReconfirmControlPanel : MonoBehaviour {

    public UILabel StateLabal;
    public GameObject StateFlag;
    public UISprite StateBgSpr;

    private int pushTypeId = 209;
    private int pushState = 2;
    /// <summary>
    /// The first Init places the knob directly. After that, each change tweens it over 0.1 s, e.g.
    /// from -30 to 35 when the state becomes 2.
    /// </summary>
    private bool isFirst = true;

    void Start() {
        Init();
    }

    void OnEnable() {
        Singleton<Game>.Instance.RoleDataUpdateTo += Init;
    }

    void OnDisable() {
        Singleton<Game>.Instance.RoleDataUpdateTo -= Init;
    }

    private void Init() {

        LittleLoading.Close();
        pushTypeId = 209;
        pushState = (int)Singleton<Game>.Instance.RoleData[pushTypeId];

        if (pushState == 0) {

            StateLabal.text = ExlDataMgr.GetText(2000117);

            if (isFirst) {
                StateFlag.transform.localPosition = new Vector3(-30, 0, 0);
                isFirst = false;
            }
            else {
                TweenPosition tweenPos = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                tweenPos.from = new Vector3(35, 0, 0);
                tweenPos.to = new Vector3(-30, 0, 0);
                tweenPos.style = UITweener.Style.Once;
            }

            StateBgSpr.spriteName = "LM-zhaomukaiguan_huidi";

            Singleton<Game>.Instance.IsShowBattaleTip = false;
        }
        else if (pushState == 2) {
            StateLabal.text = ExlDataMgr.GetText(2000118);

            if (isFirst) {
                StateFlag.transform.localPosition = new Vector3(35, 0, 0);
                isFirst = false;
            }
            else {
                TweenPosition tweenPos = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                tweenPos.from = new Vector3(-30, 0, 0);
                tweenPos.to = new Vector3(35, 0, 0);
                tweenPos.style = UITweener.Style.Once;
            }

            StateBgSpr.spriteName = "LM-zhaomukaiguan_lvdi";

            Singleton<Game>.Instance.IsShowBattaleTip = true;
        }
    }

    public void OnClickChange() {

        LittleLoading.Open(10);

        // 0 is answered with a request for 2 and 2 with a request for 0; other values send
        // nothing.
        if (pushState == 0) {
            GameSendMsg.C2SPushNotification(pushTypeId, 2, false);
        }
        else if (pushState == 2) {
            GameSendMsg.C2SPushNotification(pushTypeId, 0, false);
        }
    }
}
