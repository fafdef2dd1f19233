/*
 * Unity component that UIBase requires on its object; it holds a handler name and a UIBase
 * reference in public fields.
 */
using UnityEngine;

//继承Unity的组件
public class HandlerCreator : MonoBehaviour
{
    //Handler的名字
    public string HandlerName;

    public UIBase ViewComponent;

    //初始化自动创建相对应的Handler
    void Awake()
    {
        if (!string.IsNullOrEmpty(HandlerName))
        {
            //Handler的类型对应生成
            System.Type handlerType = System.Type.GetType(HandlerName + "Handler");
        }
    }
}
