/*
 * Holds one value described by a native stValueInfo record, together with the raw bytes of its
 * current value. The record supplies the value's size, signature, magnification, names and
 * optional native conversion routines. Data converts the bytes to text and back according to
 * signature and size, in host byte order. DispData builds on Data, scaling the number by the
 * magnification or calling the native to-string routine. The bytes start empty, and Data reads as
 * an empty string until bytes whose length equals Size arrive through OriginalData or the Data
 * setter.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
    public class UnitCtrDspMasterModel
    {
        /// <summary>
        /// Raw value bytes. The Data getter decodes them only when their length equals _size, and
        /// the Data setter replaces both the bytes and _size.
        /// </summary>
        private byte[] _orgData;
        private int _offset;
        /// <summary>
        /// The Data setter updates this to the length of the bytes it produced; the OriginalData
        /// setter leaves it unchanged.
        /// </summary>
        private int _size;
        private eCtrValueType _type;
        private eCtrValueSigniture _sig;
        private eCtrMagnification _magnification;
        /// <summary>
        /// Native function pointers, stored as given. _toString is called through toStringProc in
        /// ConvToStringForDisp, while _fromString is only exposed through FromStringPtr.
        /// </summary>
        private IntPtr _toString;
        private IntPtr _fromString;
        private string _name;
        private string _lcname;
        private string _unit;

        public bool IsNeedFreeMemory { get; set; }
        /// <summary>
        /// Assigning bytes here leaves Size unchanged, so bytes of a different length make Data and
        /// DispData read as empty.
        /// </summary>
        public byte[] OriginalData { set{ _orgData = value;} get { return _orgData; } }
        public int Offset { get { return _offset; } }
        public int Size { get { return _size; } }
        public eCtrValueType Type { get { return _type; } }
        public eCtrValueSigniture Signiture { get { return _sig; } }
        public eCtrMagnification Magnification { get { return _magnification; } }
        public string Name { get { return _name; } }
        public string LocalName { get { return _lcname; } }
        public string Unit { get { return _unit; } }
        public IntPtr ToStringPtr { get { return _toString; } }
        public IntPtr FromStringPtr { get { return _fromString; } }

        /// <summary>
        /// Cdecl signature of the native to-string routine: it writes text of at most bufferLen
        /// bytes into buffer from srcSize bytes at src. ConvToStringForDisp ignores its short
        /// result.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate short toStringProc(IntPtr buffer, ushort bufferLen, IntPtr src, ushort srcSize);

        public UnitCtrDspMasterModel(stValueInfo val)
        {
            _offset = val.offset;
            _size = val.size;
            _type = val.type;
            _sig = val.sig;
            _magnification = val.magnification;
            _toString = val.toString;
            _fromString = val.fromString;
            // A null name pointer becomes an empty string; otherwise the text is copied from a
            // zero-terminated ANSI string.
            _name = val.name == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(val.name);
            _lcname = val.lcname == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(val.lcname);
            _unit = val.unit == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(val.unit);
            _orgData = new byte[0];
        }

        /// <summary>
        /// Parses Data as a decimal long and then scales it. Returns false, leaving 0, when Data is
        /// empty or not a whole number, as with float or text signatures.
        /// </summary>
        private bool TryGetValueApplyingMagnification(out double value)
        {
            value = 0;
            long val;
            if (long.TryParse(Data, out val) == false)
            {
                return false;
            }
            switch (_magnification)
            {
                // The x modes divide: with VMAGNI_x100, raw 1234 gives 12.34.
                case eCtrMagnification.VMAGNI_x10:
                    value = val * 0.1;
                    break;
                case eCtrMagnification.VMAGNI_x100:
                    value = val * 0.01;
                    break;
                case eCtrMagnification.VMAGNI_x1000:
                    value = val * 0.001;
                    break;
                case eCtrMagnification.VMAGNI_x10000:
                    value = val * 0.0001;
                    break;
                case eCtrMagnification.VMAGNI_x8bit:
                    // The bit modes shift right and drop the low bits: with VMAGNI_x8bit, raw 640
                    // gives 2 rather than 2.5.
                    value = val >> 8;
                    break;
                case eCtrMagnification.VNAGBU_x16bit:
                    value = val >> 16;
                    break;

                // The d modes multiply: with VMAGNI_d100, raw 7 gives 700.
                case eCtrMagnification.VMAGNI_d10:
                    value = val * 10;
                    break;
                case eCtrMagnification.VMAGNI_d100:
                    value = val * 100;
                    break;
                case eCtrMagnification.VMAGNI_d1000:
                    value = val * 1000;
                    break;
                case eCtrMagnification.VMAGNI_d10000:
                    value = val * 10000;
                    break;
                // Any other magnification leaves the value unscaled.
                default:
                    value = val;
                    break;
            }

            return true;
        }

        private string ConvToStringForDisp()
        {
            // Without a native routine, or before any bytes are set, the plainly decoded text is
            // returned.
            if (ToStringPtr == IntPtr.Zero || _orgData.Length == 0)
            {
                return Data;
            }
            var to_str = Marshal.GetDelegateForFunctionPointer(ToStringPtr, typeof(toStringProc)) as toStringProc;
            // The native routine gets a copy of the raw bytes in unmanaged memory; the byte count
            // passed is the data length, which excludes the extra allocated byte.
            var srcData = Marshal.AllocHGlobal(_orgData.Length + 1);
            Marshal.Copy(_orgData, 0, srcData, _orgData.Length);
            // Only 256 of the 257 bytes are offered to the routine. Zeroing byte 0 gives an empty
            // result if nothing is written, and zeroing byte 256 keeps a terminator after the
            // longest allowed output, so PtrToStringAnsi stops inside the buffer.
            var dispBuf = Marshal.AllocHGlobal(257);
            Marshal.WriteByte(dispBuf, 0, 0);
            Marshal.WriteByte(dispBuf, 256, 0);
            ushort bufLen = 256;
            to_str(dispBuf, bufLen, srcData, (ushort)_orgData.Length);
            // Text is read up to the first zero byte before both buffers are freed.
            var disp = Marshal.PtrToStringAnsi(dispBuf);
            Marshal.FreeHGlobal(srcData);
            Marshal.FreeHGlobal(dispBuf);
            return disp;
        }

        public string DispData
        {
            get
            {
                // Magnification takes precedence over the native routine. Any value other than
                // VMAGNI_x1 is shown as a scaled number, and a value that cannot be parsed shows
                // as empty.
                if (_magnification != eCtrMagnification.VMAGNI_x1)
                {
                    double val;
                    if (!TryGetValueApplyingMagnification(out val))
                    {
                        return "";
                    }
                    // Invariant culture keeps '.' as the decimal separator whatever the machine's
                    // locale.
                    return val.ToString(CultureInfo.InvariantCulture);
                }
                if (_toString != IntPtr.Zero)
                {
                    return ConvToStringForDisp();
                }

                return Data;
            }
        }

        public string Data
        {
            get
            {
                // A length mismatch, including the initial empty array, yields an empty string.
                if (_orgData.Length != _size)
                {
                    return "";
                }
                var str = "";
                try
                {
                    // Sizes 1 and 2 read one byte or a 16-bit value. Any other size reads a 32-bit
                    // value from the first four bytes in host byte order, so a size of 3 throws
                    // inside the try and yields an empty string.
                    switch (_sig)
                    {
                        case eCtrValueSigniture.VSIGN_HEX:
                            switch (_size)
                            {
                                case 1:
                                    str = _orgData[0].ToString(tv.cso());
                                    break;
                                case 2:
                                    var val2 = BitConverter.ToUInt16(_orgData, 0);
                                    str = val2.ToString(tv.cso());
                                    break;
                                default:
                                    var val = BitConverter.ToUInt32(_orgData, 0);
                                    str = val.ToString(tv.cso());
                                    break;
                            }
                            break;
                        case eCtrValueSigniture.VSIGN_UNSIGNED:
                            switch (_size)
                            {
                                case 1:
                                    str = _orgData[0].ToString();
                                    break;
                                case 2:
                                    var val2 = BitConverter.ToUInt16(_orgData, 0);
                                    str = val2.ToString();
                                    break;
                                default:
                                    var val = BitConverter.ToUInt32(_orgData, 0);
                                    str = val.ToString();
                                    break;
                            }
                            break;
                        case eCtrValueSigniture.VSIGN_SIGNED:
                            switch (_size)
                            {
                                case 1:
                                    // The byte is reinterpreted as signed: 0xFF reads as -1.
                                    var val1 = unchecked((sbyte)_orgData[0]);
                                    str = val1.ToString();
                                    break;
                                case 2:
                                    var val2 = BitConverter.ToInt16(_orgData, 0);
                                    str = val2.ToString();
                                    break;
                                default:
                                    var val = BitConverter.ToInt32(_orgData, 0);
                                    str = val.ToString();
                                    break;
                            }
                            break;
                        case eCtrValueSigniture.VSIGN_FLOAT:
                            // Reads a 32-bit float from the first four bytes and formats it with
                            // the invariant culture.
                            str = BitConverter.ToSingle(_orgData, 0).ToString(CultureInfo.InvariantCulture);
                            break;
                        case eCtrValueSigniture.VSIGN_STRING:
                            // String and unknown signatures decode the bytes as ASCII, so bytes
                            // above 0x7F come out as '?'.
                            str = Encoding.ASCII.GetString(_orgData);
                            break;
                        default:
                            str = Encoding.ASCII.GetString(_orgData);
                            break;
                    }
                    
                }
                catch (Exception)
                {
                    // nop
                }

                // If decoding threw, this returns the empty string set before the try.
                return str;
            }
            // Parses text into bytes using the same signature and size rules as the getter. If
            // parsing throws (text that is not a number or out of range), the previous bytes are
            // kept and the exception reaches the caller.
            set
            {
                var val = value;
                var previous = _orgData;

                // A fresh array of at least one byte is prepared. The one-byte cases write into
                // it, while the other cases replace it with the array from BitConverter or the
                // encoder.
                _orgData = new byte[_size > 1 ? _size : 1];

                try
                {
                    switch (_sig)
                    {
                        case eCtrValueSigniture.VSIGN_HEX:
                            switch (_size)
                            {
                                case 1:
                                    // Hex text is parsed in base 16: "7F" gives the byte 0x7F.
                                    _orgData[0] = Convert.ToByte(val, 16);
                                    break;
                                case 2:
                                    _orgData = BitConverter.GetBytes(Convert.ToUInt16(val, 16));
                                    break;
                                default:
                                    _orgData = BitConverter.GetBytes(Convert.ToUInt32(val, 16));
                                    break;
                            }
                            break;
                        case eCtrValueSigniture.VSIGN_UNSIGNED:
                            switch (_size)
                            {
                                case 1:
                                    _orgData[0] = Convert.ToByte(val);
                                    break;
                                case 2:
                                    _orgData = BitConverter.GetBytes(Convert.ToUInt16(val));
                                    break;
                                default:
                                    _orgData = BitConverter.GetBytes(Convert.ToUInt32(val));
                                    break;
                            }
                            break;
                        case eCtrValueSigniture.VSIGN_SIGNED:
                            switch (_size)
                            {
                                case 1:
                                    // Range is checked as sbyte and the result is stored as its
                                    // raw byte: "-1" becomes 0xFF, while "200" throws
                                    // OverflowException.
                                    _orgData[0] = unchecked((byte)Convert.ToSByte(val));
                                    break;
                                case 2:
                                    _orgData = BitConverter.GetBytes(Convert.ToInt16(val));
                                    break;
                                default:
                                    _orgData = BitConverter.GetBytes(Convert.ToInt32(val));
                                    break;
                            }
                            break;
                        case eCtrValueSigniture.VSIGN_FLOAT:
                            // Parsed with the invariant culture, so '.' is the decimal separator;
                            // the result is always four bytes.
                            _orgData = BitConverter.GetBytes(Convert.ToSingle(val, CultureInfo.InvariantCulture));
                            break;
                        case eCtrValueSigniture.VSIGN_STRING:
                            // The byte count follows the text length, so Size changes with it:
                            // "ABC" sets Size to 3.
                            _orgData = Encoding.ASCII.GetBytes(val);
                            break;
                        default:
                            _orgData = Encoding.ASCII.GetBytes(val);
                            break;
                    }
                }
                catch (Exception)
                {
                    _orgData = previous;
                    throw;
                }
                // Size is reset to the produced length even when that differs from the descriptor:
                // a size of 3 with an integer signature becomes 4.
                _size = _orgData.Length;
            }
        }
    }
}
