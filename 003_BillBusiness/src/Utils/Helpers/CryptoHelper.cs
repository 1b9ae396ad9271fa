/*
 * Hashes UTF-8 strings with SHA-256 or SHA-512 through PCLCrypto and returns Base64 text. It also
 * encrypts a UTF-8 string with AES in CBC mode with PKCS7 padding, returning the ciphertext and
 * the random IV together in AESData, since decryption needs both.
 */
using System;
using System.Text;
using PCLCrypto;

namespace Bill.Business.Utils.Helpers
{
    public static class CryptoHelper
    {
        public static string SHA256(string original)
        {
            var alg = WinRTCrypto.HashAlgorithmProvider.OpenAlgorithm(HashAlgorithm.Sha256);

            byte[] data = Encoding.UTF8.GetBytes(original);

            var hashed = alg.HashData(data);

            return Convert.ToBase64String(hashed);
        }

        public static string SHA512(string original)
        {
            var alg = WinRTCrypto.HashAlgorithmProvider.OpenAlgorithm(HashAlgorithm.Sha512);

            byte[] data = Encoding.UTF8.GetBytes(original);

            byte[] hashed = alg.HashData(data);

            return Convert.ToBase64String(hashed);
        }

        /// <summary>
        /// The key must be Base64 text; invalid Base64 throws FormatException before any cipher
        /// work. Each call draws a new IV one AES block long, so the same input gives different
        /// ciphertext each time.
        /// </summary>
        public static AESData AES256(string originalUTF8String, string keyAsBase64String)
        {
            AESData encodedData = new AESData();

            // Handle key as base64 string
            byte[] keyMaterial = Convert.FromBase64String(keyAsBase64String);

            // Handle original Data
            byte[] data = Encoding.UTF8.GetBytes(originalUTF8String);

            // Instantiate AES algorithm to cypher
            ISymmetricKeyAlgorithmProvider alg = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);

            // Wrap key in AES traits
            ICryptographicKey symetricKey = alg.CreateSymmetricKey(keyMaterial);

            // Generate random init vector
            encodedData.Iv = WinRTCrypto.CryptographicBuffer.GenerateRandom(alg.BlockLength);

            // Encrypt data
            encodedData.Data = WinRTCrypto.CryptographicEngine.Encrypt(symetricKey, data, encodedData.Iv);

            return encodedData;
        }

        public class AESData
        {
            public byte[] Data { get; set; }
            public byte[] Iv { get; set; }
        }
    }
}
