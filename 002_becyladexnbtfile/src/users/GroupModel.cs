using System.ComponentModel;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// A row of the groups grid of the users form: the group it edits, its number as text (ID,
    /// what User.Group.ToString() gives) and its name, written straight to the group. The "no
    /// group" entry of the users' group column has no group behind it and ID "0".
    /// </summary>
    [TypeConverter(typeof(GroupModelConverter))]
    public class GroupModel : INotifyPropertyChanged
    {
        private readonly string mNoGroupName;

        public event PropertyChangedEventHandler PropertyChanged;

        public GroupModel(UserGroup group)
        {
            UserGroup = group;
        }

        internal GroupModel(string noGroupName)
        {
            mNoGroupName = noGroupName;
        }

        /// <summary>
        /// The group edited; null for the "no group" entry.
        /// </summary>
        internal UserGroup UserGroup { get; private set; }

        internal int GroupId
        {
            get { return UserGroup == null ? UserTable.NO_GROUP : UserGroup.ID; }
        }

        public string ID
        {
            get { return GroupId.ToString(); }
        }

        public string Name
        {
            get { return UserGroup == null ? mNoGroupName : UserGroup.Name; }
            set
            {
                if (UserGroup == null || UserGroup.Name == value)
                    return;
                UserGroup.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public override string ToString()
        {
            return Name;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
