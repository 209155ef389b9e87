using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API;
using ValteFenServer;
using Xunit;

namespace Selvaro.Framework.Tests.ValteFen
{
    /// <summary>
    /// The maintenance-data upload (ValteFenLibrary over ValteFenAPI: JSON over HttpWebRequest) against the
    /// REST stand-in, pointed at it through the library's Protocol and Host as the tool does. The facade it
    /// is made with is the object the key-checked constructor would hand back (the upload calls never use it).
    /// </summary>
    public class ValteFenUploadTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own server data folder, because xUnit builds a new class instance for
        /// every test.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "imp-valtefen-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly int port = FreePort();
        private readonly ValteFenStandIn server;

        public ValteFenUploadTests()
        {
            // Each users.txt line holds a login, a password and a user ID, separated by tabs.
            File.WriteAllText(Path.Combine(folder, "users.txt"), "tech1\tpw1\tU001\n");
            Directory.CreateDirectory(Path.Combine(folder, "properties", "U001"));
            // Properties are stored as properties/<userId>/<propertyId>.json, so the file name is
            // the property ID.
            File.WriteAllText(Path.Combine(folder, "properties", "U001", "P01.json"), "{\"name\":\"Building A\",\"city\":\"Town\",\"version\":2}");
            Directory.CreateDirectory(Path.Combine(folder, "equipments", "P01"));
            // Equipment is stored as equipments/<propertyId>/<equipmentId>.json. This single file
            // gives P01 an equipmentCount of 1.
            File.WriteAllText(Path.Combine(folder, "equipments", "P01", "E01.json"), "{\"name\":\"OC-1\",\"mnetAddress\":\"51\",\"images\":[]}");
            server = new ValteFenStandIn(folder, port);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped so the port can be
            // bound by someone else, or left empty.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int p = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return p;
        }

        private ValteFenLibrary Library(int toPort)
        {
            // GetUninitializedObject builds the facade without running any constructor.
            var lib = new ValteFenLibrary((MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary)));
            lib.Protocol = "http";
            lib.Host = "127.0.0.1:" + toPort;
            return lib;
        }

        [Fact]
        public void LoginListAndPostMaintenanceData()
        {
            var lib = Library(port);
            var login = lib.Login("tech1", "pw1");
            Assert.Equal(eAPIResult.ResultOK, login.ResponseData.result);
            Assert.Equal("U001", login.ResponseData.userId);

            var property = Assert.Single(lib.GetProperties("U001").ResponseData.properties);
            Assert.Equal("P01", property.propertyId);
            Assert.Equal("Building A", property.name);
            Assert.Equal(1, property.equipmentCount);

            var equipment = Assert.Single(lib.GetEquipmentInfo("U001", "P01").ResponseData.equipments);
            Assert.Equal("E01", equipment.equipmentId);
            Assert.Equal("51", equipment.mnetAddress);

            var data = new MaintenanceData { userId = "U001", propertyId = "P01", equipmentId = "E01", name = "monitor 1",
                dateStart = UtcDateTimeParser.ToString(new DateTimeOffset(2026, 12, 1, 9, 30, 0, TimeSpan.FromHours(9))) };
            var record = new MaintenanceData.Data { datetime = "2026-12-01T09:31:00" };
            record.items.Add(new MaintenanceData.Data.Item { name = "TH1", value = "23.5" });
            data.data.Add(record);
            Assert.Equal(eAPIResult.ResultOK, lib.PostMaintenanceData(data).ResponseData.result);

            // Each post is stored as one file under histories/<equipmentId>.
            string stored = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "histories", "E01")).Single());
            Assert.Contains("\"dateStart\":\"2026-12-01T09:30:00.0000000+09:00\"", stored);
            Assert.Contains("\"name\":\"TH1\",\"value\":\"23.5\"", stored);
        }

        [Fact]
        public void AnUnauthorizedCallAsksForLoginAndIsRepeated()
        {
            var lib = Library(port);
            int asked = 0;
            // With no token yet, the first GetProperties is refused. The handler then logs in and
            // the call is repeated, so the handler is asked exactly once.
            lib.OnLoginRequired += () => { asked++; return lib.Login("tech1", "pw1").ResponseData.result == eAPIResult.ResultOK; };
            Assert.Equal("P01", lib.GetProperties("U001").ResponseData.properties.Single().propertyId);
            Assert.Equal(1, asked);
        }

        [Fact]
        public void ARefusedLoginKeepsNoToken()
        {
            var lib = Library(port);
            var login = lib.Login("tech1", "wrong");
            // A wrong password still gets HTTP 200; the refusal is carried in the result field.
            Assert.Equal(HttpStatusCode.OK, login.HttpStatus);
            Assert.NotEqual(eAPIResult.ResultOK, login.ResponseData.result);
            // With no token kept and the handler declining, the call ends in LoginCancelException.
            lib.OnLoginRequired += () => false;
            Assert.Throws<ValteFenLibrary.LoginCancelException>(() => lib.GetProperties("U001"));
        }

        [Fact]
        public void NoServerIsACommunicationError()
        {
            // Nothing listens on a freshly freed port, so the failed connection surfaces as
            // CommunicationErrorException.
            Assert.Throws<ValteFenLibrary.CommunicationErrorException>(() => Library(FreePort()).Login("tech1", "pw1"));
        }
    }
}
