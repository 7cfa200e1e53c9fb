using System;
using System.DirectoryServices;
using System.Text;
using System.Windows.Forms;

namespace FIXOMS.util
{
    public class LdapAuthentication
    {
        private String _path;
        /// <summary>
        /// Null until a search finds an entry; in this class it is only written to the log.
        /// </summary>
        private String _filterAttribute;

        public LdapAuthentication(String path)
        {
            _path = path;
        }

        /// <summary>
        /// The bind with these credentials happens when the search runs (Mono's DirectoryEntry.NativeObject
        /// is not implemented and throws). Bad credentials throw there, and the exception is rethrown with
        /// only its message.
        /// </summary>
        public bool IsAuthenticated(String domain, String username, String pwd)
        {
            String domainAndUsername = domain + @"\" + username;


            try
            {
                Global.loggerLog.Info("[LdapAuthentication] Path=" + _path);
                Global.loggerLog.Info("[LdapAuthentication] DomainAndUsername=" + domainAndUsername);
                Global.loggerLog.Info("[LdapAuthentication] filterAttribute=" + _filterAttribute);
                DirectoryEntry entry = new DirectoryEntry(_path, domainAndUsername, pwd);

                DirectorySearcher search = new DirectorySearcher(entry);

                // Escaping makes characters with special meaning in the filter match literally.
                // Only cn is asked for in the result.
                search.Filter = "(SAMAccountName=" + EscapeLdapFilter(username) + ")";
                search.PropertiesToLoad.Add("cn");
                
                SearchResult result = search.FindOne();

                if(result != null)
                {
                    // Replaces the base path used by later calls on this object.
                    _path = result.Path;
                    _filterAttribute = (String)result.Properties["cn"][0]; 
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error authenticating user. " + ex.Message);
            }

            // Reached whenever the search finished without throwing, whether or not an entry
            // matched.
            return true;
        }

        /// <summary>
        /// Escapes backslash, asterisk, both parentheses and NUL as a backslash followed by two hex
        /// digits, as RFC 4515 requires; for example "a*(b)" becomes "a\2a\28b\29". Other
        /// characters pass through, and null input returns null.
        /// </summary>
        private static String EscapeLdapFilter(String value)
        {
            if (value == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': sb.Append(@"\5c"); break;
                    case '*': sb.Append(@"\2a"); break;
                    case '(': sb.Append(@"\28"); break;
                    case ')': sb.Append(@"\29"); break;
                    case '\0': sb.Append(@"\00"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }
    }
}
