/*
 * Shows the player's gold on a label and, after a gold update, counts the number up from the
 * previous value. RefreshGold, fired by Game's GoldUpdate event, records old and new totals and
 * sets goldInChange. Update then adds one fiftieth of the gain every 0.1 s until the label reaches
 * the new total. Clicking opens the pay panel and plays a sound.
 */
using UnityEngine;

public class GoldUI : MonoBehaviour
{
    public UILabel MyGoldCount;
    public UILabel GoldUpdateLab;
    public UISprite GoldUpdateStateSpr;
    private bool goldInChange = false;
    private long oldGoldNum;
    private long nowGoldNum;
    private long temp;

    private float nextGoldUpTime;
    private readonly float delayGoldUpTime = 0.1f;

    private void OnEnable()
    {
        Singleton<Game>.Instance.GoldUpdate += new Game.OnGoldUpdate(RefreshGold);
        InitGold();
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.GoldUpdate -= new Game.OnGoldUpdate(RefreshGold);
    }

    private void InitGold()
    {
        MyGoldCount.text = GameCoinUtil.CoinFormat_new(Singleton<Game>.Instance.ClientRoleInfo.gold);
    }

    private void RefreshGold()
    {
        oldGoldNum = Game.LocalResMgr.OldGoldNum;
        nowGoldNum = Singleton<Game>.Instance.ClientRoleInfo.gold;
        // Total gain to animate, fixed here so every step has the same size.
        temp = nowGoldNum - oldGoldNum;
        goldInChange = true;
        MyGoldCount.text = GameCoinUtil.CoinFormat_new(Singleton<Game>.Instance.ClientRoleInfo.gold);
    }

    private void Update()
    {
        if (goldInChange && Time.realtimeSinceStartup > nextGoldUpTime)
        {
            nextGoldUpTime = Time.realtimeSinceStartup + delayGoldUpTime;
            if (oldGoldNum < nowGoldNum)
            {
                // Example: 1000 to 6000 gives steps of 100, so about 50 ticks or 5 s; a gain under
                // 50 gives 0 and the final value is shown at once.
                var offSet = temp / 50;
                if (offSet <= 0)
                {
                    goldInChange = false;
                    MyGoldCount.text = GameCoinUtil.CoinFormat_new(nowGoldNum);
                }
                else
                {
                    oldGoldNum += offSet;
                    // Clamps overshoot so the label never shows more than the new total.
                    if (oldGoldNum > nowGoldNum)
                    {
                        oldGoldNum = nowGoldNum;
                        goldInChange = false;
                    }
                    MyGoldCount.text = GameCoinUtil.CoinFormat_new(oldGoldNum);
                }
            }
            else
            {
                // A drop or no change is shown directly without counting.
                goldInChange = false;
                MyGoldCount.text = GameCoinUtil.CoinFormat_new(Singleton<Game>.Instance.ClientRoleInfo.gold);
            }
        }
    }

    private void OnClick()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Pay/PayUIS");
        AudioClip mail = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail");
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(mail);
    }
}
