/*
 * Paces one connection's outgoing items so that only one at a time awaits an answer. Enqueue,
 * GoodResponse and each timeout all lead into SendNext. SendNext takes one item under the lock,
 * marks it in flight and arms a response timer, then hands the item to the owner after the lock is
 * released. Nothing is sent before Start, and Stop empties the queue and cancels every timer.
 */
using System.Collections.Generic;
using Crestron.SimplSharp;

namespace CCI_Library
{
    /// <summary>
    /// The send queue of one connection. Items go out one at a time through the owner's
    /// SendMessage; the next waits for GoodResponse or the owner's response time. A timeout calls
    /// FailedResponse and moves on, and three timeouts in a row call Strikeout. While started, a
    /// heartbeat is sent at once and then every heartbeat time.
    /// </summary>
    public class CommUtil<T>
    {
        /// <summary>
        /// Three timeouts with no good response between them end in Strikeout; GoodResponse resets
        /// the count.
        /// </summary>
        private const int MAX_STRIKES = 3;
        private const int RECONNECT_TIME = 3000;

        private readonly ICommUtil myOwner;
        private readonly Queue<T> myQueue = new Queue<T>();
        /// <summary>
        /// Guards the queue, flags, counters and timers; SendMessage, FailedResponse and Strikeout
        /// are called after it is released.
        /// </summary>
        private readonly object lockit = new object();

        private CTimer myHeartbeatTimer = null;
        private CTimer myResponseTimer = null;
        private CTimer myReconnectTimer = null;

        private bool started = false;
        private bool inFlight = false;
        /// <summary>
        /// Counts every send; each response timer captures its own number so that a late timer for
        /// an earlier item is ignored.
        /// </summary>
        private int sendCount = 0;
        private int strikes = 0;
        /// <summary>
        /// Reset by Start, so the first answered heartbeat after each start can trigger
        /// initialization.
        /// </summary>
        private bool heartbeatAnswered = false;

        public bool AutoInitialize { get; set; }

        public CommUtil(ICommUtil owner)
        {
            myOwner = owner;
        }

        public void Start()
        {
            lock (lockit)
            {
                // Disposes the heartbeat and response timers of a previous start but keeps any
                // pending reconnect timer.
                StopQueueTimers();
                myQueue.Clear();
                inFlight = false;
                strikes = 0;
                heartbeatAnswered = false;
                started = true;
                // Due time 0 sends the first heartbeat at once; the period comes from the owner.
                myHeartbeatTimer = new CTimer(o => myOwner.SendHeartbeat(), null, 0, myOwner.GetHeartbeatTime());
            }
        }

        public void Stop()
        {
            lock (lockit)
            {
                started = false;
                StopQueueTimers();
                if (myReconnectTimer != null) myReconnectTimer.Dispose();
                myReconnectTimer = null;
                myQueue.Clear();
                inFlight = false;
            }
        }

        /// <summary>
        /// Reports only whether Start has run since the last Stop, not whether the device answers.
        /// </summary>
        public bool IsReady() { return started; }

        public void Enqueue(T item)
        {
            lock (lockit) myQueue.Enqueue(item);
            // Sends at once only when nothing is in flight; otherwise the item waits for
            // GoodResponse or a timeout.
            SendNext();
        }

        /// <summary>
        /// The item in flight is answered: the next one may go.
        /// </summary>
        public void GoodResponse()
        {
            lock (lockit)
            {
                // An answer with nothing in flight, such as one arriving after its timeout, is
                // ignored.
                if (!inFlight) return;
                inFlight = false;
                strikes = 0;
                if (myResponseTimer != null) myResponseTimer.Dispose();
                myResponseTimer = null;
            }
            SendNext();
        }

        /// <summary>
        /// Only the first answered heartbeat after Start can start the initialization.
        /// </summary>
        public void ReceivedHeartbeat()
        {
            bool first;
            lock (lockit)
            {
                first = !heartbeatAnswered;
                heartbeatAnswered = true;
            }
            if (first && AutoInitialize && !myOwner.IsInitialized()) myOwner.GetInitialized();
        }

        public void StartReconnectionTimer()
        {
            lock (lockit)
            {
                if (myReconnectTimer != null) myReconnectTimer.Dispose();
                // Period 0 makes this one-shot: Reconnect runs once after RECONNECT_TIME, and a
                // second call replaces the pending timer.
                myReconnectTimer = new CTimer(o => myOwner.Reconnect(), null, RECONNECT_TIME, 0);
            }
            myOwner.sendTrace(string.Format("CommUtil.StartReconnectionTimer[ {0} ms ]", RECONNECT_TIME));
        }

        private void SendNext()
        {
            T item;
            lock (lockit)
            {
                if (!started || inFlight || myQueue.Count == 0) return;
                item = myQueue.Dequeue();
                inFlight = true;
                // For example, the fifth send captures 5; if GoodResponse and a sixth send come
                // before that timer fires, sendCount is 6 and the old timer returns without a
                // strike.
                int sent = ++sendCount;
                myResponseTimer = new CTimer(o => ResponseTimeout(sent), null, myOwner.GetResponseTime(), 0);
            }
            myOwner.SendMessage(item);
        }

        private void ResponseTimeout(int sent)
        {
            bool strikeout;
            lock (lockit)
            {
                if (!inFlight || sent != sendCount) return;
                inFlight = false;
                strikes++;
                strikeout = strikes >= MAX_STRIKES;
                // After timeouts 1, 2 and 3 strike out, the count restarts at 0, so another three
                // are needed for the next Strikeout.
                if (strikeout) strikes = 0;
            }
            // Because strikes is already 0 after a strikeout, MAX_STRIKES is printed instead.
            myOwner.sendTrace(string.Format("CommUtil.ResponseTimeout[ Strikes: {0} ]", strikeout ? MAX_STRIKES : strikes));
            myOwner.FailedResponse();
            // After a strikeout this path sends nothing more; queued items go out only on a later
            // Enqueue, unless Stop or Start clears them.
            if (strikeout) myOwner.Strikeout();
            else SendNext();
        }

        private void StopQueueTimers()
        {
            // Called only with lockit held, from Start and Stop.
            if (myHeartbeatTimer != null) myHeartbeatTimer.Dispose();
            if (myResponseTimer != null) myResponseTimer.Dispose();
            myHeartbeatTimer = myResponseTimer = null;
        }
    }
}
