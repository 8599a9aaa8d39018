/*
 * Tests a single ball's drop, landing, hover, selection and burst, and the ring and ellipse
 * drawers, each built through Scene and driven by advancing time with Loop.Step for one frame or
 * Loop.Run for a span. Every test gets a fresh instance, so logic and calls start anew. calls
 * counts any callback a test wires up, and the asserts read it as a running total across the test.
 */
using UnityEngine;
using Xunit;

public class BallTests
{
    GameLogic logic = Scene.GameLogic();
    int calls;

    /// <summary>
    /// Delivers a contact by message name, as the engine would. The default is the first contact,
    /// and OnCollisionStay2D stands for a ball that is already touching when it starts.
    /// </summary>
    void Collide(Ball ball, string contact = "OnCollisionEnter2D")
    {
        ball.gameObject.SendMessage(contact, new Collision2D());
    }

    Ball Started(int id, float y)
    {
        var ball = Scene.Ball(id, new Vector3(0, y, 0));
        // Hits and hovers add to the same count, so an assert on calls sums both kinds.
        ball.OnBallHit = ball.OnBallHovered = hit => calls++;
        // One 0.02 s frame lets the ball's start-up run before anything is read.
        Loop.Step(0.02f);
        return ball;
    }

    [Fact]
    public void BallDropsAndLandsOnce()
    {
        var ball = Started(1, 3);
        Assert.Equal(logic.BallDescriptions[1].BallMatchSound, ball.matchSfx.clip);
        Assert.Equal(-5, ball.rigidbody.velocity.y);
        // A move of 0.1 from the start point does not count as moved but 0.5 does, so the
        // threshold lies between them.
        ball.rigidbody.position = new Vector2(0, 2.9f);
        Assert.False(ball.bHaveMoved);
        ball.rigidbody.position = new Vector2(0, 2.5f);
        Assert.True(ball.bHaveMoved);
        // Gravity is zeroed so that landing can be seen to set it back to 1. The second contact
        // checks that a ball lands only once.
        ball.rigidbody.gravityScale = 0;
        Collide(ball);
        Collide(ball);
        Assert.True(ball.bIsStatic && ball.rigidbody.gravityScale == 1 && calls == 1);
        Assert.True(logic.BallDropSfx.isPlaying && logic.BallDropSfx.clip == logic.BallDropSoundHigh);
        // A ball landing from y -1 picks the low drop sound, where the one from y 3 picked the
        // high one.
        Collide(Started(1, -1));
        Assert.Equal(logic.BallDropSoundLow, logic.BallDropSfx.clip);
        logic.BallDropSfx.clip = null;
        var touching = Started(2, 1);
        Collide(touching, "OnCollisionStay2D");
        // calls went from 1 to 2 over two more landings, so one of them raised no hit, and the
        // stay contact set no drop sound.
        Assert.True(touching.bIsStatic && calls == 2 && logic.BallDropSfx.clip == null);
    }

    [Fact]
    public void OnlyLandedBallsAreHoveredAndSelected()
    {
        var ball = Started(1, 3);
        ball.gameObject.SendMessage("OnMouseOver");
        // The hover before landing is not counted, so the 2 is one landing and one hover.
        Collide(ball);
        ball.gameObject.SendMessage("OnMouseOver");
        Assert.Equal(2, calls);
        ball.Select();
        Assert.True(ball.dragSfx.isPlaying && ball.spriteRenderer.sprite == logic.BallDescriptions[1].GlowedBallSprite);
        ball.Deselect();
        Assert.Equal(logic.BallDescriptions[1].BallSprite, ball.spriteRenderer.sprite);
        // After deselecting, the fade is part way at 0.2 s and gone by 0.4 s.
        Loop.Run(0.2f);
        Assert.InRange(ball.ballFade.color.a, 0.1f, 0.9f);
        Loop.Run(0.2f);
        Assert.Equal(0, ball.ballFade.color.a);
    }

