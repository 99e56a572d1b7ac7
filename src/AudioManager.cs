/*
 * Plays coin and shield sounds from assigned audio sources, reached elsewhere through a static
 * instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource coinSound;
    public AudioSource shieldSound;
    public static AudioManager instance;

    void Start()
    {
        // Null until Start runs; a later-started copy overwrites it.
        instance = this;
    }

    void Update()
    {

    }

    public void PlayCoinSound()
    {
        coinSound.Play();
    }

    public void PlayShieldSound()
    {
        shieldSound.Play();
    }
}
