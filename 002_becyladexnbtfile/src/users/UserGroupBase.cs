using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// What a user and a user group share: a name, a password (kept as UserTable.GetEncrypted
    /// gives it) and the card access rules that apply to them, one per card reader.
    /// </summary>
    public abstract class UserGroupBase
    {
        protected UserGroupBase(string name, string password)
        {
            Name = name;
            Password = password;
            AccessRules = new List<AccessRule>();
        }

        public string Name { get; set; }

        /// <summary>
        /// The encrypted password; empty when none is set.
        /// </summary>
        public string Password { get; set; }

        public List<AccessRule> AccessRules { get; private set; }

        /// <summary>
        /// True when a rule's function set addresses load ld of function fnc on central cen (cen
        /// -1: any central).
        /// </summary>
        public bool UsesDevice(int cen, int fnc, int ld)
        {
            foreach (AccessRule rule in AccessRules)
            {
                if (rule.FunctionSet != null && rule.FunctionSet.AddresEquals(cen, fnc, ld))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Points the rules of the card reader at oldAddress to newAddress.
        /// </summary>
        public void ChangeReaderAddress(BusAdres oldAddress, BusAdres newAddress)
        {
            for (int i = 0; i < AccessRules.Count; i++)
            {
                AccessRule rule = AccessRules[i];
                if (rule.Reader != null && rule.Reader.Equals(oldAddress))
                    AccessRules[i] = new AccessRule(newAddress, rule.AccessAllowed, rule.Schedule, rule.FunctionSet);
            }
        }
    }
}
