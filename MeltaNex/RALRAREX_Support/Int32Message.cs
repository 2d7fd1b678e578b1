/*
 * Message carrying a signed 32-bit integer, as used by StateComponent's reads and subscription
 * updates.
 */
namespace MeltaNex.RALRAREX_Support
{
    public class Int32Message : BaseMessage
    {
        #region PROPERTIES
        public int Data { get; set; }
        #endregion
    }
}
