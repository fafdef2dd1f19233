using UnityEngine;

namespace GaltaZa
{
    /// <summary>
    /// Tells what kind of launch this is from records kept in PlayerPrefs: the first game in a save
    /// folder, a launch of a new version, or a normal launch.
    /// </summary>
    public static class CheckCodeManager
    {
        private const string FIRST_GAME_KEY = "CheckCode_FirstGame";
        private const string VERSION_KEY = "CheckCode_Version";

        /// <summary>
        /// True when no earlier game is recorded; the first call records this one, with the
        /// current version, so later launches are not taken for an update.
        /// </summary>
        public static bool IsFirstGame()
        {
            if (PlayerPrefs.GetInt(FIRST_GAME_KEY) == 1)
            {
                return false;
            }
            PlayerPrefs.SetInt(FIRST_GAME_KEY, 1);
            PlayerPrefs.SetString(VERSION_KEY, Application.version);
            PlayerPrefs.Save();
            return true;
        }

        /// <summary>
        /// True when the remembered version differs from Application.version; the new version is
        /// then remembered, so only the first launch after an update says so.
        /// </summary>
        public static bool IsVersionUpdata()
        {
            if (PlayerPrefs.GetString(VERSION_KEY) == Application.version)
            {
                return false;
            }
            PlayerPrefs.SetString(VERSION_KEY, Application.version);
            PlayerPrefs.Save();
            return true;
        }
    }
}
