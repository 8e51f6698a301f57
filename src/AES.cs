/*
 * Encrypts text with AES-CBC under a 32-byte key made by hashing the key string with SHA-256.
 * Encrypt picks a random 16-byte IV and returns Base64 of the IV followed by the ciphertext.
 * Decrypt splits that back apart, so only strings made by Encrypt with the same key string decode.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class AES
{
	#region Public Function
	public static string Encrypt(string tText, string tKey)
	{
		using (Aes tAes = Create(tKey))
		{
			byte[] tIV = RandomNumberGenerator.GetBytes(16);
			byte[] tCipher = tAes.EncryptCbc(Encoding.UTF8.GetBytes(tText), tIV);
			byte[] tResult = new byte[tIV.Length + tCipher.Length];
			tIV.CopyTo(tResult, 0);
			tCipher.CopyTo(tResult, tIV.Length);
			return Convert.ToBase64String(tResult);
		}
	}

	public static string Decrypt(string tBase64, string tKey)
	{
		byte[] tData = Convert.FromBase64String(tBase64);
		using (Aes tAes = Create(tKey))
		{
			// The first 16 bytes are the IV that Encrypt put in front; the rest is the ciphertext.
			byte[] tPlain = tAes.DecryptCbc(tData.AsSpan(16), tData.AsSpan(0, 16));
			return Encoding.UTF8.GetString(tPlain);
		}
	}
	#endregion Public Function

	static Aes Create(string tKey)
	{
		Aes tAes = Aes.Create();
		tAes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(tKey));
		return tAes;
	}
}
