// Stand-in for the FunPlus SDK (sign-in, help desk, account binding, payment): a device login, no service.
using System;
using UnityEngine;

public class FunPlus_SDK : MonoBehaviour
{
    public static FunPlus_SDK Instance;
    /// <summary>Billing through the SDK: off, nothing is ever paid.</summary>
    public static bool isPayUsed = false;
    /// <summary>Raised with the user id when a login succeeds.</summary>
    public static Action<string> OnLoginSuccess;
    public static Action OnLogout;
    /// <summary>Raised when the game opens the SDK's user center; the game's own account window stands in for it.</summary>
    public static Action OnUserCenter;

    int mLoginFrame = -1;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>Logs in with this device's id; OnLoginSuccess hears of it on the next frame.</summary>
    public void loginEX()
    {
        mLoginFrame = Time.frameCount;
    }

    public void logout()
    {
        if (OnLogout != null)
        {
            OnLogout();
        }
    }

    public void OpenHelpShift()
    {
        Debug.Log("FunPlus_SDK: no help desk service exists here.");
    }

    public void openFunplusUserCenterPanel()
    {
        if (OnUserCenter != null)
        {
            OnUserCenter();
        }
    }

    public void bindGoogle()
    {
        Debug.Log("FunPlus_SDK: no Google account service exists here; nothing is bound.");
    }

    public void bindFacebook()
    {
        Debug.Log("FunPlus_SDK: no Facebook account service exists here; nothing is bound.");
    }

    public void bindEmail()
    {
        Debug.Log("FunPlus_SDK: no e-mail account service exists here; nothing is bound.");
    }

    /// <summary>No payment service: the purchase stays unpaid.</summary>
    public void buy(string productId, string throughCargo)
    {
        Debug.Log("FunPlus_SDK: no payment service exists here; " + productId + " is not paid.");
    }

    void Update()
    {
        if (mLoginFrame >= 0 && Time.frameCount > mLoginFrame)
        {
            mLoginFrame = -1;
            if (OnLoginSuccess != null)
            {
                OnLoginSuccess(SystemInfo.deviceUniqueIdentifier);
            }
        }
    }
}
