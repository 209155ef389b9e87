namespace RefrigerantCircuitDiagramLibrary
{
    public class Settings
    {
        static private bool _IsJp;

        /// <summary>
        /// 日本国向けのビルドか
        /// </summary>
        static public bool IsJp {
            get { return _IsJp; }
            set { _IsJp = value; }
        }
    }
}
