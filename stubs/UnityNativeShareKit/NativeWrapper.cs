// Stand-in for the UnityNativeShareKit plugin, which opens the phone's share sheet: there is no
// phone here, so it logs what would be shared.
using System.IO;
using UnityEngine;

namespace UnityNativeShareKit
{
    public static class NativeWrapper
    {
        public static void ShareScreenshotAndText(string text, string screenshotPath, bool showShareDialogBox, string shareDialogBoxText)
        {
            Debug.Log("Share \"" + shareDialogBoxText + "\": " + text + " with " + screenshotPath + (File.Exists(screenshotPath) ? " (file exists)" : " (no file)"));
        }
    }
}
