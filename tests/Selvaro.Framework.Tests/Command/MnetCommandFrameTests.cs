using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using MnetConverterStub;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Xunit;

namespace Selvaro.Framework.Tests.Command
{
    /// <summary>
    /// 022 Command: request frames built from the send-code table, answered by the stand-in
    /// converter (stubs/MnetConverter), and the reply checked as the analyzers check it.
    /// </summary>
    public class MnetCommandFrameTests
    {
        private const int ToolAddress = 0x00;
        private const int UnitAddress = 0x05;

        /// <summary>
        /// The request must be one whole frame; the reply is the first line the server writes. The
        /// server is stopped and the table deleted even when the read fails.
        /// </summary>
        internal static string Exchange(string unitTableLine, string requestFrame)
        {
            string table = Path.GetTempFileName();
            File.WriteAllText(table, unitTableLine + "\n");
            var server = new MnetConverterServer(table);
            // Port 0 lets the system choose a free port; the port actually taken is read back from
            // server.Port.
            server.Start(0);
            try
            {
                using (var client = new TcpClient("127.0.0.1", server.Port))
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.ASCII))
                {
                    // A request the table does not answer then fails the test after five seconds
                    // instead of hanging it.
                    stream.ReadTimeout = 5000;
                    // One frame a line: CRLF ends the request, and ReadLine strips the line end
                    // from the reply.
                    byte[] line = Encoding.ASCII.GetBytes(requestFrame + "\r\n");
                    stream.Write(line, 0, line.Length);
                    return reader.ReadLine();
                }
            }
            finally
            {
                server.Stop();
                File.Delete(table);
            }
        }

        [Fact]
        public void DriveOperationFrame_IsAnsweredByTheUnit_AndTheReplyChecksOut()
        {
            // 運転操作設定: operation on ("1"), no delay ("0"), as DriveOperationLibrary builds it.
            string command = MnetSendCommands.DriveOpeSet + "10";
            var request = new MnetCommandFrame(CommDirection.Tx, ToolAddress, UnitAddress, command);
            // 0xBD marks a request frame and 0xBE its answer, as the reply check below shows.
            Assert.Equal(0xBD, request.Pr);
            Assert.Equal(3, request.Bc);

            string reply = Exchange(string.Format("{0:X2} {1} {2}00", UnitAddress, command, MnetRecieveCommands.DriveOpeSetRes), request.ToString());

            var response = new MnetCommandFrame(reply);
            Assert.Equal(0xBE, response.Pr);
            Assert.Equal(UnitAddress, response.Sa);
            Assert.Equal(ToolAddress, response.Da);
            // The checksum covers everything but its own two hex digits at the end of the line.
            Assert.Equal(MnetCommandFrame.CalcFCC(reply.Substring(0, reply.Length - 2)), response.Fcc);
            Assert.Equal(MnetCommandAnalyzerResult.OK, response.Command.CheckResponse(MnetRecieveCommands.DriveOpeSetRes));
        }

        /// <summary>
        /// Empty, a reply code with no result byte, and another command's reply all count as no
        /// answer; a result of FE or FF counts as a bad answer.
        /// </summary>
        [Theory]
        [InlineData("", MnetCommandAnalyzerResult.NG_NoAnswer, MnetCommandAnalyzerResultDetail.NoAnswer_NoResponse)]
        [InlineData(MnetRecieveCommands.FanSetRes, MnetCommandAnalyzerResult.NG_NoAnswer, MnetCommandAnalyzerResultDetail.NoAnswer_NoResponse)]
        [InlineData(MnetRecieveCommands.UnitAtrMon + "01", MnetCommandAnalyzerResult.NG_NoAnswer, MnetCommandAnalyzerResultDetail.NoAnswer_Unexpected)]
        [InlineData(MnetRecieveCommands.FanSetRes + "FE", MnetCommandAnalyzerResult.NG_BadAnswer, MnetCommandAnalyzerResultDetail.BadAnswer_Unavailable)]
        [InlineData(MnetRecieveCommands.FanSetRes + "FF", MnetCommandAnalyzerResult.NG_BadAnswer, MnetCommandAnalyzerResultDetail.BadAnswer_Unparsable)]
        public void CheckResponse_SortsRepliesThatCarryNoResult(string reply, MnetCommandAnalyzerResult result, MnetCommandAnalyzerResultDetail detail)
        {
            MnetCommandAnalyzerResultDetail got;
            Assert.Equal(result, new MnetCommand(reply).CheckResponse(MnetRecieveCommands.FanSetRes, out got));
            Assert.Equal(detail, got);
        }

        [Fact]
        public void ToResponse_SwapsAddresses_AndKeepsTheChecksumWhole()
        {
            var request = new MnetCommandFrame(CommDirection.Tx, ToolAddress, UnitAddress, MnetSendCommands.UnitAtrMon);
            var response = request.ToResponse(MnetRecieveCommands.UnitAtrMon + "0102");

            Assert.Equal(UnitAddress, response.Sa);
            Assert.Equal(ToolAddress, response.Da);
            // The checksum makes all bytes of the frame, checksum included, add up to a multiple
            // of 256.
            Assert.Equal(0, Array.ConvertAll(response.ToBytes(), b => (int)b).Sum() % 256);
            // ToResponse builds a new frame and leaves the request's own command unchanged.
            Assert.Equal(MnetSendCommands.UnitAtrMon, request.Command.ToCommand());
        }
    }
}
