using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.exceptions;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// The users and user groups of the installation (DoipTable.users), how their passwords are
    /// managed, and their card access rules.
    /// In the project it is users.ini, between the TTHIF lines of the NbtStreamWriter:
    /// "p;management", one "g;id;password;name" per group, one "u;group;password;card;name" per
    /// user (the name last, as it may hold ';') followed by its "e;tag;systemintegrator;logging;
    /// cloudrole;email" line, and after a group or user line its rules, each
    /// "a;central;bus;address;allowed;schedule" followed by the rule's function set ("-;a;…")
    /// when it has one.
    /// </summary>
    public class UserTable
    {
        /// <summary>
        /// PassWordManagement: one password for the installation (group 1).
        /// </summary>
        public const int PASSWORD_MANAGEMENT_BASIC = 1;

        /// <summary>
        /// PassWordManagement: a password per user and group.
        /// </summary>
        public const int PASSWORD_MANAGEMENT_ADVANCED = 2;

        /// <summary>
        /// User.Group of a user in no group.
        /// </summary>
        public const int NO_GROUP = 0;

        private const char RULE_FUNCTION_SET_TYPE = 'a';

        public UserTable()
        {
            PassWordManagement = PASSWORD_MANAGEMENT_BASIC;
            Users = new List<User>();
            Groups = new List<UserGroup>();
        }

        /// <summary>
        /// PASSWORD_MANAGEMENT_BASIC or PASSWORD_MANAGEMENT_ADVANCED.
        /// </summary>
        public int PassWordManagement { get; set; }

        public List<User> Users { get; private set; }

        public List<UserGroup> Groups { get; private set; }

        /// <summary>
        /// The stored form of a password: Base64 of the SHA-1 of its UTF-8 bytes; an empty or
        /// null password gives "".
        /// </summary>
        public static string GetEncrypted(string password)
        {
            if (string.IsNullOrEmpty(password))
                return "";
            using (SHA1 sha = SHA1.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
            }
        }

        /// <summary>
        /// What the users form edits: a row per user and per group, and the table as it is now,
        /// to be put back when the form is cancelled.
        /// </summary>
        public UserTableModel getModel()
        {
            return new UserTableModel(this);
        }

        /// <summary>
        /// Sets the password of a group (group 1 holds the one password of basic password
        /// management), making the group when there is none with that number yet. An empty
        /// password cannot be set.
        /// </summary>
        public void SetPassWordForGroup(int group, string password)
        {
            if (string.IsNullOrEmpty(password))
                throw new InvalidPassWordException("The password cannot be empty.");
            UserGroup found = Groups.Find(g => g.ID == group);
            if (found == null)
            {
                found = new UserGroup(group, "Group " + group, "");
                Groups.Add(found);
            }
            found.Password = GetEncrypted(password);
        }

        /// <summary>
        /// The names of the groups, in the order they were added.
        /// </summary>
        public IEnumerable<string> GetGroups()
        {
            List<string> names = new List<string>();
            foreach (UserGroup group in Groups)
                names.Add(group.Name);
            return names;
        }

        /// <summary>
        /// The groups and users with an access rule whose function set addresses load ld of
        /// function fnc on central cen (-1: any central).
        /// </summary>
        public List<UserGroupBase> SearchDeviceInFunctionSets(int cen, int fnc, int ld)
        {
            List<UserGroupBase> found = new List<UserGroupBase>();
            foreach (UserGroup group in Groups)
            {
                if (group.UsesDevice(cen, fnc, ld))
                    found.Add(group);
            }
            foreach (User user in Users)
            {
                if (user.UsesDevice(cen, fnc, ld))
                    found.Add(user);
            }
            return found;
        }

        /// <summary>
        /// A card reader moved from oldAddress to newAddress: every rule for it follows.
        /// </summary>
        public void ChangeCardInterfaceAddress(BusAdres oldAddress, BusAdres newAddress)
        {
            foreach (UserGroup group in Groups)
                group.ChangeReaderAddress(oldAddress, newAddress);
            foreach (User user in Users)
                user.ChangeReaderAddress(oldAddress, newAddress);
        }

        public void WriteToNbt(NbtStreamWriter writer, DoipTable table)
        {
            writer.WriteData("p", PassWordManagement);
            foreach (UserGroup group in Groups)
            {
                writer.WriteData("g", group.ID, group.Password, group.Name);
                WriteRules(writer, group);
            }
            foreach (User user in Users)
            {
                writer.WriteData("u", user.Group, user.Password, user.ProximityCard, user.Name);
                writer.WriteData("e", user.ProximityTag, user.IsSystemIntegrator, user.AllowLogging, user.CloudRole, user.EmailAddress);
                WriteRules(writer, user);
            }
        }

        private void WriteRules(NbtStreamWriter writer, UserGroupBase owner)
        {
            foreach (AccessRule rule in owner.AccessRules)
            {
                writer.WriteData("a", rule.Reader.CentralUnit, rule.Reader.Autobus, rule.Reader.AutobusAddress, rule.AccessAllowed, rule.Schedule);
                if (rule.FunctionSet != null)
                    rule.FunctionSet.WriteToNbt(writer, RULE_FUNCTION_SET_TYPE);
            }
        }

        /// <summary>
        /// Reads back what WriteToNbt wrote, in place of the users and groups held so far. Lines
        /// are told apart by their first field, so a version 1 file, which has no lines of the
        /// later kinds, is read by the same code.
        /// </summary>
        public void ReadFromNbt(TextReader reader, int version)
        {
            Users.Clear();
            Groups.Clear();
            PassWordManagement = PASSWORD_MANAGEMENT_BASIC;
            UserGroupBase owner = null;
            AccessRule rule = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = line.Split(';');
                switch (parts[0])
                {
                    case "p":
                        PassWordManagement = int.Parse(parts[1]);
                        break;
                    case "g":
                        parts = line.Split(new char[] { ';' }, 4);
                        UserGroup group = new UserGroup(int.Parse(parts[1]), parts[3], parts[2].Trim());
                        Groups.Add(group);
                        owner = group;
                        rule = null;
                        break;
                    case "u":
                        parts = line.Split(new char[] { ';' }, 5);
                        User user = new User(parts[4], int.Parse(parts[1]), parts[2].Trim(), uint.Parse(parts[3]));
                        Users.Add(user);
                        owner = user;
                        rule = null;
                        break;
                    case "e":
                        // The e-mail address is last: it is the field that could hold ';'.
                        parts = line.Split(new char[] { ';' }, 6);
                        User extended = owner as User;
                        if (extended != null)
                        {
                            extended.ProximityTag = uint.Parse(parts[1]);
                            extended.IsSystemIntegrator = bool.Parse(parts[2]);
                            extended.AllowLogging = bool.Parse(parts[3]);
                            extended.CloudRole = parts[4].Trim();
                            extended.EmailAddress = parts[5].Trim();
                        }
                        break;
                    case "a":
                        // An empty field is written as one space (NbtStreamWriter.WriteData).
                        string schedule = parts[5].Trim() == "" ? null : parts[5];
                        rule = new AccessRule(new BusAdres(int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3])), bool.Parse(parts[4]), schedule, null);
                        owner.AccessRules.Add(rule);
                        break;
                    case "-":
                        // The function set belongs to the rule just read.
                        if (rule != null)
                        {
                            owner.AccessRules[owner.AccessRules.Count - 1] = new AccessRule(rule.Reader, rule.AccessAllowed, rule.Schedule, new TTFncSet(parts, true));
                            rule = null;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The USERS element of the GUI file: the password management, then a GROUP (id, name,
        /// password) per group and a USER (name, group, password, card) per user, passwords as
        /// stored.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("USERS");
            writer.WriteAttributeString("passwordmanagement", PassWordManagement.ToString());
            foreach (UserGroup group in Groups)
            {
                writer.WriteStartElement("GROUP");
                writer.WriteAttributeString("id", group.ID.ToString());
                writer.WriteAttributeString("name", group.Name);
                writer.WriteAttributeString("password", group.Password);
                writer.WriteEndElement();
            }
            foreach (User user in Users)
            {
                writer.WriteStartElement("USER");
                writer.WriteAttributeString("name", user.Name);
                writer.WriteAttributeString("group", user.Group.ToString());
                writer.WriteAttributeString("password", user.Password);
                writer.WriteAttributeString("card", user.ProximityCard.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
