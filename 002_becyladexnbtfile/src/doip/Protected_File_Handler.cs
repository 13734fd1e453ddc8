using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Raised when a password-protected project is opened: the reader that waits for the
    /// password hash (SetPwd, then Resume, or CancelProtectedAction) and the attempt number,
    /// 0 for the first request, 1 and 2 after a wrong password, 3 when all attempts failed.
    /// </summary>
    public delegate void Protected_File_Handler(IPassWordRequester requester, int attempt);
}
