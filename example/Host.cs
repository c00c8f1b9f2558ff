using System.Collections.Generic;
using GTA;
using GTA.Native;

/// <summary>
/// Does the game's part for the script: creates it as the script host does, answers the natives
/// that the game answers, advances the game time by one fixed frame time and raises Tick once a
/// frame, and Aborted when scripts unload.
/// </summary>
public sealed class Host
{
    public const int FrameMs = 33;
    public static readonly Hash SiteNative = (Hash)0x97D47996FC48CBAD;
    public static readonly Hash PageNative = (Hash)0x01A358D9128B7A86;
    public static readonly Hash SelectionFlagsNative = (Hash)0xE3B05614DCE1D014;
    private static readonly Hash AddInt = (Hash)0xC3D0841A0CC546A6;
    private static readonly Hash AddBool = (Hash)0xC58424BA936EB458;
    private static readonly Hash AddString = (Hash)0x94CF4AC034C9C986;

    private readonly WebVehicleShopsScript _script = new WebVehicleShopsScript();

    public Host()
    {
        // The browser movie is loaded under handle 1, and each selection request is ready at once.
        Function.Answers[Hash.REQUEST_SCALEFORM_MOVIE] = 1;
        Function.Answers[Hash.HAS_SCALEFORM_MOVIE_LOADED] = true;
        Function.Answers[Hash.END_SCALEFORM_MOVIE_METHOD_RETURN_VALUE] = 2;
        Function.Answers[Hash.IS_SCALEFORM_MOVIE_METHOD_RETURN_VALUE_READY] = true;
    }

    public int Frames { get; private set; }

    public static void Show(int site, int page)
    {
        Function.Answers[SiteNative] = site;
        Function.Answers[PageNative] = page;
    }

    public static void Select(int selection) { Function.Answers[Hash.GET_SCALEFORM_MOVIE_METHOD_RETURN_VALUE_INT] = selection; }

    public void Frame(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Frames++;
            Game.GameTime += FrameMs;
            _script.RaiseTick();
        }
    }

    public void Abort() { _script.RaiseAborted(); }

    /// <summary>Forgets what the script did so far.</summary>
    public static void ClearRecord()
    {
        Function.Calls.Clear();
        GTA.UI.Notification.Shown.Clear();
        GTA.UI.Screen.Subtitles.Clear();
        World.Created.Clear();
    }

    /// <summary>The browser movie's methods called so far, each with its parameters.</summary>
    public static List<(string Method, List<object> Args)> BrowserMethods()
    {
        var methods = new List<(string, List<object>)>();
        List<object> args = null;
        foreach (var call in Function.Calls)
        {
            if (call.Hash == Hash.BEGIN_SCALEFORM_MOVIE_METHOD) methods.Add(((string)call.Args[1], args = new List<object>()));
            else if (call.Hash == AddInt || call.Hash == AddBool || call.Hash == AddString) args.Add(call.Args[0]);
        }
        return methods;
    }
}
