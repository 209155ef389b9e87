using RefrigerantCircuitDiagramLibrary.Components;
using System.Collections.Generic;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 配管アニメーションのインターフェース
    /// </summary>
    public interface IPipeAnimation
    {
        /// <summary>
        /// 配管を取得します
        /// </summary>
        /// <returns>配管</returns>
        IEnumerable<acPipeBase> GetPipes();
    }
}
