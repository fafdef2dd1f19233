/*
 * Per-frame controller over the shared PlayerFactory that shows hongbao three seconds after a
 * saved flag turns positive, raises Time.timeScale by speed band, and activates leading ObjectRoot
 * entries after a delay, by customer band.
 */
using UnityEngine;
using System.Collections;
using GaltaZa;
public class UpDateControl : MonoBehaviour
{
	PlayerFactory _playerFactory;
	public GameObject hongbao;
	public GameObject help;
	public GameObject[] ObjectRoot;
	private float tim;
	void Awake()
	{
		_playerFactory=CommonSingleton<PlayerFactory>.GetInstance();
	}
	// Use this for initialization
	public  void Start ()
	{
		// Resetting to 0 on each start keeps the hongbao timer idle until the flag is set
		// positive.
		PlayerPrefs.SetInt("第一次",0);
	}

	bool isStart=true;
	// Update is called once per frame
	void Update ()
	{
		if(PlayerPrefs.GetInt("第一次")>0&&isStart)
		{
			tim+=Time.deltaTime;
			if(tim>3.0f)
			{
				hongbao.SetActive(true);
				hongbao.GetComponent<MouseDownPlane>().enabled=true;
			// Writing 2 and clearing isStart make the reveal happen once.
			PlayerPrefs.SetInt("第一次",2);	
			isStart=false;
			}
			
		}

		// Speeds below 10 or at least 100 leave the time scale unchanged.
		if(_playerFactory.GetSpeed()>=10.0f&&_playerFactory.GetSpeed()<20.0f)
		{
			Time.timeScale=1.3f;
		}else
		if(_playerFactory.GetSpeed()>=20.0f&&_playerFactory.GetSpeed()<50.0f)
		{
			Time.timeScale=1.5f;
		}else
		if(_playerFactory.GetSpeed()>=50.0f&&_playerFactory.GetSpeed()<100.0f)
		{
			Time.timeScale=1.7f;
		}
		if(_playerFactory.GetCustomer()>=10.0f&& _playerFactory.GetCustomer()<20.0f)
		{
			StartCoroutine("Run",3);
		}else
		if(_playerFactory.GetCustomer()>=20.0f&& _playerFactory.GetCustomer()<50.0f)
		{
			StartCoroutine("Run",7);
		}else
		if(_playerFactory.GetCustomer()>=50.0f&& _playerFactory.GetCustomer()<100.0f)
		{
			StartCoroutine("Run",ObjectRoot.Length);
			
		}
	}
	IEnumerator Run(int s)
	{
		yield return new WaitForSeconds(2.0f);
		for(int a=0;a<s;a++)
		{
			ObjectRoot[a].SetActive(true);
		}
		StopCoroutine("Run");
	}
	public void OnSs()
	{
		help.SetActive(true);
	}
}
