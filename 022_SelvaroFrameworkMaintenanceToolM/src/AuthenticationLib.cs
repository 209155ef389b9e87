/*
 * Checks a maintenance password against an ID by RSA signature verification. The password is a
 * Base64 signature, checked over the SHA-1 hash of the ID's characters with a public key loaded
 * from resources. ID files are read by XML-deserializing a stream into BralefenIdCrp, and
 * CreateNewID makes fresh identifiers.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class AuthenticationLib
    {
        public static string CreateNewID()
        {
            // Format "N" gives 32 hex digits with no hyphens or braces.
            return System.Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// メンテナンスIDの情報が格納された暗号化ストリームから、BralefenIdCrpクラスオブジェクトを生成する
        /// </summary>
        /// <param name="stream">メンテナンスIDファイルの暗号化ストリーム</param>
        /// <returns>メンテナンスIDファイルから作られた、BralefenIdCrpクラスオブジェクト</returns>
        public static BralefenIdCrp ReadBralefenId(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(BralefenIdCrp));
            // The as cast yields null instead of throwing if the deserialized object is not a
            // BralefenIdCrp.
            return serializer.Deserialize(stream) as BralefenIdCrp;
        }

        public string BralefenID { get; private set; }
        private string publicKey;

        public AuthenticationLib(string bralefenId)
        {
            this.publicKey = Properties.Resources.PublicKey;
            this.BralefenID = bralefenId;
        }

        public bool CheckPassword(string password)
        {
            try
            {
                // Each char is cast to one byte, keeping only its low 8 bits, so characters above
                // U+00FF lose their high byte before hashing.
                var bralefenIdByte = this.BralefenID.ToCharArray().Select(x => (byte)x).ToArray();
                var passwordByte = Convert.FromBase64String(password);
                return this.verify(bralefenIdByte, passwordByte, publicKey);
            }
            catch
            {
                // Any exception, such as invalid Base64 in the password or a malformed key, counts
                // as a failed check instead of propagating.
                return false;
            }
        }

        private bool verify(byte[] bralefenId, byte[] password, string publicKey)
        {
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(publicKey);

            var hashsha1 = new SHA1Managed();
            byte[] hash = hashsha1.ComputeHash(bralefenId);
            return rsa.VerifyHash(hash, CryptoConfig.MapNameToOID("SHA1"), password);
        }

        [XmlRoot]
        public class BralefenIdCrp
        {
            /// <summary>
            /// Order fixes the sequence of elements the serializer writes and expects.
            /// </summary>
            [XmlElement(Order = 1)]
            public string Name { get; set; }
            [XmlElement(Order = 2)]
            public string Company { get; set; }
            [XmlElement(Order = 3)]
            public string ID { get; set; }
            [XmlElement(Order = 4)]
            public string Password { get; set; }
        }
    }
}
