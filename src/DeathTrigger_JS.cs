/*
 * Reacts to colliders entering this trigger by their tag. The player or helicopter is sent to its
 * CallBackToCheckpoint. Mushrooms and carrots are deactivated when the matching flag is set, and
 * bullet shots are destroyed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DeathTrigger_JS : MonoBehaviour
{
    public bool killMushroom;
    public bool destroyCollectible;
    GameManager_Levels_JS gameManager;
    public DeathTrigger_JS()
    {
        killMushroom = true;
        destroyCollectible = true;
    }
    public void Awake()
    {
        gameManager = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
    }
    public void OnTriggerEnter(Collider col)
    {
        // Player and helicopter are exclusive here, but each later check runs independently of
        // this branch.
        if(col.tag == Tags.player) {
            ((PlayerMovement_JS) col.transform.GetComponent(typeof(PlayerMovement_JS))).CallBackToCheckpoint();
        }
        else if(col.tag == Tags.helicopter) {
            ((ChopperMovement_JS) col.transform.GetComponent(typeof(ChopperMovement_JS))).CallBackToCheckpoint();
        }
        if(col.tag == Tags.madMushroom && killMushroom)
        {
            col.gameObject.SetActive(false);
        }
        if(col.tag == Tags.carrotCollect && destroyCollectible) {
            col.gameObject.SetActive(false);
            // The deactivated carrot is removed from the manager's carrotsNum, so a total of 20
            // becomes 19.
            gameManager.carrotsNum = gameManager.carrotsNum - 1;
        }
        if(col.tag == Tags.bulletShot)
        {
            UnityEngine.Object.Destroy(col.gameObject);
        }
    }
}
