/*
 * Computes animation delays so that pipes joined end to end on screen animate as one continuous
 * flow. Callers queue a request holding the animations and the UI dispatcher; one background pass
 * then takes only the newest request and gathers each pipe's screen points on the dispatcher
 * thread. It links pipes whose endpoints meet and whose end segments and animation directions
 * agree into chains. It then gives each pipe in a chain a cumulative delay and resets the
 * animations. A newer request arriving mid-build abandons the current build.
 */
using RefrigerantCircuitDiagramLibrary.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using System.Collections.Concurrent;
using System.ComponentModel;

namespace RefrigerantCircuitDiagramLibrary
{
    public class PipeAnimationSyncronizer
    {
        /// <summary>
        /// Chains built by the last successful pass; the empty start lets SynchronizePipeParameter
        /// run before any build.
        /// </summary>
        IEnumerable<IEnumerable<acPipeBase>> pipes = new IEnumerable<acPipeBase>[] { };
        /// <summary>
        /// Pending requests; besides feeding the loop, it is polled during a build so that newer
        /// work cancels older work.
        /// </summary>
        ConcurrentQueue<syncData> data = new ConcurrentQueue<syncData>();
        /// <summary>
        /// The running background pass, or null when none is running; read and written only under
        /// workerLock.
        /// </summary>
        BackgroundWorker worker;
        readonly object workerLock = new object();

        class syncData
        {
            public IEnumerable<IPipeAnimation> Pipes { get; set; }
            public Dispatcher Dispatcher { get; set; }
            public syncData(IEnumerable<IPipeAnimation> iPipeAnimations, Dispatcher dispatcher)
            {
                Pipes = iPipeAnimations;
                Dispatcher = dispatcher;
            }
        }

