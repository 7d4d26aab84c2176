/*
 * Registers two actions on itself when constructed: one answers with the login user's id in a
 * ParameterEventArgs, and the other accepts a calendar-deleted notice and returns null.
 */
using System;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Base;
using PELDEBEX.Client.Framework.Default.EventArgs;

namespace PELDEBEX.Client.Workspace
{
    /// <summary>
    /// The workspace module: the user whose workspace is shown is the login user.
    /// </summary>
    [Module(ModuleName.TODOLIST_MODULE_NAME)]
    public class CtrlWorkspace : BaseUserControl
    {
        public CtrlWorkspace()
        {
            RegisterHandlers();
        }

        public override void RegisterHandlers()
        {
            AddSupportedAction(ModuleAction.WORKSPACE_GET_CURRENT_USER,
                (a, d, e) => new ParameterEventArgs<Guid>(Global.Global.LoginUserId), false);
            // Returning null means the caller gets no result args back.
            AddSupportedAction(ModuleAction.WORKSPACE_CALENDAR_DELETED, (a, d, e) => null, false);
        }
    }
}
