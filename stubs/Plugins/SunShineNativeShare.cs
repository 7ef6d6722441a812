// Stand-in for the SunShine Native Share plug-in (the device's share sheet): what would be shared is
// printed, and the last share is kept in LastShare for the host to read.
using UnityEngine;

public static class SunShineNativeShare
{
    public const string TYPE_IMAGE = "image/*";

    // What the share sheet was asked to share (host side, not part of the plug-in).
    public class Share
    {
        public string Text, Title, FilePath, FileType;
    }

    public static Share LastShare { get; private set; }
    static SunShineNativeShare() { UnityHost.Resetting += () => LastShare = null; }

    public static void ShareText(string message, string chooserTitle)
    {
        LastShare = new Share { Text = message, Title = chooserTitle };
        UnityHost.Print("Native share [" + chooserTitle + "] text: " + message);
    }

    public static void ShareSingleFile(string path, string fileType, string message, string chooserTitle)
    {
        LastShare = new Share { Text = message, Title = chooserTitle, FilePath = path, FileType = fileType };
        UnityHost.Print("Native share [" + chooserTitle + "] file " + path + " (" + fileType + "): " + message);
    }
}
