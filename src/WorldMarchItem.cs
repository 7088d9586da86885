/*
 * Drives world-map visuals for marches. WorldLightEffect pulses the alpha of a mesh's material and
 * can destroy its object after a set time. WorldMarchItem moves a march marker along a list of
 * WorldMarchItemNode segments: Init stores the list and calls ProcessMove, which sets up the
 * TweenPosition for one segment. When that tween finishes, it calls MoveCallback, which takes the
 * next node, until GetNextNode returns null. SetMarchIcon and InitPVEAnimation fill the icon and
 * name label, and IsPVE decides whether clicks and alliance-symbol events use the pirate info or
 * the march info.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class WorldLightEffect : MonoBehaviour
{
    /// <summary>
    /// Material of this object's MeshRenderer, read once in Awake; Update writes its _Color every
    /// frame.
    /// </summary>
    private Material mat;
    private float t = 0f;
    private float param1;
    private float param2;
    private bool desWhenOver = true;
    void Awake()
    {
        mat = this.GetComponent<MeshRenderer>().material;
        t = 0;
    }

    /// <summary>
    /// param1 sets how fast alpha ping-pongs and param2 is the lifetime in seconds. With FAST, t*8
    /// reaches 1 at 0.125s and returns to 0 at 0.25s, when the object is destroyed: one full blink.
    /// A speed matching none of the branches leaves both at 0, so alpha stays 0 and, with
    /// desWhenOver, the object goes on its first Update.
    /// </summary>
    public void InitTx(Texture Tx2d,bool desWhenOver = true,WorldLightEffectSpeed speed = WorldLightEffectSpeed.FAST)
    {
        mat.mainTexture = Tx2d;
        this.desWhenOver = desWhenOver;
        if (speed == WorldLightEffectSpeed.FAST)
        {
            param1 = 8;
            param2 = 0.25f;
        }
        else if (speed == WorldLightEffectSpeed.MIDDLE)
        {
            param1 = 4;
            param2 = 0.5f;
        }
        else if (speed == WorldLightEffectSpeed.SLOW)
        {
            param1 = 2;
            param2 = 1.0f;
        }
        else if (speed == WorldLightEffectSpeed.VERY_SLOW)
        {
            param1 = 1.0f;
            param2 = 0.5f;
        }
        else if (speed == WorldLightEffectSpeed.BLINK)
        {
            param1 = 2f;
            param2 = 3f;
        }
        
    }
    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        // Alpha bounces between 0 and 1. With VERY_SLOW (1, 0.5), alpha only climbs to 0.5 before
        // destruction. With BLINK (2, 3), each rise and fall takes 1s, so it blinks three times.
        float value = Mathf.PingPong(t * param1, 1f);
        Color c = new Color(1, 1, 1, value);
        mat.SetColor("_Color", c);
        // With desWhenOver false, the pulse never stops and param2 is ignored.
        if (t >= param2 && desWhenOver)
        {
            Destroy(this.gameObject);
        }
    }
}




/// <summary>
/// One straight path segment in pixel coordinates; time is the tween duration in seconds for that
/// segment.
/// </summary>
public class WorldMarchItemNode
{
    public Vector2 from;
    public Vector2 to;
    public float time;
    public WorldMarchItemNode(Vector2 from, Vector2 to, float t)
    {
        this.from = from;
        this.to = to;
        this.time = t;
    }

    public WorldMarchItemNode()
    { 
    
    }
}

public class WorldMarchItem : MonoBehaviour
{
    public UILabel roleName;
    public UITexture image;
    public GameObject AC;
    public net_pb.PBMarchInfo myMarch;
    private Vector3 _OldVector;
    private List<WorldMarchItemNode> nodeList;
    private Vector2 _StartVec = Vector2.zero;
    private Vector2 _EndVec = Vector2.zero;
    /// <summary>
    /// Index of the next node GetNextNode will return; Init resets it to 0.
    /// </summary>
    private int _CurrIndex = 0;
    private WorldMarchItemNode currNode ;
    /// <summary>
    /// Corners of the rectangle tested by JudgeThroughForest; Init swaps them so v1 is the corner
    /// nearer the start point.
    /// </summary>
    private Vector2 v1;
    private Vector2 v2;
    private UISpriteAnimation _SpriteAnimation;
    private bool IsPVE=false;
    private net_pb.S2CPirate PVEInfo = null;
    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so only active items react to alliance symbol
        // changes.
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess += Instance_AllianceChangeSymbolSuccess;
    }

    /// <summary>
    /// Pirate items skip the update. A numeric icon is a MarchIcon table id and is kept. A
    /// non-numeric icon is an alliance symbol name, so the march icon is re-sent with the
    /// alliance's current symbol.
    /// </summary>
    void Instance_AllianceChangeSymbolSuccess()
    {
        LittleLoading.Close();
        if ( IsPVE )
        {
            return;
        }

        if (!string.IsNullOrEmpty(myMarch.icon))
        {
            int iconId = 0;
            if (!int.TryParse(myMarch.icon, out iconId))
            {
                GameSendMsg.C2SSETMARCHICON(myMarch.marchId.ToString(), Game.AlliancesMgr.AllianceInfo.symbol);
            }
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess -= Instance_AllianceChangeSymbolSuccess;
    }

    /// <summary>
    /// Takes nodes one by one from the shared list. An empty list returns before ProcessMove and
    /// before SetMarchIcon, leaving the icon and name untouched. rotation turns AC 180 degrees
    /// around Y.
    /// </summary>
    public void Init(net_pb.PBMarchInfo march, Vector2 start, Vector2 v11, Vector2 v22, List<WorldMarchItemNode> list, bool rotation)
    {
        if (rotation)
        {
            AC.transform.localEulerAngles = new Vector3(0,180,0);
       }
       else{
            AC.transform.localEulerAngles = Vector3.zero;
       }

        nodeList = list;
        this.myMarch = march;
        this.v1 = v11;
        this.v2 = v22;
        _OldVector = this.transform.localPosition;
        if (list.Count <= 0)
        {
            return;
        }

        _CurrIndex = 0;
        ProcessMove();


        // Orders v1/v2 by distance from start. Example: start (0,0), v11 (5,5), v22 (1,1) puts
        // (1,1) in v1.
        float xx = WorldMarchMgr.GetDistance(start, v1);
        float zz = WorldMarchMgr.GetDistance(start, v2);
        if (xx > zz)
        {
            this.v1 = v22;
            this.v2 = v11;
        }

        SetMarchIcon(march);
    }


    /// <summary>
    /// Sets up a static item with no path; noChangeSpeed is set and no tween starts.
    /// </summary>
    public void Init(net_pb.PBMarchInfo march,bool rotation)
    {
        this.myMarch = march;
        this.noChangeSpeed = true;
        if (rotation && AC != null)
        {
            AC.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        // Whenever AC is null, one of the two branches below reaches the log instead of rotating.
        if (!rotation && AC != null)
        {
            AC.transform.localEulerAngles = Vector3.zero;
        }

        else if(AC==null)
        {
            GameDebug.Log("AC为空了" + this.gameObject.name, "MyDebug=");
        }

        SetMarchIcon(march);
    }


    /// <summary>
    /// Returns the current node and advances the index; returns null once every node has been
    /// handed out. nodeList must not be null here.
    /// </summary>
    public WorldMarchItemNode GetNextNode()
    {
        if (_CurrIndex >= nodeList.Count)
        {
            return null;
        }
        WorldMarchItemNode theNode = nodeList[_CurrIndex];
        ++_CurrIndex;
        return theNode;
    }

    /// <summary>
    /// With no list or no nodes left, the item goes back to World; otherwise the next segment
    /// starts.
    /// </summary>
    public void AnimationPlayOver()
    {
        if (null == nodeList || _CurrIndex >= nodeList.Count)
        {
            World.Instance.PlayOverMarchMgr(this);
        }
        else {
            ProcessMove();
        }
    }

    /// <summary>
    /// Pirate items report PVEInfo and others report myMarch, the field filled by the most recent
    /// Init.
    /// </summary>
    public void OnClick()
    {
        if (IsPVE)
        {
            World.Instance.AddPVEAttackInfo(this.gameObject, PVEInfo);
        }
        else 
        {
            World.Instance.AddMarchInfoObj(this.gameObject, myMarch);
        }
        
    }

    #region marchMove
    void Update()
    {
    }

    private void ProcessMove()
    {
        currNode = GetNextNode() ;

        // End of the path: the item stops here and nothing else is scheduled.
        if (null == currNode)
        {
            this.noChangeSpeed = true;
            return;
        }
        TweenPosition tween = this.GetComponent<TweenPosition>();
        // Both ends use the fixed depth -210, so only x and y change during the move.
        tween.from = new Vector3(currNode.from.x, currNode.from.y, -210);
        tween.to = new Vector3(currNode.to.x, currNode.to.y, -210);
        tween.duration = currNode.time;//目前为恒定的速度 
        tween.enabled = true;
        // Rewinds the tween so the new segment starts from its own from point after an earlier
        // segment finished.
        tween.ResetToBeginning();
        // Makes the tween call MoveCallback on this object when it finishes, which chains the next
        // segment.
        tween.callWhenFinished = "MoveCallback";
        tween.eventReceiver = this.gameObject;

        WorldUnit unit1 = World.TransfromPixelToUnit(currNode.from.x, currNode.from.y);
        WorldUnit unit2 = World.TransfromPixelToUnit(currNode.to.x, currNode.to.y);
        // Speed in world units per second. Example: 4 units over 2s gives 2.
        float speedby1Sec = WorldMarchMgr.GetDistance(new Vector2(unit1.x, unit1.y),new Vector2(unit2.x, unit2.y))/currNode.time;
        SetAnimationFrames(speedby1Sec);
    }


    void MoveCallback()
    {
        ProcessMove();
        _OldVector = this.transform.localPosition;
    }


    public void SetAnimationFrames(float speed)
    {
        if (_SpriteAnimation == null)
        {
            _SpriteAnimation = this.GetComponent<UISpriteAnimation>();
        }

        if (_SpriteAnimation == null)
        {
            return;
        }

        // Frame rate grows with speed: 2 units/s gives ceil(65) = 65 fps and 0.1 gives 8. The
        // floor of 5 only matters for negative speeds.
        _SpriteAnimation.framesPerSecond = Mathf.CeilToInt(5+speed * 30);
        if (_SpriteAnimation.framesPerSecond < 5)
        {
            _SpriteAnimation.framesPerSecond = 5;
        }

    }
    #endregion
    /// <summary>
    /// True when the unit lies inside the rectangle spanned by v1 and v2, edges included. Each axis
    /// is first put in min/max order: v1 (10,5) and v2 (4,8) give x 4..10 and y 5..8.
    /// </summary>
    private bool JudgeThroughForest(WorldUnit unit)
    {
        bool isx = false, isy = false;

        float left = v1.x;
        float tween = v1.y;
        float right = v2.x;
        float bottome = v2.y;

        if (left > v2.x)
        {
            left = v2.x;
            right = v1.x;
        }
        if(tween > v2.y)
        {
            tween = v2.y;
            bottome = v1.y;
        }
        if (unit.x >= left && unit.x <= (right))
        {
            isx = true;
        }

        if (unit.y >= tween && unit.y <= bottome)
        {
            isy = true;
        }

        if (isx && isy)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The image is hidden first and shown only if a texture is chosen below.
    /// </summary>
    private void SetMarchIcon(net_pb.PBMarchInfo march)
    {
        image.gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(march.icon))
        {
            //都是数字
            int iconId = 0;
            // For a numeric id, the MarchIcon row's IfResource flag decides whether its Res path
            // is loaded; a 0 flag leaves the image hidden.
            if (int.TryParse(march.icon, out iconId))
            {
                string ifresource = ExlDataMgr.MarchIcon.GetRowById(iconId).GetRowField(ExlField_MarchIcon.IfResource).ToString();
                if (!int.Parse(ifresource).Equals(0))
                {
                    image.gameObject.SetActive(true);
                    image.gameObject.transform.localEulerAngles = image.transform.parent.transform.localEulerAngles;
                    image.GetComponent<UITexture>().mainTexture = Resources.Load(ExlDataMgr.MarchIcon.GetRowById(iconId).GetRowField(ExlField_MarchIcon.Res).ToString()) as Texture;    
                }
            }
            else
            {
                image.gameObject.SetActive(true);
                image.gameObject.transform.localEulerAngles = image.transform.parent.transform.localEulerAngles;
                image.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/AllianceIcon/" + march.icon) as Texture;
            }

            // Any shown icon is forced to 40x40, whatever its texture size.
            if (image != null && image.gameObject.activeSelf)
            {
                image.width = 40;
                image.height = 40;
            }
        }

        if (roleName == null)
        {

            return;
        }

        // The king gets a gold label (255, 200, 0). roleId > 0 keeps an unset id from matching.
        if (march.roleId > 0 && march.roleId.Equals(World.Instance.KingRoleId))
        {
            roleName.color = new Color(1.0f, 200f / 255f, 0f, 1f);
        }
        else {
            roleName.color = World.Instance.GetWorldColor(march.roleId);
        }

        roleName.gameObject.transform.localEulerAngles = roleName.transform.parent.localEulerAngles;
        roleName.fontSize = 22;
        // An alliance tag is prefixed in brackets: tag "ABC" and hero "Rex" give "(ABC)Rex".
        roleName.text = string.IsNullOrEmpty(march.originAllianceTag) ? march.heroName : ('(' + march.originAllianceTag + ')' + march.heroName);
    }



    private bool noChangeSpeed =false;
    /// <summary>
    /// Marks the item as a pirate, so OnClick and the symbol handler use PVEInfo instead of
    /// myMarch. MakePixelPerfect then sizes the image to the pirate mark texture picked by num.
    /// </summary>
    public void InitPVEAnimation(net_pb.S2CPirate PVEInfo , bool rotation)
    {
        IsPVE = true;
        this.PVEInfo = PVEInfo;
        if (rotation)
        {
            AC.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            AC.transform.localEulerAngles = Vector3.zero;
        }

        roleName.gameObject.SetActive(false);

        image.gameObject.SetActive(true);
        //发现问题：海盗标识之前无尺寸  用sprite插件MakePixelPerfect 无正确UV导致纹理显示有误

        image.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetPirateMarkIcon(PVEInfo.num), false, true, true);
        image.MakePixelPerfect();
    }


}
