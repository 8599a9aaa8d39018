/*
 * Sets up a falling piece whose sprites and sounds come from the `GameLogic` description at
 * `BallId` and which starts moving at `DropSpeed`. On its first collision it becomes static, gets
 * a gravity scale of 1, raises `OnBallHit` and plays a drop sound chosen by height. Only static
 * balls raise `OnBallHovered`. `Select` and `Deselect` swap between the glowing and plain sprites
 * and fade the glow out through an overlay. `DestroyBall` plays a boom animation;
 * `DestroyBallDeactivate` removes the physics, and `DestroyBallFinish` raises `onDestroyed` and
 * then deletes the object.
 */
using System;
using DG.Tweening;
using UnityDissolve;
using UnityEngine;

[DissolveInEditor]
public class Ball : MonoBehaviour
{
    [Component]
    [SerializeField] public Rigidbody2D rigidbody;
    [Component("Ball")]
    [SerializeField] public SpriteRenderer spriteRenderer;
    [Component("Tail")]
    [SerializeField] public SpriteRenderer tailSpriteRenderer;
    [Component("TailAnchor")]
    public SpriteRenderer tailAnchorRenderer;    
    [Component("Boom")]
    [SerializeField] public SpriteRenderer boomSpriteRenderer;
    [Component("Boom2")]
    [SerializeField] public SpriteRenderer boom2SpriteRenderer;
    [Component("DragSfx")]
    [SerializeField] public AudioSource dragSfx;
    [Component("MatchSfx")]
    [SerializeField] public AudioSource matchSfx;
    [Component("BallFade")]
    [SerializeField] public SpriteRenderer ballFade;
    [Component]
    [SerializeField] public Animation animation;
    
    public delegate void BallDelegate(Ball ball);
    
    [SerializeField] public bool bIsStatic;
    [SerializeField] private bool bIsSelected;

    [SerializeField] public int BallId;
    public BallDescription description;
    [SerializeField] public float BallRadius;
    [SerializeField] public Vector3 DropSpeed;

    public BallDelegate OnBallHit;
    public BallDelegate OnBallHovered;

    private Vector2 StartPosition;

    /// <summary>
    /// True once the body has fallen more than 0.2 units below its start height.
    /// </summary>
    public bool bHaveMoved
    {
        // Only the y component counts, so sideways or upward motion never sets it; a start y of 3
        // and a current y of 2.7 give -0.3 < -0.2, which is true.
        get { return ((rigidbody.position - StartPosition).y < -0.2f); }
    }

    private void Awake()
    {
        // This runs in `Awake`, before `Start` reads the `[Component]` fields.
        DissolveEx.Dissolve(this);
    }

    private void Start()
    {
        // `BallId` must be a valid index into `BallDescriptions`, or `Start` throws before any
        // sprite is set.
        description = GameLogic.instance.BallDescriptions[BallId];
        spriteRenderer.sprite = description.BallSprite;
        tailSpriteRenderer.sprite = description.BallTailSprite;
        tailAnchorRenderer.sprite = description.BallTailAnchorSprite;
        boomSpriteRenderer.sprite = description.BallBoomSprite;
        boom2SpriteRenderer.sprite = description.BallBigBoomSprite;
        dragSfx.clip = description.BallDragSound;
        matchSfx.clip = description.BallMatchSound;
        // Until this runs, `bHaveMoved` measures against the zero vector.
        StartPosition = rigidbody.position;
        // The `Vector3` is implicitly converted to a `Vector2`, so the z of `DropSpeed` is
        // dropped.
        rigidbody.velocity = DropSpeed;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // This guard makes the hit callback and the drop sound fire only for the first contact.
        if (bIsStatic)
            return;
        
        bIsStatic = true;
        rigidbody.gravityScale = 1;
        if (OnBallHit != null)
            OnBallHit(this);
        // A ball touching something below world y = 0 plays the low clip, and one at or above it
        // plays the high clip.
        GameLogic.instance.BallDropSfx.clip = transform.position.y < 0
            ? GameLogic.instance.BallDropSoundLow
            : GameLogic.instance.BallDropSoundHigh;
        GameLogic.instance.BallDropSfx.Play();

    }

    private void OnCollisionStay2D(Collision2D other)
    {
        if (bIsStatic)
            return;
        
        // If something clears `bIsStatic` while the ball is still in contact, it becomes static
        // again here, but without `OnBallHit` or a sound.
        bIsStatic = true;
        rigidbody.gravityScale = 1;
    }

    private void OnMouseOver()
    {
        // Falling balls ignore the mouse.
        if (!bIsStatic)
            return;
        if (OnBallHovered != null)
            OnBallHovered(this);
    }

    public void Select()
    {
        bIsSelected = true;
        spriteRenderer.sprite = GameLogic.instance.BallDescriptions[BallId].GlowedBallSprite;
        ballFade.sprite = null;
        // This stops a fade still running from `Deselect`, so it cannot overwrite the white reset
        // on the next line.
        ballFade.DOKill();
        ballFade.color = Color.white;
        dragSfx.Play();
    }

    public void Deselect()
    {
        // The glow sprite is copied to the overlay before the plain sprite is restored, so the
        // glow appears to fade out over 0.4 s.
        ballFade.sprite = spriteRenderer.sprite;
        ballFade.DOFade(0, 0.4f);
        bIsSelected = false;
        spriteRenderer.sprite = GameLogic.instance.BallDescriptions[BallId].BallSprite;
    }

    public System.Action onDestroyed;
    
    public void DestroyBall()
    {
        // Only a ball that is still falling has its tail faded.
        if(!bIsStatic)
            FadeTail();
        
        // `BallId` 0 gets a separate boom animation.
        if (BallId == 0)
        {
            animation.Play("BallBoomBlackHoleAnimationType1");
        }
        else
        {
            animation.Play("BallBoomAnimation");
        }
    }

    public void DestroyBall(float delay)
    {
        // Both calls are looked up by method name, so renaming `PlaySound` or `DestroyBall` breaks
        // this without a compile error.
        Invoke("PlaySound", delay);
        Invoke("DestroyBall", delay);
    }

    public void FadeTail()
    {
        // The tail shrinks vertically and fades over 0.3 s and is deactivated when the fade ends;
        // the anchor only fades.
        tailSpriteRenderer.transform.DOScaleY(0f, 0.3f);
        tailSpriteRenderer.DOFade(0f, 0.3f).OnComplete(() =>
        {
            tailSpriteRenderer.gameObject.SetActive(false);
        });
        tailAnchorRenderer.DOFade(0f, 0.3f);
    }

    private void PlaySound()
    {
        matchSfx.Play();
    }

    public void DestroyBallDeactivate()
    {
        // This removes the physics body and the collider, so the ball stops falling and colliding
        // but stays visible.
        Destroy(rigidbody);
        Destroy(GetComponent<Collider2D>());
    }

    public void DestroyBallFinish()
    {
        // The callback runs before the object is destroyed.
        if (onDestroyed != null)
            onDestroyed();
        Destroy(gameObject);
    }
}
