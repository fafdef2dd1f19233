/*
 * Base for views: Show activates the object and brings it to the front, and Close deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

//要求添加的组件
[RequireComponent(typeof(HandlerCreator))]
public class UIBase : MonoBehaviour
{
    public string ViewName = "";
    public void Awake()
    {
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        // The last sibling draws on top of the others in a UGUI canvas.
        this.transform.SetAsLastSibling();
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    public void ChangeUI(string name, bool closeSelf = false)
    {
        if (closeSelf)
        {
            Close();
        }

    }

}
