using System.Windows.Forms;

namespace DataAnalysisSupport.Forms
{
    /// <summary>Base of every form of the program (missing from the checkout; nothing is added to Form).</summary>
    public class AbstractForm : Form
    {
    }
}
