using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace GaltaZa
{
    /// <summary>
    /// One shared instance of a plain class, made on first request. Subclasses keep their
    /// parameterless constructor private, so the instance is made by reflection.
    /// </summary>
    public class CommonSingleton<T> where T : class
    {
        private static T _instance;

        public static T GetInstance()
        {
            if (_instance == null)
            {
                try
                {
                    _instance = (T)Activator.CreateInstance(typeof(T), true);
                }
                catch (TargetInvocationException e)
                {
                    // A throwing constructor is reported as itself, not wrapped by reflection;
                    // the next request tries again.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return _instance;
        }
    }
}
