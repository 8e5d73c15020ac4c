using System;
using System.Text;
using System.Security.Cryptography;

namespace InfosRadarsAndroid.Helpers
{
	/// <summary>
	/// Information: hashing password helper. 
	/// </summary>
	public class PasswordHelper
	{
		public static bool ValidateSHA1HashData(string inputData, string hashData)
		{ 
			String hashOfInput = GetSHA1HashData(inputData);
			// The input hash already has no dashes and is lowercase, so these two steps do nothing
			// more.
			hashOfInput = hashOfInput.Replace("-", "");
			hashOfInput = hashOfInput.ToLower();
			
			// A culture-aware comparison that is case-sensitive, so the stored hash must be lowercase
			// hex to match.
			if (String.Compare(hashOfInput, hashData) == 0)
        		return true;
			
			return false;
		}

		/// <summary>
	    /// Gets the SHA1 hash data.
	    /// </summary>
	    /// <returns>The SHA1 hash data.</returns>
	    /// <param name="data">Data.</param>
		public static String GetSHA1HashData(String data)
		{
			SHA1 sha1Hasher = SHA1.Create();
			// Encoding.Default depends on the platform, so non-ASCII input can hash differently on
			// other systems.
			byte[] hashedDataBytes = sha1Hasher.ComputeHash(Encoding.Default.GetBytes(data));

			// The result is 40 lowercase hex characters, 2 for each of the 20 SHA-1 bytes.
			return BitConverter.ToString(hashedDataBytes).Replace("-", "").ToLower();
		}
	}
}
