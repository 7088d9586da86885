/*
 * Keeps one cloud sprite drifting diagonally across the view, with a dimmed shadow copy beneath
 * it. The owner must call InitCloudItem with a camera before Start, because Start places the cloud
 * and AddCloud turns a random viewport point into world space through that camera. Update runs a
 * two-frame cycle. One frame checks the cloud's viewport position, hiding the texture outside the
 * visible window and respawning it once it drifts too far. The next frame moves it by Speed.
 */
using UnityEngine;
using net_pb;

public class CloudItemUI : MonoBehaviour
{
    public UITexture CloudTexture;
    public UITexture ShadowTexture;

    /// <summary>
    /// Local-space step added on every move frame. With (-0.2, -0.1, 0), the cloud drifts left and
    /// down at 0.1 units per frame on average, because it moves only every second frame.
    /// </summary>
    Vector3 Speed;

    string address = "Textures/Clouds/TY-yun_0";

    bool Move;

    Vector3 CamV2;

    float PositionX;
    float PositionY;

    float ScaleMin = 0.45f;

    float ScaleRange = 0.36f;

    Camera Cam;

    float AddPositionRange = 2.5f;

    /// <summary>
    /// Toggles between 1 and 0 so that the viewport check and the movement step run on alternate
    /// frames.
    /// </summary>
    int CountDown;

    float Scale;

    /// <summary>
    /// Bounds of the visible viewport window, exclusive on both ends: x and y must each lie
    /// strictly between -1 and 2.
    /// </summary>
    float ShowRange1;
    float ShowRange2;

    void Awake()
    {
        ShowRange1 = -1;
        ShowRange2 = 2;

        Speed = new Vector3(-0.2f, -0.1f, 0f);
    }

    public void InitCloudItem(Camera cam)
    {
        Cam = cam;
    }

    /// <summary>
    /// Cam must already be set here, because AddCloud calls ViewportToWorldPoint on it.
    /// </summary>
    void Start()
    {
        AddCloud();
        Move = true;
    }

    void Update()
    {
        Vector3 fix = gameObject.transform.parent.parent.localScale;
        if (fix.x != Scale)
        {
            Scale = gameObject.transform.parent.parent.localScale.x;
        }

        // Trace: CountDown 0 takes the else branch and becomes 1, so no move happens that frame.
        // On the next frame it drops to 0 and the move below runs.
        if(CountDown >0)
        {
            CountDown--;
        }
        else
        {
            CountDown = 1;
            CamV2 = Cam.WorldToViewportPoint(gameObject.transform.position);
            PositionX = CamV2.x;
            PositionY = CamV2.y;

            // A cloud more than 2.5 viewport units out on either axis is re-rolled to a new
            // off-screen spot. The return skips movement for that frame.
            if (Mathf.Abs(PositionX) > AddPositionRange || Mathf.Abs(PositionY) > AddPositionRange)
            {
                AddCloud();
                return;
            }

            // Only the cloud texture is toggled, so the shadow keeps its own enabled state.
            if (PositionX < ShowRange2 && PositionX > ShowRange1 && PositionY < ShowRange2 && PositionY > ShowRange1)
            {
                CloudTexture.enabled = true;
            }
            else
            {
                CloudTexture.enabled = false;
            }
        }

        if (CountDown == 0 && Move == true)
        {
            gameObject.transform.localPosition = gameObject.transform.localPosition + Speed;
        }
    }

    void AddCloud()
    {
        // Picks a texture suffix appended to address, in practice 1 to 5.
        int Index = (int)(Random.value*5) + 1;

        // The uniform scale falls between 0.45 and 0.81.
        float MoveScale = Random.value * ScaleRange + ScaleMin;

        // Clamps the spawn range to at least 2.5, so the respawn check in Update and the spawn
        // area agree.
        if(AddPositionRange < 2.5)
        {
            AddPositionRange = 2.5f;
        }
        // Each axis is drawn uniformly from -2.5 to 2.5 viewport units.
        PositionX = Random.value * (AddPositionRange * 2) - AddPositionRange;
        PositionY = Random.value * (AddPositionRange * 2) - AddPositionRange;

        // Re-rolls until the point lies outside the visible window, so new clouds appear
        // off-screen. For example, (0.5, 0.5) is rejected, while (-2, 1) is accepted because x is
        // not above -1.
        while(PositionX < ShowRange2 && PositionX >ShowRange1 && PositionY < ShowRange2 && PositionY > ShowRange1)
        {
            PositionX = Random.value * (AddPositionRange * 2) - AddPositionRange;
            PositionY = Random.value * (AddPositionRange * 2) - AddPositionRange;
        }

        gameObject.transform.position = Cam.ViewportToWorldPoint(new Vector3(PositionX, PositionY, 0));
        // Forces local z to 100 after the viewport placement, overriding the depth that came from
        // the viewport conversion.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 100);

        CloudTexture.mainTexture = GameAssetCache.LoadTexture(address + Index, false, true, true);
        CloudTexture.MakePixelPerfect();

        // The shadow reuses the same texture, shrunk to 0.66 and tinted nearly black at an alpha
        // of 75/255.
        ShadowTexture.mainTexture = GameAssetCache.LoadTexture(address + Index, false, true, true);
        ShadowTexture.MakePixelPerfect();
        ShadowTexture.gameObject.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
        ShadowTexture.color = new Color(5f/255,5f/255,5f/255,75f/255);

        gameObject.transform.localScale = new Vector3(MoveScale, MoveScale, MoveScale);
    }
}
