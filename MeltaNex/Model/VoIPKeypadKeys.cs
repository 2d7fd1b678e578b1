namespace MeltaNex.Model
{
    /// <summary>
    /// VoIP dialer keys; VoIPSVUtil maps each key and line to its state variable.
    /// </summary>
    public enum VoIPKeypadKeys
    {
        Key_0,
        Key_1,
        Key_2,
        Key_3,
        Key_4,
        Key_5,
        Key_6,
        Key_7,
        Key_8,
        Key_9,
        Key_Pound,
        Key_Star,
        Key_Comma,
        Key_Reject,
        Key_Clear,
        Key_Delete,
        Key_PickupHangUp,
        Key_Redial,
        Key_Hold
    }
}
