/*
 * Adds index-based animation-state lookup and random element picking.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static AnimationState GetAnimation(this Animation a, int index) {
 
        int i = 0;
        // This walks the states in enumeration order and returns null for a negative index or one
        // past the end.
        foreach (AnimationState state in a) 
        {
            if (i++ == index) 
            {
                return state;
            }
        }
 
        return null;
    }

    public static T Random<T>(this IList<T> list)
    {
        // The integer `Range` excludes its upper bound, so every index is reachable; an empty list
        // throws.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
