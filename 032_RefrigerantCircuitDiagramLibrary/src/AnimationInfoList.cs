namespace RefrigerantCircuitDiagramLibrary
{
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// アニメーションIDリストクラス
    /// </summary>
    public class AnimationInfoList : List<AnimationInfo>
    {
        /// <summary>
        /// 容量
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int Capacity { get; set; }
    }
}
