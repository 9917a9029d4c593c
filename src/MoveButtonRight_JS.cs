/*
 * Holds no state and does nothing; its constructor and Main method are empty.
 */
using UnityEngine;

[System.Serializable]
public class MoveButtonRight_JS : UnityEngine.MonoBehaviour
{
    public MoveButtonRight_JS()
    {
    }

    public virtual void Main()
    {
    }
}
