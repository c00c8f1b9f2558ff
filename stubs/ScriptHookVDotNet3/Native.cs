// Stand-in for ScriptHookVDotNet 3's script API inside GTA V: natives answer what the host set
// for them, each call is recorded, and the game's globals are kept here.
using System;
using System.Collections.Generic;

namespace GTA.Native
{
    /// <summary>The named natives that src/ calls. The values are this stand-in's own numbering,
    /// not the game's hashes; raw hashes cast to Hash stay as they are.</summary>
    public enum Hash : ulong
    {
        BEGIN_SCALEFORM_MOVIE_METHOD = 1, END_SCALEFORM_MOVIE_METHOD, END_SCALEFORM_MOVIE_METHOD_RETURN_VALUE,
        IS_SCALEFORM_MOVIE_METHOD_RETURN_VALUE_READY, GET_SCALEFORM_MOVIE_METHOD_RETURN_VALUE_INT,
        REQUEST_SCALEFORM_MOVIE, HAS_SCALEFORM_MOVIE_LOADED, SET_SCALEFORM_MOVIE_AS_NO_LONGER_NEEDED,
        HIDE_HUD_COMPONENT_THIS_FRAME, DISPLAY_HUD, DISPLAY_RADAR, SET_PLAYER_CONTROL,
        GET_DISPLAY_NAME_FROM_VEHICLE_MODEL, GET_VEHICLE_LIVERY_COUNT, SET_VEHICLE_LIVERY, SET_VEHICLE_MOD_KIT,
        GET_NUM_VEHICLE_MODS, SET_VEHICLE_MOD, SET_VEHICLE_COLOURS, SET_VEHICLE_EXTRA_COLOURS,
    }

    public sealed class InputArgument
    {
        private InputArgument(object value) { Value = value; }
        public object Value { get; }

        public static implicit operator InputArgument(int value) => new InputArgument(value);
        public static implicit operator InputArgument(bool value) => new InputArgument(value);
        public static implicit operator InputArgument(string value) => new InputArgument(value);
        public static implicit operator InputArgument(Player value) => new InputArgument(value);
        public static implicit operator InputArgument(Vehicle value) => new InputArgument(value);
        public static unsafe implicit operator InputArgument(void* value) => new InputArgument((IntPtr)value);
    }

    public sealed class NativeCall
    {
        public NativeCall(Hash hash, object[] args) { Hash = hash; Args = args; }
        public Hash Hash { get; }
        public object[] Args { get; }
    }

    public static class Function
    {
        /// <summary>Every native called, with its arguments, in order.</summary>
        public static readonly List<NativeCall> Calls = new List<NativeCall>();
        /// <summary>What each native answers; one that has no answer set returns the type's default.</summary>
        public static readonly Dictionary<Hash, object> Answers = new Dictionary<Hash, object>();

        public static void Call(Hash hash, params InputArgument[] arguments) { Call<object>(hash, arguments); }

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            Calls.Add(new NativeCall(hash, Array.ConvertAll(arguments, a => a.Value)));
            object answer;
            return Answers.TryGetValue(hash, out answer) ? (T)answer : default(T);
        }
    }

    public struct GlobalVariable
    {
        /// <summary>The game's global memory; a global never written reads 0.</summary>
        public static readonly Dictionary<int, int> Memory = new Dictionary<int, int>();
        private readonly int _index;

        private GlobalVariable(int index) { _index = index; }
        public static GlobalVariable Get(int index) => new GlobalVariable(index);

        public T Read<T>()
        {
            int value;
            Memory.TryGetValue(_index, out value);
            return (T)(object)value;
        }

        public void Write<T>(T value) { Memory[_index] = (int)(object)value; }
    }
}
