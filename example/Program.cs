/*
 * Replays steps from standard input against the script: each line sets game state or runs frames,
 * and each frame prints what it changed. Before snapshots position, heading, money and globals and
 * clears the record; Print reports what was recorded since and anything that differs from that
 * snapshot, so Before must precede each frame. End of input or an abort step aborts the script and
 * prints that record under an "aborted" header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELDAFEN_Mod;
using GTA;
using GTA.Native;
using GTA.UI;

// Plays the player's steps from standard input against the script, one step a line, and prints
// what the script did in each frame.
var host = new Host();
var me = Game.Player.Character;
var (position, heading, money, globals) = (me.Position, me.Heading, 0, new Dictionary<int, int>());
WebSP.PurchaseCompleted += p => Console.WriteLine($"  purchase: {p.Item} total {p.Total:N0} options "
    + string.Join(", ", p.Options.Select(o => o.Key + "=" + o.Value)));
string line;
while ((line = Console.ReadLine()) != null)
{
    // Text after '#' is dropped, and a null separator splits on any whitespace, so "global 5  7 #
    // x" gives three words.
    string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    try
    {
        if (w[0] == "abort") break;
        if (!Step(w)) Console.WriteLine($"skipped \"{line.Trim()}\": unknown step or wrong number of values");
    }
    catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
    {
        // A bad number, hex model or item name skips only its own line, and reading goes on.
        Console.WriteLine($"skipped \"{line.Trim()}\": {e.Message}");
    }
}
// Clearing first leaves only the abort's record, which the header makes Print write even if it is
// empty.
Before();
host.Abort();
Print("aborted");

bool Step(string[] w)
{
    int N(int i) => int.Parse(w[i]);
    ItemName Item() => Enum.Parse<ItemName>(w[1], true);
    // The key is the step word plus one " _" per value, so "global 5 7" matches "global _ _" and a
    // wrong count matches no case.
    switch (w[0] + string.Concat(Enumerable.Repeat(" _", w.Length - 1)))
    {
        case "money _": Game.Player.Money = N(1); return true;
        // The hex is parsed unsigned and then reinterpreted, so hashes above 7FFFFFFF become
        // negative ints instead of overflowing.
        case "model _": Game.Player.Character.Model = new Model(unchecked((int)Convert.ToUInt32(w[1], 16))); return true;
        case "site _": Function.Answers[Host.SiteNative] = N(1); return true;
        case "page _": Function.Answers[Host.PageNative] = N(1); return true;
        case "select _": Host.Select(N(1)); return true;
        case "flags _": Function.Answers[Host.SelectionFlagsNative] = N(1); return true;
        case "global _ _": GlobalVariable.Memory[N(1)] = N(2); return true;
        case "unlock _": WebSP.UnlockItem(Item()); return true;
        case "lock _": WebSP.LockItem(Item()); return true;
        case "unlockall": WebSP.UnlockAll(); return true;
        case "dequeue":
            Console.WriteLine(WebSP.TryDequeuePurchase(out var p) ? $"dequeued: {p.Item} total {p.Total:N0}" : "dequeued: nothing");
            return true;
        case "frames _":
            for (int i = N(1); i > 0; i--) { Before(); host.Frame(); Print(); }
            return true;
    }
    return false;
}

// Forgets the record and notes the state that the script may change.
void Before()
{
    Host.ClearRecord();
    (position, heading, money) = (me.Position, me.Heading, Game.Player.Money);
    globals = new Dictionary<int, int>(GlobalVariable.Memory);
}

// Prints the frame's record, if the script did anything that shows.
void Print(string header = null)
{
    var lines = new List<string>();
    int page = Function.Answers.TryGetValue(Host.PageNative, out var pg) ? (int)pg : 0;
    var methods = Host.BrowserMethods();
    for (int i = 0; i < methods.Count; i++)
    {
        var (name, args) = methods[i];
        // A run of consecutive SET_PRICES calls collapses into one line with its count and, if a
        // call in it is for the shown page, that page's price, e.g. "SET_PRICES x5 (page 3:
        // 950,000)".
        if (name == "SET_PRICES")
        {
            int count = 0; string shown = "";
            for (; i < methods.Count && methods[i].Method == "SET_PRICES"; i++, count++)
                if ((int)methods[i].Args[0] == page) shown = $" (page {page}: {methods[i].Args[1]:N0})";
            // The inner loop ends one past the run; stepping back keeps the outer increment from
            // skipping the next method.
            i--;
            lines.Add($"SET_PRICES x{count}{shown}");
        }
        else lines.Add(string.Join(" ", args.Prepend(name)));
    }
    lines.AddRange(Notification.Shown.Select(n => "notification: " + n));
    lines.AddRange(Screen.Subtitles.Select(s => "subtitle: " + s));
    foreach (var v in World.Created)
    {
        lines.Add($"vehicle {v.Model.Hash} at {v.Position} heading {v.Heading}");
        lines.AddRange(Function.Calls.Where(c => c.Args.FirstOrDefault() == v)
            .Select(c => "  " + string.Join(" ", c.Args.Skip(1).Prepend(c.Hash))));
    }
    if (!me.Position.Equals(position) || me.Heading != heading) lines.Add($"player moved to {me.Position} heading {me.Heading}");
    if (Game.Player.Money != money) lines.Add($"money {money:N0} -> {Game.Player.Money:N0}");
    // Globals added or changed since Before; removed ones are not reported.
    foreach (var g in GlobalVariable.Memory.Where(g => !globals.TryGetValue(g.Key, out int old) || old != g.Value))
        lines.Add($"global {g.Key} = {g.Value:N0}");
    lines.AddRange(Function.Calls.Where(c => c.Hash == Hash.DISPLAY_HUD || c.Hash == Hash.DISPLAY_RADAR || c.Hash == Hash.SET_PLAYER_CONTROL)
        .Select(c => c.Hash + " " + c.Args.Last(a => a is bool)));
    // A quiet frame prints nothing, but a header forces output.
    if (lines.Count == 0 && header == null) return;
    Console.WriteLine(header ?? $"frame {host.Frames} (t={Game.GameTime} ms)");
    foreach (var l in lines) Console.WriteLine("  " + l);
}
