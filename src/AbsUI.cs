/*
 * Base for UI panels: Show and Hide switch the whole object tree on or off. Hide returns false
 * when the panel was already hidden, and subclasses can override it to refuse closing.
 */
using UnityEngine;

public abstract class AbsUI : MonoBehaviour
{
    public virtual bool Hide()
    {
        if(gameObject.active)
        {
            gameObject.SetActiveRecursively(false);
            return true;
        }
        return false;
    }

    public virtual void Show()
    {
        gameObject.SetActiveRecursively(true);
    }

    public virtual bool IsShowing(){
        return gameObject.active;
    }
    public bool isShowFeatureView;
}
