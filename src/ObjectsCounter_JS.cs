/*
 * Counts tagged scene objects once in Start, copies the totals into the game manager, and then
 * destroys its own GameObject. The manager is looked up in Awake, before the counting runs.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObjectsCounter_JS : MonoBehaviour
{
    public int happyFlowersNum;
    public int mushroomsNum;
    public int carrotsNum;
    public int bulletsNum;
    GameManager_Levels_JS gameController;
    GameObject[] happyFlowers;
    GameObject[] mushrooms;
    GameObject[] carrots;
    GameObject[] bullets;
    GameObject[] bulletsDrum;
    public void Awake()
    {
        gameController = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
    }
    public void Start()
    {
        happyFlowers = GameObject.FindGameObjectsWithTag(Tags.happyFlower);
        mushrooms = GameObject.FindGameObjectsWithTag(Tags.madMushroom);
        carrots = GameObject.FindGameObjectsWithTag(Tags.carrotCollect);
        bullets = GameObject.FindGameObjectsWithTag(Tags.bulletCollect);
        // FindGameObjectsWithTag returns only active objects, so anything inactive at Start is not
        // counted.
        bulletsDrum = GameObject.FindGameObjectsWithTag(Tags.bulletDrum);
        happyFlowersNum = happyFlowers.Length;
        mushroomsNum = mushrooms.Length;
        carrotsNum = carrots.Length;
        // Each drum counts as five bullets, so 10 single pickups and 2 drums give 10 + 2*5 = 20.
        bulletsNum = bullets.Length + (bulletsDrum.Length*5);
        gameController.happyFlowersNum = happyFlowersNum;
        gameController.mushroomsNum = mushroomsNum;
        gameController.carrotsNum = carrotsNum;
        gameController.bulletsNum = bulletsNum;
        // This removes the whole GameObject, not just this component.
        UnityEngine.Object.Destroy(gameObject);
    }
}
