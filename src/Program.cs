using Newtonsoft.Json;
using System;
using System.Web;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

namespace TEST
{
    class Program
    {
        static void Main(string[] args)
        {
            string str = @"{
                    'accountId':'accountTest',
                    'errorCode':0
                  }";

            // Round-tripping through a dictionary turns the single-quoted, multi-line literal into
            // compact standard JSON, and that string is what gets encrypted.
            var dictionary = JsonConvert.DeserializeObject<Dictionary<dynamic, dynamic>>(str);
            var parameters = JsonConvert.SerializeObject(dictionary);
            Console.WriteLine("Original Text: {0}", parameters);
            int keySize = 256;

            var sValue = GenerateKey(keySize);

            //create an iv and key value, this should be derived from the sValue with some interesting math
            //in our case we're just going to split it,
            var iv = Encoding.UTF8.GetString(Convert.FromBase64String(sValue)).Split(',')[0];
            iv = "AAAAAAAAAAAAAAAAAAAAAA==";
            Console.WriteLine("iv '{0}'", iv);
            var key = Encoding.UTF8.GetString(Convert.FromBase64String(sValue)).Split(',')[1];
            key = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=";
            Console.WriteLine("key '{0}'", key);

            //create a string to be encrypted and show it to the world
            var encryptedString = Encrypt(parameters, iv, key, keySize);
            Console.WriteLine("Encrypted Text1: {0}", encryptedString);
            // Base64 can contain '+', '/' and '=', which are reserved in URLs; this form is for
            // links only, and decryption below uses the unencoded string.
            var encrypted = HttpUtility.UrlEncode(encryptedString);
            Console.WriteLine("UrlEncode Text: {0}", encrypted);

            //decrypt it
            var decryptedString = Decrypt(encryptedString, iv, key, keySize);
            Console.WriteLine("Decrypted Text: {0}", decryptedString);
            Console.Read();

        }

        private static string GenerateKey(int iKeySize)
        {
            //generate an initialization vector (IV) and a Key
            var rijndael = new RijndaelManaged();
            rijndael.KeySize = iKeySize;
            rijndael.BlockSize = 128;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;

            //generate an IV
            rijndael.GenerateIV();
            var iv = Convert.ToBase64String(rijndael.IV);

            //generate a key
            rijndael.GenerateKey();
            var key = Convert.ToBase64String(rijndael.Key);

            string sValue = string.Format("{0},{1}", iv, key);
            // Base64 output never contains a comma, so joining IV and key with one lets Main
            // recover both parts with Split(',').
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sValue));
        }

        private static string Encrypt(string iPlainStr, string iIv, string iKey, int iKeySize)
        {
            var rijndael = new RijndaelManaged();
            rijndael.KeySize = iKeySize;
            rijndael.BlockSize = 128;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;

            //get an IV
            rijndael.IV = Convert.FromBase64String(iIv);

            //get a key
            rijndael.Key = Convert.FromBase64String(iKey);

            //setup to encrypt the provided plain text
            var plainBytes = Encoding.UTF8.GetBytes(iPlainStr);

            //Encrypt it 
            var encryptor = rijndael.CreateEncryptor();
            // PKCS7 always adds 1 to 16 bytes of padding, so 40 plaintext bytes become 48
            // ciphertext bytes, and an exact 48 becomes 64.
            var encryptBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
            return Convert.ToBase64String(encryptBytes);
        }


        private static string Decrypt(string iEncryptedText, string iIv, string iKey, int iKeySize)
        {
            var rijndael = new RijndaelManaged();
            rijndael.KeySize = iKeySize;
            rijndael.BlockSize = 128;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;

            //add the IV
            rijndael.IV = Convert.FromBase64String(iIv);

            //get and add the key
            rijndael.Key = Convert.FromBase64String(iKey);

            //note only changing the method call on the encryptor
            var decryptor = rijndael.CreateDecryptor();
            // Expects plain Base64. A URL-decoded '+' that arrived as a space would make this
            // throw.
            var cipherText = Convert.FromBase64CharArray(iEncryptedText.ToCharArray(), 0, iEncryptedText.Length);
            // A wrong key or IV, or altered ciphertext, usually fails the padding check here and
            // throws CryptographicException.
            return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherText, 0, cipherText.Length));
        }
    }
}
