using UnityEngine;

public class TestMusicGap : MonoBehaviour
{
    AudioSource music;

    public AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        music = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Replays the clip on any frame where nothing is playing, so plays follow back to back.
        if (!music.isPlaying) {
            Debug.Log("play once");
            music.PlayOneShot(clip);
        }
    }
}
