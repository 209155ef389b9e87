using System.Globalization;
using Xunit;
using MtResources = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources;

namespace Selvaro.Framework.Tests.MtNet
{
    public class MtNetResourcesTests
    {
        // The designer class looks its table up under the name the project embeds the .resx with;
        // a wrong LogicalName makes every lookup throw MissingManifestResourceException.
        [Fact]
        public void DesignerClassFindsItsEmbeddedTable()
        {
            var set = MtResources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false);
            Assert.NotNull(set);
            Assert.NotNull(MtResources.Cool);
            Assert.NotNull(MtResources.CM_CstList_CreateQuery);
        }
    }
}
