using System.Collections.Generic;
using System.Diagnostics;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Lib
{
    /// <summary>
    /// The one command hub of the client. Listeners register per command type number; a command
    /// goes to every listener of its VGetCommandType. VTriggerCommand delivers at once,
    /// VQueueCommand waits for the next VTick (GameThread ticks it every frame).
    /// </summary>
    public class CommandManager : IEngineCommandManager
    {
        private static CommandManager instance = null;

        private readonly Dictionary<int, List<CommandListenerDeleagate>> listeners = new Dictionary<int, List<CommandListenerDeleagate>>();
        private readonly List<IEngineCommandDataPtr> queue = new List<IEngineCommandDataPtr>();

        public static CommandManager GetIns()
        {
            if (instance == null)
            {
                instance = new CommandManager();
            }
            return instance;
        }

        /// <summary>
        /// A listener is kept once per type; adding it again returns false.
        /// </summary>
        public override bool VAddListener(CommandListenerDeleagate commandDelegate, int type)
        {
            if (commandDelegate == null)
            {
                return false;
            }
            List<CommandListenerDeleagate> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<CommandListenerDeleagate>();
                listeners.Add(type, list);
            }
            if (list.Contains(commandDelegate))
            {
                return false;
            }
            list.Add(commandDelegate);
            return true;
        }

        public bool VAddListener(CommandListenerDeleagate commandDelegate, CommandType type)
        {
            return VAddListener(commandDelegate, (int)type);
        }

        public bool VAddListener(CommandListenerDeleagate commandDelegate, uint type)
        {
            return VAddListener(commandDelegate, (int)type);
        }

        public override bool VRemoveListener(CommandListenerDeleagate commandDelegate, int type)
        {
            List<CommandListenerDeleagate> list;
            if (commandDelegate == null || !listeners.TryGetValue(type, out list))
            {
                return false;
            }
            return list.Remove(commandDelegate);
        }

        public bool VRemoveListener(CommandListenerDeleagate commandDelegate, CommandType type)
        {
            return VRemoveListener(commandDelegate, (int)type);
        }

        public bool VRemoveListener(CommandListenerDeleagate commandDelegate, uint type)
        {
            return VRemoveListener(commandDelegate, (int)type);
        }

        /// <summary>
        /// Delivers the command now. Returns false when nobody listens for its type.
        /// </summary>
        public override bool VTriggerCommand(IEngineCommandDataPtr pCommand)
        {
            if (pCommand == null)
            {
                return false;
            }
            List<CommandListenerDeleagate> list;
            if (!listeners.TryGetValue(pCommand.VGetCommandType(), out list) || list.Count == 0)
            {
                return false;
            }
            // A listener may add or remove listeners while it runs.
            CommandListenerDeleagate[] current = list.ToArray();
            for (int i = 0; i < current.Length; i++)
            {
                current[i](pCommand);
            }
            return true;
        }

        public override bool VQueueCommand(IEngineCommandDataPtr pCommand)
        {
            if (pCommand == null)
            {
                return false;
            }
            queue.Add(pCommand);
            return true;
        }

        /// <summary>
        /// Drops the first queued command of this type, or all of them.
        /// </summary>
        public override bool VAbortCommand(int type, bool allOfType = false)
        {
            bool removed = false;
            for (int i = 0; i < queue.Count; i++)
            {
                if (queue[i].VGetCommandType() == type)
                {
                    queue.RemoveAt(i);
                    removed = true;
                    if (!allOfType)
                    {
                        break;
                    }
                    i--;
                }
            }
            return removed;
        }

        /// <summary>
        /// Delivers queued commands in order until the queue is empty or maxMillis have passed.
        /// Commands queued by a listener during the tick are delivered in the same tick. Returns
        /// true when the queue was emptied.
        /// </summary>
        public override bool VTick(int maxMillis = kINFINITE)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (queue.Count > 0)
            {
                IEngineCommandDataPtr cmd = queue[0];
                queue.RemoveAt(0);
                VTriggerCommand(cmd);
                if (maxMillis != kINFINITE && watch.ElapsedMilliseconds >= maxMillis)
                {
                    break;
                }
            }
            return queue.Count == 0;
        }
    }
}
