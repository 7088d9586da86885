/*
 * One on/off switch tied to role data entry 208. Init reads that entry and, for state 0 or 2, sets
 * the label text, knob position, background sprite and the game's IsShowBattaleTip flag; it runs
 * on Start and on each role-data update while enabled. A click does not redraw anything itself: it
 * opens the loading indicator and sends the opposite state, and Init redraws and closes the
 * indicator when role data next updates.
 */
using UnityEngine;

public class BattleVolumeControl : MonoBehaviour {

    public UILabel StateLabal;
    public GameObject StateFlag;
    public UISprite StateBgSpr;

    private int pushTypeId = 208;
    private int pushState = -1;
    /// <summary>
    /// The first Init snaps the knob into place. Later calls tween it from the other end over 0.1
    /// s, e.g. from 35 to -30 when the state becomes 0.
    /// </summary>
    private bool isFirst = true;

    void Start()
    {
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
        pushTypeId = 208;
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

        // State 0 requests 2 and state 2 requests 0; for any other value nothing is sent.
        if (pushState == 0) {
            GameSendMsg.C2SPushNotification(pushTypeId, 2, false);
        }
        else if (pushState == 2) {
            GameSendMsg.C2SPushNotification(pushTypeId, 0, false);
        }
    }
}
