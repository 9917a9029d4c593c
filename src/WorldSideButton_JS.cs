/*
 * Moves the world selection by newPage pages. A mouse release, or SlideLeft and SlideRight (which
 * first set the step to -1 or 1), adds the step to the slider's currentPage. WorldsSlide_JS clamps
 * that value to its page range on its next Update.
 */
using UnityEngine;

[System.Serializable]
public class WorldSideButton_JS : UnityEngine.MonoBehaviour
{
    public int newPage;
    public WorldsSlide_JS worldButtonsSlide;
    private int currentPage;
    public WorldSideButton_JS()
    {
    }

    public virtual void Update()
    {
        this.currentPage = this.worldButtonsSlide.currentPage;
    }

    public virtual void OnMouseUp()
    {
        this.worldButtonsSlide.currentPage = this.worldButtonsSlide.currentPage + this.newPage;
    }

    public virtual void SlideLeft()
    {
        this.newPage = -1;
        this.OnMouseUp();
    }

    public virtual void SlideRight()
    {
        this.newPage = 1;
        this.OnMouseUp();
    }

    public virtual void Main()
    {
    }
}
