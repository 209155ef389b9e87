using System;
using System.IO;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import;
using Xunit;

namespace Selvaro.Framework.Tests.Import
{
    /// <summary>
    /// The per-unit files of a recorded RMI import (unit info, name, sent and received frames: Shift-JIS
    /// CSV), read by the readers RMIFileAnalysis uses; the model-data and monitor-info readers stop at
    /// their hidden encodings.
    /// </summary>
    public class UnitFileReaderTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "imp-import-" + Guid.NewGuid().ToString("N"))).FullName;
        private static readonly Encoding Sjis = Encoding.GetEncoding("shift_jis");

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text, Sjis);
            return path;
        }

        [Fact]
        public void RecordedUnitFilesReadBack()
        {
            // The leading blank line is skipped, and the first record line is the one returned.
            // SoftwareSubVersion is its eighth field.
            string info = Write("info.csv", "\r\n83,A2,01,室外機,0280,1,0512,0100\r\n80,00,00,x,0,0,0,0\r\n");
            string name = Write("name.csv", "TYPEA-P250\r\n");
            // The blank line between the frames is skipped, leaving two records.
            string send = Write("send.csv", "0F0051\r\n\r\n0F0052\r\n");
            // The two-field line is dropped, leaving two records. DataNo is the fourth field.
            string recv = Write("recv.csv", "8F0051AA,2,1,7,1,1\r\nbroken,line\r\n8F0052BB,3,2,8,1,2\r\n");

            UnitInfoFile.Record infoRecord;
            Assert.True(new UnitInfoFile().LoadFile(info, out infoRecord));
            Assert.Equal("83", infoRecord.Attribute);
            Assert.Equal("室外機", infoRecord.Type);
            Assert.Equal("0100", infoRecord.SoftwareSubVersion);

            UnitNameFile.Record nameRecord;
            Assert.True(new UnitNameFile().LoadFile(name, out nameRecord));
            Assert.Equal("TYPEA-P250", nameRecord.Type);

            var sent = default(System.Collections.Generic.List<UnitSendFile.Record>);
            Assert.True(new UnitSendFile().LoadFile(send, out sent));
            Assert.Equal(new[] { "0F0051", "0F0052" }, sent.ConvertAll(r => r.SendFrame).ToArray());

            var received = default(System.Collections.Generic.List<UnitRecvFile.Record>);
            Assert.True(new UnitRecvFile().LoadFile(recv, out received));
            Assert.Equal(2, received.Count);
            Assert.Equal("8F0052BB", received[1].ReceiveFrame);
            Assert.Equal("8", received[1].DataNo);
        }

        [Fact]
        public void MissingFileFailsAndAFileWithoutRecordsGivesNone()
        {
            UnitInfoFile.Record record;
            Assert.False(new UnitInfoFile().LoadFile(Path.Combine(folder, "absent.csv"), out record));
            // Too few fields still counts as a successful load, but no record is given.
            Assert.True(new UnitInfoFile().LoadFile(Write("short.csv", "83,A2\r\n"), out record));
            Assert.Null(record);
        }

        [Fact]
        public void DriveRecorderRecordsSplitIntoTwoDigitsABytePerSource()
        {
            // source 1 to 2: 4 bytes 02 A5 0B 0C, one 0xFF pad; source 3 to 0: 3 bytes 01 85 00
            byte[] data = { 0x01, 0x02, 0x04, 0x02, 0xA5, 0x0B, 0x0C, 0xFF, 0x03, 0x00, 0x03, 0x01, 0x85, 0x00 };
            // Commands are keyed by source address, and each frame's bytes become one upper-case
            // hex string.
            var commands = DriveRecorderFile.MTFile.SplitCommands(data);
            Assert.Equal(new[] { "02A50B0C" }, commands[1].ToArray());
            Assert.Equal(new[] { "018500" }, commands[3].ToArray());
        }
    }
}
