/*
 * The buff list window. Start runs Init, which sets up the pre-placed PirateItem when a pirate
 * march exists and adds a BufferItem for each shown Buff table row; the table is repositioned 0.1
 * s later. While the window is enabled, march change events update or hide PirateItem. PriOldTime
 * comes from BufferBtnState.OnClick and is passed to PirateItem.Init.
 */
using UnityEngine;

public class BufferUI : MonoBehaviour
{

    public GameObject BufferUIRoot;
    public UIScrollView view;

    public long PriOldTime = 0;
    /// <summary>
    /// Row name counter. It starts at 100 and rises by one per created row, giving Item100, Item101
    /// and so on.
    /// </summary>
    private int index = 100;
    public BufferItem PirateItem;
    void Awake()
    {
     
    }

    private void UpDataMarchChange(net_pb.PBMarchInfo info)
    {

        net_pb.PBMarchInfo buffMarch = Game.MyMarchListMgr.GetPirateAttackMarch();

        if (buffMarch != null)
        {
            if (PirateItem.gameObject.activeSelf == false)
            {
                PirateItem.gameObject.SetActive(true);
            
            }
            net_pb.PBBoostsLimitCount Boostcount = new net_pb.PBBoostsLimitCount();
            Boostcount.begin_time = (int)buffMarch.curTime;
            Boostcount.end_time = (int)buffMarch.targetTime;
            Boostcount.id = -1;

            ExlRow line = ExlField_Buff.GetRowByBoxId();
            // Zeroed before the call, so a row refreshed by a march change gets no elapsed-time
            // offset.
            PriOldTime = 0;
            PirateItem.Init(line, Boostcount, buffMarch, PriOldTime);
        }
        else
        {
            if (PirateItem.gameObject.activeSelf == true)
            {
                PirateItem.gameObject.SetActive(false);

            }
            // Hiding the pirate row changes the layout, so the table is laid out again.
            RefreshTable();
        }
        
    }
    void Start()
    {
        Init();       
        // Invoke finds the method by its name string, so renaming RefreshTable would make this
        // call stop working without a compile error.
        Invoke("RefreshTable", 0.1f);
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += this.UpDataMarchChange;
    }



    void OnDisable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= this.UpDataMarchChange;
    }


    public void Init()
    {
        GameObject itemObject = null;

        net_pb.PBMarchInfo buffMarch = Game.MyMarchListMgr.GetPirateAttackMarch();

        if (buffMarch != null)
        {
            if (PirateItem.gameObject.activeSelf == false)
            {
                PirateItem.gameObject.SetActive(true);

            }
            net_pb.PBBoostsLimitCount Boostcount = new net_pb.PBBoostsLimitCount();
            Boostcount.begin_time = (int)buffMarch.curTime;
            Boostcount.end_time = (int)buffMarch.targetTime;
            Boostcount.id = -1;

            ExlRow line = ExlField_Buff.GetRowByBoxId();
            PirateItem.Init(line, Boostcount, buffMarch, PriOldTime);
        }
        else
        {
            if (PirateItem.gameObject.activeSelf == true)
            {
                PirateItem.gameObject.SetActive(false);

            }
        }
        for (int i = 0; i < ExlDataMgr.Buff.GetRowCount(); i++)
        {
            // Row index 0 is never turned into a list item.
            if (i == 0)
            {
                continue;
            }

            ExlRow row = ExlDataMgr.Buff.GetRowByIndex(i);       
            if (row != null)
            {
                // Rows whose IfShow is 0 get no item.
                if ((int)row.GetRowField(ExlField_Buff.IfShow) == 0)
                {
                    continue;
                }
                // Active boosts get a row with a countdown. Inactive ones go through Init(row) and
                // get a static row with the slider hidden.
                if (BufferMgr.itemUserBuff.ContainsKey((int)row.GetRowField(ExlField_Buff.BoostsID)))
                {
                    itemObject = GameAssetCache.LoadPrefab("Prefabs/BufferUI/BufferUIItem", false, true, true) as GameObject;
                    SetGameObjectName(itemObject);
                   GameObject obj= NGUITools.AddChild(BufferUIRoot, itemObject);
                   obj.GetComponent<BufferItem>().Init(row, BufferMgr.itemUserBuff[(int)row.GetRowField(ExlField_Buff.BoostsID)],null);
                }
                else
                {
                    itemObject = GameAssetCache.LoadPrefab("Prefabs/BufferUI/BufferUIItem", false, true, true) as GameObject;
                    SetGameObjectName(itemObject);
                    GameObject obj = NGUITools.AddChild(BufferUIRoot, itemObject);
                    obj.GetComponent<BufferItem>().Init(row);
                }
            }

        }
        if (view != null)
        {
            view.RepositionLate();
        }
        BufferUIRoot.GetComponent<UITable>().RepositionLate();
        
    }
    private void SetGameObjectName(GameObject obj)
    {
        // When UIGuideMgr.gettype() is true, the eleventh row, which has index 110, is named
        // Item001 instead.
        if (UIGuideMgr.gettype() && index == 110)
        {
            obj.name = "Item001";
        }
        else
        {
            obj.name = "Item" + index.ToString();
        }
        index ++;
    }
    private void RefreshTable()
    {
        
        BufferUIRoot.GetComponent<UITable>().RepositionLate();
    }
}
