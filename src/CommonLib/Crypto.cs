/*
 * Encrypts a string to Base64 with Rijndael, using a 128-bit key and block, PKCS7 padding and CBC
 * mode, and decrypts such text back. CBC is the RijndaelManaged default when encrypting and is set
 * explicitly when decrypting. Each call builds its own transform, so decryption needs the same key
 * and IV used to encrypt.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System;

namespace CommonLib
{
	public class Crypto
	{
		/// <summary>
		/// With both sizes at 128 bits, the key and IV given to CreateEncryptor or CreateDecryptor
		/// must each be 16 bytes.
		/// </summary>
		private static readonly int KEY_SIZE = 128;
		private static readonly int BLOCK_SIZE = 128;

		public static string EncryptRJ(byte[] prm_key, byte[] prm_iv, string prm_text_to_encrypt)
		{
			RijndaelManaged rijndaelManaged = new RijndaelManaged ();
			rijndaelManaged.Padding = PaddingMode.PKCS7;
			rijndaelManaged.KeySize = KEY_SIZE;
			rijndaelManaged.BlockSize = BLOCK_SIZE;
			byte[] encrypted;

			ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(prm_key, prm_iv);

			MemoryStream encStream = new MemoryStream();
			CryptoStream cs = new CryptoStream(encStream, encryptor, CryptoStreamMode.Write);

			// Trailing NUL characters are removed before encoding, so "abc" and "abc\0\0" yield
			// the same ciphertext.
			string str = prm_text_to_encrypt.TrimEnd( new char[] {'\0'} );
			byte[] encBuf = UTF8Encoding.UTF8.GetBytes(str);
			cs.Write(encBuf, 0, encBuf.Length);
			cs.FlushFinalBlock();

			encrypted = encStream.ToArray();

			// 暗号化された内容を文字列に変換して返します。
			return Convert.ToBase64String(encrypted);
		}

		public static string DecryptRJ(byte[] prm_key, byte[] prm_iv, string prm_text_to_decrypt)
		{
			//暗号化されたテキストをBase64からバイナリに変換
			string base64_encrypted = prm_text_to_decrypt;
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			rijndaelManaged.Padding = PaddingMode.PKCS7;
			rijndaelManaged.Mode = CipherMode.CBC;
			rijndaelManaged.KeySize = KEY_SIZE;
			rijndaelManaged.BlockSize = BLOCK_SIZE;

			ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(prm_key, prm_iv);

			// 文字列をデコードして、バイト配列に変換します。
			byte[] encrypted;

			try
			{
				encrypted = System.Convert.FromBase64String(base64_encrypted) ;
			}
			catch ( FormatException e )
			{
				Debug.Log ( string.Empty + e );
				return string.Empty;
			}

			// PKCS7 makes the ciphertext 1 to 16 bytes longer than the plaintext, and the buffer
			// is sized to the ciphertext, so unread bytes stay zero. For example, 5 text bytes in
			// 16 cipher bytes decode with 11 trailing NULs, which EncryptRJ strips if the string
			// is encrypted again.
			byte[] byteBuffer = new byte[encrypted.Length];

			MemoryStream ms = new MemoryStream(encrypted);
			CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
			// One Read may return only part of the text; read until the stream ends.
			cs.ReadAtLeast(byteBuffer, byteBuffer.Length, false);

			//復号した文字列をStringオブジェクトに変換
			return UTF8Encoding.UTF8.GetString (byteBuffer);
		}

    }
}
