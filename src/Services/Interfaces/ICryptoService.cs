/*
 * Declares key generation and storage, encryption tied to an application server id, decryption,
 * encrypted-data detection, and student card encryption.
 */
using System.IO;
using System.Security.Cryptography;
using Contracts.DTO.StudentCard;
using DB.Objects;

namespace DB.Services.Interfaces
{
	public interface ICryptoService
	{
		void GenerateKey(SecurityKey key);

	    void Save(SecurityKey key);

        byte[] Encrypt(byte[] data, long appServerId);

		byte[] Decrypt(byte[] data);

		bool IsCrypted(byte[] bytes);

		byte[] EncryptXmlStudentCard(XmlStudentCard xmlStudentCard);

		XmlStudentCard DecryptXmlStudentCard(byte[] encryptedCard);

		/// <summary>
		/// The flag selects whether the returned stream encrypts or decrypts the given backup
		/// stream.
		/// </summary>
		CryptoStream GetCryptoStreamForBackup(Stream stream, bool forEncrypt);
	}
}
