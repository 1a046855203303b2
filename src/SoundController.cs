/*
 * Plays sound effects in two ways. InstantiateSound spawns a short-lived copy of a prefab at a
 * given transform and is throttled to one spawn per Delta seconds. PlaySound plays AudioSources
 * already under this object by exact name. Both do nothing when sound is off in the shared
 * settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundController : MonoBehaviour
{
    public List<GameObject> Sounds;
    public static SoundController Instance;

    public float InstantiatedAudioSourceTime;
    public float BoxSoundLimit = 0.15f;
    public int InstantiatedAudioSourcesLimit = 19;
    public float Delta = 0.1f;

    #region Singleton
    void Awake()
	{
		Instance = this;
	}
	#endregion

    public void InstantiateSound(Transform element, string name = null)
    {
        // Calls within Delta of the last spawn are dropped: with 0.1, a call at 5.05 after a spawn
        // at 5.0 returns.
        if (Time.time - InstantiatedAudioSourceTime < Delta)
        {
            return;
        }

        if (SettingsController.Instance.SettingsData.IsSoundEnabled)
        {
            for (int i = 0; i < Sounds.Count; i++)
            {
                // Matches by substring against the given name or, when none is given, the
                // element's own name. Only the first matching prefab spawns.
                if (Sounds[i].name.Contains(name == null ? element.name : name))
                {
                    GameObject sound = Instantiate(Sounds[i], element.position, element.rotation) as GameObject;
                    sound.transform.parent = transform;
                    sound.GetComponent<AudioSource>().pitch += Random.Range(-0.1f, 0f);
                    // Destroyed once the clip ends, which takes longer at a lower pitch; the clip must
                    // be set.
                    Destroy(sound, sound.GetComponent<AudioSource>().clip.length / sound.GetComponent<AudioSource>().pitch);
                    // This is set only after a spawn, so calls that match nothing don't start the
                    // throttle window.
                    InstantiatedAudioSourceTime = Time.time;
                    break;
                }
            }
        }

    }

    public void PlaySound(string name, bool checkIsPlaying = false)
    {
        if (SettingsController.Instance.SettingsData.IsSoundEnabled)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                AudioSource audioSource = transform.GetChild(i).audio;
                // The match is exact, and every matching child plays. Spawned copies parented here
                // carry a (Clone) suffix, so they don't match.
                if (audioSource.name == name)
                {
                    if (checkIsPlaying)
                    {
                        if (!audioSource.isPlaying)
                        {
                            audioSource.Play();
                        }
                    }
                    else
                    {
                        audioSource.Play();
                    }
                }
            }
        }
    }
    
    public void Switch()
    {
        SettingsController.Instance.SettingsData.IsSoundEnabled = !SettingsController.Instance.SettingsData.IsSoundEnabled;
    }
}
