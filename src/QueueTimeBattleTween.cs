/*
 * Opens and closes a column of up to six battle queue buttons with staggered slide tweens.
 * Clicking the toggle calls OpenClose, which flips flag, resets index and sets isRotation. Update
 * then starts one button's tween every 0.05 seconds until every RadioBtn entry has had its turn.
 * Opening (flag becomes 1) slides each button from x 20 to x -39 and enables its collider. Closing
 * (flag becomes 0) slides each button from -39 back to 20 and hides any open detail panels. Start
 * disables every button's collider and then toggles once, so the column opens at startup unless a
 * teleport object is present.
 */
using UnityEngine;

public class QueueTimeBattleTween : MonoBehaviour
{
    public GameObject OpenCloseBtn;
    public GameObject TimeQueueParent;
    public GameObject BuildingPanel;
    public GameObject SciencePanel;
    public GameObject QuestsPanel;
    public GameObject MakeShipPanel;
    public GameObject MarchPanel;
    public GameObject ZCYSZYPanel;
    public GameObject[] RadioBtn;

    public QueuePanelClose[] PanelClose;

    /// <summary>
    /// Row positions step 80 down from -35 to -435. Only their y values are used, and x comes from
    /// AixX or ComAixX.
    /// </summary>
    public static UnityEngine.Vector3 MarchQueueBtOne = new Vector3(0, -35, 0);
    public static UnityEngine.Vector3 MarchQueueBtTwo = new Vector3(0, -115, 0);
    public static UnityEngine.Vector3 MarchQueueBtThree = new Vector3(0, -195, 0);
    public static UnityEngine.Vector3 MarchQueueBtFour = new Vector3(0, -275, 0);
    public static UnityEngine.Vector3 MarchQueueBtFive = new Vector3(0, -355, 0);
    public static UnityEngine.Vector3 MarchQueueBtSix = new Vector3(0, -435, 0);

    private QueueTimeBattleUI queueTimeUI;

    public UISprite StateSprZuo;

    public UISprite StateSprYou;

    /// <summary>
    /// Time after which Update may start the next button's tween.
    /// </summary>
    private float nextRotationTime = 0;
    /// <summary>
    /// Start replaces a 0 with 1.
    /// </summary>
    [HideInInspector]
    public int Tag;
    /// <summary>
    /// Length in seconds of each button's slide.
    /// </summary>
    public float DelayRotationTime = 0.2f;

    /// <summary>
    /// 0 means closed and 1 means open. OpenClose flips it, and Update reads it to pick the slide
    /// direction.
    /// </summary>
    public int flag;

    /// <summary>
    /// Index of the next button to tween. OpenClose sets it back to 0.
    /// </summary>
    private int index;

    //开始值
    private float AixX = 20;

    //结束
    private float ComAixX = -39f;

    public float RotationTime = 0.02f;

    /// <summary>
    /// Stays true after the last tween. The bound check on index is what stops further work.
    /// </summary>
    private bool isRotation;
    public static QueueTimeBattleTween Instance;

    void Awake()
    {
        // The most recently awakened instance replaces any earlier one.
        Instance = this;
    }

    void Start()
    {
        isRotation = false;
        if (Tag == 0)
        {
            Tag = 1;
        }

        if (this.gameObject.transform.parent != null)
        {
            // Stays null when the object has no parent.
            queueTimeUI = gameObject.transform.parent.GetComponent<QueueTimeBattleUI>();
        }

        for (int i = 0; i < RadioBtn.Length; i++)
        {
            RadioBtn[i].GetComponent<BoxCollider>().enabled = false;
        }


        // Assigning onClick replaces any handler already set on the toggle.
        UIEventListener.Get(OpenCloseBtn).onClick = OpenClose;

        OpenClose(OpenCloseBtn);

    }

    void Update()
    {
        if (!isRotation)
            return;

        // Stops once every button has been tweened in this pass.
        if (index > RadioBtn.Length - 1)
            return;

        if (Time.time > nextRotationTime)
        {
            // With six buttons, the tweens start about 0, 0.05, 0.10, 0.15, 0.20 and 0.25 seconds
            // into the pass. Each tween then runs for DelayRotationTime.
            nextRotationTime = Time.time + 0.05f;
            if (flag == 0)
            {
                BtnRotation(index, true);
            }
            else if (flag == 1)
            {
                BtnRotation(index, false);
            }
            index++;
        }
    }