        /// <summary>
        /// Enqueuing and the start decision share the lock with the loop's exit check, so a queued
        /// request is either seen by the running pass or starts a new one.
        /// </summary>
        public void SynchronizeAnimation(IEnumerable<IPipeAnimation> iPipeAnimations, Dispatcher dispatcher)
        {
            lock (workerLock)
            {
                data.Enqueue(new syncData(iPipeAnimations, dispatcher));

                if (worker == null)
                {
                    worker = new BackgroundWorker();
                    worker.DoWork += synchronizeAnimation;
                    worker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Runs the pass on the caller's thread, with a null sender, instead of on a background
        /// worker.
        /// </summary>
        public void SynchronizeAnimation2(IEnumerable<IPipeAnimation> iPipeAnimations, Dispatcher dispatcher)
        {
            data.Enqueue(new syncData(iPipeAnimations, dispatcher));
            synchronizeAnimation(null, null);
        }

        private void synchronizeAnimation(object sender, DoWorkEventArgs e)
        {
            try
            {
                while (true)
                {
                    lock (workerLock)
                    {
                        // Checking emptiness and clearing the worker in one locked step keeps a
                        // request enqueued just now from being left with no pass to run it.
                        if (!data.Any())
                        {
                            if (worker == sender)
                                worker = null;
                            break;
                        }
                    }

                    syncData sync;
                    // If the queue was emptied in between, loop back to the locked empty check.
                    if (!data.TryDequeue(out sync))
                        continue;


                    // Only the newest request is built: after rapid calls A, B, C, requests A and
                    // B are dropped and C is processed.
                    if (data.Any())
                        continue;

                    // A false result means the build was abandoned, so the pipes keep their old
                    // chains and delays.
                    if (!MakeCoutinuousPipeList(sync.Pipes, sync.Dispatcher))
                        continue;

                    acPipeBase.SuspendPipeAnimation();

                    // Invoke blocks until the delays are set on the UI thread, so the resets below
                    // see them.
                    sync.Dispatcher.Invoke(() => SynchronizePipeParameter());

                    foreach (var c in this.pipes.SelectMany(a => a).OfType<ComponentBase>())
                    {
                        c.ResetAnimation();
                    }
                }
            }
            catch
            {
                // Any exception ends the pass silently, but the finally block still resumes
                // animation and frees the worker slot.
                return;
            }
            finally
            {
                acPipeBase.ResumePipeAnimation();
                // Clearing the worker lets the next SynchronizeAnimation call start a fresh
                // background pass once this loop has ended.
                lock (workerLock)
                {
                    if (worker == sender)
                        worker = null;
                }
            }
            return;
        }

        public bool MakeCoutinuousPipeList(IEnumerable<IPipeAnimation> iPipeAnimations, Dispatcher dispatcher)
        {
            var ptDict = new Dictionary<acPipeBase, IEnumerable<Point>>();
            foreach (var p in iPipeAnimations.SelectMany(a => a.GetPipes()).OfType<acPipeBase>())
            {
                // Gives up as soon as a newer request is queued, so stale work stops early.
                if (data.Any())
                    return false;
                if (
                    !dispatcher.Invoke(() =>
                    {
                        // A pipe that is not loaded or not shown in a presentation source has no
                        // usable screen position, which abandons the whole build.
                        if (!p.IsLoaded)
                            return false;
                        if (PresentationSource.FromVisual(p) == null)
                            return false;
                        // Screen points are listed once so that the chain search compares fixed
                        // coordinates.
                        ptDict[p] = p.Points.Select(a => p.GetScreenPoint(a)).ToList();
                        return true;
                    })
                    )
                    return false;
            }
            var pipes = new List<IEnumerable<acPipeBase>>();
            while (ptDict.Any())
            {
                if (data.Any())
                    return false;
                // A dead dispatcher thread could not run the Invoke, so the build stops.
                if (!dispatcher.Thread.IsAlive)
                    return false;
                dispatcher.Invoke(() =>
                {
                    // Removing every member of the new chain places each pipe in exactly one
                    // chain, and the loop ends because each chain holds at least its start pipe.
                    var pipe = ptDict.Keys.First();
                    var l = makeContinuousPipeList(ptDict, pipe);
                    pipes.Add(l);
                    foreach (var x in l)
                        ptDict.Remove(x);
                });
            }
            this.pipes = pipes;
            return true;
        }

        /// <summary>
        /// Grows a chain from the start pipe: it first walks backward and inserts at the front,
        /// then walks forward and appends. A walk stops at a dead end or at a pipe already in the
        /// chain, which ends cycles. Pipes already taken by earlier chains have been removed from
        /// dict, so they are never matched.
        /// </summary>
        private IEnumerable<acPipeBase> makeContinuousPipeList(Dictionary<acPipeBase, IEnumerable<Point>> dict, acPipeBase pipeBase)
        {
            var ret = new List<acPipeBase>();
            ret.Add(pipeBase);

            var p = pipeBase;
            while (true)
            {
                var next = this.getBackwardPipe(dict, p);
                if (next == null || ret.Contains(next))
                    break;
                p = next;
                ret.Insert(0, p);
            }

            p = pipeBase;
            while (true)
            {
                var next = this.getForwardPipe(dict, p);
                if (next == null || ret.Contains(next))
                    break;
                p = next;
                ret.Add(p);
            }

            return ret;
        }

        private acPipeBase getBackwardPipe(Dictionary<acPipeBase, IEnumerable<Point>> dict, acPipeBase pipeBase)
        {
            // A Forward pipe starts at its first screen point; for any other direction the start
            // is its last point.
            var ownerPt = pipeBase.Direction == eDirection.Forward ? dict[pipeBase].First() : dict[pipeBase].Last();
            return this.getBackwardPipe(dict, pipeBase, ownerPt);
        }

        private acPipeBase getForwardPipe(Dictionary<acPipeBase, IEnumerable<Point>> dict, acPipeBase pipeBase)
        {
            // This uses the end opposite to getBackwardPipe and reuses the same point search.
            var ownerPt = pipeBase.Direction == eDirection.Forward ? dict[pipeBase].Last() : dict[pipeBase].First();
            return this.getBackwardPipe(dict, pipeBase, ownerPt);
        }

        private acPipeBase getBackwardPipe(Dictionary<acPipeBase, IEnumerable<Point>> dict, acPipeBase pipeBase, Point originPtScreen)
        {
            // A candidate matches if any of its points, not only an endpoint, equals the origin
            // point; the first candidate that passes both checks is returned.
            foreach (var t in dict.Where(a => a.Value.Any(b => Util.Equals2(b, originPtScreen))))
            {
                if ((t.Key != pipeBase)
                    && CheckSameDirection(dict, t.Key, pipeBase)
                    && CheckSameDirectionOfAnimation(dict, t.Key, pipeBase)
                    )
                    return t.Key;
            }
            return null;
        }


        private bool CheckSameDirection(Dictionary<acPipeBase, IEnumerable<Point>> dict, acPipeBase pipeBase1, acPipeBase pipeBase2)
        {
            var pt1 = dict[pipeBase1];
            var pt2 = dict[pipeBase2];
            // Pipes with fewer than two points have no end segment to compare, so they never join.
            if (pt1.Count() < 2 || pt2.Count() < 2)
                return false;

            var l1 = (pt1.First() - pt2.First()).Length;
            var l2 = (pt1.First() - pt2.Last()).Length;
            var l3 = (pt1.Last() - pt2.First()).Length;
            var l4 = (pt1.Last() - pt2.Last()).Length;
            // The closest pair of endpoints marks where the pipes touch; on ties, the earlier of
            // l1 to l4 wins. Example: pt1 (0,0)-(10,0) and pt2 (10,0)-(20,0) give l3 = 0, so pt1's
            // tail is compared with pt2's head.
            var min = Math.Min(l1, Math.Min(l2, Math.Min(l3, l4)));
            if (min == l1)
                return this.CheckSameDirection(pt1, pt2, true, true);
            if (min == l2)
                return this.CheckSameDirection(pt1, pt2, true, false);
            if (min == l3)
                return this.CheckSameDirection(pt1, pt2, false, true);
            return this.CheckSameDirection(pt1, pt2, false, false);
        }
        private bool CheckSameDirection(IEnumerable<Point> pt1, IEnumerable<Point> pt2, bool position1, bool position2)
        {
            return this.CheckSameDirection(pt1, position1) == this.CheckSameDirection(pt2, position2);
        }
        private bool CheckSameDirection(IEnumerable<Point> pt1, bool head1)
        {
            // True when the end segment is not horizontal. In the example, both segments are
            // horizontal (false equals false), so the pipes count as the same direction.
            if (head1)
                return pt1.ElementAt(0).Y != pt1.ElementAt(1).Y;
            else
                return pt1.ElementAt(pt1.Count() - 1).Y != pt1.ElementAt(pt1.Count() - 2).Y;
        }

        private bool CheckSameDirectionOfAnimation(Dictionary<acPipeBase, IEnumerable<Point>> dict, acPipeBase pipeBase1, acPipeBase pipeBase2)
        {
            // Two stopped pipes always count as matching; otherwise the four endpoints decide.
            if ((pipeBase1.Direction == eDirection.Stop) && (pipeBase2.Direction == eDirection.Stop))
                return true;

            return
                acPipeBase.HasSameDirectionOfAnimation(
                    pipeBase1,
                    pipeBase2,
                    dict[pipeBase1].First(),
                    dict[pipeBase1].Last(),
                    dict[pipeBase2].First(),
                    dict[pipeBase2].Last());
        }

        /// <summary>
        /// Must run on the dispatcher thread, as the worker does through Invoke.
        /// </summary>
        public void SynchronizePipeParameter()
        {
            foreach (var l in pipes)
            {
                double d = 0;
                foreach (var p in l)
                {
                    // Each pipe waits for the total of the delays before it in its chain: delays
                    // 0.5 and 0.3 give the first three pipes 0, 0.5 and 0.8.
                    p.SetAnimationDelay(d);
                    d += p.CalcAnimationDelay();
                }
            }
        }
    }
}
