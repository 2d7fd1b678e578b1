// Stand-in for the processor's Crestron.SimplSharp runtime: only the members this project calls.
using System;
using System.Threading;

namespace Crestron.SimplSharp
{
    /// <summary>A string handed between SIMPL+ and SIMPL#.</summary>
    public class SimplSharpString
    {
        private readonly string value;

        public SimplSharpString(string value) { this.value = value ?? string.Empty; }

        public static implicit operator SimplSharpString(string value) { return new SimplSharpString(value); }
        public static implicit operator string(SimplSharpString value) { return value == null ? null : value.value; }

        public override string ToString() { return value; }
    }

    /// <summary>
    /// Empty in this stub, while Crestron's CCriticalSection offers Enter, TryEnter and Leave for
    /// locking.
    /// </summary>
    public class CCriticalSection
    {
    }

    public class CEvent
    {
        private readonly EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.AutoReset);

        public void Close() { handle.Close(); }
        public bool Reset() { return handle.Reset(); }
        public bool Set() { return handle.Set(); }
        public bool Wait(int timeOutInMs) { return handle.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        private readonly Mutex mutex = new Mutex();

        public void Close() { mutex.Close(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return mutex.WaitOne(); }
    }

    /// <summary>The processor's error log; here the console's error stream.</summary>
    public static class ErrorLog
    {
        public static void Error(string format, params object[] args) { Console.Error.WriteLine("Error: " + string.Format(format, args)); }
        public static void Warn(string format, params object[] args) { Console.Error.WriteLine("Warning: " + string.Format(format, args)); }
    }

    public delegate void CTimerCallbackFunction(object userSpecific);

    /// <summary>Calls back once after dueTime ms, then every repeatPeriod ms when that is positive.</summary>
    public class CTimer
    {
        private readonly Timer timer;

        public CTimer(CTimerCallbackFunction callback, object userSpecific, long dueTime, long repeatPeriod)
        {
            timer = new Timer(state => callback(state), userSpecific, dueTime, repeatPeriod > 0 ? repeatPeriod : Timeout.Infinite);
        }

        public void Stop() { timer.Change(Timeout.Infinite, Timeout.Infinite); }
        public void Dispose() { timer.Dispose(); }
    }
}
