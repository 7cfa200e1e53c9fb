/*
 * Holds branch and account identifier strings in public mutable fields that start empty, so a
 * field no constructor sets holds an empty string.
 */
using System;

namespace BRIVATIX
{
    public class AccountDetail
    {
        public String brach = "";
        public String branch_full = "";
        public String account = "";
        public String subAccount = "";

        public AccountDetail()
        {
        }

        /// <summary>
        /// Leaves subAccount at its empty default.
        /// </summary>
        public AccountDetail(String b, String bf, String a)
        {
            this.brach = b;
            this.branch_full = bf;
            this.account = a;
        }

        public AccountDetail(String b, String bf, String a, String sa)
        {
            this.brach = b;
            this.branch_full = bf;
            this.account = a;
            this.subAccount = sa;
        }
    }
}
