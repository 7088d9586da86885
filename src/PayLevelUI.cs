/*
 * Shows the pay-level window: OpenRewardPanelList closes every open UI panel, opens the PayLevelUI
 * prefab and writes the chest's level into both labels, doing nothing if the window fails to open.
 */
using net_pb;
using UnityEngine;

public class PayLevelUI : MonoBehaviour
{
    public UILabel levelCount;
    public UILabel LevelLab;
    void Start()
    {

    }
    void Update()
    {

    }
	private void InitItemList(S2CGotPayChest GotPayChest)
	{
        levelCount.text = GotPayChest.level.ToString();
		LevelLab.text = GotPayChest.level.ToString();
    }
    public static void OpenRewardPanelList(S2CGotPayChest GotPayChest)
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/Pay/PayLevelUI", 0);
        if (go == null)
        {
            return;
        }
        PayLevelUI script = go.GetComponent<PayLevelUI>();
        script.InitItemList(GotPayChest);
    }
}
