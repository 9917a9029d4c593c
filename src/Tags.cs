/*
 * Holds the tag names shared by scripts as static strings, so lookups such as
 * GameObject.FindGameObjectWithTag(Tags.gameController) use one spelling everywhere. Each value
 * has to match a tag defined in the project exactly, because Unity compares tags by string and
 * errors on tag names it does not know. The fields are static, so they are not part of any
 * component instance and every script reads the same values.
 */
using UnityEngine;

[System.Serializable]
public class Tags : MonoBehaviour
{
    [System.NonSerialized]
    public static string player = "Player";
    
    [System.NonSerialized]
    public static string helicopter = "Helicopter";
    
    /// <summary>
    /// Used by the flower board and flower button scripts to find the object that carries their
    /// level manager or controller.
    /// </summary>
    [System.NonSerialized]
    public static string gameController = "GameController";
    
    [System.NonSerialized]
    public static string levelStatic = "LevelStatic";
    
    [System.NonSerialized]
    public static string changeDirTrigger = "ChangeDirectionTrigger";
    
    [System.NonSerialized]
    public static string madMushroom = "MadMushroom";
    
    [System.NonSerialized]
    public static string happyFlower = "HappyFlower";
    
    [System.NonSerialized]
    public static string jumpFlower = "JumpFlower";
    
    [System.NonSerialized]
    public static string guideFlower = "GuideFlower";
    
    [System.NonSerialized]
    public static string bridgeFlower = "BridgeFlower";
    
    [System.NonSerialized]
    public static string heartCollect = "HeartCollect";
    
    [System.NonSerialized]
    public static string staticObject = "StaticObject";
    
    [System.NonSerialized]
    public static string elevator = "Elevator";
    
    /// <summary>
    /// The string value differs from the field name, so callers must use the field rather than
    /// retyping the tag.
    /// </summary>
    [System.NonSerialized]
    public static string parentObject = "ParentObjects";
    
    [System.NonSerialized]
    public static string flowerTrigger = "FlowerTrigger";
    
    [System.NonSerialized]
    public static string redMush = "RedMushroom";
    
    [System.NonSerialized]
    public static string tunnelDoor = "TunnelDoors";
    
    [System.NonSerialized]
    public static string startEndFlower = "StartEndFlower";
    
    [System.NonSerialized]
    public static string teleportFlower = "TeleportFlower";
    
    [System.NonSerialized]
    public static string shootingFlower = "ShootFlower";
    
    [System.NonSerialized]
    public static string shootFlowerTwin = "ShootFlowerTwin";
    
    [System.NonSerialized]
    public static string twinFlowerBall = "TwinFlowerBall";
    
    [System.NonSerialized]
    public static string zoneTriggerActive = "ZoneTriggerActivator";
    
    [System.NonSerialized]
    public static string carrotCollect = "CarrotCollect";
    
    [System.NonSerialized]
    public static string bulletCollect = "BulletCollect";
    
    [System.NonSerialized]
    public static string bulletDrum = "BulletDrum";
    
    [System.NonSerialized]
    public static string bulletShot = "BulletShot";
}
