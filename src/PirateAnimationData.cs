/*
 * Animates one pirate march on the world map from a server record. InitPVEAnimationData works out
 * the seconds left in the current phase from server time. Update counts that down each frame and,
 * at zero, moves to the next phase and reports it to the server once. Phase 1 marches from origin
 * to target, phase 2 is an attack window with no route, phase 3 returns from target to origin, and
 * Type 0 means the march has ended. SetLine draws the route, and SetAnimation places and tweens
 * the moving unit under Game.PirateMgr.myParent.
 */
using UnityEngine;

using net_pb;

public class PirateAnimationData
{
    public S2CPirate PVEInfo;
    private GameObject moveLineAnimation;
    private GameObject moveArmAnimation;
    private float per;
    private int Type;
    /// <summary>
    /// Seconds left in the current phase. It is counted down in Update and is also the tween
    /// duration, so the unit arrives as it reaches zero.
    /// </summary>
    private float CountDown;
    private int PointX;
    private int PointY;
    private int PointLevel;
    private int Pointnum;
    private bool StartAttactCountDown;
    /// <summary>
    /// Seconds still left of the attack window when a record arrives already in phase 3; while this
    /// runs, the return route is not drawn.
    /// </summary>
    private float AttactCountDown;
    private float AttactTime = 3f;
    /// <summary>
    /// Makes sure the phase report is sent at most once. Only InitPVEAnimationData clears it, so
    /// further reports need newly initialised data.
    /// </summary>
    private bool HaveSent;

    public void InitPVEAnimationData(S2CPirate info)
    {
        PVEInfo = info;
        Type = PVEInfo.type;
        PointX = info.origin.x;
        PointY = info.origin.y;
        PointLevel = info.level;
        Pointnum = info.num;
        AttactCountDown = 0;
        HaveSent = false;
        StartAttactCountDown = false;

        // Phase 1 ends at endTime. Phase 2 ends AttactTime seconds after endTime. Phase 3 starts
        // after that window and lasts as long as the outbound march.
        if (Type == 1)
        {
            CountDown = info.endTime - (Game.GetServerTimeMs() / 1000);
        }
        else if (Type == 2)
        {
            CountDown = AttactTime - (Game.GetServerTimeMs() / 1000 - info.endTime);
        }
        else if (Type == 3)
        {
            AttactCountDown = AttactTime - (Game.GetServerTimeMs() / 1000 - info.endTime);

            // Outside (0, AttactTime] the window is over or has not begun, so no delay is applied.
            if (AttactCountDown > AttactTime || AttactCountDown <= 0)
            {
                AttactCountDown = 0;
            }

            // Example: startTime 100, endTime 160 and now 170 give 160 + 3 + 60 - 170 = 53 seconds
            // until the return ends.
            CountDown = info.endTime + AttactTime + (info.endTime - info.startTime) - (Game.GetServerTimeMs() / 1000);
        }

        GameDebug.Log("倒计时为："+CountDown + " info.endTime " + info.endTime +" Start:"+info.startTime +" Time "+(Game.GetServerTimeMs() / 1000),"MyDebug=");
        
        

        if (PVEInfo.level != 0)//如果海盗等级为0  不存储 二次打开地图直接消失
        {
            Game.PirateMgr.SavePirateInfo(PointX, PointY, PVEInfo.level, PVEInfo.num);
        }
        // During the rest of the attack window the return route waits; Update draws it once
        // AttactCountDown runs out.
        if (Type == 3 && AttactCountDown != 0)
        {
            StartAttactCountDown = true;
        }
        else
        {
            SetLine();
        }

    }
    public float GetCountDown()
    {
        return CountDown;
    }
    public int GetType()
    {
        return Type;
    }

