/*
 * Component that recalls device presets. RegisterComponent adds it to the registry, and
 * ComponentUtil then hands it a listener. RecallPreset builds a single preset-recall message and
 * passes it to that listener's queue. It holds no device state, so its poll, refresh and response
 * hooks do nothing and it reports itself initialized at once.
 */
using System.Collections.Generic;

using MeltaNex.Model;
using MeltaNex.RALRAREX_Support;
using MeltaNex.CCI_Support;

namespace MeltaNex.Components
{
    public class PresetComponent : Component
    {
        #region MEMBERS
        /// <summary>
        /// Set by ComponentUtil.RegisterComponentListener when the listener's ID matches this
        /// component's CommandProcessorID.
        /// </summary>
        private IComponentListener myCommandProcessor = null;
        #endregion

        public void RegisterComponent(ushort CommandProcessorID)
        {
            this.CommandProcessorID = CommandProcessorID;
            ComponentUtil.Register(this);
        }

        public void RecallPreset(ushort PresetNumber)
        {
            // Preset numbers arrive 1-based and 0 is ignored; the message carries the 0-based
            // index, so preset 3 sends Data = 2.
            if (PresetNumber != 0)
            {
                List<BaseMessage> Msg = new List<BaseMessage>();
                Msg.Add(BuildSetMessage(PresetNumber - 1));
                Enqueue(Msg);
            }
        }

        private void Debug(string msg) { if (myCommandProcessor != null) myCommandProcessor.Debug(msg); }
        /// <summary>
        /// Until RegisterComponentListener has run, messages are dropped without notice.
        /// </summary>
        private void Enqueue(List<BaseMessage> package) { if (myCommandProcessor != null) myCommandProcessor.Enqueue(this, package); }

        #region BUILD
        private BaseMessage BuildSetMessage(int Value)
        {
            PresetMessage Msg = new PresetMessage();
            Msg.VirtualDevice = ProtocolUtil.AUDIO_VD;
            Msg.Command = ProtocolUtil.DI_PARAM_PRESET_RECALL;
            Msg.Data = Value;
            return Msg;
        }
        #endregion

        #region COMPONENT
        public override void RegisterComponentListener(IComponentListener requester)
        {
            myCommandProcessor = requester;
        }

        public override void Poll()
        {
        }

        public override void Reinitialize()
        {
        }

        public override void Refresh()
        {
        }

        public override void Dispose()
        {
        }

        public override void GetInitialized()
        {
        }

        /// <summary>
        /// Nothing has to be read back from the device, so this never holds up initialization.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }

        public override void ProcessSubscription(BaseMessage msg)
        {
        }

        public override void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
        {
        }
        #endregion
    }
}
