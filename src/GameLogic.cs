/*
 * Holds the ball descriptions and drop sounds; each Awake publishes the most recently woken
 * GameLogic through the static instance field.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLogic : MonoBehaviour
{
    public static GameLogic instance;

    [SerializeField] public List<BallDescription> BallDescriptions = new List<BallDescription>();
    [SerializeField] public AudioSource BallDropSfx;
    [SerializeField] public AudioClip BallDropSoundLow;
    [SerializeField] public AudioClip BallDropSoundHigh;

    private void Awake()
    {
        instance = this;
    }
}
