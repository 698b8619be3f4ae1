using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-CBC with PKCS7 padding over Base64 text, for the "rhp:" packets. The key is the UTF-8 of
/// key cut or zero-padded to 32 bytes, the IV the UTF-8 of iv cut or zero-padded to 16 bytes.
/// Plain .NET only: the game server stand-in links this file too.
/// </summary>
public class AESCipher
{
	public const int KEY_SIZE = 32;
	public const int IV_SIZE = 16;

	byte[] m_key;
	byte[] m_iv;

	public AESCipher(string key, string iv)
	{
		m_key = Fit(key, KEY_SIZE);
		m_iv = Fit(iv, IV_SIZE);
	}

	static byte[] Fit(string text, int size)
	{
		byte[] bytes = new byte[size];
		byte[] src = Encoding.UTF8.GetBytes(text ?? string.Empty);
		Array.Copy(src, bytes, Math.Min(src.Length, size));
		return bytes;
	}

	Aes Create()
	{
		Aes aes = Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = m_key;
		aes.IV = m_iv;
		return aes;
	}

	/// <summary>
	/// UTF-8 text in, Base64 out.
	/// </summary>
	public string Encrypt(string text)
	{
		byte[] plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
		using (Aes aes = Create())
		using (ICryptoTransform enc = aes.CreateEncryptor()) {
			return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
		}
	}

	/// <summary>
	/// Base64 in, UTF-8 text out. Throws on text that is not Base64 or not made with this key.
	/// </summary>
	public string Decrypt(string text)
	{
		byte[] cipher = Convert.FromBase64String((text ?? string.Empty).Trim());
		using (Aes aes = Create())
		using (ICryptoTransform dec = aes.CreateDecryptor()) {
			return Encoding.UTF8.GetString(dec.TransformFinalBlock(cipher, 0, cipher.Length));
		}
	}
}
