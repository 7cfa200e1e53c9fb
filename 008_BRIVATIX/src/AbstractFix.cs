/*
 * Builds and parses tag=value messages by reflection over the public fields of each concrete
 * subclass. Msg writes every non-empty field as the FixMapping number of its name, "=", the value
 * and a char 1 separator, while MsgLog writes a readable form. Both store their result in
 * fixString, so Msg_len gives the length of whichever was built last. Fill goes the other way and
 * sets fields from incoming tag=value items.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
namespace BRIVATIX
{
    abstract class AbstractFix
    {
        /// <summary>
        /// Stays "" until Msg or MsgLog runs; Msg_len returns 0 before then.
        /// </summary>
        protected string fixString = "";
        public abstract string Msg_type();
        public virtual string Msg()
        {
            // Every public field must be named after a FixMapping member or Enum.Parse throws, and
            // a null field value throws at ToString.
            FieldInfo[] myInfos = this.GetType().GetFields();

            StringBuilder fixTag = new StringBuilder();
            string tmp = "";
            for (int i = 0; i < myInfos.Length; i++)
            {
                tmp = myInfos[i].GetValue(this).ToString();
                if (tmp != "")
                {
                    // For example, a field whose FixMapping value is 11 and holds "A1" adds
                    // "11=A1" and then char 1.
                    fixTag.Append(((int)Enum.Parse(typeof(FixMapping), myInfos[i].Name)).ToString() + "=" + tmp + Convert.ToChar(1));
                }
            }
            fixString = fixTag.ToString();
            return fixString;
        }

        public virtual String MsgLog()
        {
            FieldInfo[] myInfos = this.GetType().GetFields();

            StringBuilder fixTag = new StringBuilder();
            string tmp = "";
            for (int i = 0; i < myInfos.Length; i++)
            {
                tmp = myInfos[i].GetValue(this).ToString();
                if (tmp != "")
                {
                    fixTag.Append(myInfos[i].Name + "(" + ((int)Enum.Parse(typeof(FixMapping), myInfos[i].Name)).ToString() + ")=" + tmp + "★");
                }
            }
            fixString = fixTag.ToString();
            return fixString;
        }
        public virtual int Msg_len()
        {
            return fixString.Length;
        }

        /// <summary>
        /// For example, "11=ABC" sets the field named by FixMapping value 11 to "ABC". Items
        /// without exactly one '=' and tags with no matching field are skipped; a non-numeric tag
        /// makes Convert.ToInt32 throw, and the result is otherwise always true.
        /// </summary>
        public virtual bool Fill(string[] fixArray)
        {
            Type backObj = this.GetType();
            FixMapping fixMapping;
            string[] tmps = null;
            foreach (string fix in fixArray)
            {
                tmps = fix.Split('=');
                if (tmps.Length == 2)
                {
                    fixMapping = (FixMapping)Convert.ToInt32(tmps[0]);
                    if (backObj.GetField(fixMapping.ToString()) != null)
                    {
                        backObj.GetField(fixMapping.ToString()).SetValue(this, tmps[1]);
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// The returned object is what callers queue for report handling; the base gives null.
        /// </summary>
        public virtual Object GetItems()
        {
            return null;
        }
    }

}
