// The engine's part: starts the game on the start scene "main" and runs its frames, with the
// game-news server replaced by a local one. Typed commands (one a line, end of input = quit):
//   tap <object name or path>        a finger tap where the main camera sees the object
//   press <object> <method> [arg]    SendMessage to the object (arg: an int if it parses, else a string);
//                                    not the messages only the store sends after a payment
//   escape                           the Escape key for one frame
//   wait <seconds>                   runs the game that long
//   quit
// Usage: dotnet run --project example [persistentDataPath]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    // Sent only by the store's own path after a paid purchase (Purchaser -> StoreKit -> YachtAd / Hints).
    static readonly string[] StoreOnly = { "purchaseSuccess", "yachtPurchased", "iosPurchaseYachtGameOver", "updateHints", "addHints" };

    public static void Main(string[] args)
    {
        GameNewsServer news = new GameNewsServer();
        news.Start();
        UnityHost.Reset(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "escape-game"));
        WWW.Redirect(GameNewsServer.ReplacedAddress, news.Url);
        Console.WriteLine("Prefs in " + Application.persistentDataPath + "; game news at " + news.Url);
        MainScene.Open();
        UnityHost.Run(2f);
        string shown = ShowTappable(null);

        string line;
        while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (w[0] == "quit") break;
            try { Command(w); }
            catch (Exception e) { Console.WriteLine("Command failed: " + e.Message); }
            UnityHost.Run(0.5f);
            shown = ShowTappable(shown);
        }
        PlayerPrefs.Save();
        news.Stop();
    }

    static void Command(string[] w)
    {
        GameObject go = w.Length > 1 ? GameObject.Find(w[1]) : null;
        if ((w[0] == "tap" || w[0] == "press") && go == null)
        {
            Console.WriteLine(w.Length > 1 ? "No active object named " + w[1] : "Which object?");
            return;
        }
        switch (w[0])
        {
            case "tap":
                Vector2 at = Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) : Vector2.zero;
                if (Camera.main == null || FingerGestures.Pick(at) != go) Console.WriteLine(w[1] + " can't be tapped: the camera sees no collider of it there");
                else if (!FingerGestures.Tap(at)) Console.WriteLine("Input is off: the tap went nowhere");
                break;
            case "press":
                if (w.Length < 3) { Console.WriteLine("press <object> <method> [arg]"); break; }
                if (StoreOnly.Contains(w[2])) { Console.WriteLine(w[2] + " is sent only by the store after a payment: no button sends it"); break; }
                if (w.Length < 4) go.SendMessage(w[2]);
                else if (int.TryParse(w[3], out int n)) go.SendMessage(w[2], n);
                else go.SendMessage(w[2], string.Join(" ", w.Skip(3)));
                break;
            case "escape":
                UnityHost.PressKey(KeyCode.Escape);
                break;
            case "wait":
                UnityHost.Run(w.Length > 1 ? float.Parse(w[1], CultureInfo.InvariantCulture) : 1f);
                break;
            default:
                Console.WriteLine("Commands: tap <object>, press <object> <method> [arg], escape, wait <seconds>, quit");
                break;
        }
    }

    // Prints what can be tapped now (the objects whose collider the camera sees), when it changed.
    static string ShowTappable(string before)
    {
        Camera cam = Camera.main;
        string now = cam == null ? "nothing (no camera)" : string.Join(", ", UnityHost.Objects
            .Where(g => g.activeInHierarchy && g.GetComponent<Collider>() != null && FingerGestures.Pick(cam.WorldToScreenPoint(g.transform.position)) == g)
            .Select(g => g.name));
        if (now != before) Console.WriteLine("Tappable: " + (now == string.Empty ? "nothing" : now));
        return now;
    }
}
