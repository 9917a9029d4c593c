// Stand-in for the platform's achievements and leaderboard service, which the scripts reach by
// SendMessage to the object named "Achievements". Not the service: it takes every message the
// scripts send and records it, in order, with its value.
using System.Collections.Generic;
using UnityEngine;

public class AchievementsService : MonoBehaviour
{
    public readonly List<string> received = new List<string>();

    void Record(string message, object value = null) => received.Add(value == null ? message : message + " " + value);

    void CollectCarrotAch() => Record("CollectCarrotAch");
    void SubmitLeaderboard(int score) => Record("SubmitLeaderboard", score);
    void GetThreeStarsAch() => Record("GetThreeStarsAch");
    void ResetCollectibleInlevel() => Record("ResetCollectibleInlevel");
    void SaveAchievementsValuePrefs() => Record("SaveAchievementsValuePrefs");
    void DoubleJumpAch() => Record("DoubleJumpAch");
    void BulletShotAch() => Record("BulletShotAch");
    void HappyFlowersAch() => Record("HappyFlowersAch");
    void RaiseBridgeAch() => Record("RaiseBridgeAch");
    void TramplinJumpAhc() => Record("TramplinJumpAhc");
    void OpenTunnelDoorAhc() => Record("OpenTunnelDoorAhc");
    void ShutShootFlowerAhc() => Record("ShutShootFlowerAhc");
    void ShutFlowerTwinAch() => Record("ShutFlowerTwinAch");
    void MushKilledAch() => Record("MushKilledAch");
    void RedMush3JumpsAch() => Record("RedMush3JumpsAch");
}
