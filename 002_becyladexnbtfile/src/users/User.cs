namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// A user of the installation: the group it belongs to (UserTable.NO_GROUP for none) and the
    /// ID of its proximity card (0 for none).
    /// </summary>
    public class User : UserGroupBase
    {
        public User(string name, int group, string password, uint proximityCard)
            : base(name, password)
        {
            Group = group;
            ProximityCard = proximityCard;
        }

        public int Group { get; set; }

        public uint ProximityCard { get; set; }
    }
}
