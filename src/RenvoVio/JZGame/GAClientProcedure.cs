using System;

namespace RenvoVio.JZGame
{
    /// <summary>
    /// A stage of the client's flow (the lobby, the main game): the flow makes it active when it
    /// enters the stage and inactive when it leaves it.
    /// </summary>
    [Serializable]
    public class GAClientProcedure
    {
        public bool IsActive { get; private set; }

        public virtual void OnActive()
        {
            IsActive = true;
        }

        public virtual void OnUnActive()
        {
            IsActive = false;
        }
    }
}
