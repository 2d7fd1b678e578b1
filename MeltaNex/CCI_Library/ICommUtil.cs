namespace CCI_Library
{
    /// <summary>
    /// The owner of a CommUtil queue: it sends what the queue hands it and says how long to wait.
    /// </summary>
    public interface ICommUtil
    {
        int GetHeartbeatTime();
        int GetResponseTime();
        void GetInitialized();
        bool IsInitialized();
        void Reconnect();
        void SendHeartbeat();
        void SendMessage(object message);
        void FailedResponse();
        void Strikeout();
        void sendTrace(string msg);
    }
}
