/*
 * Sets the vertical field of view of the assigned cameras from the screen's height-to-width ratio,
 * so taller screens get a wider view. The first instance to wake becomes the shared instance, and
 * callers run AutoView to compute the angle once and apply it to every camera.
 */
using UnityEngine;

public class AutoCameraView : MonoBehaviour
{
    // 设置高度显示除以的数.
    public float Scale = 28.57f;

    // Main Camera
    public Camera[] MainCamera;

    private static AutoCameraView _Intance;
    public static AutoCameraView Intance
    {
        get
        {
            return _Intance;
        }
    }

	void Awake ()
    {
        if (_Intance == null)
        {
            _Intance = this;
        }
	}
	
    // Use this for initialization
    void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void AutoView()
    {
        float fieldOfView = GetAutoView();
        if (MainCamera == null)
        {
            return;
        }
        
        for (int i = 0; i < MainCamera.Length; i++)
        {
            MainCamera[i].fieldOfView = fieldOfView;
        }
    }

    public float GetAutoView()
    {
       // The angle starts at 60 and moves by Scale per unit of ratio away from 1.5. For 2400 high
       // by 1080 wide: (2.222 - 1.5) * 28.57 ≈ 20.6, giving about 80.6.
       return 60f + (Screen.height / (float)Screen.width - 1.5f) * Scale;
    }
}
