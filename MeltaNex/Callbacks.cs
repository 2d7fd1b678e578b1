/*
 * Delegate types for component feedback: analog numbers, strings, speed-dial entries, signed
 * values, and level or meter values paired with a gauge.
 */
using Crestron.SimplSharp;

namespace MeltaNex
{
    public delegate void IntegerCallback(ushort value);
    public delegate void StringCallback(SimplSharpString value);
}

namespace MeltaNex.Components
{
    public delegate void SpeedDialCallback(ushort index, SimplSharpString phoneNumber, SimplSharpString name);
    public delegate void SignedLongCallback(int value);
    public delegate void MeterComponentFeedback(short value, ushort gauge);
    public delegate void LevelComponentFeedback(short value, ushort gauge);
}
