using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace BRIVATIX

{
}
