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
            EmailAddress = "";
            CloudRole = "";
        }

        public int Group { get; set; }

        public uint ProximityCard { get; set; }

        /// <summary>
        /// The ID of the user's proximity tag (key fob); 0 for none.
        /// </summary>
        public uint ProximityTag { get; set; }

        /// <summary>
        /// The user's e-mail address, the user's name in the cloud; empty for none.
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// The Id of the user's cloud role (CloudRoleBase); empty for none.
        /// </summary>
        public string CloudRole { get; set; }

        /// <summary>
        /// True for the system integrator who looks after the installation.
        /// </summary>
        public bool IsSystemIntegrator { get; set; }

        /// <summary>
        /// True when the user's actions are logged.
        /// </summary>
        public bool AllowLogging { get; set; }
    }
}
