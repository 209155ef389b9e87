/*
 * Holds a table of value descriptors, each with a name, a byte offset and a size inside one native
 * data block of StructSize bytes, and moves values between that table and unmanaged buffers.
 * CopyUnitCtrData packs a header and every item that has data into a buffer for the library.
 * SetUnitCtrData slices a returned buffer back into each item's OriginalData. Command frames
 * travel through named items whose Data holds a native pointer as a decimal string:
 * SetMnetCommandFrames allocates and fills those buffers, GetMnetCommandFrames reads and clears
 * them, and Dispose frees the ones marked as owned. Name lookups ignore case and take the first
 * match.
 */
using System;
using System.Collections.Generic;

using Selvaro.Framework.CommunicationEngine.Mnet;
using System.Linq;
using System.Runtime.InteropServices;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
    /// <summary>
    /// 制御ラッパー情報クラス
    /// </summary>
    public class UnitCtrDspMaster : List<UnitCtrDspMasterModel>, IDisposable
    {
        #region 内部定数

        /// <summary>
        /// 排他制御用ロックオブジェクト
        /// </summary>
        private readonly object _accesslock = new object();

        #endregion 内部定数

        #region 公開プロパティ

        /// <summary>
        /// データサイズ
        /// </summary>
        public int StructSize { get; set; }

        #endregion 公開プロパティ

        #region インスタンス初期化
        /// <summary>
        /// 初期化
        /// </summary>
        public UnitCtrDspMaster()
        {
        }

        #endregion インスタンス初期化

        #region 内部処理

        /// <summary>
        /// 疑似ポインタ取得
        /// </summary>

        private IntPtr GetPtr(UnitCtrDspMasterModel r)
        {
            // The pointer is parsed from the item's current Data, found by the item's name.
            // Dispose calls this only for items flagged as owning memory.
            return GetVarPtr(r.Name);
        }
        #endregion 内部処理

        #region 公開メソッド

        /// <summary>
        /// 表示用文字列値
        /// </summary>
        /// <returns></returns>
        override public String ToString()
        {
            // Builds one line per item from the tv.ctn() format, using the local name and Data. An
            // empty list gives an empty string.
            return this.Aggregate("", (str, r) =>
                str + string.Format(tv.ctn() + Environment.NewLine, r.LocalName, r.Data)
            );
        }

        /// <summary>
        /// Dispose（メモリの開放まで行う）
        /// </summary>
        public void Dispose()
        {
            // Only items flagged by SetMnetBuffer are freed, and only when their Data still parses
            // to a non-zero pointer. Freeing happens in this first pass; the second pass resets
            // Data and the flag.
            foreach (var p in this
                .Where(t => t.IsNeedFreeMemory)
                .Select(GetPtr)
                .Where(t => t != IntPtr.Zero))
            {
                try
                {
                    // The address string in Data is reset after freeing, so a second Dispose does
                    // not free the same pointer again.
                    Marshal.FreeHGlobal(p);
                }
                catch (Exception)
                {
                }
            }
            foreach (var r in this.Where(t => t.IsNeedFreeMemory))
            {
                // Once the flag is cleared and Data is "0", a later SetMnetBuffer on the same name
                // allocates a new block, because "0" parses as a zero pointer.
                r.Data = "0";
                r.IsNeedFreeMemory = false;
            }
        }

        /// <summary>
        /// 制御ラッパーInit/Get/Setから返されたデータバッファを各要素に反映
        /// </summary>
        /// <param name="buffPtr">データバッファのポインタ</param>
        public void SetUnitCtrData(IntPtr buffPtr)
        {
            // 排他制御
            lock (this._accesslock)
            {
                // The whole block is copied once, then each item gets a fresh array of its Size
                // taken from its Offset. If an item's Offset + Size exceeds StructSize, Array.Copy
                // throws.
                var array = new byte[this.StructSize];

                // データバッファをbyte配列にコピーする
                Marshal.Copy(buffPtr, array, 0, this.StructSize);

                foreach (var item in this)
                {
                    var data = new byte[item.Size];
                    Array.Copy(array, item.Offset, data, 0, item.Size);
                    item.OriginalData = data;
                }
            }
        }

        /// <summary>
        /// 制御ラッパーInit/Get/Setに渡すデータバッファを作成
        /// </summary>
        /// <returns>データバッファによるbyte配列ポインタ</returns>
        public int CopyUnitCtrData(CtlTypeCode typeCode, IntPtr buffPtr)
        {
            // Layout: bytes 0-1 hold the low two bytes of StructSize and bytes 2-3 hold the type
            // code, both in BitConverter byte order. For example, StructSize 24 and code 0x0102
            // give 18 00 02 01 on a little-endian machine. Items are then copied at their offsets,
            // and where items overlap the later one wins.
            var data = new byte[this.StructSize + 1];
            Array.Copy(BitConverter.GetBytes(StructSize), 0, data, 0, 2);
            Array.Copy(BitConverter.GetBytes(typeCode.TypeCode), 0, data, 2, 2);
            foreach (var item in this)
            {
                // Only items with non-empty Data are written, and the bytes written come from
                // OriginalData, not Data. Positions belonging to items without Data stay zero.
                if (string.IsNullOrEmpty(item.Data) == false)
                {
                    Array.Copy(item.OriginalData, 0, data, item.Offset, item.Size);
                }
            }
            // Only StructSize bytes reach the native buffer; the extra byte of the local array is
            // not copied.
            Marshal.Copy(data, 0, buffPtr, this.StructSize);
            return this.StructSize;
        }

        /// <summary>
        /// 指定の型に一致する制御ラッパー情報名称を取得する
        /// </summary>
        /// <param name="type">制御ラッパー情報型</param>
        /// <returns>制御ラッパー情報名称または空文字列</returns>
        public string FindCtlName(eCtrValueType type)
        {
            // Returns the name of the first item with the given value type, or an empty string,
            // which callers treat as the item being absent.
            var info = this.FirstOrDefault(t => t.Type == type);
            if (info != null)
            {
                return info.Name;
            }
            return "";
        }

        /// <summary>
        /// 制御ラッパー要素設定処理
        /// </summary>
        /// <param name="item">制御ラッパー情報名称</param>
        /// <param name="value">制御ラッパー情報設定値</param>
        public void SetVal(string item, string value, bool isNeedFreeMemory = false)
        {
            // An empty name, or a name that matches no item, is ignored silently. The ownership
            // flag is overwritten on every call, so setting a value without it drops ownership of
            // any pointer the item held.
            if (string.IsNullOrEmpty(item))
            {
                return;
            }

            // 排他制御
            lock (this._accesslock)
            {
                var row = this.FirstOrDefault(t => string.Compare(t.Name, item, StringComparison.OrdinalIgnoreCase) == 0);

                if (row == null)
                {
                    return;
                }

                row.Data = value;
                row.IsNeedFreeMemory = isNeedFreeMemory;
            }
        }

        /// <summary>
        /// 制御ラッパー要素表示処理
        /// </summary>
        /// <param name="item">制御ラッパー情報名称</param>
        public string GetDspVal(string item)
        {
            if (string.IsNullOrEmpty(item))
            {
                return "";
            }

            // 排他制御
            lock (this._accesslock)
            {
                var row = this.FirstOrDefault(t => string.Compare(t.Name, item, StringComparison.OrdinalIgnoreCase) == 0);

                return (row == null)
                    ? ("")
                    : (row.DispData);
            }
        }

        /// <summary>
        /// 制御ラッパー要素表示処理
        /// </summary>
        /// <param name="item">制御ラッパー情報名称</param>
        public string GetVal(string item)
        {
            if (string.IsNullOrEmpty(item))
            {
                return "";
            }

            // 排他制御
            lock (this._accesslock)
            {
                var row = this.FirstOrDefault(t => string.Compare(t.Name, item, StringComparison.OrdinalIgnoreCase) == 0);

                return (row == null)
                    ? ("")
                    : (row.Data);
            }
        }

        /// <summary>
        /// MN-ET要求電文セットの設定
        /// </summary>
        /// <param name="requests"></param>
        /// <param name="responses"></param>
        public void SetMnetCommandFrames(List<MnetCommandFrame> requests, List<MnetMonitorFrame> responses)
        {
            //要求レスポンス列数の取得
            string ctlsizename = FindCtlName(eCtrValueType.VTYPE_MNETBUFFERSIZE);
            string ctlname = FindCtlName(eCtrValueType.VTYPE_MNETBUFFER);
            string ctlname2 = FindCtlName(eCtrValueType.VTYPE_MNETPACKETIDSTATE);
            byte[] data;
            int offset;
            // When a packet-state item exists, one 8-byte stPacketIdState per monitor frame is
            // written in order, followed by one trailing 8-byte zero slot. Two frames give 24
            // bytes.
            if (!string.IsNullOrEmpty(ctlname2))
            {
                byte[] data2 = new byte[(responses.Count + 1) * 8];
                int count = 0;
                foreach (var r in responses)
                {
                    var state = ParseMnetMonitorFrame(r);
                    byte[] st = this.StructureToBytes<stPacketIdState>(state);
                    var idx = count * 8;
                    Array.Copy(st, 0, data2, idx, 8);
                    count++;
                }
                SetMnetBuffer(ctlname2, data2);
            }

            // Each command frame gets a 32-byte slot: first the inner responses of all monitor
            // frames, then the requests. For example, one monitor frame with 3 responses plus 2
            // requests gives 5 slots, 160 bytes, and the size item is set to "160".
            data = new byte[(requests.Count + responses.SelectMany(t => t.Responses).Count()) * 32];
            offset = 0;
            foreach (var r in responses.SelectMany(t => t.Responses).Concat(requests))
            {
                var idx = offset * 32;
                var data3 = r.ToBytes();
                Array.Copy(data3, 0, data, idx, data3.Length);
                offset++;
            }

            //要求レスポンスバッファのサイズを設定する
            SetVal(ctlsizename, data.Length.ToString());

            //要求レスポンスバッファのポインタを取得し、更新する
            SetMnetBuffer(ctlname, data);
        }

        /// <summary>
        /// Pins a byte array of the structure's marshalled size, marshals the value into it and
        /// unpins it. The false argument means no earlier contents of the array are released first.
        /// </summary>
        public byte[] StructureToBytes<T>(T val)
        {
            byte[] buffer = new byte[Marshal.SizeOf(val)];
            GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            Marshal.StructureToPtr(val, pin.AddrOfPinnedObject(), false);
            pin.Free();
            return buffer;
        }

        private stPacketIdState ParseMnetMonitorFrame(MnetMonitorFrame frame)
        {
            stPacketIdState val = new stPacketIdState();

            UInt16 pkId;
            // A missing or non-numeric request ID, or one outside the UInt16 range, leaves
            // packetId at 0.
            if (!string.IsNullOrEmpty(frame.Request.RequestID) && UInt16.TryParse(frame.Request.RequestID, out pkId))
            {
                val.packetId = pkId;
            }

            //AckState状態をeCtlMNetPacketStateに変更
            eCtlMNetPacketState st = eCtlMNetPacketState.MNETPacketState_STANDBY;

            // Sending and Ack map to their own states, and every other AckState becomes NACK.
            switch (frame.State)
            {
                case AckState.Sending:
                    st = eCtlMNetPacketState.MNETPacketState_SENDING;
                    break;

                case AckState.Ack:
                    st = eCtlMNetPacketState.MNETPacketState_ACK;
                    break;

                default:
                    st = eCtlMNetPacketState.MNETPacketState_NACK;
                    break;
            }
            val.state = Convert.ToUInt16(st);
            return val;
        }

        public void GetMnetCommandFrames(int address, out List<MnetCommandFrame> requests, out List<MnetCommandFrame> responses)
        {
            requests = new List<MnetCommandFrame>();
            responses = new List<MnetCommandFrame>();

            //庫内の要求・レスポンスバッファにアクセス
            string ctlsizename = FindCtlName(eCtrValueType.VTYPE_MNETBUFFERSIZE);
            string ctlname = FindCtlName(eCtrValueType.VTYPE_MNETBUFFER);
            string ctlpacketIdName = FindCtlName(eCtrValueType.VTYPE_MNETPACKETID);
            bool hasPacketId = !string.IsNullOrEmpty(ctlpacketIdName);
            // Nothing is read unless both the size item and the buffer item exist and the size
            // parses to a positive integer. Otherwise both output lists are returned empty.
            if (string.IsNullOrEmpty(ctlsizename) || string.IsNullOrEmpty(ctlname))
            {
                return;
            }
            var ms = GetVal(ctlsizename);
            int size = 0;
            if (!int.TryParse(ms, out size) || size <= 0)
            {
                return;
            }

            //創製ライブラリが要求レスポンスバッファのポインタにアクセス
            //要求・レスポンス電文情報を取得し、フレームにパーズして破棄
            IntPtr buffptr = GetVarPtr(ctlname);
            byte[] buf = new byte[size];
            Marshal.Copy(buffptr, buf, 0, size);
            // The native buffer is zeroed right after copying, so a later call does not return the
            // same frames unless the library writes new ones.
            Marshal.Copy(new byte[size], 0, buffptr, size);

            var frames = ToMnetCommandFrames(buf);

            //要求とレスポンスを分離してリストに入れる
            foreach (var fe in frames)
            {
                if (fe.Direction == CommDirection.Request)
                {
                    requests.Add(fe);
                }
                else
                {
                    responses.Add(fe);
                }
            }

            if (hasPacketId)
            {
                // Packet IDs are read as one UInt16 per request frame, 2 bytes each in
                // BitConverter order, from the buffer the packet-ID item points to. Three requests
                // read 6 bytes.
                var idbuffptr = GetVarPtr(ctlpacketIdName);
                byte[] buf2 = new byte[2 * requests.Count];
                Marshal.Copy(idbuffptr, buf2, 0, buf2.Length);
                for (int i = 0; i < requests.Count; i++)
                {
                    var id = BitConverter.ToUInt16(buf2, i * 2);
                    // IDs are assigned to the request frames by index.
                    requests[i].RequestID = id.ToString();
                }
            }
        }

        private List<MnetCommandFrame> ToMnetCommandFrames(byte[] buf)
        {
            List<MnetCommandFrame> fes = new List<MnetCommandFrame>();
            // Only whole 32-byte slots are parsed, so trailing bytes are ignored; 70 bytes give 2
            // frames. Slots whose frame reports no command are dropped.
            for (int i = 0; i < buf.Length / 32; i++)
            {
                byte[] b = new byte[32];
                Array.Copy(buf, i * 32, b, 0, 32);
                MnetCommandFrame f = new MnetCommandFrame(b);
                if (f.HasCommand())
                {
                    fes.Add(f);
                }
            }
            return fes;
        }

        private IntPtr SetMnetBuffer(String varName, byte[] data)
        {
            int size = data.Length;
            IntPtr ptr = GetVarPtr(varName);
            // If the item already holds a pointer, the block is resized with ReAllocHGlobal;
            // otherwise a new block is allocated. One byte more than the data is reserved, so an
            // empty array allocates that single byte and copies nothing.
            ptr = ptr == IntPtr.Zero
                ? Marshal.AllocHGlobal(size + 1)
                : Marshal.ReAllocHGlobal(ptr, new IntPtr(size + 1));
            if (size > 0)
            {
                Marshal.Copy(data, 0, ptr, size);
            }

            // The pointer is stored back as a decimal string and flagged for freeing, so Dispose
            // releases it and the next GetVarPtr call finds it.
            SetVal(varName, ptr.ToString(), true);

            return ptr;
        }

        private IntPtr GetVarPtr(String varName)
        {
            //バッファのポインタを取得する
            String bufferPtr = GetVal(varName);
            long longptr;
            // Empty, non-numeric and zero values all give IntPtr.Zero, which SetMnetBuffer treats
            // as the signal to allocate.
            if (string.IsNullOrEmpty(bufferPtr)
                || !long.TryParse(bufferPtr, out longptr)
                || longptr == 0)
            {
                return IntPtr.Zero;
            }
            return new IntPtr(longptr);
        }
        #endregion 公開メソッド
    }
}
