using System.Windows.Forms;

namespace assistant
{
    /// <summary>
    /// The account list of fmAssistant.
    /// </summary>
    public class MyListView : ListView
    {
    }
}
