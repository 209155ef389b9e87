using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API;
using ValteFenServer;
using Xunit;

namespace Selvaro.Framework.Tests.ValteFen
{
    /// <summary>
    /// ValteFenAPI (022 ValteFen/API: the upload service's JSON over HttpWebRequest) against the REST stand-in.
    /// ValteFenLibrary, which keeps the token and asks for a new login on 401, stays out of the build
    /// with MainteToolNetLibrary; the tests hand the token on as it does.
    /// </summary>
    public class ValteFenApiTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "imp-valtefen-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly int port = FreePort();
        private readonly ValteFenStandIn server;

        public ValteFenApiTests()
        {
            File.WriteAllText(Path.Combine(folder, "users.txt"), "tech1\tpw1\tU001\n");
            Directory.CreateDirectory(Path.Combine(folder, "properties", "U001"));
            File.WriteAllText(Path.Combine(folder, "properties", "U001", "P01.json"), "{\"name\":\"Building A\",\"city\":\"Town\",\"version\":2}");
            Directory.CreateDirectory(Path.Combine(folder, "equipments", "P01"));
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
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int p = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return p;
        }

        [Fact]
        public void LoginListAndPostMaintenanceData()
        {
            var api = new ValteFenAPI("http", "127.0.0.1:" + port);
            var login = api.Login(new LoginReq { id = "tech1", password = "pw1" });
            Assert.Equal(HttpStatusCode.OK, login.HttpStatus);
            Assert.Equal(eAPIResult.ResultOK, login.ResponseData.result);
            Assert.Equal("U001", login.ResponseData.userId);
            api.Service.Token = login.ResponseData.token;

            var properties = api.GetPropertyInfo("U001");
            var property = Assert.Single(properties.ResponseData.properties);
            Assert.Equal("P01", property.propertyId);
            Assert.Equal("Building A", property.name);
            Assert.Equal(1, property.equipmentCount);

            var equipment = Assert.Single(api.GetEquipmentInfo("U001", "P01").ResponseData.equipments);
            Assert.Equal("E01", equipment.equipmentId);
            Assert.Equal("51", equipment.mnetAddress);

            var data = new MaintenanceData { userId = "U001", propertyId = "P01", equipmentId = "E01", name = "monitor 1",
                dateStart = UtcDateTimeParser.ToString(new DateTimeOffset(2026, 12, 1, 9, 30, 0, TimeSpan.FromHours(9))) };
            var record = new MaintenanceData.Data { datetime = "2026-12-01T09:31:00" };
            record.items.Add(new MaintenanceData.Data.Item { name = "TH1", value = "23.5" });
            data.data.Add(record);
            var posted = api.PostMaintenanceData(data);
            Assert.Equal(eAPIResult.ResultOK, posted.ResponseData.result);

            string stored = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "histories", "E01")).Single());
            Assert.Contains("\"dateStart\":\"2026-12-01T09:30:00.0000000+09:00\"", stored);
            Assert.Contains("\"name\":\"TH1\",\"value\":\"23.5\"", stored);
        }

        [Fact]
        public void WithoutTokenTheServerAnswers401AndNoBodyIsRead()
        {
            var api = new ValteFenAPI("http", "127.0.0.1:" + port);
            var res = api.GetPropertyInfo("U001");
            Assert.Equal(eCommResult.OK, res.CommResult);
            Assert.Equal(HttpStatusCode.Unauthorized, res.HttpStatus);
            Assert.Null(res.ResponseData);
        }

        [Fact]
        public void WrongPasswordIsAnAnswerWithAnotherResult()
        {
            var login = new ValteFenAPI("http", "127.0.0.1:" + port).Login(new LoginReq { id = "tech1", password = "wrong" });
            Assert.Equal(HttpStatusCode.OK, login.HttpStatus);
            Assert.NotEqual(eAPIResult.ResultOK, login.ResponseData.result);
            Assert.Null(login.ResponseData.token);
        }

        [Fact]
        public void NoServerIsACommunicationError()
        {
            var res = new ValteFenAPI("http", "127.0.0.1:" + FreePort()).Login(new LoginReq { id = "tech1", password = "pw1" });
            Assert.Equal(eCommResult.CommError, res.CommResult);
            Assert.Null(res.ResponseData);
        }
    }
}
