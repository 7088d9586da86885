/*
 * Keeps a client-side running estimate of three resource gains between server updates. InitAdd
 * must run first to compute the per-tick increments; until then Update returns at once. Update
 * adds each increment about once a second, but drops that step if the server total plus the
 * accumulated amount would pass its cap. The On*Update methods zero an accumulator, and the
 * GetLocal* methods read only the server totals on ClientRoleInfo.
 */
using UnityEngine;
using net_pb;

public class LocalResMgr
{
    public long OldUraniumNum = 0;

    public long OldOilNum = 0;

    public long OldElectricNum = 0;

    public long OldGoldNum = 0;

    public long OldChipNum = 0;

    private float stone;

    public bool IsMainCityResUpdate = true;

    private float wood;

    private float silver;

    private float deductFood;

    private float stoneAdd;

    private float woodAdd;

    private float silverAdd;

    private bool hasInit = false;

    /// <summary>
    /// Update returns early until InitAdd runs, so this countdown only starts after initialisation.
    /// </summary>
    private float currentTime = 1f;

    public void InitAdd()
    {
        hasInit = true;
        // Each boost value is divided by 3600; a boost of 7200 yields 2 added per tick.
        stoneAdd = Game.RoleBoostsBufferMgr.CommonBufferBoosts(38) / 3600f;
        woodAdd = Game.RoleBoostsBufferMgr.CommonBufferBoosts(40) / 3600f;
        silverAdd = Game.RoleBoostsBufferMgr.CommonBufferBoosts(32) / 3600f;
    }


    public void Update()
    {
        if (!hasInit)
        {
            return;
        }
        // Any overshoot below zero is dropped when the timer resets to 1, so ticks run slightly
        // longer than one second.
        currentTime -= Time.deltaTime;
        if (currentTime <= 0)
        {
            float oldStone = stone;
            stone += stoneAdd;

            // Stone is capped against oil and boost 39. With oil 990, stone 9.5, stoneAdd 1 and
            // cap 1000, 990 + 10.5 exceeds 1000, so stone reverts to 9.5 and growth stops just
            // below the cap.
            if (Game.Instance.ClientRoleInfo.oil + stone > Game.RoleBoostsBufferMgr.CommonBufferBoosts(39))
            {
                stone = oldStone;
            }

            float oldWood = wood;
            wood += woodAdd;
            if (Game.Instance.ClientRoleInfo.electric + wood > Game.RoleBoostsBufferMgr.CommonBufferBoosts(41))
            {
                wood = oldWood;
            }
            float oldSilver = silver;
            silver += silverAdd;
            if (Game.Instance.ClientRoleInfo.uranium + silver > Game.RoleBoostsBufferMgr.CommonBufferBoosts(33))
            {
                silver = oldSilver;
            }
            currentTime = 1f;
        }
    }

    public void OnSilverUpdate()
    {
        // Zeroing the accumulator restarts the estimate from the current server total;
        // OnWoodUpdate and OnStoneUpdate do the same for their fields.
        silver = 0f;
    }

    public void OnWoodUpdate()
    {
        wood = 0f;
    }

    public void OnStoneUpdate() {
        stone = 0f;
    }

    public long GetLocalStone() {
        long num = 0L;
        if (Game.Instance.ClientRoleInfo != null) { 
            num = Game.Instance.ClientRoleInfo.oil;
        }
        // A null role info yields 0, and a negative server total is clamped to 0.
        if (num<0L) {
            num = 0L;
        }
        return num;
    }

    public long GetLocalWood() {
        long num = 0L;
        if (Game.Instance.ClientRoleInfo != null) { 
            num = Game.Instance.ClientRoleInfo.electric;
        }
        if (num<0L) {
            num = 0L;
        }
        return num;
    }

    public long GetLocalSilver() {
        long num = 0L;
        if (Game.Instance.ClientRoleInfo != null) { 
            num = Game.Instance.ClientRoleInfo.uranium;
        }
        if (num<0L) { 
            num = 0L;
        }
        return num;
    }
}
