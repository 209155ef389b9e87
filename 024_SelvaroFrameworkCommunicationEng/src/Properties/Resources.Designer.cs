namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Selvaro.Framework.CommunicationEngine.Kernel.Mnet.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// PAC-M-313AD の製品名を検索します。
        /// </summary>
        internal static string PAC_M_313AD
        {
            get { return ResourceManager.GetString("PAC_M_313AD", resourceCulture); }
        }

        /// <summary>
        /// PAC-USCMS-MN-1 の製品名を検索します。
        /// </summary>
        internal static string PAC_USCMS_MN_1
        {
            get { return ResourceManager.GetString("PAC_USCMS_MN_1", resourceCulture); }
        }
    }
}
