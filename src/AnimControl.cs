/*
 * Caches this object's Animator in Start, then exposes methods that clear its isGo or isPath bool
 * or destroy the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AnimControl : MonoBehaviour
{
    /// <summary>
    /// Null until Start runs, so the Stop methods need Start first.
    /// </summary>
    private Animator ani;
    private void Start()
    {
        ani = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void OnStopGo() {
        ani.SetBool("isGo", false);
    }

    public void OnStopMoney()
    {
        ani.SetBool("isPath", false);
    }

    public void OnDe() {
        Destroy(gameObject);
    }
}
