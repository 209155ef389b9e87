/*
 * Builds an animated GIF of the circuit diagram by stepping the pipe and icon animations by hand
 * and capturing one still GIF per step. Create first synchronizes the pipe animations and suspends
 * the live ones, so only AnimateManually moves them. For each step it renders map.m_rootGrid with
 * WPF's GifBitmapEncoder, and the nested Gif class parses those bytes so the first graphic control
 * extension and image block can be kept. createAnimationGif splices the kept pairs behind one
 * header and an application extension block, and Gif.ToBytes adds the trailer. The live animations
 * are resumed only after the output stream has been filled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Selvaro.Framework.MaintenanceTool;
using RefrigerantCircuitDiagramLibrary.Components;

namespace RefrigerantCircuitDiagramLibrary
{
    public class AnimatedGifFactory
    {
        /// <summary>
        /// col and row set the frame count and the time step: with 7 and 1, t = 1/7 ≈ 0.143, the
        /// frames fall at times 1/7 through 7/7 = 1.0, and each frame's delay is (Int16)14.29 = 14
        /// hundredths of a second.
        /// </summary>
        private static int col = 7;
        private static int row = 1;

        /// <summary>
        /// 引数により渡されたMapInfoインスタンスが管理する 系統図に対する一連のGifを取得する。
        /// MapInfoで、OnLoadがされていない場合、期待するGifが得られない
        /// </summary>
        public static void Create(MapInfo map, out Stream outStream)
        {
            var gifFrames = new List<Gif.GraphicControlExtensionBlock>();
            var gifImageBlock = new List<Gif.ImageBlock>();
            // Only children of the map that implement IPipeAnimation are synchronized, and they
            // use the root element's dispatcher.
            new PipeAnimationSyncronizer().SynchronizeAnimation2(map.GetChildren().OfType<IPipeAnimation>(), map.m_root.Dispatcher);
            Util.DoEvents();

            // The live animations are stopped so that the AnimateManually calls alone decide what
            // each captured frame shows.
            acPipeBase.SuspendPipeAnimation();
            Icon.PauseAnimation();
            double t = (double)(row) / (double)(col);
            Gif.GifHeader header = null;
            // The loop counts from 1, so the first frame is one step in and the last falls at t *
            // col * row (1.0 with the current values).
            for (int i = 1; i <= col * row; i++)
            {
                double time = t * i;
                acPipeBase.AnimateManually(time);
                Icon.AnimateManually(time);
                // Util.DoEvents runs between moving the animations and rendering, so the capture
                // is taken after the new time has been applied.
                Util.DoEvents();
                var image = Gif.FromBytes(getBytes(map.m_rootGrid));
                // First throws if the encoder output has no graphic control extension or image
                // block, and any later blocks are dropped.
                gifFrames.Add(image.Blocks.OfType<Gif.GraphicControlExtensionBlock>().First());
                gifImageBlock.Add(image.Blocks.OfType<Gif.ImageBlock>().First());
                // Every pass overwrites header, so the whole animation uses the last frame's
                // header, including its global color table.
                header = image.Header;
            }

            var tmp = createAnimationGif(header, gifFrames, gifImageBlock, t);

            // ToBytes is a lazy LINQ chain, and ToArray materializes it here, before the
            // animations are resumed.
            outStream = new MemoryStream(tmp.ToBytes().ToArray());

            acPipeBase.ResumePipeAnimation();
            Icon.ResumeAnimation();
        }

        /// <summary>
        /// Renders the element at its truncated actual pixel size, at 96 DPI in Pbgra32, and
        /// returns a complete one-frame GIF file as a byte array.
        /// </summary>
        static IEnumerable<byte> getBytes(FrameworkElement frame)
        {
            var enc = new GifBitmapEncoder();
            var frame2 = new RenderTargetBitmap((int)frame.ActualWidth, (int)frame.ActualHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            frame2.Render(frame);
            enc.Frames.Add(BitmapFrame.Create(frame2));

            using (var ms = new MemoryStream())
            {
                enc.Save(ms);
                ms.Flush();
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Block order: the header, one application extension block, then a control extension and
        /// image block pair for each frame, in capture order.
        /// </summary>
        static Gif createAnimationGif(Gif.GifHeader header, List<Gif.GraphicControlExtensionBlock> gifFrames, List<Gif.ImageBlock> gifImageBlock, double t)
        {
            var g = new Gif();
            g.Header = header;

            g.Blocks.Add(new Gif.ApplicationExtensionBlock());

            for (int i = 0; i < gifFrames.Count; i++)
            {
                // The setter writes only bits 2–4 of the packed byte and zeroes every other bit in
                // it.
                gifFrames[i].DisposalMethod = 2; // 背景色に戻す
                // GIF delays are in hundredths of a second, so t = 1/7 gives 14.
                gifFrames[i].DelayTime = (System.Int16)(t * 100);

                g.Blocks.Add(gifFrames[i]);
                g.Blocks.Add(gifImageBlock[i]);
            }
            return g;
        }
    }

    /// <summary>
    /// A minimal GIF model made of a header and a flat list of blocks, each of which keeps its raw
    /// bytes.
    /// </summary>
    internal class Gif
    {
        public GifHeader Header;
        public List<GifBlock> Blocks = new List<GifBlock>();

        /// <summary>
        /// Parsing stops at the first block that is neither a graphic control extension (0x21 0xF9)
        /// nor an image descriptor (0x2C). That includes the 0x3B trailer and other extensions, and
        /// any bytes after that point are ignored.
        /// </summary>
        public static Gif FromBytes(IEnumerable<byte> bytes)
        {
            var ret = new Gif();
            int pos = 0;
            ret.Header = GifHeader.FromBytes(bytes, ref pos);
            while (pos < bytes.Count())
            {
                if (GraphicControlExtensionBlock.Match(bytes, pos))
                {
                    ret.Blocks.Add(GraphicControlExtensionBlock.FromBytes(bytes, ref pos));
                }
                else if (ImageBlock.Match(bytes, pos))
                {
                    ret.Blocks.Add(ImageBlock.FromBytes(bytes, ref pos));
                }
                else
                {
                    break;
                }
            }
            return ret;
        }

        public IEnumerable<byte> ToBytes()
        {
            // Writes the header bytes and each block's bytes in list order, then the 0x3B trailer;
            // no trailer is stored in Blocks.
            return Header.Bytes.Concat(Blocks.SelectMany(x => x.Bytes)).Concat(new byte[] { 0x3B });
        }

        public abstract class GifBlock
        {
            public int Size;
            public byte[] Bytes;
            /// <summary>
            /// Copies size bytes from pos, stores them as this block's Bytes, and moves pos past
            /// them.
            /// </summary>
            protected void updateBytesAndPosition(IEnumerable<byte> bytes, int size, ref int pos)
            {
                Size = size;
                Bytes = bytes.Skip(pos).Take(Size).ToArray();
                pos += Size;
            }
        }
        public class GifHeader : GifBlock
        {
            public int GctSize = 0;

            /// <summary>
            /// The 13 fixed bytes are the 6-byte signature and version plus the 7-byte logical
            /// screen descriptor. The packed byte is read at absolute index 10, so pos is expected
            /// to be 0. If bit 0x80 is set, the color table holds 3 × 2^(N+1) bytes, where N is the
            /// low 3 bits. For example, N = 7 gives 768 bytes, for a header of 781.
            /// </summary>
            public static GifHeader FromBytes(IEnumerable<byte> bytes, ref int pos)
            {
                var ret = new GifHeader();
                int size = 13;
                var packed = bytes.ElementAt(10);
                if ((packed & 0x80) != 0)
                {
                    //## Global Color Tableを持ってるということ（多分）*3
                    ret.GctSize = (int)Math.Pow(2, (packed & 0x07) + 1) * 3;
                }
                ret.updateBytesAndPosition(bytes, size + ret.GctSize, ref pos);
                return ret;
            }

        }

        /// <summary>
        /// Lays out the bytes 0x21, 0xFF and a block size of 11, then the characters returned by
        /// ek.agm as bytes. A 3-byte sub-block follows, holding 0x01 and a 16-bit zero, and a zero
        /// terminator ends the block. Size is left at 0, and ToBytes uses only Bytes.
        /// </summary>
        public class ApplicationExtensionBlock : GifBlock
        {
            public ApplicationExtensionBlock()
            {
                var ret = new List<byte>();
                ret.Add(0x21);
                ret.Add(0xFF);
                ret.Add(0x0B);
                // 以下はアニメーションgifの指定っぽい
                ret.AddRange(Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.agm().ToCharArray().Select(x => (byte)x));

                ret.Add(0x03);
                ret.Add(0x01);

                ret.Add(0x00);

                ret.Add(0x00);

                ret.Add(0x00);
                Bytes = ret.ToArray();
            }
        }

        public class GraphicControlExtensionBlock : GifBlock
        {
            public int DisposalMethod
            {
                get
                {
                    // Byte 3 is the packed field, and the disposal method sits in bits 2–4.
                    return ((Bytes[3] >> 2) & 0x07);
                }
                set
                {
                    Bytes[3] = (byte)((value & 0x07) << 2);
                }
            }
            public System.Int16 DelayTime
            {
                get
                {
                    // The delay is little-endian: byte 4 is the low byte and byte 5 the high one.
                    return (System.Int16)((Bytes[5] << 8) | Bytes[4]);
                }
                set
                {
                    Bytes[4] = (byte)(value & 0xFF);
                    Bytes[5] = (byte)((value >> 8) & 0xFF);
                }
            }
            public static bool Match(IEnumerable<byte> bytes, int pos)
            {
                return pos + 1 < bytes.Count() && bytes.ElementAt(pos) == 0x21 && bytes.ElementAt(pos + 1) == 0xF9;
            }
            public static GraphicControlExtensionBlock FromBytes(IEnumerable<byte> bytes, ref int pos)
            {
                var ret = new GraphicControlExtensionBlock();
                // A graphic control extension always takes 8 bytes: the introducer, the label, a
                // block size of 4, four data bytes and the terminator.
                ret.updateBytesAndPosition(bytes, 8, ref pos);
                return ret;
            }
        }

        public class ImageBlock : GifBlock
        {
            public int LctSize = 0;
            public static bool Match(IEnumerable<byte> bytes, int pos)
            {
                return pos < bytes.Count() && bytes.ElementAt(pos) == 0x2C;
            }
            public static ImageBlock FromBytes(IEnumerable<byte> bytes, ref int pos)
            {
                int size = 0;
                var ret = new ImageBlock();

                // The image descriptor is 10 bytes, and its packed byte at offset 9 sizes the
                // local color table the same way as the header's global one.
                byte packed = bytes.ElementAt(pos + 9);
                if ((packed & 0x80) != 0)
                {
                    ret.LctSize = 3 * (int)Math.Pow(2, (packed & 0x07) + 1);
                }
                size = 10 + ret.LctSize;
                //## LZW Minimum Code Size???
                size += 1;

                //## Subblock
                int subpos = pos + size;
                // Each sub-block is a length byte followed by that many data bytes, and a zero
                // length ends the chain. For example, with no local table and sub-blocks of 255
                // and 40, size goes 11 → 12 → 268 → 309. That covers everything through the zero
                // terminator.
                byte subsize = bytes.ElementAt(subpos);
                size += 1;
                while (subsize != 0x00)
                {
                    subpos += subsize;
                    subpos += 1;
                    size += subsize;
                    size += 1;
                    subsize = bytes.ElementAt(subpos);
                }
                ret.updateBytesAndPosition(bytes, size, ref pos);
                return ret;
            }
        }
    }
}
