namespace MeltaNex.RALRAREX_Support
{
    /// <summary>
    /// Makes the state variable of a control from its A and B values.
    /// </summary>
    public interface ISVCreator
    {
        ushort StateVariable(ushort A_Value, ushort B_Value);
    }

    /// <summary>
    /// Converts a value between the units a module uses and the units the protocol carries.
    /// </summary>
    public interface IConverter
    {
        int ToRALRAREX(int Value);
        int FromRALRAREX(int Value);
        int FromRALRAREX(byte[] Data);
    }

    /// <summary>
    /// Virtual devices, by their protocol number.
    /// </summary>
    public enum Devices : byte
    {
        VoIP = ProtocolUtil.AUDIO_VD
    }

    /// <summary>
    /// Commands, by their protocol byte.
    /// </summary>
    public enum Commands : byte
    {
        Set = ProtocolUtil.DI_SETSV,
        Get = ProtocolUtil.DI_SUBSCRIBESV,
        End = ProtocolUtil.DI_UNSUBSCRIBESV,
        SetString = ProtocolUtil.DI_SETSTRINGSV
    }
}
