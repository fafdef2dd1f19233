using System;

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
                _instance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return _instance;
        }
    }
}
