// Stand-in for ScriptHookVDotNet 3's script API inside GTA V, which is not here: only the members
// that src/ calls. It holds the game state that the host sets and records what the script did.
using System;
using System.Collections.Generic;
using GTA.Math;

namespace GTA
{
    public abstract class Script
    {
        public int Interval { get; set; }
        public event EventHandler Tick;
        public event EventHandler Aborted;

        /// <summary>Yields to the game, which finishes loading the requested models meanwhile.</summary>
        public static void Wait(int ms) { Model.FinishLoading(); }

        /// <summary>What the host does once a frame, and when scripts unload.</summary>
        public void RaiseTick() { Tick?.Invoke(this, EventArgs.Empty); }
        public void RaiseAborted() { Aborted?.Invoke(this, EventArgs.Empty); }
    }

    public static class Game
    {
        public static Player Player { get; } = new Player();
        public static int GameTime { get; set; }
        /// <summary>The game's text labels; a missing label reads as empty.</summary>
        public static readonly Dictionary<string, string> Labels = new Dictionary<string, string>();

        public static string GetLocalizedString(string label)
        {
            string text;
            return Labels.TryGetValue(label ?? "", out text) ? text : "";
        }
    }

    public sealed class Player
    {
        public int Money { get; set; }
        public Ped Character { get; } = new Ped();
    }

    public sealed class Ped
    {
        public Model Model { get; set; }
        public Vector3 Position { get; set; }
        public float Heading { get; set; }
    }

    public struct Model
    {
        /// <summary>Hashes that are not in the game's files; every other hash is a loadable model.</summary>
        public static readonly HashSet<int> Missing = new HashSet<int>();
        private static readonly HashSet<int> Requested = new HashSet<int>();
        private static readonly HashSet<int> Loaded = new HashSet<int>();

        public Model(int hash) { Hash = hash; }
        public int Hash { get; }
        public bool IsInCdImage => !Missing.Contains(Hash);
        public bool IsValid => IsInCdImage;
        public bool IsLoaded => Loaded.Contains(Hash);
        public void Request() { if (IsValid) Requested.Add(Hash); }
        public void MarkAsNoLongerNeeded() { Loaded.Remove(Hash); }

        internal static void FinishLoading() { Loaded.UnionWith(Requested); Requested.Clear(); }
    }

    public sealed class Vehicle
    {
        internal Vehicle(Model model, Vector3 position, float heading) { Model = model; Position = position; Heading = heading; }
        public Model Model { get; }
        public Vector3 Position { get; }
        public float Heading { get; }
        public bool IsPersistent { get; set; }
        public void PlaceOnGround() { }
    }

    public static class World
    {
        /// <summary>Every vehicle created, in order.</summary>
        public static readonly List<Vehicle> Created = new List<Vehicle>();

        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading)
        {
            var vehicle = new Vehicle(model, position, heading);
            Created.Add(vehicle);
            return vehicle;
        }
    }

    /// <summary>No names here: a colour prints as its number.</summary>
    public enum VehicleColor { }
}

namespace GTA.Math
{
    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
