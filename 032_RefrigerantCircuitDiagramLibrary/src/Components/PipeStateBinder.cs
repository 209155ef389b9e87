/*
 * Keeps one target pipe's flow state and direction in step with related pipes; subclasses supply
 * Synchronize and the Pipes set, which is empty unless overridden. The helpers work out whether a
 * pipe flows left to right from its first and last points and its Direction, and check that a set
 * of pipes agree on this. A further helper maps a component's location into another component's
 * canvas. getNewState merges a source pipe's state and direction into ref values, and leaves a
 * value unchanged when the source reports Stop.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>配管の状態を同期させるクラス。 </summary>
    public abstract class PipeStateBinder
    {
        public abstract void Synchronize();

        /// <summary>同期させる配管のリスト。 </summary>
        public virtual IEnumerable<acPipeBase> Pipes { get { return new acPipeBase[] { }; } }

        /// <summary>同期の対象となる配管。</summary>
        private acPipeBase m_targetPipe;

        /// <summary>同期の対象となる配管。 </summary>
        public acPipeBase TargetPipe { get { return this.m_targetPipe; } protected set { this.m_targetPipe = value; } }

        /// <summary>PipeStateBinderオブジェクトのインスタンスを初期化する</summary>
        public PipeStateBinder(acPipeBase pipe)
        {
            this.TargetPipe = pipe;
        }

        /// <summary>配管の始点が終点より左にあるかどうかを返す。</summary>
        protected bool hasLeftToRightDirection(acPipeBase p)
        {
            // Only the X of the first and last point is compared, so a vertical pipe with equal X
            // counts as not left to right; First throws on an empty Points list.
            return p.Points.First().X < p.Points.Last().X;
        }

        protected bool doesFlowLeftToRight(acPipeBase p)
        {
            // True for a Forward pipe drawn left to right or a Reverse pipe drawn right to left; a
            // Stop direction matches neither case and gives false.
            return p.Direction == (this.hasLeftToRightDirection(p) ? eDirection.Forward : eDirection.Reverse);
        }

        protected bool doAllHaveSameFlowDirection(IEnumerable<acPipeBase> targets)
        {
            // The first pipe sets the reference direction that every other pipe must match; First
            // throws if targets is empty.
            var isL2R = this.doesFlowLeftToRight(targets.First());
            return targets.All(a => doesFlowLeftToRight(a) == isL2R);
        }

        protected Point getRelativeLocation(ComponentBase target, ComponentBase relativeTo)
        {
            return target.GetParentCanvas().TranslatePoint(target.Location, relativeTo.GetParentCanvas());
        }

        protected void getNewState(ref ePipeState newState, ref eDirection newDirection, acPipeBase targetPipe, acPipeBase srcPipe)
        {
            if (srcPipe != null)
            {
                // A null source leaves both ref values untouched; otherwise the result of
                // targetPipe.HasContinuousCoordinate(srcPipe) decides whether the direction is
                // copied or inverted.
                getNewState(ref newState, ref newDirection, srcPipe, targetPipe.HasContinuousCoordinate(srcPipe));
            }
        }

        protected void getNewState(ref ePipeState newState, ref eDirection newDirection, acPipeBase srcPipe, bool isSameDirection)
        {
            // Stop never overwrites, so a running state already in newState survives; e.g.
            // newState High with a stopped source stays High.
            if (srcPipe.PipeState != ePipeState.Stop)
            {
                newState = srcPipe.PipeState;
            }

            if (srcPipe.Direction != eDirection.Stop)
            {
                // The direction is copied as is when isSameDirection is true, otherwise it passes
                // through acPipeBase.invertDirection.
                newDirection = (isSameDirection) ? srcPipe.Direction : acPipeBase.invertDirection(srcPipe.Direction);
            }
        }
    }
}
