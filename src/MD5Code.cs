using System;
using System.Security.Cryptography;
using System.Text;

// Encodes saved records so that they are not plain text in PlayerPrefs: the bytes are mixed with the
// MD5 hash of a fixed key and written as Base64. Decode gives back what Encode took.
public class MD5Code {
	private static readonly byte[] key = MD5.HashData(Encoding.UTF8.GetBytes("MD5Code"));

	public static string Encode(string text) {
		return Convert.ToBase64String(Mix(Encoding.UTF8.GetBytes(text)));
	}

	public static string Decode(string code) {
		return Encoding.UTF8.GetString(Mix(Convert.FromBase64String(code)));
	}

	private static byte[] Mix(byte[] data) {
		for (int i = 0; i < data.Length; i++) {
			data[i] ^= key[i % key.Length];
		}
		return data;
	}
}
