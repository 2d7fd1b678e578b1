namespace MeltaNex.Components
{
    /// <summary>
    /// Analog dialer keys; each value is the state variable the key presses. They follow the number
    /// registers 100-103 in the order of the register codes A-D (# * , +).
    /// </summary>
    public enum KeypadKeys : ushort
    {
        DigitZero = 104,
        DigitOne = 105,
        DigitTwo = 106,
        DigitThree = 107,
        DigitFour = 108,
        DigitFive = 109,
        DigitSix = 110,
        DigitSeven = 111,
        DigitEight = 112,
        DigitNine = 113,
        Pound = 114,
        Asterisk = 115,
        Comma = 116,
        Plus = 117,
        Backspace = 118,
        Clear = 119
    }
}
