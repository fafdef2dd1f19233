/*
 * Sets the "isGo" Animator bool on every object in gos when OnMoneyRun is called.
 */
using UnityEngine;

public class ObjectGoRun : MonoBehaviour {
    public GameObject[] gos;

	void Start () {
		
	}

	void Update () {
		
	}

    public void OnMoneyRun()
    {
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].GetComponent<Animator>().SetBool("isGo",true );
        }
    }


  
}