    /// <summary>
    /// The flag parameter shadows the field: true means slide closed and false means slide open.
    /// Only opening enables the button's collider.
    /// </summary>
    private void BtnRotation(int btnIndex, bool flag)
    {
        if (btnIndex > RadioBtn.Length - 1)
            return;
        TweenPosition rotation = TweenPosition.Begin<TweenPosition>(RadioBtn[btnIndex]);
        if (flag)
        {
            SetCloseRoatPostion(rotation, btnIndex);
            rotation.duration = DelayRotationTime;
            rotation.style = UITweener.Style.Once;
        }
        else
        {
            SetOpenRoatPostion(rotation, btnIndex);
            rotation.style = UITweener.Style.Once;
            rotation.duration = DelayRotationTime;
            RadioBtn[btnIndex].GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void SetCloseRoatPostion(TweenPosition rotation, int btnIndex)
    {
        // Entries past index 5 get no from or to values.
        switch (btnIndex)
        {
            case 0:
                rotation.from = new Vector3(ComAixX, MarchQueueBtOne.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtOne.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;

            case 1:
                rotation.from = new Vector3(ComAixX, MarchQueueBtTwo.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtTwo.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 2:
                rotation.from = new Vector3(ComAixX, MarchQueueBtThree.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtThree.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 3:
                rotation.from = new Vector3(ComAixX, MarchQueueBtFour.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtFour.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 4:
                rotation.from = new Vector3(ComAixX, MarchQueueBtFive.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtFive.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 5:
                rotation.from = new Vector3(ComAixX, MarchQueueBtSix.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtSix.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
        }
    }

    private void SetOpenRoatPostion(TweenPosition rotation, int btnIndex)
    {
        // A button already left of -10, for example at -39, is treated as already open. Its from
        // and to are both set to its current spot and the tween is not replayed.
        if (RadioBtn[btnIndex].transform.localPosition.x < -10)
        {
            rotation.from = new Vector3(RadioBtn[btnIndex].transform.localPosition.x, RadioBtn[btnIndex].transform.localPosition.y, 0);
            rotation.to = new Vector3(RadioBtn[btnIndex].transform.localPosition.x, RadioBtn[btnIndex].transform.localPosition.y, 0);
            return;
        }
        switch (btnIndex)
        {
            case 0:
                rotation.from = new Vector3(AixX, MarchQueueBtOne.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtOne.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;

            case 1:
                rotation.from = new Vector3(AixX, MarchQueueBtTwo.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtTwo.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;

            case 2:
                rotation.from = new Vector3(AixX, MarchQueueBtThree.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtThree.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;

            case 3:
                rotation.from = new Vector3(AixX, MarchQueueBtFour.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtFour.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 4:
                rotation.from = new Vector3(AixX, MarchQueueBtFive.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtFive.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 5:
                rotation.from = new Vector3(AixX, MarchQueueBtSix.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtSix.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
        }
    }

    private void OpenClose(GameObject btn)
    {
        // Destroying the teleport object uses up the click, so nothing toggles.
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }

        // Closes the other queue UI before changing this one's state.
        QueueTimeUI.Instance.AllClose();
        if (flag == 0)//打开
        {
            StateSprZuo.gameObject.SetActive(false);
            StateSprYou.gameObject.SetActive(true);
            index = 0;
            isRotation = true;
            flag = 1;
        }
        else if (flag == 1)//关闭
        {
            StateSprZuo.gameObject.SetActive(true);
            StateSprYou.gameObject.SetActive(false);
            index = 0;
            isRotation = true;
            flag = 0;
            if (BuildingPanel.gameObject.activeSelf)
            {
                BuildingPanel.gameObject.SetActive(false);
            }

            if (SciencePanel.gameObject.activeSelf)
            {
                SciencePanel.gameObject.SetActive(false);
            }

            if (QuestsPanel.gameObject.activeSelf)
            {
                QuestsPanel.gameObject.SetActive(false);
            }

            if (MakeShipPanel.gameObject.activeSelf)
            {
                MakeShipPanel.gameObject.SetActive(false);
            }

            if (MarchPanel.gameObject.activeSelf)
            {
                MarchPanel.gameObject.SetActive(false);
            }

            if (ZCYSZYPanel.gameObject.activeSelf)
            {
                ZCYSZYPanel.gameObject.SetActive(false);
            }



            // With no war ship formations, the battle UI click flags are left as they are.
            if (Game.DockMgr.WarShipFormation.Count == 0)
            {
                return;
            }

            // Clears all six click flags on the battle UI after a close.
            QueueTimeBattleUI.Instance.isClick1 = false;
            QueueTimeBattleUI.Instance.isClick2 = false;
            QueueTimeBattleUI.Instance.isClick3 = false;
            QueueTimeBattleUI.Instance.isClick4 = false;
            QueueTimeBattleUI.Instance.isClick5 = false;
            QueueTimeBattleUI.Instance.isClick6 = false;


        }

    }
}
