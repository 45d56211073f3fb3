/*
 * Holds an inspector array of audio clips and lets callers list, find by name or play them through
 * this object's AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

public class SongList : MonoBehaviour
{
    public AudioClip[] Songs;

    public List<AudioClip> GetList()
    {
        List<AudioClip> songs = new List<AudioClip>();
        // The list is new, so changing it leaves the Songs array as it is.
        songs.AddRange(Songs);
        return songs;
    }
    public List<string> GetSongNames()
    {
        List<string> names = new List<string>();
        foreach (AudioClip song in Songs)
        {
            names.Add(song.name);
            Debug.Log(song.name);
        }
        return names;
    }
    public AudioClip GetSongByName(string str)
    {
        foreach (AudioClip song in Songs)
        {
            // The first clip with exactly this name wins; null is returned when none matches.
            if (song.name == str)
                return song;
        }
        return null;
    }
    public void SetCurrentSong(int index)
    {
        // Requires an AudioSource on the same object and an index inside Songs.
        gameObject.GetComponent<AudioSource>().clip = Songs[index];
        gameObject.GetComponent<AudioSource>().Play();
    }
}
