/*
 * Builds and keeps up to date an NGUI list of empire quests under Grid: a recommended entry
 * holding the lowest-Sort quest among the first unfinished quest of each group, followed by one
 * header per group with at most questcount quest items. OnEnable subscribes to the main mission
 * response event and rebuilds the whole list. Later responses re-initialise the existing item
 * objects instead of rebuilding: state 1 refreshes the recommendation and every group, while state
 * 2 animates one group's item by shrinking it, swapping its content and growing it back.
 * CategoryItemList and Quest link the build and refresh methods, and temp and Ts carry the group
 * across the tween callbacks.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// 帝国任务列表管理器
/// </summary>
public class EmpireQuestListMgr : MonoBehaviour
{
    /// <summary>
    /// Parent of every header and quest item; it must carry a UITable, and its own parent a
    /// UIScrollView, as InitQuest, Init and the refresh methods look these up.
    /// </summary>
    public GameObject Grid;

    /// <summary>
    /// Prefabs are loaded at most once, by LoadItemPrefab from Awake, and reused on every rebuild.
    /// </summary>
    private GameObject categoryPrefab;
    private GameObject questPrefab;
    private GameObject recommendPrefab;

    /// <summary>
    /// Five group titles from the text table, indexed by group index 0 to 4 exactly as
    /// AddOtherItems2 uses them.
    /// </summary>
    private string[] TitleStr;

    /// <summary>
    /// Item of the recommended entry; RefreshRecommonedItems re-initialises this object rather than
    /// creating a new one.
    /// </summary>
    private EmpireQuestItemMgr RecommendQuest;

    /// <summary>
    /// Length in seconds of each half of the refresh animation, the shrink and the grow.
    /// </summary>
    public float TweenDuration = 0.15f;

    /// <summary>
    /// Holds the single shrink-finished callback; element 0 also serves as the marker
    /// RefreshOtherQuest checks to detect a shrink that has not finished yet.
    /// </summary>
    private List<EventDelegate> tweenEvtList;
    /// <summary>
    /// Slot 0 holds the recommended header and slot i + 1 the header of group i, so six slots cover
    /// the recommendation plus five groups.
    /// </summary>
    GameObject[] CategoryItemList = new GameObject[6];
    /// <summary>
    /// Starting numbers for item names handed out by SetItemName; each counter only grows.
    /// </summary>
    int recommonedIndex = 1000;
    int finishedIndex = 2000;
    int otherIndex = 3000;
	
    /// <summary>
    /// Cap on items shown per group; with 1, each group shows a single item, and a finished quest
    /// in the group takes that slot before any unfinished one.
    /// </summary>
    int questcount = 1;
    /// <summary>
    /// Per group index, the item object most recently created for that group; every refresh path
    /// re-initialises this one object.
    /// </summary>
    EmpireQuestItemMgr[] Quest = new EmpireQuestItemMgr[5];

    /// <summary>
    /// Group index waiting for RefreshOtherQuest2, set just before the shrink starts.
    /// </summary>
    int temp;
    /// <summary>
    /// Tween on the item being refreshed, shared by the shrink and the grow.
    /// </summary>
    TweenScale Ts;
    List<EventDelegate> tweenEvtList2;
    
    /// <summary>
    /// Maps an icon type to a texture path. Type 0 is the recommended header and type i + 2 is
    /// group i, so groups 0 to 4 use types 2 to 6; any value outside 0 to 6 yields an empty string.
    /// </summary>
    public static string GetQuestIcon(int type)
    {
        if (type == 0)
        {
            return "Textures/NewCommonIcons/RW-tuijinrenwu";
        }
        if (type == 1)
        {
            return "Textures/NewCommonIcons/RW-yiwanchengrenwu";
        }
        if (type == 2)
        {
            return "Textures/NewCommonIcons/RW-jianzaorenwu";
        }
        if (type == 3)
        {
            return "Textures/NewCommonIcons/RW-yanjiurenwu";
        }
        if (type == 4)
        {
            return "Textures/NewCommonIcons/RW-zaochuanrenwu";
        }
        if (type == 5)
        {
            return "Textures/NewCommonIcons/RW-chuzhengrenwu";
        }
        if (type == 6)
        {
            return "Textures/NewCommonIcons/RW-teshurenwu";
        }
        // 错误
        return string.Empty;
    }

	void Awake()
    {
        // Order matters: entry i is the title of group i, which is matched against
        // EmpireQuestGroup i + 1.
        TitleStr = new string[]{ 
            ExlDataMgr.GetText(2311), 
            ExlDataMgr.GetText(2312),
            ExlDataMgr.GetText(2315),
            ExlDataMgr.GetText(2316),
            ExlDataMgr.GetText(2308)};

        // Awake runs before OnEnable, so the prefabs exist before the first build in InitQuest.
        LoadItemPrefab();
    }

    void Start()
    {
    }

    /// <summary>
    /// Full rebuild followed by resetting the scroll view, so the new list is shown from its
    /// initial scroll position.
    /// </summary>
    void InitQuest()
    {
        Init();
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    void Init()
    {
        // Items are removed first so that repeated enables do not stack duplicates under Grid.
        ClearItems();
		
        AddRecommonedItems();
        AddOtherItems();

        // Reposition is called once, after all headers and items have been added, to lay them out.
        Grid.GetComponent<UITable>().Reposition();
    }

    void LoadItemPrefab()
    {
        if (categoryPrefab == null)
        {
            categoryPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/QuestCategory");
        }
        if (questPrefab == null)
        {
            questPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/EmpireQuestItem");
        }
        if (recommendPrefab == null)
        {
            recommendPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/RecommendQuestItem");
        }
    }

    void ClearItems()
    {
        // Destroys every child of Grid, including headers and items still referenced by
        // CategoryItemList, Quest and RecommendQuest.
        NGUITools.ClearChildren(Grid.transform);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable limits in-place updates to the time the
        // list is shown; the full rebuild that follows covers anything missed while hidden.
        Game.Instance.MainMissionRespEvt += UpdateItem;
        InitQuest();
    }

    void OnDisable()
    {
        Game.Instance.MainMissionRespEvt -= UpdateItem;
    }

    /// <summary>
    /// State 1 refreshes the recommendation and all groups without animation. State 2 animates a
    /// single group: info.group is 1-based, so group 3 becomes index 2. Any other state only runs
    /// the guide check below.
    /// </summary>
    void UpdateItem(S2CMissionInfo info)
    {
        if (info.state == 1)
        {
            RefreshRecommonedItems();
            RefreshOtherQuest3();
        }
        if (info.state == 2)
        {
            RefreshOtherQuest(info.group - 1);
        }

        // While guide 14 is running, if the next guide detail row names QuestWidget in Param_1,
        // the scroll view is moved to a vertical drag amount of 0.8.
        if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 14)
        {
            ExlRow row = ExlDataMgr.GuideDetail.GetRowById(UIGuideMgr.Instance.GuidetailID + 1);
            if (row != null)
            {
                string obj = row.GetRowField(ExlField_GuideDetail.Param_1).ToString();
                if (obj == "QuestWidget")
                {
                    Grid.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0.8f, false);
                }
            }
        }
    }

    /// <summary>
    /// Finds the lowest Sort value among the first unfinished quest of each group. Quests of type
    /// 1020 or 1026 qualify only when their level, Arg1 mod 21 with 0 counted as 21, is at least
    /// the PirateRnd minimum. For example, Arg1 42 gives 0, which becomes 21, and Arg1 25 gives 4.
    /// int.Parse throws if Arg1 is not numeric.
    /// </summary>
    void AddRecommonedItems()
    {
        // 999999 stands for "nothing found"; only a Sort value below it can be chosen.
        int MinSort = 999999;
        foreach (List<EmpireQuest> unfinishedQuest in Game.QuestMgr.EmpireQuestUnfinished)
        {
            if (!unfinishedQuest.Count.Equals(0))
            {
                EmpireQuest mainQuest = unfinishedQuest[0];
                if ((int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Sort) < MinSort
                    && (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != 1020
                    && (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != 1026)
                {
                    MinSort = (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Sort);
                }
                else if (((int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1020
                    || (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1026))
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Sort) < MinSort)
                    {
                        int levelTmp = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString())
                            % 21;
                        if (levelTmp == 0)
                        {
                            levelTmp = 21;
                        }
                        if (levelTmp >= ExlField_PirateRnd.GetMinLevel())
                        {
                            MinSort = (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Sort);
                        }
                    }
                }
            }
        }

        // The header and the item are created only when some quest qualified; otherwise the
        // recommended entry is left out.
        if (MinSort != 999999)
        {
            GameObject go = NGUITools.AddChild(Grid, categoryPrefab);
            go.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2310);
            go.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon(0));

            go.GetComponent<QuestTypeUI>().setWidgetFalse();

            CategoryItemList[0] = go;

            SetItemName(go, 0);

            EmpireQuest mainRecommondQuest = new EmpireQuest();
            // Every table row is scanned for the chosen Sort value. If several rows share it, the
            // last one wins, which may not be the quest that produced the minimum.
            for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
            {
                if ((int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.Sort) == MinSort)
                {
                    mainRecommondQuest.id = (int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID);
                }
            }
            // The state is set to Common whatever the quest's actual progress is.
            mainRecommondQuest.state = EmpireQuestState.Common;
            GameObject tmp1 = NGUITools.AddChild(Grid, recommendPrefab);
            RecommendQuest = tmp1.GetComponent<EmpireQuestItemMgr>();
            // The true flag marks the recommended entry; every group item is initialised with
            // false.
            RecommendQuest.Init(this, mainRecommondQuest,true);

            SetItemName(tmp1, 0);
        }

    }

    /// <summary>
    /// Groups are added in the order 0, 3, 2, 1, 4. Because names come from one rising counter,
    /// this is also the order of their item names.
    /// </summary>
    void AddOtherItems()
    {
        AddOtherItems2(0);
        AddOtherItems2(3);
        AddOtherItems2(2);
        AddOtherItems2(1);
        AddOtherItems2(4);
    }

    /// <summary>
    /// Group index i matches EmpireQuestGroup i + 1. Nothing is added when i is beyond the
    /// unfinished array, or when the group has neither an unfinished quest nor a finished quest in
    /// the table.
    /// </summary>
    void AddOtherItems2(int i)
    {
        ExlRow row = null;
        if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)
        {
            bool flag = false;
            List<EmpireQuest> unfinishedQuest = Game.QuestMgr.EmpireQuestUnfinished[i];
            foreach (var item in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(item.id);
                if (row != null)
                {
                    if ((int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (unfinishedQuest.Count == 0 && !flag)
            {
                return;
            }

            GameObject go = NGUITools.AddChild(Grid, categoryPrefab);
            go.GetComponentInChildren<UILabel>().text = TitleStr[i];
            go.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon(i + 2));

            // The header is stored at i + 1, leaving slot 0 for the recommended entry.
            CategoryItemList[i + 1] = go;

            SetItemName(go, 2);

            // Counts the items shown for this group. Finished quests fill the count first, so
            // unfinished ones appear only while the count is below questcount.
            int num = 0;
            foreach (var item in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(item.id);
                if (row != null)
                {
                    if ((int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1))
                    {
                        GameObject tmp1 = NGUITools.AddChild(Grid, questPrefab);
                        EmpireQuestItemMgr Quest1 = tmp1.GetComponent<EmpireQuestItemMgr>();
                        // Overwritten for each created item, so only the last item of the group
                        // stays reachable by later refreshes.
                        Quest[i] = Quest1;
                        Quest1.Init(this, item, false);
                        SetItemName(tmp1, 2);
                        num++;

                        if (num >= questcount)
                        {
                            break;
                        }
                    }
                }
            }

            foreach (EmpireQuest quest in unfinishedQuest)
            {
                if (num >= questcount)
                {
                    break;
                }
                // Only group index 3 filters quests of type 1020 and 1026 by level, using the same
                // rule as the recommendation. A skipped quest does not count toward num.
                if (i == 3)
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1020
                        || (int)ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1026)
                    {
                        int levelTmp = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString())
                            % 21;
                        if (levelTmp == 0)
                        {
                            levelTmp = 21;
                        }
                        if (levelTmp < ExlField_PirateRnd.GetMinLevel())
                        {
                            continue;
                        }
                    }
                }
                GameObject tmp2 = NGUITools.AddChild(Grid, questPrefab);
                EmpireQuestItemMgr Quest2 = tmp2.GetComponent<EmpireQuestItemMgr>();
                Quest[i] = Quest2;
                Quest2.Init(this, quest, false);

                SetItemName(tmp2, 2);
                num++;
                if (num >= questcount)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same selection as AddRecommonedItems but updates the existing objects. A missing
    /// header is created again, but a missing item is not, so in that case only the header is set.
    /// </summary>
    void RefreshRecommonedItems()
    {
        int MinSort = 999999;
        foreach (List<EmpireQuest> unfinishedQuest in Game.QuestMgr.EmpireQuestUnfinished)
        {
            if (!unfinishedQuest.Count.Equals(0))
            {
                EmpireQuest mainQuest = unfinishedQuest[0];
                if ((int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Sort) < MinSort
                    && (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != 1020
                    && (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != 1026)
                {
                    MinSort = (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Sort);
                }
                else if (((int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1020
                    || (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1026))
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Sort) < MinSort)
                    {
                        int levelTmp = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString())
                            % 21;
                        if (levelTmp == 0)
                        {
                            levelTmp = 21;
                        }
                        if (levelTmp >= ExlField_PirateRnd.GetMinLevel())
                        {
                            MinSort = (int)ExlDataMgr.EmpireQuest.GetRowById(mainQuest.id).GetRowField(ExlField_EmpireQuest.Sort);
                        }
                    }
                }
            }
        }

        if (MinSort != 999999)
        {
            if (CategoryItemList[0] == null)
            {
                CategoryItemList[0] = NGUITools.AddChild(Grid, categoryPrefab);
            }
            CategoryItemList[0].GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2310);
            CategoryItemList[0].GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon(0));

            CategoryItemList[0].GetComponent<QuestTypeUI>().setWidgetFalse();

            SetItemName(CategoryItemList[0], 0);

            EmpireQuest mainRecommondQuest = new EmpireQuest();
            for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
            {
                if ((int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.Sort) == MinSort)
                {
                    mainRecommondQuest.id = (int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID);
                }
            }
            mainRecommondQuest.state = EmpireQuestState.Common;
            if (RecommendQuest != null)
            {
                RecommendQuest.Init(this, mainRecommondQuest, true);
                SetItemName(RecommendQuest.gameObject, 0);
            }
        }
        else
        {
            if (CategoryItemList[0] != null)
            {
                Destroy(CategoryItemList[0]);
            }
            if (RecommendQuest != null)
            {
                Destroy(RecommendQuest.gameObject);
            }
            Grid.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Shrinks the item to zero height, then RefreshOtherQuest2 swaps its content and grows it
    /// back. The target index is held in temp and the tween in Ts, so a second call before the
    /// first finishes completes the first at once before reusing both.
    /// </summary>
    void RefreshOtherQuest(int i)
    {
        // A shrink still pending for an earlier call is completed now, before temp and Ts are reused.
        if (tweenEvtList != null && Ts != null && Ts.onFinished.Contains(tweenEvtList[0]))
        {
            RefreshOtherQuest2();
        }
        // A fresh list per call makes element 0 identify this call's callback, which the pending
        // check above and RefreshOtherQuest2 both rely on.
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(RefreshOtherQuest2));

        // temp must be set before the tween starts, because the finish callback reads the group
        // index from it.
        temp = i;
        // If the group has no item, nothing happens: there is no shrink and no content refresh.
        if (Quest[i] != null)
        {
            Ts = Quest[i].gameObject.GetComponent<TweenScale>();
            if (Ts == null)
            {
                Ts = Quest[i].gameObject.AddComponent<TweenScale>();
            }

            Ts.from = Vector3.one;
            // Scaling y to 0 collapses the item vertically while keeping its width.
            Ts.to = new Vector3(1, 0, 1);
            Ts.duration = TweenDuration;
            // ResetToBeginning restarts the tween from its start, even if it already played for an
            // earlier refresh.
            Ts.ResetToBeginning();

            // SetOnFinished replaces whatever callback was set before, including a TweenOver left
            // over from an earlier grow.
            Ts.SetOnFinished(tweenEvtList[0]);
            Ts.PlayForward();
            GUIDebugger.AddDebugString("刷新任务缩小" + "\t" + i);
        }

    }

    /// <summary>
    /// Runs when the shrink finishes, or at once from RefreshOtherQuest when a new refresh
    /// interrupts a pending one. It then fills Quest[temp] with current data and grows it back.
    /// </summary>
    void RefreshOtherQuest2()
    {
        // Removing the callback stops it from firing again, and lets the pending check in
        // RefreshOtherQuest see that no shrink is waiting.
        Ts.RemoveOnFinished(tweenEvtList[0]);
        int i = temp;
        ExlRow row = null;
        if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)
        {
            GUIDebugger.AddDebugString("刷新任务");
            bool flag = false;
            foreach (var item in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(item.id);
                if (row != null)
                {
                    if ((int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            // A group with no unfinished quest and no finished quest in the table loses both its
            // header and its item.
            List<EmpireQuest> unfinishedQuest = Game.QuestMgr.EmpireQuestUnfinished[i];
            if (unfinishedQuest.Count == 0 && !flag)
            {
                if ((i + 1) < CategoryItemList.Length && CategoryItemList[i + 1] != null)
                {
                    Destroy(CategoryItemList[i + 1]);
                }
                if (Quest[i] != null)
                {
                    Destroy(Quest[i].gameObject);
                }
                Grid.GetComponent<UITable>().Reposition();
                return;
            }
            // The same item object is re-initialised, with finished quests first, as in
            // AddOtherItems2; no new item is created here.
            int num = 0;
            foreach (var item in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(item.id);
                if (row != null)
                {
                    if (((int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1)) && (Quest[i] != null))
                    {
                        Quest[i].Init(this, item, false);
                        num++;
                        if (num >= questcount)
                        {
                            break;
                        }
                    }
                }
            }
            foreach (EmpireQuest quest in unfinishedQuest)
            {
                if (num >= questcount)
                {
                    break;
                }
                if (i == 3)
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1020
                        || (int)ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1026)
                    {
                        int levelTmp = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString())
                            % 21;
                        if (levelTmp == 0)
                        {
                            levelTmp = 21;
                        }
                        if (levelTmp < ExlField_PirateRnd.GetMinLevel())
                        {
                            continue;
                        }
                    }
                }
                if (Quest[i] != null)
                {
                    Quest[i].Init(this, quest, false);
                    num++;
                    if (num >= questcount)
                    {
                        break;
                    }
                }
            }

            // The grow runs from y = 0 back to full scale, reversing the shrink.
            if (Quest[i] != null)
            {
                if (Ts == null)
                {
                    Ts = Quest[i].gameObject.AddComponent<TweenScale>();
                }

                // TweenOver is attached to the grow so that it removes itself once the grow ends.
                tweenEvtList2 = new List<EventDelegate>();
                tweenEvtList2.Add(new EventDelegate(TweenOver));


                Ts.ResetToBeginning();
                Ts.SetOnFinished(tweenEvtList2[0]);
                Ts.from = new Vector3(1, 0, 1);
                Ts.to = Vector3.one;
                Ts.duration = TweenDuration;
                Ts.PlayForward();

                // Turning Effect off and on again re-activates it, so its activation plays again
                // for the refreshed item.
                if (Quest[i].Effect != null)
                {
                    Quest[i].Effect.SetActive(false);
                    Quest[i].Effect.SetActive(true);
                }
                GUIDebugger.AddDebugString("刷新任务放大");
            }
        }
        else
        {
            GUIDebugger.AddDebugString("不刷新任务");
            if ((i + 1) < CategoryItemList.Length && CategoryItemList[i + 1] != null)
            {
                Destroy(CategoryItemList[i + 1]);
            }
            if (Quest[i] != null)
            {
                Destroy(Quest[i].gameObject);
            }
            Grid.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Same group order as AddOtherItems, with each group refreshed in place and without animation.
    /// </summary>
    void RefreshOtherQuest3()
    {
        RefreshOtherQuest4(0);
        RefreshOtherQuest4(3);
        RefreshOtherQuest4(2);
        RefreshOtherQuest4(1);
        RefreshOtherQuest4(4);
    }

    /// <summary>
    /// Re-initialises the existing item of group i. It never creates an item, so a group that had
    /// no item at build time stays without one until the next rebuild.
    /// </summary>
    void RefreshOtherQuest4(int i)
    {
        ExlRow row = null;
        if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)
        {
            List<EmpireQuest> unfinishedQuest = Game.QuestMgr.EmpireQuestUnfinished[i];

            int num = 0;
            foreach (var item in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(item.id);
                if (row != null)
                {
                    if (((int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1)) && (Quest[i] != null))
                    {
                        Quest[i].Init(this, item, false);
                        num++;
                        if (num >= questcount)
                        {
                            break;
                        }
                    }
                }
            }
            foreach (EmpireQuest quest in unfinishedQuest)
            {
                if (num >= questcount)
                {
                    break;
                }
                if (i == 3)
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1020
                        || (int)ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1026)
                    {
                        int levelTmp = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(quest.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString())
                            % 21;
                        if (levelTmp == 0)
                        {
                            levelTmp = 21;
                        }
                        if (levelTmp < ExlField_PirateRnd.GetMinLevel())
                        {
                            continue;
                        }
                    }
                }
                if (Quest[i] != null)
                {
                    Quest[i].Init(this, quest, false);
                    num++;
                    if (num >= questcount)
                    {
                        break;
                    }
                }
            }

            // When nothing could be shown, the item is removed. The header is kept while
            // unfinished quests remain, for example when group 3 holds only type 1020 quests below
            // the minimum level.
            if (num == 0 && Quest[i] != null)
            {
                if (unfinishedQuest.Count == 0 && (i + 1) < CategoryItemList.Length && CategoryItemList[i + 1] != null)
                {
                    Destroy(CategoryItemList[i + 1]);
                }
                Destroy(Quest[i].gameObject);
                Grid.GetComponent<UITable>().Reposition();
            }
        }
        else
        {
            if ((i + 1) < CategoryItemList.Length && CategoryItemList[i + 1] != null)
            {
                Destroy(CategoryItemList[i + 1]);
            }
            if (Quest[i] != null)
            {
                Destroy(Quest[i].gameObject);
            }
            Grid.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Called when the grow ends; it removes its own callback so that it does not fire again.
    /// </summary>
    void TweenOver()
    {
        GUIDebugger.AddDebugString("刷新完了任务");
        Ts.RemoveOnFinished(tweenEvtList2[0]);
    }

    public void SendToGuide()
    {
        Game.C2CGuide();
    }

    /// <summary>
    /// Reports whether any group item is still animating, that is, collapsed below 0.1 in y or with
    /// an enabled TweenPosition. The bound of 5 matches the length of Quest.
    /// </summary>
    public bool JudgeQuest()
    {
        for (int i = 0; i < 5; i++)
        {
            if (Quest[i] != null)
            {
                if (Quest[i].transform.localScale.y < 0.1)
                {
                    return true;
                }
            }
            if (Quest[i] != null)
            {
                TweenPosition tp = Quest[i].GetComponent<TweenPosition>();
                if (tp != null && tp.enabled)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Type 0 names items Item1000, Item1001 and so on, type 1 starts at Item2000 and type 2 at
    /// Item3000; any other type leaves the name unchanged. The counters are never reset, so after a
    /// rebuild the recommended header and item become Item1002 and Item1003 rather than Item1000
    /// and Item1001.
    /// </summary>
    private void SetItemName(GameObject go, int type)
    {
        if (type == 0)
        {
            go.name = "Item" + recommonedIndex;
            recommonedIndex += 1;
        }
        else if (type == 1)
        {
            go.name = "Item" + finishedIndex;
            finishedIndex += 1;
        }
        else if (type == 2)
        {
            go.name = "Item" + otherIndex;
            otherIndex += 1;
        }
    }
}
