using System.Collections.Generic;

namespace be.cyladex.prosoft.connections
{
    /// <summary>
    /// What one central unit connection reports after a transmit: the errors of the steps that
    /// failed, the notes of steps that went otherwise than usual (interfaces sent without
    /// licence) and whether the central unit failed to restart on its new drivers.
    /// FormCom collects one per display and shows them in FormComError.
    /// </summary>
    public class ComErrorReport
    {
        private readonly List<string> mErrors = new List<string>();
        private readonly List<string> mMessages = new List<string>();

        public ComErrorReport(string centralUnitName)
        {
            CentralUnitName = centralUnitName;
        }

        /// <summary>
        /// The central unit the report is about, as the user knows it ("A: Home").
        /// </summary>
        public string CentralUnitName { get; private set; }

        /// <summary>
        /// Set when the central unit had to restart after the transmit (to load a configuration
        /// of another program version) and did not; FormCom then asks the user to restart it.
        /// </summary>
        public bool UpgradeDriversFailed { get; set; }

        public IList<string> Errors
        {
            get { return mErrors.AsReadOnly(); }
        }

        public IList<string> Messages
        {
            get { return mMessages.AsReadOnly(); }
        }

        public bool hasErrors()
        {
            return mErrors.Count > 0;
        }

        public void AddError(string error)
        {
            mErrors.Add(error);
        }

        public void AddMessage(string message)
        {
            mMessages.Add(message);
        }
    }
}
