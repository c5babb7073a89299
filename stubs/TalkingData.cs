// Stand-in for the TalkingData analytics SDK (not its code): no network; each call writes to the
// log what it would report.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingData start : " + appId + ", channel=" + channelId);
    }

    /// <summary>A stable id of this machine.</summary>
    public static string GetDeviceId()
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
        return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
    }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData account : " + accountId);
        return new TDGAAccount();
    }
}

public class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        Debug.Log("TalkingData mission begin : " + missionId);
    }

    public static void OnCompleted(string missionId)
    {
        Debug.Log("TalkingData mission completed : " + missionId);
    }
}
