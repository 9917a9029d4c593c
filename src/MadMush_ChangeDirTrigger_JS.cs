/*
 * Only carries an Inspector-set changeDirectionTo value and has no behaviour of its own.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MadMush_ChangeDirTrigger_JS : MonoBehaviour
{
    public ChangeDirectionTo changeDirectionTo;
    public MadMush_ChangeDirTrigger_JS()
    {
    }
}
