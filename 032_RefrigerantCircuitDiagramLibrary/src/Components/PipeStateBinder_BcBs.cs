using System.Collections.Generic;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>BCとBS/ICを結ぶ縦の配管の状態を同期させるクラス。</summary>
    /// <remarks>
    /// 配管は、その下にある BS/IC の配管のいずれかが流れている間だけ流れる。状態はその配管から、
    /// 向きはつながっている上下の配管(上を優先)から受ける。
    /// </remarks>
    public class PipeStateBinder_BcBs : PipeStateBinder
    {
        /// <summary>上側(BC側)の配管</summary>
        private acPipeBase m_upper;
        /// <summary>下側の配管</summary>
        private acPipeBase m_lower;
        /// <summary>この配管の接続金具につながっている配管</summary>
        private acPipeBase m_connectorPipe;
        /// <summary>BCの配管</summary>
        private acPipeBase m_bcPipe;
        /// <summary>BS/ICの配管(下から順)</summary>
        private acPipeBase[] m_bsic;

        /// <summary>
        /// bsic may be null and is then treated as empty. upper, lower, connectorPipe and bcPipe
        /// may each be null.
        /// </summary>
        public PipeStateBinder_BcBs(acPipeBase pipe, acPipeBase upper, acPipeBase lower, acPipeBase connectorPipe, acPipeBase bcPipe, acPipeBase[] bsic)
            : base(pipe)
        {
            m_upper = upper;
            m_lower = lower;
            m_connectorPipe = connectorPipe;
            m_bcPipe = bcPipe;
            // A null bsic becomes an empty array, so Pipes and Synchronize can enumerate it
            // without a null check.
            m_bsic = bsic ?? new acPipeBase[] { };
        }

        /// <summary>同期させる配管のリスト。</summary>
        public override IEnumerable<acPipeBase> Pipes
        {
            get
            {
                // Nulls and the target itself are dropped, and Distinct lists a pipe given in two
                // roles only once. Each call builds a fresh list.
                return new[] { m_upper, m_lower, m_connectorPipe, m_bcPipe }.Concat(m_bsic)
                    .Where(a => a != null && a != TargetPipe).Distinct().ToList();
            }
        }

        public override void Synchronize()
        {
            var newState = ePipeState.Stop;
            var newDirection = eDirection.Stop;

            // BS/IC pipes that lie below the top of this pipe are fed through it.
            var top = TargetPipe.Location.Y;
            var fed = m_bsic.Where(a => a != null && getRelativeLocation(a, TargetPipe).Y > top);
            // The first non-stopped pipe in array order decides the state. Later flowing pipes are
            // not consulted.
            var flowing = fed.FirstOrDefault(a => a.PipeState != ePipeState.Stop);

            if (flowing != null)
            {
                newState = flowing.PipeState;
                // getNewState takes both values by ref. It is called for the upper pipe last, so a
                // direction it sets overrides the lower one's.
                getNewState(ref newState, ref newDirection, TargetPipe, m_lower);
                getNewState(ref newState, ref newDirection, TargetPipe, m_upper);
                // Restores the state after the two calls, so only the direction they derived is
                // kept.
                newState = flowing.PipeState;
            }

            // Writes and redraws only on a real change. When nothing below flows, both values end
            // as Stop.
            if (TargetPipe.PipeState != newState || TargetPipe.Direction != newDirection)
            {
                TargetPipe.PipeState = newState;
                TargetPipe.Direction = newDirection;
                TargetPipe.UpdateVisual(false);
            }
        }
    }
}
