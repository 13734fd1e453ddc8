using System;

namespace be.cyladex.nbtfile.exceptions
{
    /// <summary>
    /// The project table does not show a room or icon name in display strings; the caller then
    /// leaves them out.
    /// </summary>
    public class IconRoomNotNeededException : Exception
    {
        public IconRoomNotNeededException()
            : base("No room or icon name is needed.")
        {
        }
    }
}
