/*
 * Holds no state and does nothing; its constructor and Main method are empty.
 */
using UnityEngine;

[System.Serializable]
public class MoveButtonLeft_JS : UnityEngine.MonoBehaviour
{
    public MoveButtonLeft_JS()
    {
    }

    public virtual void Main()
    {
    }
}
