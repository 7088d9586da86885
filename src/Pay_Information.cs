/*
 * Shows the player's total charged gold next to a slider. It reads the total once in Start and
 * copies slider_index into the slider every frame. The close button calls CloseUIWindow(0), but
 * only when the prefab reference is assigned.
 */
using UnityEngine;

//充值转换比
public class Pay_Information : MonoBehaviour {
    public GameObject Pay_InformationPrefabs;
    //找到下一级显示
    public UILabel GetMoreMoney;
    //金币转换的等级提示
    public UILabel LevelforMoney;
    public UISlider slider;

    private float slider_index = 0;

    private int moneycount;

    void Start () {
        GetGold_ClientRoleInfo();
    }

    void Update () {
        slider.value = slider_index;
    }

    void GetGold_ClientRoleInfo () {
        moneycount = (int)Singleton<Game>.Instance.ClientRoleInfo.total_charge_gold;
        GetGoldForLevel(moneycount);
    }


    void GetGoldForLevel (int goldcount) {
    }

    public void Btn_CloseWindow () {
        if (Pay_InformationPrefabs != null) {
            WorldUIMain.Instance.CloseUIWindow(0);
        }
    }
}
