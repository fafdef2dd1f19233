/*
 * Caches the Animator on Start; NoGo clears its isGo bool, then destroys this object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Go : MonoBehaviour
{
    private Animator ani;
    private void Start()
    {
        ani = GetComponent<Animator>();
    }
    public void NoGo()
    {
        ani.SetBool("isGo", false);
        Destroy(gameObject);
    }

}
