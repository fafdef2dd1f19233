using UnityEngine;

namespace GaltaZa
{
    /// <summary>
    /// Loads art from the asset bundles, by paths of the form "bundle.moea/assetName". The bundles
    /// are not part of the project, so the asset comes from Resources, which gives a blank asset
    /// named after the path's last part.
    /// </summary>
    public static class AssetManager
    {
        public static T LoadAssetFromAssetBundle<T>(string path) where T : UnityEngine.Object
        {
            T asset = Resources.Load<T>(path);
            if (asset == null)
            {
                Debug.LogWarning(path + " not be found.");
            }
            return asset;
        }
    }
}
