/*
 * Fires the Animator's "Show" trigger at random intervals of 10 to 29 whole seconds, timed with
 * unscaled delta so a timeScale pause does not stop it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.ParticleSystemJobs;
using UnityEngine.Playables;

public class YanHuaControl : MonoBehaviour
{
    Animator ani;
    float s;
    int t;
    private void Start()
    {
        //目标物体是自带的Animator组件
        ani = GetComponent<Animator>();
        t = Random.Range(10, 30);
    }


    private void Update()
    {
        s += Time.unscaledDeltaTime;
        if (s > t)
        {
            //启动ani.SetTrigger("Show")
            ani.SetTrigger("Show");
            t = Random.Range(10, 30);
            s = 0;
        }
    }
}
