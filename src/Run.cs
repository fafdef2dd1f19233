/*
 * Animator-facing handlers that clear the isGo flag and add money to the shared player factory.
 */
using UnityEngine;
using GaltaZa;
public class Run : MonoBehaviour
{
	Animator ani;
	PlayerFactory _playerFactory;
	void Awake()
	{
		_playerFactory=CommonSingleton<PlayerFactory>.GetInstance();
	}
	// Use this for initialization
	void Start ()
	{
		ani=GetComponent<Animator>();
	
	}
	public void NoGo()
	{
		ani.SetBool("isGo",false);
	}
	public void OnAddYinMoney()
	{
		
		// Integer range, so the amount is 10 to 19.
		_playerFactory.AddYinMoney(Random.Range(10,20));
	}
}
