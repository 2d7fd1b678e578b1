/*
 * Holds one level control's settings: a control type, a converter, a state-variable creator, and a
 * maximum and a minimum value. All of them are set once in the constructor, and the private
 * setters keep outside code from changing them afterwards.
 */
using System;
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
	public class LevelObject
	{
        #region LevelObject Properties
		public ushort ControlType
        {
            private set;
            get;
        }

        public IConverter Converter
        {
            private set;
            get;
        }

        public ISVCreator SVCreator
        {
            private set;
            get;
        }
        
        public int MaxValue
        {
            private set;
            get;    
        }
        
        public int MinValue
        {
            private set;
            get;    
        }
        #endregion
        
        #region public LevelObject() constructor
        /// <summary>
        /// Maximum and minimum are stored as given; nothing here checks that MaxValue is above
        /// MinValue.
        /// </summary>
        public LevelObject(ushort ControlType, IConverter Converter, ISVCreator SVCreator, int MaxValue, int MinValue)
        {	
            this.ControlType = ControlType;
            this.Converter = Converter;
            this.SVCreator = SVCreator;
            this.MaxValue = MaxValue;
            this.MinValue = MinValue;
        }
        #endregion
	}
}
