using System.Windows.Forms;

namespace BRIVATIX
{
    public partial class BRIVATIX72050 : TBrivatixForm
    {
    }
}
