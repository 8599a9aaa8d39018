/*
 * Groups six sprites and two clips; GameLogic keeps a list of these, and Scene.GameLogic fills
 * three of them.
 */
using System;
using UnityEngine;

[Serializable]
public class BallDescription
{
    public Sprite BallSprite;
    public Sprite GlowedBallSprite;
    public Sprite BallTailSprite;
    public Sprite BallTailAnchorSprite;
    public Sprite BallBoomSprite;
    public Sprite BallBigBoomSprite;
    public AudioClip BallDragSound;
    public AudioClip BallMatchSound;
}
