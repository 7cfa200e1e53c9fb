// The staff sign-in's directory check as LoginFrmAD makes it (FIXOMS.util.LdapAuthentication with the config's
// LDAP path and Domain) against the directory's stand-in (stubs/LdapServer) on 127.0.0.1 and an ephemeral port.
using System;
using System.IO;
using FIXOMS.util;
using Xunit;

public class StaffSignInTests
{
    [Fact]
    public void DirectoryCheckAcceptsTheRightPasswordAndRefusesAWrongOne()
    {
        string users = Path.GetTempFileName();
        File.WriteAllText(users, "BRIVATIX\\S0001 staff123 Staff One\n");
        LdapServer.Server server = new LdapServer.Server(0, users, "DC=brivatix,DC=local");
        server.Start();
        try
        {
            string path = "LDAP://127.0.0.1:" + server.Port + "/DC=brivatix,DC=local";
            Assert.True(new LdapAuthentication(path).IsAuthenticated("BRIVATIX", "S0001", "staff123"));
            Exception e = Assert.Throws<Exception>(() => new LdapAuthentication(path).IsAuthenticated("BRIVATIX", "S0001", "staff124"));
            Assert.Contains("Invalid Credentials", e.Message);
        }
        finally
        {
            server.Stop();
            File.Delete(users);
        }
    }
}
