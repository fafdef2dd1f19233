/*
 * Sets the Animator's isPath integer to a random 1 or 2 at start and whenever OnPath runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimRunContol : MonoBehaviour
{
    Animator ani;

    void Start()
    {
        ani = GetComponent<Animator>();
        ani.SetInteger("isPath", Random.Range(1, 3));

    }
    public void OnPath()
    {
        ani.SetInteger("isPath", Random.Range(1, 3));
    }
}
