/*
 * Pairs a list of messages with the IMainProcess that sent them, so both travel together as one
 * unit.
 */
using System.Collections.Generic;

using MeltaNex.RALRAREX_Support;
using MeltaNex.CCI_Support;

namespace MeltaNex.Model
{
    public class MessageBundle
    {
        public IMainProcess sender { get; set; }
        public List<BaseMessage> package { get; set; }

        public MessageBundle(IMainProcess sender, List<BaseMessage> package)
        {
            this.sender = sender;
            this.package = package;
        }
    }
}
