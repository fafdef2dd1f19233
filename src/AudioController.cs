/*
 * Attaches an AudioSource and an AudioListener to the singleton's GameObject when it wakes; Start
 * does nothing.
 */
using UnityEngine;
using GaltaZa;


public class AudioController : ModuleSingleton<AudioController>
{
    private void Awake()
    {
        this.gameObject.AddComponent<AudioSource>();
        this.gameObject.AddComponent<AudioListener>();
    }

    private void Start()
    {

    }
}
