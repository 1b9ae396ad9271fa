/*
 * Hashes UTF-8 text with SHA-256 or SHA-512 and returns the digest as Base64. Also encrypts UTF-8
 * text with AES in CBC mode with PKCS7 padding under a Base64-encoded key, returning the
 * ciphertext and the random IV together.
 */
using System;
using System.Text;
using PCLCrypto;

namespace Bill.Utils.Helpers
{
    public static class CryptoHelper
    {
        public static string SHA256(string original)
        {
            var toHash = Encoding.UTF8.GetBytes(original);

            var hash = WinRTCrypto.HashAlgorithmProvider
                .OpenAlgorithm(HashAlgorithm.Sha256)
                .HashData(toHash);

            // A 32-byte SHA-256 digest encodes to 44 Base64 characters, and a 64-byte SHA-512
            // digest encodes to 88.
            return Convert.ToBase64String(hash);
        }

        public static string SHA512(string original)
        {
            var strToHash = Encoding.UTF8.GetBytes(original);
            var hash = WinRTCrypto.HashAlgorithmProvider
                .OpenAlgorithm(HashAlgorithm.Sha512)
                .HashData(strToHash);

            return Convert.ToBase64String(hash);
        }

        public static AESData AES256(string originalUTF8String, string keyAsBase64String)
        {
            var result = new AESData();

            // Throws FormatException if the key text is not valid Base64; the decoded byte length
            // selects the AES key size.
            var keyBuffer = Convert.FromBase64String(keyAsBase64String);
            var inputToCipher = Encoding.UTF8.GetBytes(originalUTF8String);

            var algo = WinRTExtensions.OpenAlgorithm(WinRTCrypto.SymmetricKeyAlgorithmProvider,
                SymmetricAlgorithm.AesCbcPkcs7);

            var key = algo.CreateSymmetricKey(keyBuffer);

            // A fresh one-block IV per call makes equal plaintexts encrypt differently; decryption
            // needs this same IV, so callers must keep it alongside Data.
            result.Iv = WinRTCrypto.CryptographicBuffer.GenerateRandom(algo.BlockLength);
            result.Data = WinRTCrypto.CryptographicEngine.Encrypt(key, inputToCipher, result.Iv);

            return result;
        }

        public class AESData
        {
            public byte[] Data { get; set; }
            public byte[] Iv { get; set; }
        }
    }
}
