namespace be.cyladex.nbtbase.interfaces
{
    /// <summary>
    /// An action on protected data that waits for a password: the prompt hands over the password
    /// hash (SetPwd) or cancels (CancelProtectedAction), then lets the action go on with
    /// Resume(false).
    /// </summary>
    public interface IPassWordRequester
    {
        void SetPwd(string pwd);
        void Resume(bool wait);
        void CancelProtectedAction();
    }
}
