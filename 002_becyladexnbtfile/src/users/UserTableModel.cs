using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using be.cyladex.nbtbase.util;
using be.cyladex.nbtfile.users.cloud;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// What the users form binds to (UserTable.getModel): a row per user and per group, edited
    /// in place on the table's users and groups, a new row giving a new user or group (a new
    /// group the next free number). It keeps the table as it was when it was made:
    /// RestoreModelState puts that back (the form was cancelled), VerifyDataValid makes the
    /// table hold the rows of the grids (the form was confirmed).
    /// </summary>
    public class UserTableModel
    {
        private const string NO_GROUP_NAME = "(none)";

        private readonly UserTable mTable;
        private readonly GroupModel mNoGroup;

        // The table as it was when the model was made.
        private readonly int mSavedPassWordManagement;
        private readonly List<User> mSavedUsers;
        private readonly List<UserGroup> mSavedGroups;
        private readonly Dictionary<User, object[]> mSavedUserValues = new Dictionary<User, object[]>();
        private readonly Dictionary<UserGroup, string[]> mSavedGroupValues = new Dictionary<UserGroup, string[]>();

        public UserTableModel(UserTable table)
        {
            mTable = table;
            mNoGroup = new GroupModel(NO_GROUP_NAME);

            mSavedPassWordManagement = table.PassWordManagement;
            mSavedUsers = new List<User>(table.Users);
            mSavedGroups = new List<UserGroup>(table.Groups);
            foreach (User user in table.Users)
            {
                mSavedUserValues[user] = new object[] { user.Name, user.Password, user.Group, user.ProximityCard, user.ProximityTag,
                    user.EmailAddress, user.CloudRole, user.IsSystemIntegrator, user.AllowLogging };
            }
            foreach (UserGroup group in table.Groups)
                mSavedGroupValues[group] = new[] { group.Name, group.Password };

            Groups = new SortableBindingList<GroupModel>(table.Groups.Select(g => new GroupModel(g)).ToList());
            Groups.AddingNew += Groups_AddingNew;
            Groups.ListChanged += Groups_ListChanged;
            GroupsWithNone = new BindingList<GroupModel>();
            FillGroupsWithNone();

            Users = new SortableBindingList<UserModel>(table.Users.Select(u => new UserModel(this, u)).ToList());
            Users.AddingNew += Users_AddingNew;

            AllCloudRoles = CloudRoleBase.GetAll();
        }

        public SortableBindingList<UserModel> Users { get; private set; }

        public SortableBindingList<GroupModel> Groups { get; private set; }

        /// <summary>
        /// The "no group" entry followed by the groups: what a user's group can be.
        /// </summary>
        public BindingList<GroupModel> GroupsWithNone { get; private set; }

        public IList<CloudRoleBase> AllCloudRoles { get; private set; }

        /// <summary>
        /// The entry of GroupsWithNone for a group number; "no group" when there is none.
        /// </summary>
        internal GroupModel GetGroupModel(int groupId)
        {
            GroupModel found = Groups.FirstOrDefault(g => g.GroupId == groupId);
            return found ?? mNoGroup;
        }

        /// <summary>
        /// The table takes the rows of the grids: a row without a name is dropped, and a user in
        /// a group that was dropped is in no group. A group the table got while the form was open
        /// (the basic password's, SetPassWordForGroup) stays.
        /// </summary>
        public void VerifyDataValid()
        {
            List<UserGroup> groups = Groups.Where(g => !string.IsNullOrWhiteSpace(g.Name)).Select(g => g.UserGroup).ToList();
            groups.AddRange(mTable.Groups.Except(mSavedGroups));
            List<User> users = Users.Where(u => !string.IsNullOrWhiteSpace(u.Name)).Select(u => u.User).ToList();
            foreach (User user in users)
            {
                if (user.Group != UserTable.NO_GROUP && !groups.Any(g => g.ID == user.Group))
                    user.Group = UserTable.NO_GROUP;
            }
            mTable.Groups.Clear();
            mTable.Groups.AddRange(groups);
            mTable.Users.Clear();
            mTable.Users.AddRange(users);
        }

        /// <summary>
        /// Puts the table back as it was when the model was made: password management, the users
        /// and groups and each of their values.
        /// </summary>
        public void RestoreModelState()
        {
            mTable.PassWordManagement = mSavedPassWordManagement;
            foreach (KeyValuePair<User, object[]> saved in mSavedUserValues)
            {
                User user = saved.Key;
                object[] v = saved.Value;
                user.Name = (string)v[0];
                user.Password = (string)v[1];
                user.Group = (int)v[2];
                user.ProximityCard = (uint)v[3];
                user.ProximityTag = (uint)v[4];
                user.EmailAddress = (string)v[5];
                user.CloudRole = (string)v[6];
                user.IsSystemIntegrator = (bool)v[7];
                user.AllowLogging = (bool)v[8];
            }
            foreach (KeyValuePair<UserGroup, string[]> saved in mSavedGroupValues)
            {
                saved.Key.Name = saved.Value[0];
                saved.Key.Password = saved.Value[1];
            }
            mTable.Users.Clear();
            mTable.Users.AddRange(mSavedUsers);
            mTable.Groups.Clear();
            mTable.Groups.AddRange(mSavedGroups);
        }

        private void Users_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new UserModel(this, new User("", UserTable.NO_GROUP, "", 0));
        }

        private void Groups_AddingNew(object sender, AddingNewEventArgs e)
        {
            int id = 1;
            foreach (int used in Groups.Select(g => g.GroupId).Concat(mTable.Groups.Select(g => g.ID)))
            {
                if (used >= id)
                    id = used + 1;
            }
            e.NewObject = new GroupModel(new UserGroup(id, "", ""));
        }

        private void Groups_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted ||
                e.ListChangedType == ListChangedType.Reset)
                FillGroupsWithNone();
        }

        private void FillGroupsWithNone()
        {
            GroupsWithNone.RaiseListChangedEvents = false;
            GroupsWithNone.Clear();
            GroupsWithNone.Add(mNoGroup);
            foreach (GroupModel group in Groups)
                GroupsWithNone.Add(group);
            GroupsWithNone.RaiseListChangedEvents = true;
            GroupsWithNone.ResetBindings();
        }
    }
}
