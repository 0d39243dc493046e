/*
 * Encrypts a string into Base64 text and back using Rijndael in CBC mode, with the key derived
 * from a password and salt through PasswordDeriveBytes. Both static methods share the same
 * defaults for salt, hash name, iteration count, IV and key size, and Decrypt only recovers the
 * text when every one of these matches what Encrypt was called with. The text travels as UTF-8,
 * while the salt and IV strings are turned into bytes as ASCII.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class AESCryptography
{
	public AESCryptography()
	{
	}
	// PASSWORD HASHING INFORMATION
	// hashAlgorithm - Can be either "MD5" or "SHA1"
	// The iterations when hashing the password
	// keySize - Can be either 128, 192 or 256.  The lower the key, the faster the encryption/decryption.
	public static string Encrypt(string plainText, string password, string salt = "Kosher", string hashAlgorithm = "SHA1", int passwordIterations = 2, string initialVector = "OFRna73m*aze01xY", int keySize = 256)
	{
		// Null or empty input returns an empty string without touching the cipher, so Decrypt also
		// maps an empty string back to an empty string.
		if (string.IsNullOrEmpty(plainText))
			return string.Empty;

		// CreateEncryptor needs an IV exactly as long as the block size, which is 16 bytes by
		// default for RijndaelManaged, so the IV string must come out at that many ASCII bytes.
		byte[] initialVectorBytes = Encoding.ASCII.GetBytes(initialVector);
		byte[] saltValueBytes = Encoding.ASCII.GetBytes(salt);

		byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

		PasswordDeriveBytes derivedPassword = new PasswordDeriveBytes(password, saltValueBytes, hashAlgorithm, passwordIterations);
		// The key length in bytes is keySize / 8, so the default of 256 gives a 32-byte key.
		byte[] keyBytes = derivedPassword.GetBytes(keySize / 8);

		RijndaelManaged symmetricKey = new RijndaelManaged();
		symmetricKey.Mode = CipherMode.CBC;

		byte[] cipherTextBytes = null;

		using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initialVectorBytes))
		{
			using (MemoryStream memStream = new MemoryStream())
			{
				using (CryptoStream cryptoStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write))
				{
					cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
					// FlushFinalBlock writes the padded last block, so ToArray has to come after
					// it or the ciphertext would be cut short.
					cryptoStream.FlushFinalBlock();
					cipherTextBytes = memStream.ToArray();
					memStream.Close();
					cryptoStream.Close();
				}
			}
		}

		symmetricKey.Clear();
		return Convert.ToBase64String(cipherTextBytes);
	}

	//  PASSWORD HASHING INFORMATION
	//  hashAlgorithm - Can be either "MD5" or "SHA1"
	//  The iterations when hashing the password
	//  keySize - Can be either 128, 192 or 256.  The lower the key, the faster the encryption/decryption.
	public static string Decrypt(string cipherText, string password, string salt = "Kosher", string hashAlgorithm = "SHA1", int passwordIterations = 2, string initialVector = "OFRna73m*aze01xY", int keySize = 256)
	{
		if (string.IsNullOrEmpty(cipherText))
			return string.Empty;

		byte[] initialVectorBytes = Encoding.ASCII.GetBytes(initialVector);
		byte[] saltValueBytes = Encoding.ASCII.GetBytes(salt);

		// Text that is not valid Base64 throws here, before any key is derived.
		byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

		PasswordDeriveBytes derivedPassword = new PasswordDeriveBytes(password, saltValueBytes, hashAlgorithm, passwordIterations);
		byte[] keyBytes = derivedPassword.GetBytes(keySize / 8);

		RijndaelManaged symmetricKey = new RijndaelManaged();
		symmetricKey.Mode = CipherMode.CBC;

		// With padding, the plaintext is never longer than the ciphertext, so a buffer of the
		// ciphertext's length is always large enough.
		byte[] plainTextBytes = new byte[cipherTextBytes.Length];
		int byteCount = 0;

        using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initialVectorBytes))
		{
			using (MemoryStream memStream = new MemoryStream(cipherTextBytes))
			{
				using (CryptoStream cryptoStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read))
				{
					// Passing false lets the read stop at the end of the stream without throwing,
					// and byteCount holds the real plaintext length once the padding is removed.
					byteCount = cryptoStream.ReadAtLeast(plainTextBytes, plainTextBytes.Length, false);
					memStream.Close();
					cryptoStream.Close();
				}
			}
		}

		symmetricKey.Clear();
		// Only the first byteCount bytes are decoded, so the unused tail of the buffer is ignored.
		return Encoding.UTF8.GetString(plainTextBytes, 0, byteCount);
	}
}
