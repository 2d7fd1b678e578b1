/*
 * Read-only description of one meter control type, fixed in the constructor. It holds the
 * converter for its values, the creator for its state-variable numbers, and its maximum and
 * minimum values.
 */
using System;

using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
    public class MeterObject
    {
        #region PROPERTIES
        public ushort ControlType { get; private set; }
        public IConverter Converter { get; private set; }
        public ISVCreator SVCreator { get; private set; }
        public int MaxValue { get; private set; }
        public int MinValue { get; private set; }
        #endregion

        public MeterObject(ushort ControlType, IConverter Converter, ISVCreator SVCreator, int MaxValue, int MinValue)
        {
            this.ControlType = ControlType;
            this.Converter = Converter;
            this.SVCreator = SVCreator;
            this.MaxValue = MaxValue;
            this.MinValue = MinValue;
        }
    }
}
