/*
 * Keeps one AudioSource and a name lookup of the inspector's clips; PlaySound swaps the source's
 * clip and restarts it, cutting off any sound still playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    public Dictionary<string, AudioClip> sounds;
    [SerializeField] AudioClip[] clips;
    [SerializeField] AudioSource source;

    /// <summary>
    /// Clips are found by their names: "Tap", "Prize", "Enemy", "NewEra".
    /// </summary>
    private void Awake()
    {
        Instance = this;
        sounds = new Dictionary<string, AudioClip>();
        for (int i = 0; i < clips.Length; i++)
        {
            // The indexer overwrites, so of two clips with one name the later one stays.
            sounds[clips[i].name] = clips[i];
        }
    }

    public void PlaySound(AudioClip clip)
    {
        source.clip = clip;
        source.Play();
    }

    public void MuteSounds(bool f)
    {
        source.mute = f;
    }
}
