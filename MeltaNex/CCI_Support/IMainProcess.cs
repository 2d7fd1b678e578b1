using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.CCI_Support
{
    /// <summary>
    /// Anything that queries the device and takes the replies to its own bundles.
    /// </summary>
    public interface IMainProcess
    {
        void GetInitialized();
        bool IsInitialized();
        void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response);
    }

    /// <summary>
    /// A component, handed to MessageBundle as the sender of its messages.
    /// </summary>
    public interface IMainProcessListener : IMainProcess
    {
    }

    /// <summary>
    /// The command processor that components send their messages through.
    /// </summary>
    public interface IComponentListener
    {
        ushort ComponentListenerID { get; }
        void Enqueue(IMainProcessListener sender, List<BaseMessage> package);
        void Debug(string msg);
    }
}
