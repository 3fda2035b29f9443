using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Encapsulates encrypted string PlayerPref set in/out.
/// </summary>
public class PlayerPrefManager : MonoBehaviour
{
	///<summary>
	///For encrypting the PlayerPref string.
	///</summary>
	private static readonly string PasswordHash = "PLACEHOLDER_PASSWORD";
	/// <summary>
	/// The salt and IV are converted as ASCII bytes. The IV must be 16 bytes to match Rijndael's
	/// default 128-bit block. Changing the password, salt or IV stops earlier stored values from
	/// decrypting to their text.
	/// </summary>
	private static readonly string SaltKey = "PLACEHOLDER_SALT";
	private static readonly string VIKey = "PLACEHOLDER_IV16";
	
	/// <summary>
	/// Sets a PlayerPref with encryption.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public void SetString(string key, string val)
	{
		PlayerPrefs.SetString (key, Encrypt(val));
	}
	
	/// <summary>
	/// Gets a PlayerPref with decryption.
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="key">Key.</param>
	public string GetString(string key)
	{
		// PlayerPrefs.GetString returns an empty string for a missing key. That is passed through
		// so callers parse it as no value.
		string prev = PlayerPrefs.GetString(key);
		
		// No prior string should return an empty string without problem
		if(prev==string.Empty)
		{
			return string.Empty;
		}
		return Decrypt(prev);
	}
	
	/// <summary>
	/// Encrypts a string.
	/// </summary>
	/// <returns>The encrypted text.</returns>
	/// <param name="plainText">Plain text.</param>
	public string Encrypt(string plainText)
	{
		// Zero padding fills the last block with zero bytes. A score like "57" is 2 bytes, becomes
		// one 16-byte block, and is stored as 24 Base64 characters.
		var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
        // The same password and salt always derive the same 32-byte key, so Encrypt and Decrypt
        // agree without storing it.
        var keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
        var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
        var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));

        using (var memoryStream = new MemoryStream())
        {
	        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
	        {
	            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
	            // FlushFinalBlock must run before ToArray, or the padded final block is missing
	            // from the output.
	            cryptoStream.FlushFinalBlock();
	            var cipherTextBytes = memoryStream.ToArray();
	            cryptoStream.Close();
                memoryStream.Close();
	            return Convert.ToBase64String(cipherTextBytes);
	        }
        }
    }
  
	/// <summary>
	/// Decrypts a string.
	/// </summary>
	/// <returns>The decrypted text.</returns>
	/// <param name="encryptedText">Encrypted text.</param>
	public string Decrypt(string encryptedText)
	{
		// Only malformed Base64 is caught and turned into an empty string. Other exceptions reach
		// the caller.
		try
		{
			var encryptedTextBytes = Convert.FromBase64String(encryptedText);
			var keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
			// No padding removal is done here because Encrypt pads with zeros. Those zeros are
			// trimmed from the text at the end instead.
			var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };
			var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
			var memoryStream = new MemoryStream(encryptedTextBytes);
			var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
			// The ciphertext length is never smaller than the plaintext, so this buffer can hold
			// the whole result.
			var plainTextBytes = new byte[encryptedTextBytes.Length];
			var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
			memoryStream.Close();
			cryptoStream.Close();
			// Trailing NUL characters are stripped, so a value that genuinely ended in NUL would
			// lose them too.
			return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
		}
		catch(FormatException)
		{
			return string.Empty;
		}
	}
}
