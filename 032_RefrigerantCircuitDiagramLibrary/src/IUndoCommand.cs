namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 一つ前の操作を取り消す又は操作をやり直すためのコマンドのインターフェース
    /// </summary>
    public interface IUndoCommand
    {
        /// <summary>
        /// 操作を行います
        /// </summary>
        void Do();

        /// <summary>
        /// １つ前の操作を取り消します
        /// </summary>
        void Undo();
    }
}
