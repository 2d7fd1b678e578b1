/*
 * Keeps a process-wide registry of components. Each component gets a sequential ID the first time
 * it registers. Later, a listener is handed every component whose CommandProcessorID equals the
 * listener's ComponentListenerID. One lock serializes all access to the shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MeltaNex.CCI_Support;

namespace MeltaNex
{
    public class ComponentUtil
    {
        #region MEMBERS
        /// <summary>
        /// Last ID handed out; the first registered component gets 1.
        /// </summary>
        private static int ComponentID = 0;
        private static List<Component> components = new List<Component>();
        private static object lockit = new object();
        #endregion
        
        public static void Register(Component me)
        {
            lock (lockit)
            {
                // A component already in the list keeps its ID, and registering it again does not
                // advance the counter.
                if (!components.Contains(me))
                {
                    ComponentID++;
                    me.ID = ComponentID;
                    components.Add(me);
                }
            }
        }

        public static List<Component> GetComponents(ushort CommandProcessorID)
        {
            // FindAll returns a new list, so callers iterate it outside the lock.
            lock (lockit) return components.FindAll(x => x.CommandProcessorID == CommandProcessorID);
        }

        public static void RegisterComponentListener(IComponentListener requester)
        {
            List<Component> myComponents = GetComponents(requester.ComponentListenerID);
            foreach (Component ic in myComponents) ic.RegisterComponentListener(requester);
        }
    }
}
