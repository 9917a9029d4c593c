/*
 * Turns screen touches into button messages. A touch that begins over a collider tagged
 * buttonToPress, found by a ray from this object's camera, stores the hit transform under its
 * finger id and receives OnTouchBegin. When that finger ends or is cancelled, the same transform
 * receives OnTouchEnd and its slot is cleared. Finger ids at or above touchCountLimit are ignored,
 * and all slots are cleared whenever no touches remain.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ScreenTouch_JS : UnityEngine.MonoBehaviour
{
    public int touchCountLimit;
    private UnityEngine.Transform[] selObjs;
    private int[] fingerID;
    private int fingerIdLimit;
    public ScreenTouch_JS()
    {
        this.touchCountLimit = 3;
    }

    public virtual void Awake()
    {
        this.selObjs = new UnityEngine.Transform[this.touchCountLimit];
        this.fingerID = new int[this.touchCountLimit];
        // This is the highest finger id handled, so ids index straight into the arrays. With the
        // default limit of 3, ids 0 to 2 are tracked and later fingers are skipped.
        this.fingerIdLimit = this.touchCountLimit - 1;
    }

    public virtual void Update()
    {
        RaycastHit rch = new RaycastHit();
        for (int i = 0; i < UnityEngine.Input.touchCount; i += 1)
        {
            if (UnityEngine.Input.GetTouch(i).fingerId <= this.fingerIdLimit)
            {
                if (UnityEngine.Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    UnityEngine.Ray ray = this.camera.ScreenPointToRay(UnityEngine.Input.GetTouch(i).position);
                    if (UnityEngine.Physics.Raycast(ray, out rch) && rch.transform.tag == "buttonToPress")
                    {
                        this.selObjs[UnityEngine.Input.GetTouch(i).fingerId] = rch.transform;
                        this.selObjs[UnityEngine.Input.GetTouch(i).fingerId].SendMessage("OnTouchBegin", SendMessageOptions.DontRequireReceiver);
                    }
                }

                if (UnityEngine.Input.GetTouch(i).phase != TouchPhase.Ended && UnityEngine.Input.GetTouch(i).phase != TouchPhase.Canceled)
                {
                    continue;
                }

                // The slot is empty when the touch began away from any tagged button, so no
                // OnTouchEnd is sent for it.
                if (this.selObjs[UnityEngine.Input.GetTouch(i).fingerId] != null)
                {
                    this.selObjs[UnityEngine.Input.GetTouch(i).fingerId].SendMessage("OnTouchEnd", SendMessageOptions.DontRequireReceiver);
                    this.selObjs[UnityEngine.Input.GetTouch(i).fingerId] = null;
                }
            }
        }

        // Once every finger is up, any slot still set is dropped, so a later finger reusing that
        // id starts from an empty slot.
        if (UnityEngine.Input.touchCount == 0)
        {
            this.ResetObjList();
        }
    }

    public virtual void ResetObjList()
    {
        for (int index = 0; index < this.selObjs.Length; index += 1)
        {
            this.selObjs[index] = null;
            this.fingerID[index] = 0;
        }
    }

    public virtual void Main()
    {
    }
}
