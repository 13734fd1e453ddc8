using System;

namespace be.cyladex.nbtfile.exceptions
{
    /// <summary>
    /// A user that is not in the user table was asked for.
    /// </summary>
    public class UserDoesNotExistsException : Exception
    {
        public UserDoesNotExistsException(string userName)
            : base(string.Format("The user {0} does not exist.", userName))
        {
        }
    }
}
