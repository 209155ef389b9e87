using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    public class AuthenticationLibTests
    {
        // The maintenance-ID file gives its name, company, ID and password.
        [Fact]
        public void ReadsTheMaintenanceIdFile()
        {
            // the password is kept as the base64 text found in the file and is not decoded
            string xml = "<?xml version=\"1.0\"?><BralefenIdCrp><Name>n</Name><Company>c</Company><ID>42</ID><Password>cA==</Password></BralefenIdCrp>";
            AuthenticationLib.BralefenIdCrp id;
            using (var s = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                id = AuthenticationLib.ReadBralefenId(s);
            }

            Assert.Equal("n", id.Name);
            Assert.Equal("c", id.Company);
            Assert.Equal("42", id.ID);
            Assert.Equal("cA==", id.Password);
        }

        // The signature check stays in force: a signature made with any other key is refused.
        [Fact]
        public void SignatureOfAnotherKeyIsRefused()
        {
            string id = AuthenticationLib.CreateNewID();
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                // each char of the ID is cut to one byte, and the result is signed with SHA-1
                // under a fresh 1024-bit key that has nothing to do with the library's key
                byte[] sig = rsa.SignData(id.Select(c => (byte)c).ToArray(), new SHA1CryptoServiceProvider());
                // the library takes the signature as base64 text
                Assert.False(new AuthenticationLib(id).CheckPassword(Convert.ToBase64String(sig)));
            }
        }
    }
}
