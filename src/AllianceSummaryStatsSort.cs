/*
 * Comparison methods that cast their object arguments to member, mail or queue types for sorting.
 * Compare, the IComparer member, returns 0 for every pair. The ordering methods below are separate
 * and must be called by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;
public class AllianceSummaryStatsSort : IComparer 
{
    public int Compare(object arg0, object arg1)
    {
        return 0;
    }
    // 根据战力排序
    public int PowerCompare(object arg0, object arg1)
    {
        PBAllianceMember a = (PBAllianceMember)arg0;
        PBAllianceMember y = (PBAllianceMember)arg1;
        // Orders members by ascending power.
        int result = a.power.CompareTo(y.power);
        return result;
    }
    // 根据官阶排序
    public int RankCompare(object arg0, object arg1)
    {
        PBAllianceMember a = (PBAllianceMember)arg0;
        PBAllianceMember y = (PBAllianceMember)arg1;
        int result = a.rank.CompareTo(y.rank);
        // The result is negated, so members with a higher rank come first.
        return -result;
    }

    // 根据邮箱状态时间排序排序
    public int MailCompare(object arg0, object arg1)
    {
        S2CMaillInfo a = (S2CMaillInfo)arg0;
        S2CMaillInfo y = (S2CMaillInfo)arg1;

        // Lower state comes first. Within the same state the later time comes first, so time 200
        // sorts before time 100.
        if (a.state > y.state)
        {
            return 1;
        }

        if (a.state < y.state)
        {
            return -1;
        }

        if (a.time > y.time)
        {
            return -1;
        }

        if (a.time < y.time)
        {
            return 1;
        }
        return 0;
    }
    public int MailListCompare(object arg0, object arg1)
    {
        MailList a = (MailList)arg0;
        MailList y = (MailList)arg1;
        // Uses the same ordering as MailCompare, applied to MailState and CurTime.
        if (a.MailState > y.MailState)
        {
            return 1;
        }

        if (a.MailState < y.MailState)
        {
            return -1;
        }

        if (a.CurTime > y.CurTime)
        {
            return -1;
        }

        if (a.CurTime < y.CurTime)
        {
            return 1;
        }
        return 0;
    }

    // 根据时间队列类型排序
    public int QueueTimeCompare(object arg0, object arg1)
    {
        PBQueueTimeInfo a = (PBQueueTimeInfo)arg0;
        PBQueueTimeInfo y = (PBQueueTimeInfo)arg1;
        // Orders queue entries by ascending type.
        int result = a.type.CompareTo(y.type);
        return result;
    }
}
