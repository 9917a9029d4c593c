/*
 * Slides the world button row toward the x position of the current page, closing a share of the
 * remaining gap each frame and snapping once within 0.005 units. Other components may change
 * currentPage freely, because Update clamps it to firstPage..lastPage before using it.
 */
using UnityEngine;

[System.Serializable]
public class WorldsSlide_JS : UnityEngine.MonoBehaviour
{
    public int currentPage;
    public float distanceBtwnBttns;
    public float slideSpeed;
    public int firstPage;
    public int lastPage;
    private UnityEngine.Transform trans;
    private UnityEngine.Vector3 startPosition;
    private UnityEngine.Vector3 newPosition;
    public WorldsSlide_JS()
    {
        this.slideSpeed = 1f;
        this.lastPage = 5;
    }

    public virtual void Awake()
    {
        this.trans = this.transform;
    }

    public virtual void Start()
    {
        this.startPosition = this.trans.position;
    }

    public virtual void Update()
    {
        this.currentPage = Mathf.Clamp(this.currentPage, this.firstPage, this.lastPage);
        // The target x is the page number times the spacing, so page 2 with buttons 3 units apart
        // gives x = 6. The y and z values stay at the start position.
        this.newPosition = new UnityEngine.Vector3(this.currentPage * this.distanceBtwnBttns, this.startPosition.y, this.startPosition.z);
        // Each frame moves deltaTime times slideSpeed of the remaining gap, so motion slows near
        // the target and would not fully reach it without the snap below.
        this.trans.position = UnityEngine.Vector3.Lerp(this.trans.position, this.newPosition, UnityEngine.Time.deltaTime * this.slideSpeed);
        if ((this.trans.position.x > this.newPosition.x - 0.005f && this.trans.position.x < this.newPosition.x)
            || (this.trans.position.x < this.newPosition.x + 0.005f && this.trans.position.x > this.newPosition.x))
        {
            UnityEngine.Vector3 position = this.trans.position;
            position.x = this.newPosition.x;
            this.trans.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
