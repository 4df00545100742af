/*
 * Defines the command base types: a command data class with virtual defaults, a command manager
 * whose virtual methods do nothing and return false, and the three input payloads GameInputEvent
 * queues. Each payload reports its input type as the command type and passes 0 to the
 * BaseComandData constructor.
 */
using UnityEngine;


/**
 *接口 - 命令对象接口
 *提供命令对象获取、操作的全部接口
 */
namespace MelroLix.ARpg.Lib
{
    //protocol
    public class ostrstream
    {

    }

    public class istrstream
    {

    }

    public class IEngineCommandDataPtr
    {
        protected string m_strName;
        protected bool m_bsetAsGlobal;

        public IEngineCommandDataPtr()
        {
        }

        ~IEngineCommandDataPtr()
        {

        }

        public virtual int VGetCommandType() { return 0; }
        public virtual float VGetTimeStamp() { return -1F; }

        /// <summary>
        /// The default implementation hands back a new, empty stream.
        /// </summary>
        public virtual void VSerialize(out ostrstream io)
        {
            io = new ostrstream();
        }

        public virtual void VDeserialize(istrstream io)
        {

        }

        /// <summary>
        /// The default copy is null, so only subclasses that override this can be duplicated.
        /// </summary>
        public virtual IEngineCommandDataPtr VCopy()
        {
            return null;
        }

        public virtual string VGetName()
        {
            return null;
        }
    };

    public class IEngineCommandManager
    {
        /// <summary>
        /// Equal to int.MaxValue. It is the default time budget for VTick.
        /// </summary>
        protected const int kINFINITE = 0x7fffffff;
        public delegate void CommandListenerDeleagate(IEngineCommandDataPtr cmd);

        public IEngineCommandManager()
        {

        }

        ~IEngineCommandManager()
        {

        }

        public virtual void VInit(string pName, bool setAsGlobal)
        { }

        public virtual bool VAddListener(
            CommandListenerDeleagate commandDelegate,
            int type) { return false; }

        public virtual bool VRemoveListener(
            CommandListenerDeleagate commandDelegate,
            int type) { return false; }

        public virtual bool VTriggerCommand(IEngineCommandDataPtr pCommand) { return false; }
        public virtual bool VQueueCommand(IEngineCommandDataPtr pCommand) { return false; }
        public virtual bool VAbortCommand(int type, bool allOfType = false) { return false; }
        public virtual bool VTick(int maxMillis = kINFINITE) { return false; }
    };


    public class TouchCommand : BaseComandData
    {
        public Vector2 m_vScenePos;
        public T_InputType eType;

        public TouchCommand()
            : base(0.0f)
        {
        }

        /// <summary>
        /// Always reports E_Touch_Begin as the command type. The actual kind (begin, tap or drag
        /// end) travels in eType.
        /// </summary>
        public override int VGetCommandType() { return (int)T_InputType.E_Touch_Begin; }
    };

    public class DragCommand : BaseComandData
    {
        public Vector2 m_vScenePos;
        public Vector2 m_vDragVector;
        public DragCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)(T_InputType.E_Drag); }
    };

    public class ZoomCommand : BaseComandData
    {
        public float fRate;

        public ZoomCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)T_InputType.E_Zoom; }
    }

}
