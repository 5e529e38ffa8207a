/*
 * Reversibly encrypts short configuration secrets with a passphrase read from the local machine
 * registry. EncryptKeyConfig and DecryptKeyConfig each read that passphrase, using a built-in
 * constant when the value is absent, and pass the text to a Rijndael helper pair. The helpers
 * derive a 128-bit key from the passphrase with a fixed salt, hash, iteration count and IV. The
 * ciphertext is wrapped in two Base64 layers with a UTF-16 step between them, and both public
 * methods swallow every error. ToSecureString and ToInsecureString convert between plain strings
 * and SecureString at either end.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security;

namespace Altavia.Utility.Fwk.Common.Security
{
	public static class Encrip
	{
		#region Constantes

		/// <summary>
		/// Registry branch under HKEY_LOCAL_MACHINE and the value name that holds the passphrase;
		/// encryption and decryption read the same pair, so both sides only agree when they run
		/// with the same registry contents.
		/// </summary>
		private const string RAMA_REGISTRY = @"SOFTWARE\TELECOM INTERNET\UTOPIA\";
		private const string CLAVE_REGISTRY = "ClaveEncriptMatrix";
		/// <summary>
		/// Passphrase used whenever the registry branch or value is missing; data encrypted with it
		/// can only be decrypted where the value is also missing.
		/// </summary>
		private const string CLAVE_REGISTRY_DEFAULT = "DEFAULT_KEY_PLACEHOLDER";

		#endregion

		#region Metodos Publicos

		/// <summary>
		/// Desencripta un dato codificado
		/// </summary>
		/// <param name="encryptedData"> dato codificado </param>
		/// <returns> dato desencriptado </returns>
		public static SecureString DecryptKeyConfig(string encryptedData)
		{
			try
			{
				string passRegistry;
				object passObject;
				// OpenSubKey returns null for a missing branch, and the null-conditional call then
				// leaves passObject null, so a missing branch falls through to the default
				// passphrase instead of throwing.
				using (RegistryKey rama = Registry.LocalMachine.OpenSubKey(RAMA_REGISTRY, RegistryKeyPermissionCheck.ReadSubTree))
				{
					passObject = rama?.GetValue(CLAVE_REGISTRY);
				}

				if (passObject != null)
				{
					passRegistry = passObject.ToString();
				}
				else
				{
					passRegistry = CLAVE_REGISTRY_DEFAULT;
				}

				// Undoes EncryptKeyConfig's layers in reverse order: outer Base64 to bytes, bytes
				// read as UTF-16 text (which is itself the inner Base64), then Rijndael
				// decryption, then a SecureString. For example, an outer value that decodes to 8
				// bytes yields the 4-character inner string.
				return ToSecureString(DesencriptarRijndael(Encoding.Unicode.GetString(Convert.FromBase64String(encryptedData)), passRegistry));
			}
			catch
			{
				// Any failure returns an empty SecureString rather than throwing. This covers
				// malformed Base64, a wrong passphrase and bad padding. Callers cannot tell an
				// error from an encrypted empty value.
				return new SecureString();
			}
		}

		/// <summary>
		/// Obtiene a partir de un un dato desencriptado un dato codificado 
		/// </summary>
		/// <param name="input"> dato desencriptado a codificar </param>
		/// <returns>dato codificado</returns>
		public static string EncryptKeyConfig(SecureString input)
		{
			try
			{
				string passRegistry;
				object passObject;
				// Reads the passphrase exactly as DecryptKeyConfig does; any change to the lookup
				// or the fallback must be made in both methods, or existing values stop
				// decrypting.
				using (RegistryKey rama = Registry.LocalMachine.OpenSubKey(RAMA_REGISTRY, RegistryKeyPermissionCheck.ReadSubTree))
				{
					passObject = rama?.GetValue(CLAVE_REGISTRY);
				}

				if (passObject != null)
				{
					passRegistry = passObject.ToString();
				}
				else
				{
					passRegistry = CLAVE_REGISTRY_DEFAULT;
				}

				// The Rijndael result is already Base64. It is encoded again as UTF-16 bytes and
				// Base64-encoded a second time, so a 4-character inner string becomes 8 bytes and
				// then a 12-character result.
				return Convert.ToBase64String(Encoding.Unicode.GetBytes(EncriptarRijndael(ToInsecureString(input), passRegistry)));
			}
			catch
			{
				// Every error, including a null input, returns an empty string.
				return string.Empty;

			}

		}

		/// <summary>
		/// Obtiene a partir de un texto seguro el texto plano
		/// </summary>
		/// <param name="input">texto seguro</param>
		/// <returns>texto plano</returns>
		public static String ToInsecureString(SecureString input)
		{
			String returnValue = string.Empty;
			// Copies the secure contents into an unmanaged BSTR so they can be read into a managed
			// string.
			IntPtr ptr = Marshal.SecureStringToBSTR(input);
			try
			{
				returnValue = Marshal.PtrToStringBSTR(ptr);
			}
			finally
			{
				// The finally block runs even if the read throws, so the unmanaged copy is always
				// zeroed and freed. The returned managed string still holds the plain text.
				Marshal.ZeroFreeBSTR(ptr);
			}
			return returnValue;
		}

		/// <summary>
		/// Obtiene a partir del texto plano un texto seguro
		/// </summary>
		/// <param name="input">texto plano</param>
		/// <returns>texto seguro</returns>
		public static SecureString ToSecureString(String input)
		{
			// Appends the characters one by one. An empty input yields an empty SecureString,
			// which Login uses to clear the password.
			SecureString returnValue = new SecureString();
			foreach (var c in input)
			{
				returnValue.AppendChar(c);
			}
			// Once read-only, any later AppendChar on the returned value throws.
			returnValue.MakeReadOnly();
			return returnValue;
		}

		#endregion  

		#region Métodos Privados

		/// <summary>
		/// Encripta un dato usando el algoritmo Rijndael
		/// </summary>
		/// <param name="texto"> dato desencriptado una dejarlo encriptado</param>
		/// <param name="passbase">frase semilla para hacer más seguro el algoritmo</param>
		/// <returns>dato encriptado</returns>
		private static string EncriptarRijndael(string texto, string passbase)
		{
			// Salt, hash name, iteration count, IV and key size must match those in
			// DesencriptarRijndael exactly, or decryption fails or yields garbage.
			return Encriptar(texto, passbase, "SALT_PLACEHOLDER", "MD5", 1, "@1B2c3D4e5F6g7H8", 128);
		}

		/// <summary>
		/// Encripta un dato usando el algoritmo Rijndael
		/// </summary>
		/// <param name="textoQueEncriptaremos"> dato desencriptado </param>
		/// <param name="passBase">frase semilla para hacer más seguro el algoritmo</param>
		/// <param name="saltValue">dato para hacer más seguro el algoritmo</param>
		/// <param name="hashAlgorithm">algoritmo de cifrado</param>
		/// <param name="passwordIterations">número de iteraciones que realizará el algoritmo sobre el dato</param>
		/// <param name="initVector">dato que se utliza en el proceso de cifrado</param>
		/// <param name="keySize">tamaño de la clave</param>
		/// <returns>dato encriptado</returns>
		private static String Encriptar(String textoQueEncriptaremos, String passBase, String saltValue,
										String hashAlgorithm, int passwordIterations, String initVector, int keySize)
		{
			// The IV and salt are taken as ASCII bytes. The plaintext is taken as UTF-8, matching
			// the UTF-8 decode in Desencriptar.
			var initVectorBytes = Encoding.ASCII.GetBytes(initVector);
			var saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
			var plaintextBytes = Encoding.UTF8.GetBytes(textoQueEncriptaremos);
			// PasswordDeriveBytes derives the key from the passphrase and salt with the named hash
			// and iteration count. With keySize 128 it asks for 128 / 8 = 16 bytes, a 128-bit key.
			var password = new PasswordDeriveBytes(passBase, saltValueBytes, hashAlgorithm, passwordIterations);
			var keyBytes = password.GetBytes(keySize / 8);
			// CBC mode with RijndaelManaged's default 128-bit block and PKCS7 padding, so the IV
			// bytes must form one 16-byte block.
			var symmetricKey = new RijndaelManaged
			{
				Mode = CipherMode.CBC
			};
			var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
			var memoryStream = new MemoryStream();
			var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
			cryptoStream.Write(plaintextBytes, 0, plaintextBytes.Length);
			// FlushFinalBlock writes the last padded block. It must run before ToArray, or the
			// tail of the ciphertext is missing.
			cryptoStream.FlushFinalBlock();
			var cipherTextBytes = memoryStream.ToArray();
			memoryStream.Close();
			cryptoStream.Close();
			return Convert.ToBase64String(cipherTextBytes);
		}

		/// <summary>
		/// Desencripta un dato que fue encriptado con el algoritmo
		/// Rijndael
		/// </summary>
		/// <param name="texto"> DATO ENCRIPTADO </param>
		/// <param name="passbase">frase semilla para hacer más seguro el algoritmo</param>
		/// <returns>dato desencriptado </returns>
		private static string DesencriptarRijndael(string texto, string passbase)
		{
			// Same fixed parameters as EncriptarRijndael; the two calls must stay in step.
			return Desencriptar(texto, passbase, "SALT_PLACEHOLDER", "MD5", 1, "@1B2c3D4e5F6g7H8", 128);
		}

		/// <summary>
		/// Desencripta un dato que fue encriptado con el algoritmo
		/// Rijndael
		/// </summary>
		/// <param name="textoEncriptado"> DATO ENCRIPTADO </param>
		/// <param name="passBase">frase semilla para hacer más seguro el algoritmo</param>
		/// <param name="saltValue">dato para hacer más seguro el algoritmo</param>
		/// <param name="hashAlgorithm">algoritmo de cifrado</param>
		/// <param name="passwordIterations">número de iteraciones que realizará el algoritmo sobre el dato</param>
		/// <param name="initVector">dato que se utliza en el proceso de cifrado</param>
		/// <param name="keySize">tamaño de la clave</param>
		/// <returns>dato desencriptado </returns>
		private static String Desencriptar(String textoEncriptado, String passBase, String saltValue,
											 String hashAlgorithm, int passwordIterations, String initVector, int keySize)
		{
			var initVectorBytes = Encoding.ASCII.GetBytes(initVector);
			var saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
			var cipherTextBytes = Convert.FromBase64String(textoEncriptado);
			var password = new PasswordDeriveBytes(passBase, saltValueBytes, hashAlgorithm, passwordIterations);
			var keyBytes = password.GetBytes(keySize / 8);
			var symmetricKey = new RijndaelManaged
			{
				Mode = CipherMode.CBC
			};
			var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
			var memoryStream = new MemoryStream(cipherTextBytes);
			var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
			// Padded ciphertext is never shorter than the plaintext, so a buffer the size of the
			// ciphertext always has room for the result.
			var plainTextBytes = new byte[cipherTextBytes.Length];
			// A single Read into the buffer; the returned count excludes the removed padding and
			// bounds the decode below.
			var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
			memoryStream.Close();
			cryptoStream.Close();
			// Decodes only the bytes actually read, so the unused tail of the buffer is not
			// included in the text.
			return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
		}
		#endregion
	}
}
