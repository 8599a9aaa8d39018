using System;
using UnityEngine;

public static class SocialHelper
{
    /// <summary>
    /// Runs the action at once when the local user is signed in, else only once sign-in succeeds.
    /// </summary>
    public static void AuthThenDo(Action action)
    {
        if (Social.localUser.authenticated)
        {
            action();
            return;
        }
        Social.localUser.Authenticate(success =>
        {
            if (success)
                action();
        });
    }
}
