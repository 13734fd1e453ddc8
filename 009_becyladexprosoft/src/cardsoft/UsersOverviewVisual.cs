using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.users;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.cardsoft
{
    /// <summary>
    /// The CARDSOFT view: every user group with its users (a row for the group itself, with the
    /// access rules of the group), the users in no group, and the cards of the table. A row shows
    /// the name, the group or reader, the card number and the access rules (reader, allowed or
    /// not, and the function a card runs there). SelectedEntry is the UserGroup, User or TTCard of
    /// the chosen row.
    /// </summary>
    public partial class UsersOverviewVisual : UserControl
    {
        private static readonly ResourceManager RsmText = new ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(ProsoftNames).Assembly);

        public UsersOverviewVisual()
        {
            InitializeComponent();
            colName.Text = Res("CARDSOFT_NAME", colName.Text);
            colGroup.Text = Res("CARDSOFT_GROUP", colGroup.Text);
            colCard.Text = Res("CARDSOFT_CARD", colCard.Text);
            colAccess.Text = Res("CARDSOFT_ACCESS", colAccess.Text);
        }

        /// <summary>
        /// The UserGroup, User or TTCard of the selected row; null when none is selected.
        /// </summary>
        public object SelectedEntry
        {
            get { return lsvOverview.SelectedItems.Count == 0 ? null : lsvOverview.SelectedItems[0].Tag; }
        }

        /// <summary>
        /// Fills the view from the users and cards of table.
        /// </summary>
        public void ShowOverview(DoipTable table)
        {
            lsvOverview.BeginUpdate();
            try
            {
                lsvOverview.Items.Clear();
                lsvOverview.Groups.Clear();
                UserTable users = table.users ?? new UserTable();

                foreach (UserGroup group in users.Groups.OrderBy(g => g.Name))
                {
                    ListViewGroup listGroup = new ListViewGroup(group.Name);
                    lsvOverview.Groups.Add(listGroup);
                    ListViewItem groupItem = new ListViewItem(new string[] { group.Name, "", "", GetAccessText(group, table) }, listGroup);
                    groupItem.Font = new Font(lsvOverview.Font, FontStyle.Bold);
                    groupItem.Tag = group;
                    lsvOverview.Items.Add(groupItem);
                    foreach (User user in users.Users.Where(u => u.Group == group.ID).OrderBy(u => u.Name))
                        AddUser(user, group.Name, listGroup, table);
                }

                List<User> withoutGroup = users.Users.Where(u => !users.Groups.Any(g => g.ID == u.Group)).OrderBy(u => u.Name).ToList();
                if (withoutGroup.Count > 0)
                {
                    ListViewGroup listGroup = new ListViewGroup(Res("CARDSOFT_NO_GROUP", "No group"));
                    lsvOverview.Groups.Add(listGroup);
                    foreach (User user in withoutGroup)
                        AddUser(user, "", listGroup, table);
                }

                if (table.cards != null && table.cards.Count > 0)
                {
                    ListViewGroup listGroup = new ListViewGroup(Res("CARDSOFT_CARDS", "Cards"));
                    lsvOverview.Groups.Add(listGroup);
                    foreach (TTCard card in table.cards.OrderBy(c => c.ID))
                    {
                        ListViewItem item = new ListViewItem(new string[]
                        {
                            card.Name, GetReaderName(card, table), FormatCardNumber(card.ID), Res("CARDSOFT_FUNCTION", "Function") + " " + (card.Input + 1)
                        }, listGroup);
                        item.Tag = card;
                        lsvOverview.Items.Add(item);
                    }
                }

                int cards = users.Users.Count(u => u.ProximityCard != 0) + (table.cards == null ? 0 : table.cards.Count);
                lblSummary.Text = string.Format(Res("CARDSOFT_SUMMARY", "{0} users, {1} groups, {2} cards"), users.Users.Count, users.Groups.Count, cards);
            }
            finally
            {
                lsvOverview.EndUpdate();
            }
        }

        private void AddUser(User user, string groupName, ListViewGroup listGroup, DoipTable table)
        {
            ListViewItem item = new ListViewItem(new string[]
            {
                user.Name, groupName, user.ProximityCard == 0 ? "" : FormatCardNumber(user.ProximityCard), GetAccessText(user, table)
            }, listGroup);
            item.Tag = user;
            lsvOverview.Items.Add(item);
        }

        /// <summary>
        /// One "reader: + function" or "reader: -" part per access rule.
        /// </summary>
        private string GetAccessText(UserGroupBase entry, DoipTable table)
        {
            List<string> parts = new List<string>();
            foreach (AccessRule rule in entry.AccessRules)
            {
                string reader = rule.Reader == null ? Res("AllReaders", "All readers") : GetInterfaceName(rule.Reader, table);
                string part = reader + ": " + (rule.AccessAllowed ? "+" : "-");
                if (rule.AccessAllowed && rule.FunctionSet != null && rule.FunctionSet.mFnc != 0)
                    part += " " + table.GetDisplayString(rule.FunctionSet);
                parts.Add(part);
            }
            return string.Join("; ", parts.ToArray());
        }

        private static string GetInterfaceName(BusAdres address, DoipTable table)
        {
            int key = address.GetHashCode();
            if (table.InputInterfaces.ContainsKey(key))
                return table.InputInterfaces[key].Name;
            return address.ToString();
        }

        private string GetReaderName(TTCard card, DoipTable table)
        {
            if (card.Reader == 0xff)
                return Res("AllReaders", "All readers");
            return GetInterfaceName(new BusAdres(card.mCentrale, card.mBus, card.Reader), table);
        }

        /// <summary>
        /// The card number in groups of three digits, as the card list shows it: 12345678 gives
        /// "12.345.678".
        /// </summary>
        private static string FormatCardNumber(uint number)
        {
            uint high = number / 1000000;
            uint middle = (number / 1000) % 1000;
            uint low = number % 1000;
            if (high != 0)
                return high + "." + middle.ToString("000") + "." + low.ToString("000");
            if (middle != 0)
                return middle + "." + low.ToString("000");
            return low.ToString();
        }

        private static string Res(string key, string fallback)
        {
            return RsmText.GetString(key) ?? fallback;
        }
    }
}
