using System;
using be.cyladex.prosoft.Classes.cloud.Models;

namespace be.cyladex.prosoft.EventArg
{
    /// <summary>
    /// A cloud user signed out (LogoutControl.LoggedOut): how the workspace reached its central
    /// units at that moment, and its cloud installation (null for none). A workspace that was
    /// reached through the cloud cannot go on without the user.
    /// </summary>
    public class LogOutEventArg : EventArgs
    {
        public LogOutEventArg(ConnectionMode workspaceConnectionModeOnLogOut, InstallationInfo installation)
        {
            WorkspaceConnectionModeOnLogOut = workspaceConnectionModeOnLogOut;
            Installation = installation;
        }

        public ConnectionMode WorkspaceConnectionModeOnLogOut { get; private set; }

        public InstallationInfo Installation { get; private set; }
    }
}
