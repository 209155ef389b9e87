using DataAnalysisSupport.Forms;

namespace DataAnalysisSupport.Controls.Conditions
{
    /// <summary>Reads a symbol ("$CON_C_..." comparisons, "$CON_O_..." operators) from MessageForm's resources (missing from the checkout).</summary>
    public static class MessageResourceExtensions
    {
        public static string GetMessageResource(this string key)
        {
            return MessageForm.Resource.GetString(key);
        }
    }
}
