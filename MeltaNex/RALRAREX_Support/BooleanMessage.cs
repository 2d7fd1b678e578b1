/*
 * Message whose payload is true or false, as used by StateComponent's set.
 */
namespace MeltaNex.RALRAREX_Support
{
    public class BooleanMessage : BaseMessage
    {
        #region PROPERTIES
        public bool Data { get; set; }
        #endregion
    }
}
