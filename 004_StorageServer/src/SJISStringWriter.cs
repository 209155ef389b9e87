/*
 * Reports Encoding.Default so an XmlTextWriter over it declares the system default encoding
 * instead of UTF-16.
 */
using System.Text;
using System.IO;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace StorageServer
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SJISStringWriter : StringWriter
    {
        public SJISStringWriter()
        {
        }

        public override Encoding Encoding
        {
            get { return Encoding.Default; }
        }

    }
}
