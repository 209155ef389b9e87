/*
 * Keeps one undo/redo history for the whole process in a static UndoManager instance, and supplies
 * commands that change components on an rcCanvas. A caller either runs a command and records it
 * with DoAndPush, or records an already-applied change with Push. Undo pops a command, reverts it
 * and moves it to the redo stack; Redo does the reverse. Any new Push empties the redo stack, so
 * redo works only straight after undos. UndoCommandBatch lets several commands count as one
 * history entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RefrigerantCircuitDiagramLibrary
{
    public class UndoManager
    {
        /// <summary>
        /// MAX_UNDO is only the initial capacity of the stacks; the length limit itself is enforced
        /// by the trim in Push.
        /// </summary>
        const int MAX_UNDO = 50; // 最大アンドゥ回数
        Stack<IUndoCommand> _undos = new Stack<IUndoCommand>(MAX_UNDO);
        Stack<IUndoCommand> _redos = new Stack<IUndoCommand>(MAX_UNDO);

        /// <summary>
        /// Every static method works on this one instance, so all canvases share a single history.
        /// </summary>
        private static UndoManager _instance = new UndoManager();

        public static void Clear()
        {
            _instance._undos.Clear();
            _instance._redos.Clear();
        }

        public static void DoAndPush(IUndoCommand c)
        {
            // Do runs before the push, so if Do throws, nothing is recorded.
            c.Do();
            Push(c);
        }

        public static void Push(IUndoCommand c)
        {
            _instance._undos.Push(c);
            // Push, Undo and Redo only move entries between the two stacks, and Push clears the
            // redo stack, so both stacks together never hold more than MAX_UNDO. For that reason
            // Redo needs no trim.
            if (_instance._undos.Count > MAX_UNDO)
            {
                // ToList on a Stack lists the top first, so index MAX_UNDO is the oldest entry.
                // With 51 entries, the entry at index 50 is dropped.
                var l = _instance._undos.ToList();
                l.RemoveAt(MAX_UNDO);
                // The Stack constructor pushes items in list order, so the list is reversed back
                // to oldest-first. That leaves the newest command on top again.
                l.Reverse();
                _instance._undos = new Stack<IUndoCommand>(l);
            }
            // A new action makes the undone commands unreachable in the history, so they are
            // discarded.
            _instance._redos.Clear();
        }

        public static void Undo()
        {
            // An empty history makes Undo a no-op, and Redo behaves the same way.
            if (!_instance._undos.Any()) { return; }
            var c = _instance._undos.Pop();
            c.Undo();
            _instance._redos.Push(c);
        }
        public static void Redo()
        {
            if (!_instance._redos.Any()) { return; }
            var c = _instance._redos.Pop();
            c.Do();
            _instance._undos.Push(c);
        }
    }

    /// <summary>
    /// 一固まりの複数コマンドをひとつのコマンドにするコマンド
    /// </summary>
    public class UndoCommandBatch : IUndoCommand
    {
        List<IUndoCommand> _cmds = new List<IUndoCommand>();
        /// <summary>
        /// The constructor is private, so a batch can only be built through Create.
        /// </summary>
        UndoCommandBatch() { }
        /// <summary>
        /// 対象オブジェクトを基にUndoCommandを生成し、一つにまとめたUndoCommandを生成し、返します
        /// </summary>
        /// <typeparam name="T">対象オブジェクトの型</typeparam>
        /// <param name="objs">対象オブジェクト</param>
        /// <param name="func">UndoCommand生成用関数</param>
        /// <returns>まとめたUndoCommand</returns>
        public static UndoCommandBatch Create<T>(IEnumerable<T> objs, Func<T, IUndoCommand> func)
        {
            var result = new UndoCommandBatch();
            // func runs once per object, right away, at creation time. An empty objs gives a batch
            // whose Do and Undo do nothing.
            foreach (var obj in objs)
            {
                result._cmds.Add(func(obj));
            }
            return result;
        }

        public void Do()
        {
            foreach (var c in _cmds)
            {
                c.Do();
            }
        }
        public void Undo()
        {
            // Sub-commands are reverted in the same order Do runs them: the order in which they
            // were created.
            foreach (var c in _cmds)
            {
                c.Undo();
            }
        }
    }

    public abstract class UndoCmd_ComponentBase : IUndoCommand
    {
        protected Components.ComponentBase m_obj;
        public abstract void Do();

        public abstract void Undo();

        public UndoCmd_ComponentBase(Components.ComponentBase obj)
        {
            m_obj = obj;
        }
    }

    public class UndoCmd_Add : UndoCmd_ComponentBase
    {
        rcCanvas m_canvas;
        System.Windows.Point m_position;

        public UndoCmd_Add(rcCanvas canvas, Components.ComponentBase obj, System.Windows.Point position)
            : base(obj)
        {
            m_canvas = canvas;
            m_position = position;
        }

        public override void Do()
        {
            // The component is placed at the position given when the command was built, both the
            // first time and on every Redo.
            m_canvas.ArrangeComponent(m_obj, m_position);
        }

        public override void Undo()
        {
            m_canvas.RemoveComponent(m_obj);
        }
    }

    public class UndoCmd_Delete : UndoCmd_ComponentBase
    {
        rcCanvas m_canvas;
        System.Windows.Point m_position;
        int m_Z;

        public UndoCmd_Delete(rcCanvas canvas, Components.ComponentBase obj, int z)
            : base(obj)
        {
            m_canvas = canvas;
            // The location is captured when the command is built, so Undo restores the position
            // the component had at that moment.
            m_position = obj.GetRect().Location;
            m_Z = z;
        }

        public override void Do()
        {
            m_canvas.RemoveComponent(m_obj);
        }

        public override void Undo()
        {
            m_canvas.ArrangeComponent(m_obj, m_position);
            // After the component is placed back, the stored z value is applied to it.
            m_canvas.SetZorder(m_obj, m_Z);
        }

    }

    public class UndoCmd_Zorder : UndoCmd_ComponentBase
    {
        private int m_oldValue;
        private int m_newValue;

        public UndoCmd_Zorder(Components.ComponentBase obj, int oldValue, int newValue) : base(obj)
        {
            m_oldValue = oldValue;
            m_newValue = newValue;
        }

        public override void Do()
        {
            // The canvas is looked up through ParentCanvas on each call, so the component must
            // belong to a canvas when Do or Undo runs.
            m_obj.ParentCanvas.SetZorder(m_obj, m_newValue);
        }

        public override void Undo()
        {
            m_obj.ParentCanvas.SetZorder(m_obj, m_oldValue);
        }
    }

    /// <summary>
    /// オブジェクトの変形操作にUndo機能を付与するコマンドクラス
    /// </summary>
    public class UndoCmd_Transform : UndoCmd_ComponentBase
    {
        /// <summary>
        /// A null field means that part of the transform is skipped, so one command can hold any
        /// mix of resize, rotate and move.
        /// </summary>
        private System.Windows.Vector? m_sizeVector;
        private double? m_rotateAngle;
        private System.Windows.Vector? m_moveVector;

        public UndoCmd_Transform(Components.ComponentBase obj, System.Windows.Vector? sizeVector, double? rotateAngle, System.Windows.Vector? moveVector) : base(obj)
        {
            m_sizeVector = sizeVector;
            m_rotateAngle = rotateAngle;
            m_moveVector = moveVector;
        }

        public override void Do()
        {
            DoResize();
            DoRotate();
            DoMove();
        }

        /// <summary>
        /// Undo applies the negated deltas in the same resize, rotate, move order. For example, a
        /// move of (10, -5) is undone by MoveOffset with (-10, 5).
        /// </summary>
        public override void Undo()
        {
            DoResize(true);
            DoRotate(true);
            DoMove(true);
        }

        private void DoResize(bool isUndo = false)
        {
            if (m_sizeVector.HasValue)
            {
                var v = m_sizeVector.Value;
                // The size change is stored as a delta, so undoing it means resizing by the
                // opposite vector instead of restoring an absolute size.
                var x = v.X * (isUndo ? -1 : 1);
                var y = v.Y * (isUndo ? -1 : 1);
                m_obj.ParentCanvas.Resize(m_obj, new System.Windows.Vector(x, y));
            }
        }
        private void DoRotate(bool isUndo = false)
        {
            if (m_rotateAngle.HasValue)
            {
                var theta = m_rotateAngle.Value * (isUndo ? -1 : 1);
                m_obj.ParentCanvas.RotateOffset(m_obj, theta);
            }
        }

        private void DoMove(bool isUndo = false)
        {
            if (m_moveVector.HasValue)
            {
                var p = m_moveVector.Value;
                // Vector is a struct, so Negate changes only the local copy p and leaves
                // m_moveVector intact for later Redo calls.
                if (isUndo) p.Negate();
                m_obj.ParentCanvas.MoveOffset(m_obj,p);
            }
        }
 }

    public class UndoCmd_ChangeProperty : UndoCmd_ComponentBase
    {
        PropertyInfo _info;
        object oldValue;
        object newValue;
        public UndoCmd_ChangeProperty(Components.ComponentBase obj, PropertyInfo propertyInfo,  object oldValue, object newValue)
            : base(obj)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
            _info = propertyInfo;
        }

        public override void Do()
        {
            // The property is set by reflection, so the stored value must be assignable to the
            // property type. UpdateVisual then redraws the component with the new value.
            _info.SetValue(m_obj, newValue);
            m_obj.UpdateVisual(false);
        }

        public override void Undo()
        {
            _info.SetValue(m_obj, oldValue);
            m_obj.UpdateVisual(false);
        }
    }
}
