namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// A group of users, known by its number (User.Group).
    /// </summary>
    public class UserGroup : UserGroupBase
    {
        public UserGroup(int id, string name, string password)
            : base(name, password)
        {
            ID = id;
        }

        public int ID { get; private set; }
    }
}