    public void Update()
    {
        if (Type == 0)
            return;
        if (StartAttactCountDown == true)
        {
            if (AttactCountDown > 0)
            {
                AttactCountDown -= RealTime.deltaTime;
            }
            else
            {
                SetLine();
                StartAttactCountDown = false;
            }
        }
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
        }
        else if (!HaveSent)
        {
            // The report carries the new phase number. Reaching 4 ends the march, and Type is then
            // set to 0, which stops Update and makes SetLine remove the visuals.
            Type += 1;
            if (Type > 4)
                return;
            GameSendMsg.C2SPointAndType(PointX, PointY, PVEInfo.targe.x, PVEInfo.targe.y, PVEInfo.startTime, ExlField_PirateRnd.GetAttackLevel(), Pointnum, Type);
            if (Type == 4)
            {
                Type = 0;
            }
            HaveSent = true;
        }
    }

    public void SetLine()
    {
        // The line is hidden before any early return, so a phase without a route, such as 2, shows
        // none.
        if (moveLineAnimation != null)
        {
            moveLineAnimation.SetActive(false);
        }

        if (PVEInfo == null)
        {
            return;
        }
        if (Game.PirateMgr.myParent == null)
        {
            return;
        }
        if (Type == 0 || PVEInfo.type == 4)
        {
            if (moveLineAnimation != null)
            {
                GameObject.Destroy(moveLineAnimation);
            }
            if (moveArmAnimation != null)
            {
                GameObject.Destroy(moveArmAnimation);
            }
            return;
        }

        WorldUnit start = null;
        WorldUnit end = null;
        // Phase 1 runs from origin to target and phase 3 swaps the two ends; in both, the target
        // end is raised 64 pixels.
        if (PVEInfo.type == 1)
        {
            start = World.TransformLandToPixel(PointX, PointY);
            end = World.TransformLandToPixel(PVEInfo.targe.x, PVEInfo.targe.y);
            end.y += 64;
        }
        else if (PVEInfo.type == 2)
        {//扩散不移动
            return;
        }
        else if (PVEInfo.type == 3)
        {
            end = World.TransformLandToPixel(PointX, PointY);
            start = World.TransformLandToPixel(PVEInfo.targe.x, PVEInfo.targe.y);
            start.y += 64;
        }
        Vector3 p1 = new Vector3((float)start.x, (float)start.y, -200f);
        Vector3 p2 = new Vector3((float)end.x, (float)end.y, -200f);

        float angle = GetAngle(p1, p2);

        //直线
        if (moveLineAnimation == null)
        {
            moveLineAnimation = NGUITools.AddChild(Game.PirateMgr.myParent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/Animation/LineAniPrefab", false, true, true));
        }
        if (moveLineAnimation != null)
        {
            moveLineAnimation.SetActive(true);
        }

        float distance = World.GetDistance(start.x, start.y, end.x, end.y);
        // The line sprite is stretched to the pixel distance and rotated about its start point p1.
        moveLineAnimation.GetComponent<UISprite>().width = (int)distance;
        moveLineAnimation.transform.localEulerAngles = new Vector3(0, 0, angle);
        moveLineAnimation.transform.localPosition = p1;
        moveLineAnimation.GetComponent<UISprite>().color = new Color(0xdf / 255f, 0x10 / 255f, 0f, 1f);
        //设置动画
        SetAnimation(angle, start, end);
    }

    private void SetAnimation(float angle,WorldUnit start, WorldUnit end)
    {
        GameDebug.Log("设置动画", "MyDebug=");
        bool direct = ExlField_Direction.GetRotation(angle);
        string res = GetAnimationRes(angle);
        if (moveArmAnimation != null)
        {
            // Destroyed at once so that only one unit object exists before the new prefab is
            // added.
            GameObject.DestroyImmediate(moveArmAnimation);
            moveArmAnimation = null;
        }
        moveArmAnimation = NGUITools.AddChild(Game.PirateMgr.myParent, (GameObject)GameAssetCache.LoadPrefab(res, false, true, true));

        // per is the fraction of the route already covered, so the unit starts where it should be
        // now. Example: start 100, end 160 and now 130 give 30 / 60 = 0.5. Phase 3 measures from
        // endTime + AttactTime over the same duration.
        if (Type == 1)
        {
            per = (float)(Game.GetServerTimeMs() / 1000 - PVEInfo.startTime) / (PVEInfo.endTime - PVEInfo.startTime);
        }
        else if (Type == 3)
        {
            per = (float)(Game.GetServerTimeMs() / 1000 - PVEInfo.endTime - AttactTime) / (PVEInfo.endTime - PVEInfo.startTime);
        }
        GameDebug.Log("当前进度"+per + "\n当前时间：" + Game.GetServerTimeMs()/1000 + "\n开始时间：" + PVEInfo.startTime + "\n结束时间：" + PVEInfo.endTime,"MyDebug=");

        float x = (end.x - start.x) * per + start.x;
        float y = (end.y - start.y) * per + start.y;
        if (moveArmAnimation != null)
        {
            TweenPosition animation = moveArmAnimation.GetComponent<TweenPosition>();
            WorldUnit from = World.TransfromPixelToUnit(start.x, start.y);
            WorldUnit to = World.TransfromPixelToUnit(end.x, end.y);
            // Depth grows with unit y and slightly with x. It is negated into z and interpolated
            // with per, so draw order follows the current position.
            float depthFrom = from.y / 10f + 0.01f * from.x;
            float depthTo = to.y / 10f + 0.01f * to.x;
            float depth = (depthTo - depthFrom) * per + depthFrom;
            animation.from = new Vector3(x, y, -depth);
            animation.to = new Vector3(end.x, end.y, -depthTo);
            animation.duration = CountDown;
            animation.ResetToBeginning();

            WorldMarchItem item = moveArmAnimation.GetComponent<WorldMarchItem>();
            if (item != null)
            {
                item.InitPVEAnimation(PVEInfo, direct);
            }
        }
    }

    /// <summary>
    /// Gets the animation resource.
    /// </summary>
    /// <returns>The animation resource.</returns>
    /// <param name="angle">Angle.</param>
    private string GetAnimationRes(float angle)
    {
        string res = "";
        // Only phases 1 and 3 pick a prefab by direction and pirate level.
        if (PVEInfo.type == 1 || PVEInfo.type == 3)
        {
            res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, PointLevel, true);

        }
        else if (PVEInfo.type == 2)
        {

        }

        return res;
    }
    private float GetAngle(Vector3 position1, Vector3 position2)
    {
        Vector3 p = position2 - position1;
        Vector3 x = new Vector3(1, 0, 0);
        float angle = Vector3.Angle(p, x);
        // Vector3.Angle is unsigned (0 to 180), so a downward vector is mirrored to give a 0–360
        // angle from +x. For example, (0, -1) gives 90 and then 270.
        if (p.y < 0)
        {
            angle = 360 - angle;
        }
        return angle;
    }
}
