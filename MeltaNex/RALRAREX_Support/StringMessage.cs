/*
 * Extends BaseMessage with a single settable string payload, Data, that has no validation.
 */
namespace MeltaNex.RALRAREX_Support
{
    public class StringMessage : BaseMessage
    {
        private string _Data;
        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
    }
}
