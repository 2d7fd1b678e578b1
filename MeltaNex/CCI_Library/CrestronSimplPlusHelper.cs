namespace CCI_Library
{
    /// <summary>
    /// SIMPL+ has no bool: a digital is 1 or 0.
    /// </summary>
    public static class CrestronSimplPlusHelper
    {
        public static ushort ToCrestronBool(this bool state) { return (ushort)(state ? 1 : 0); }
        public static bool FromCrestronBool(ushort state) { return state != 0; }
    }
}