    [Fact]
    public void BurstPlaysAfterDelayThenRemovesBall()
    {
        var falling = Started(2, 3);
        var blackHole = Started(0, 1);
        blackHole.bIsStatic = true;
        blackHole.onDestroyed = () => calls++;
        falling.DestroyBall(0.5f);
        blackHole.DestroyBall(0.5f);
        // Nothing plays at 0.4 s of the 0.5 s delay. Both show at 0.5 s, and the static ball uses
        // the black-hole burst.
        Loop.Run(0.4f);
        Assert.False(falling.matchSfx.isPlaying || falling.animation.IsPlaying("BallBoomAnimation"));
        Loop.Run(0.1f);
        Assert.True(falling.matchSfx.isPlaying && falling.animation.IsPlaying("BallBoomAnimation"));
        Assert.True(blackHole.animation.IsPlaying("BallBoomBlackHoleAnimationType1"));
        Loop.Run(0.4f);
        Assert.False(falling.tailSpriteRenderer.gameObject.activeSelf);
        Assert.True(blackHole.tailSpriteRenderer.gameObject.activeSelf);
        // The two final steps are sent by message, and each takes a frame to apply: first the body
        // and collider go, then the ball itself, with onDestroyed called once.
        blackHole.gameObject.SendMessage("DestroyBallDeactivate");
        Loop.Step(0.02f);
        Assert.True(blackHole.rigidbody == null && blackHole.GetComponent<Collider2D>() == null);
        blackHole.gameObject.SendMessage("DestroyBallFinish");
        Loop.Step(0.02f);
        Assert.True(blackHole == null && calls == 1);
    }

    [Fact]
    public void CircleDrawsShrinkingRingsBetweenPoints()
    {
        var circle = Scene.Circle();
        circle.SecondPoint = new Vector3(1, 0, 0);
        Loop.Step(0.02f);
        var rings = circle.lineRenderers;
        // The first ring lies on the radius through SecondPoint at z -1. The second ring's point
        // 62 sits at x 0.8 with width 0.09 and alpha 0.8, and the third ring is empty.
        Assert.Equal(new Vector3(1, 0, -1), rings[0].GetPosition(0));
        Assert.Equal(0.8f, rings[1].GetPosition(62).x, 0.001f);
        Assert.Equal(0.09f, rings[1].startWidth, 0.001f);
        Assert.Equal(0.8f, rings[1].startColor.a, 0.001f);
        Assert.Equal(0, rings[2].positionCount);
        circle.SecondPoint = new Vector3(0.8f, 0, 0);
        Loop.Step(0.02f);
        Assert.Equal(1, rings[0].GetPosition(0).x);
        circle.SecondPoint = new Vector3(1, 0, 0);
        circle.MinimalRadius = 0.1f;
        // After Shrink the second ring's alpha halves from 0.8 to 0.4, and within 0.2 s the circle
        // is gone.
        circle.Shrink();
        Loop.Step(0.02f);
        Assert.Equal(0.4f, rings[1].startColor.a, 0.001f);
        Loop.Run(0.2f);
        Assert.True(circle == null);
    }

    [Fact]
    public void CircleRendererDrawsEllipseAroundWorldCentre()
    {
        var renderer = Scene.CircleRenderer();
        renderer.transform.position = new Vector3(1, 1, 0);
        renderer.transform.localScale = new Vector3(2, 1, 1);
        Loop.Step(0.02f);
        for (int i = 0; i < renderer.lineRenderer.positionCount; i++)
        {
            var p = renderer.lineRenderer.GetPosition(i);
            // Scale (2, 1) around centre (1, 1) should give an ellipse with half-axes 2 and 1. For
            // example, the point (3, 1) gives 4/4 + 0 = 1.
            Assert.Equal(1, (p.x - 1) * (p.x - 1) / 4 + (p.y - 1) * (p.y - 1), 0.001f);
        }
    }
}
