/*
 * Reads the saved world number, frees unused assets and runs garbage collection, waits 0.1 s, then
 * loads "World_0" plus that number, so world 3 loads World_03.
 */
using UnityEngine;
using System.Collections;

public class CleanMemory_JS : MonoBehaviour
{
	private int worldNumber;
	
	public IEnumerator Start ()
	{
		worldNumber = PlayerPrefs.GetInt("CurrentWorld");
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("World_0" + worldNumber);
	}
}
