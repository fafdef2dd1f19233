using UnityEngine;

/// <summary>
/// Holds the help panel reference. OnGameHelp does nothing yet.
/// </summary>
public class GameHelp : MonoBehaviour
{
    public GameObject help;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// 游戏说明
    /// </summary>
    public void OnGameHelp()
    {
    }
}
