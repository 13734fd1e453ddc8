using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using be.cyladex.nbtfile.users.cloud;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// A row of the users grid of the users form. Each value is read from and written straight to
    /// the user it edits; Group and CloudRole are the entries of the model's lists that the
    /// grid's combo columns offer.
    /// </summary>
    public class UserModel : INotifyPropertyChanged
    {
        private static readonly Regex EMAIL_ADDRESS = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private readonly UserTableModel mTableModel;

        public event PropertyChangedEventHandler PropertyChanged;

        public UserModel(UserTableModel tableModel, User user)
        {
            mTableModel = tableModel;
            User = user;
        }

        internal User User { get; private set; }

        public string Name
        {
            get { return User.Name; }
            set { Set(User.Name, value, v => User.Name = v, "Name"); }
        }

        public string EmailAddress
        {
            get { return User.EmailAddress; }
            set
            {
                Set(User.EmailAddress, value, v => User.EmailAddress = v, "EmailAddress");
                // Only a user with an address can have a cloud role.
                if (!HasValidEmailAddress() && User.CloudRole != CloudRoleBase.None.Id)
                    CloudRole = CloudRoleBase.None;
            }
        }

        public CloudRoleBase CloudRole
        {
            get { return CloudRoleBase.FromId(User.CloudRole); }
            set { Set(User.CloudRole, value == null ? CloudRoleBase.None.Id : value.Id, v => User.CloudRole = v, "CloudRole"); }
        }

        public bool IsSystemIntegrator
        {
            get { return User.IsSystemIntegrator; }
            set { Set(User.IsSystemIntegrator, value, v => User.IsSystemIntegrator = v, "IsSystemIntegrator"); }
        }

        public uint ProximityTag
        {
            get { return User.ProximityTag; }
            set { Set(User.ProximityTag, value, v => User.ProximityTag = v, "ProximityTag"); }
        }

        public uint ProximityCard
        {
            get { return User.ProximityCard; }
            set { Set(User.ProximityCard, value, v => User.ProximityCard = v, "ProximityCard"); }
        }

        public bool AllowLogging
        {
            get { return User.AllowLogging; }
            set { Set(User.AllowLogging, value, v => User.AllowLogging = v, "AllowLogging"); }
        }

        /// <summary>
        /// The entry of GroupsWithNone for the user's group ("no group" when the user is in none
        /// or in a group that is gone). An entry with only a name (GroupModelConverter) stands for
        /// the group of that name.
        /// </summary>
        public GroupModel Group
        {
            get { return mTableModel.GetGroupModel(User.Group); }
            set
            {
                if (value != null && value.UserGroup == null)
                    value = mTableModel.Groups.FirstOrDefault(g => g.Name == value.Name);
                Set(User.Group, value == null ? UserTable.NO_GROUP : value.GroupId, v => User.Group = v, "Group");
            }
        }

        /// <summary>
        /// True when the address has the form name@domain.tld.
        /// </summary>
        public bool HasValidEmailAddress()
        {
            return !string.IsNullOrEmpty(User.EmailAddress) && EMAIL_ADDRESS.IsMatch(User.EmailAddress.Trim());
        }

        public override string ToString()
        {
            return Name;
        }

        private void Set<T>(T oldValue, T newValue, System.Action<T> store, string propertyName)
        {
            if (Equals(oldValue, newValue))
                return;
            store(newValue);
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
