/*
 * Tests the singleton base, the pool container and two extension helpers. Solo only gives
 * Singleton a concrete type to work on.
 */
using System;
using System.Collections.Generic;
using MonsterLove.Collections;
using UnityEngine;
using Xunit;

public class Solo : Singleton<Solo>
{
}

public class HelperTests
{
    [Fact]
    public void SingletonFindsCreatesAndReplacesDuplicates()
    {
        var found = new GameObject("Found", typeof(Solo)).GetComponent<Solo>();
        // An existing instance is found and renamed after its type. Once it is destroyed, a new
        // one is created. After a reset, a read makes a replacement, and the old instance and the
        // duplicate are destroyed on the next frame.
        Assert.Same(found, Solo.Instance);
        Assert.Equal("Solo", found.gameObject.name);
        UnityEngine.Object.Destroy(found.gameObject);
        Loop.Step(0.02f);
        var created = Solo.Instance;
        Assert.True(created != null && created != found);
        var duplicate = new GameObject("Duplicate", typeof(Solo)).GetComponent<Solo>();
        Solo.Instance = null;
        var replacement = Solo.Instance;
        Loop.Step(0.02f);
        Assert.True(created == null && duplicate == null && replacement != null);
    }

    [Fact]
    public void PoolContainerFlagsUseAndKeepsItem()
    {
        var container = new ObjectPoolContainer<string> { Item = "ball" };
        container.Consume();
        Assert.True(container.Used);
        container.Release();
        Assert.False(container.Used);
        Assert.Equal("ball", container.Item);
    }

    [Fact]
    public void ExtensionsIndexAnimationsAndPickAtRandom()
    {
        var animation = Scene.OpenScreen().fadeoutAnimation;
        Assert.Equal("OpenScreenFadeOut.prefab", animation.GetAnimation(1).name);
        Assert.Null(animation.GetAnimation(2));
        var picked = new HashSet<int>();
        // A hundred draws miss one of two values with chance 2 × 0.5^100, so both turn up.
        for (int i = 0; i < 100; i++)
            picked.Add(new[] { 1, 2 }.Random());
        Assert.True(picked.SetEquals(new[] { 1, 2 }));
        Assert.Throws<ArgumentOutOfRangeException>(() => new List<int>().Random());
    }
}
