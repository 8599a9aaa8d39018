using System;
using UnityEngine;

/// <summary>
/// Receives the end event of the Button's own animation clip and raises onClick.
/// </summary>
public class ButtonAnimationEvent : MonoBehaviour
{
    public Action onClick;

    void OnAnimationEnd()
    {
        if (onClick != null)
            onClick();
    }
}
