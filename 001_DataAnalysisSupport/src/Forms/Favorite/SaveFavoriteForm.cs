using System.IO;
using System.Windows.Forms;

namespace DataAnalysisSupport.Forms.Favorite
{
    /// <summary>Picks the favourites file to save to, starting from the last one (missing from the checkout).</summary>
    public class SaveFavoriteForm : AbstractFavoriteForm
    {
        public SaveFavoriteForm()
        {
            Text = "Save";
            Load += (s, e) => FavoriteFilePath = LastFavoriteFilePath;
        }

        protected override FileDialog CreateFileDialog() => new SaveFileDialog { OverwritePrompt = true };

        protected override bool IsAcceptable(string path)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            return Directory.Exists(folder);
        }
    }
}
