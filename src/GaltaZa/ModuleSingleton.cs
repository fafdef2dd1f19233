using UnityEngine;

namespace GaltaZa
{
    /// <summary>
    /// One shared component of a module: the live instance if there is one, else a new object
    /// carrying it. The base declares no Awake, so subclasses keep their own, and an instance still
    /// inside its Awake is found as well.
    /// </summary>
    public class ModuleSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T GetInstance()
        {
            // A destroyed instance compares equal to null, so it is looked up again.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
