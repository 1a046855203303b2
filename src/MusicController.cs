/*
 * Keeps one background track playing. Each child of this object holds an AudioSource named after a
 * track. PlayMusic starts the matching child and stops the rest, or stops them all when music is
 * off in the shared settings.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

    #region Singleton

    public static MusicController Instance;

    void Awake()
    {
        Instance = this;
    }

    #endregion

    void Start()
    {
        PlayMusic("Chapter0");
    }

    public void Switch()
    {
        SettingsController.Instance.SettingsData.IsMusicEnabled = !SettingsController.Instance.SettingsData.IsMusicEnabled;
        // A chapter below zero falls back to Chapter0, and chapter 3 gives Chapter3. Replaying
        // right after the toggle either stops every track or keeps the current chapter's track
        // running.
        PlayMusic("Chapter" + (GameController.Instance.CurrentChapterNumber < 0 ? "0" : GameController.Instance.CurrentChapterNumber + string.Empty));
    }

    public void PlayMusic(string name)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            AudioSource audioSource = transform.GetChild(i).audio;

            if (SettingsController.Instance.SettingsData.IsMusicEnabled)
            {
                if (audioSource.name == name)
                {
                    if (!audioSource.isPlaying)
                    {
                        audioSource.Play();
                    }
                }
                else
                {
                    audioSource.Stop();
                }
            }
            else
            {
                audioSource.Stop();
            }
        }
    }
}
