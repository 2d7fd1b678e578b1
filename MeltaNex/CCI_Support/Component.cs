/*
 * Abstract base for components that holds two settable identifiers and leaves every operation to
 * subclasses: listener registration, subscription handling, polling, reinitialization, refresh,
 * disposal, initialization and response handling. The identifiers are plain properties with no
 * validation, so callers must assign them.
 */
using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.CCI_Support
{ 
    public abstract class Component : IMainProcessListener, IMainProcess
    {
        #region GlobalDeclarations
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Held as a ushort, so it ranges from 0 to 65535, unlike the int ID.
        /// </summary>
        private ushort _CommandProcessorID;
        public ushort CommandProcessorID
        {
            get { return _CommandProcessorID; }
            set { _CommandProcessorID = value; }
        }

        #endregion

        public abstract void RegisterComponentListener(IComponentListener requester);

        // processes data telegram that is subscribed to this component.
        public abstract void ProcessSubscription(BaseMessage msg);

        public abstract void Poll();
        public abstract void Reinitialize();
        public abstract void Refresh();
        public abstract void Dispose();

        //*****************************************************
        // IMainProcess Implementation
        //*****************************************************
        public abstract void GetInitialized(); 
        public abstract bool IsInitialized();

        /// <summary>
        /// Receives a list of request messages together with one response message.
        /// </summary>
        public abstract void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response); 
    }
}
