using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Contracts.DTO.StudentCard;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Services.Interfaces;

namespace DB.Services.Impl
{
    /// <summary>
    /// RSA key pairs for the application servers; data for a server is encrypted with AES under a
    /// fresh key that is itself encrypted with the server's public RSA key. Student cards and
    /// backups, which any server must read, use AES under one key shared by all servers.
    /// </summary>
    public class CryptoService : ICryptoService
    {
        /// <summary>
        /// Starts everything Encrypt produces, so IsCrypted can tell it from plain data.
        /// </summary>
        private static readonly byte[] marker = Encoding.ASCII.GetBytes("DB-RSA-AES");

        private static readonly byte[] sharedKey = Rfc2898DeriveBytes.Pbkdf2(
            "school data shared key", Encoding.ASCII.GetBytes("school data salt"), 10000, HashAlgorithmName.SHA256, 32);

        public ISecurityKeyDao SecurityKeyDao { private get; set; }

        /// <summary>
        /// A new 2048-bit RSA pair, both halves as XML; the private half includes the public one.
        /// </summary>
        public void GenerateKey(SecurityKey key)
        {
            using (var rsa = RSA.Create(2048))
            {
                key.PublicKey = rsa.ToXmlString(false);
                key.PrivateKey = rsa.ToXmlString(true);
            }
        }

        public void Save(SecurityKey key)
        {
            SecurityKeyDao.Save(key);
        }

        /// <summary>
        /// For the server's public key: marker, length and bytes of the RSA-encrypted AES key, AES
        /// IV, AES cipher text.
        /// </summary>
        public byte[] Encrypt(byte[] data, long appServerId)
        {
            var securityKey = SecurityKeyDao.GetForAppServer(appServerId);
            using (var rsa = RSA.Create())
            using (var aes = Aes.Create())
            using (var result = new MemoryStream())
            using (var writer = new BinaryWriter(result))
            {
                rsa.FromXmlString(securityKey.PublicKey);
                var encryptedKey = rsa.Encrypt(aes.Key, RSAEncryptionPadding.OaepSHA1);
                writer.Write(marker);
                writer.Write(encryptedKey.Length);
                writer.Write(encryptedKey);
                writer.Write(aes.IV);
                writer.Write(aes.EncryptCbc(data, aes.IV));
                writer.Flush();
                return result.ToArray();
            }
        }

        /// <summary>
        /// Decrypts what Encrypt made for this database's owner, with the owner's private key.
        /// </summary>
        public byte[] Decrypt(byte[] data)
        {
            var securityKey = SecurityKeyDao.GetDbOwnerSecurityKey();
            using (var rsa = RSA.Create())
            using (var aes = Aes.Create())
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                rsa.FromXmlString(securityKey.PrivateKey);
                reader.ReadBytes(marker.Length);
                var encryptedKey = reader.ReadBytes(reader.ReadInt32());
                aes.Key = rsa.Decrypt(encryptedKey, RSAEncryptionPadding.OaepSHA1);
                var iv = reader.ReadBytes(aes.BlockSize / 8);
                var cipherText = reader.ReadBytes(data.Length - (int) reader.BaseStream.Position);
                return aes.DecryptCbc(cipherText, iv);
            }
        }

        public bool IsCrypted(byte[] bytes)
        {
            return bytes != null && bytes.Length >= marker.Length && bytes.Take(marker.Length).SequenceEqual(marker);
        }

        /// <summary>
        /// The card as XML, encrypted under the shared key: IV, then cipher text.
        /// </summary>
        public byte[] EncryptXmlStudentCard(XmlStudentCard xmlStudentCard)
        {
            using (var xml = new MemoryStream())
            using (var aes = CreateSharedAes())
            {
                new XmlSerializer(typeof (XmlStudentCard)).Serialize(xml, xmlStudentCard);
                return aes.IV.Concat(aes.EncryptCbc(xml.ToArray(), aes.IV)).ToArray();
            }
        }

        public XmlStudentCard DecryptXmlStudentCard(byte[] encryptedCard)
        {
            using (var aes = CreateSharedAes())
            {
                var ivLength = aes.BlockSize / 8;
                var xml = aes.DecryptCbc(encryptedCard.Skip(ivLength).ToArray(), encryptedCard.Take(ivLength).ToArray());
                using (var stream = new MemoryStream(xml))
                    return (XmlStudentCard) new XmlSerializer(typeof (XmlStudentCard)).Deserialize(stream);
            }
        }

        /// <summary>
        /// AES under the shared key. Encrypting writes a fresh IV to the stream first; decrypting
        /// reads it from where the stream stands.
        /// </summary>
        public CryptoStream GetCryptoStreamForBackup(Stream stream, bool forEncrypt)
        {
            var aes = CreateSharedAes();
            if (forEncrypt)
            {
                stream.Write(aes.IV, 0, aes.IV.Length);
                return new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write);
            }
            var iv = new byte[aes.BlockSize / 8];
            stream.ReadExactly(iv, 0, iv.Length);
            aes.IV = iv;
            return new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read);
        }

        private static Aes CreateSharedAes()
        {
            var aes = Aes.Create();
            aes.Key = sharedKey;
            return aes;
        }
    }
}
