using UnityEngine;

using System;

/// <summary>
/// Serialized list of music clips, each paired with the beat time it is played at.
/// </summary>
public class MusicPack : MonoBehaviour
{
    [Serializable]
    public class MusicInfo
    {
        public AudioClip music;
        public float beatTime;
    }

    public MusicInfo[] music;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
