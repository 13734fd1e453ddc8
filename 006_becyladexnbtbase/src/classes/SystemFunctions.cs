/*
 * Grants the Everyone group full control over one file by adding an allow rule to its access
 * control list. If any step throws, it does nothing and reports no error.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;

namespace be.cyladex.nbtbase.classes
{
    public class SystemFunctions
    {
        public static void SetFilePermission(string filename)
        {
            try
            {
                // Begin Set file permission to everyone
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // The well-known SID is first translated to its account name, which differs
                // between system languages, and that name is then used in the rule.
                NTAccount account = everyone.Translate(typeof(NTAccount)) as NTAccount;
                string WorldAccount = account.ToString(); // get the everyone account name
                FileSecurity fs = File.GetAccessControl(filename);
                fs.AddAccessRule(new FileSystemAccessRule(WorldAccount, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(filename, fs);
                // End Set file permission to everyone
            }
            catch (System.Exception)
            {
            }
        }
    }
}
