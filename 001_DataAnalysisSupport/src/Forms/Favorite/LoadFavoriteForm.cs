using System.IO;
using System.Windows.Forms;

namespace DataAnalysisSupport.Forms.Favorite
{
    /// <summary>Picks a favourites file to open (missing from the checkout).</summary>
    public class LoadFavoriteForm : AbstractFavoriteForm
    {
        public LoadFavoriteForm()
        {
            Text = "Open";
            Load += (s, e) => FavoriteFilePath = LastFavoriteFilePath;
        }

        protected override FileDialog CreateFileDialog() => new OpenFileDialog { CheckFileExists = true };

        protected override bool IsAcceptable(string path) => File.Exists(path);
    }
}
