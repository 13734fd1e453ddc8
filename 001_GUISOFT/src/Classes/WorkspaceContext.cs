namespace GUISOFT.Classes
{
    /// <summary>
    /// What the whole runtime shares: the settings App reads at the start.
    /// </summary>
    public class WorkspaceContext
    {
        private static readonly WorkspaceContext mCurrent = new WorkspaceContext();

        public static WorkspaceContext Current
        {
            get { return mCurrent; }
        }

        public global::GuiSettings.GuiSettings CurrentSettings { get; set; }
    }
}
