using System.Collections.Generic;
using System.ComponentModel;

namespace be.cyladex.nbtfile.users.cloud
{
    /// <summary>
    /// The role a user of the installation has in the cloud: None (no cloud access), Owner (the
    /// installation's owner, who may share it) or User (may use the installation). Kept on the
    /// user by its Id; DisplayName is what the users form shows.
    /// </summary>
    [TypeConverter(typeof(CloudRoleConverter))]
    public class CloudRoleBase
    {
        public static readonly CloudRoleBase None = new CloudRoleBase("", "None");
        public static readonly CloudRoleBase Owner = new CloudRoleBase("owner", "Owner");
        public static readonly CloudRoleBase User = new CloudRoleBase("user", "User");

        protected CloudRoleBase(string id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        public string Id { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Every role, None first.
        /// </summary>
        public static IList<CloudRoleBase> GetAll()
        {
            return new List<CloudRoleBase> { None, Owner, User };
        }

        /// <summary>
        /// The role with this Id; None for an empty or unknown Id.
        /// </summary>
        public static CloudRoleBase FromId(string id)
        {
            foreach (CloudRoleBase role in GetAll())
            {
                if (role.Id == (id ?? ""))
                    return role;
            }
            return None;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
