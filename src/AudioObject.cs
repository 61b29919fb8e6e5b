/*
 * Pairs an audio key with an AudioSource and a stored volume; Initialize copies the source's
 * current volume into Volume, so Source must be assigned before it is called.
 */
using UnityEngine;

[System.Serializable]
public struct AudioObject
{
    [SerializeField] AudioKey key;
    [SerializeField] AudioSource source;
    [SerializeField] float volume;

    public AudioKey Key { get => key; set => key = value; }
    public AudioSource Source { get => source; set => source = value; }
    public float Volume { get => volume; set => volume = value; }

    public void Initialize()
    {
        Volume = Source.volume;
    }
}
