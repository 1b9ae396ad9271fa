// Stand-in for the PCLCrypto package (WinRTCrypto.HashAlgorithmProvider, SymmetricKeyAlgorithmProvider,
// CryptographicBuffer and CryptographicEngine, WinRTExtensions.OpenAlgorithm, ICryptographicKey):
// hands on to System.Security.Cryptography, so SHA-256, SHA-512 and AES-CBC with PKCS7 padding give
// what the standard algorithms give.
using System;
using System.Security.Cryptography;

namespace PCLCrypto
{
    /// <summary>
    /// Only SHA-256 and SHA-512 exist in this stub, while the library's enum also names MD5, SHA-1
    /// and SHA-384.
    /// </summary>
    public enum HashAlgorithm
    {
        Sha256,
        Sha512
    }

    /// <summary>
    /// Only AES-CBC with PKCS7 padding exists in this stub, while the library also offers other AES
    /// modes and other ciphers.
    /// </summary>
    public enum SymmetricAlgorithm
    {
        AesCbcPkcs7
    }

    public interface IHashAlgorithmProvider
    {
        byte[] HashData(byte[] data);
    }

    public interface IHashAlgorithmProviderFactory
    {
        IHashAlgorithmProvider OpenAlgorithm(HashAlgorithm algorithm);
    }

    public interface ICryptographicKey
    {
    }

    public interface ISymmetricKeyAlgorithmProvider
    {
        int BlockLength { get; }

        ICryptographicKey CreateSymmetricKey(byte[] keyMaterial);
    }

    public interface ISymmetricKeyAlgorithmProviderFactory
    {
        ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm);
    }

    public interface ICryptographicBuffer
    {
        byte[] GenerateRandom(int length);
    }

    /// <summary>
    /// Only Encrypt is offered in this stub, while the library's engine also decrypts, signs and
    /// verifies signatures.
    /// </summary>
    public interface ICryptographicEngine
    {
        byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv);
    }

    public static class WinRTCrypto
    {
        public static IHashAlgorithmProviderFactory HashAlgorithmProvider { get; } = new HashAlgorithmProviderFactory();

        public static ISymmetricKeyAlgorithmProviderFactory SymmetricKeyAlgorithmProvider { get; } = new SymmetricKeyAlgorithmProviderFactory();

        public static ICryptographicBuffer CryptographicBuffer { get; } = new RandomBuffer();

        public static ICryptographicEngine CryptographicEngine { get; } = new Engine();

        sealed class HashAlgorithmProviderFactory : IHashAlgorithmProviderFactory
        {
            public IHashAlgorithmProvider OpenAlgorithm(HashAlgorithm algorithm) => new Sha2Provider(algorithm);
        }

        sealed class Sha2Provider : IHashAlgorithmProvider
        {
            readonly HashAlgorithm _algorithm;

            public Sha2Provider(HashAlgorithm algorithm) => _algorithm = algorithm;

            public byte[] HashData(byte[] data)
            {
                if (data == null)
                    throw new ArgumentNullException(nameof(data));
                switch (_algorithm)
                {
                    case HashAlgorithm.Sha256:
                        return SHA256.HashData(data);
                    case HashAlgorithm.Sha512:
                        return SHA512.HashData(data);
                    default:
                        throw new NotSupportedException(_algorithm.ToString());
                }
            }
        }

        sealed class SymmetricKeyAlgorithmProviderFactory : ISymmetricKeyAlgorithmProviderFactory
        {
            public ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm)
            {
                if (algorithm != SymmetricAlgorithm.AesCbcPkcs7)
                    throw new NotSupportedException(algorithm.ToString());
                return new AesCbcPkcs7Provider();
            }
        }

        sealed class AesCbcPkcs7Provider : ISymmetricKeyAlgorithmProvider
        {
            // AES works on 16-byte blocks whatever the key length.
            public int BlockLength => 16;

            public ICryptographicKey CreateSymmetricKey(byte[] keyMaterial)
            {
                if (keyMaterial == null)
                    throw new ArgumentNullException(nameof(keyMaterial));
                var aes = Aes.Create();
                aes.Key = keyMaterial; // throws CryptographicException unless 16, 24 or 32 bytes
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                return new AesKey(aes);
            }
        }

        sealed class AesKey : ICryptographicKey
        {
            public AesKey(Aes aes) => Aes = aes;

            public Aes Aes { get; }
        }

        sealed class RandomBuffer : ICryptographicBuffer
        {
            public byte[] GenerateRandom(int length) => RandomNumberGenerator.GetBytes(length);
        }

        sealed class Engine : ICryptographicEngine
        {
            public byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv)
            {
                if (!(key is AesKey aesKey))
                    throw new ArgumentException("not a key of this provider", nameof(key));
                if (data == null)
                    throw new ArgumentNullException(nameof(data));
                return aesKey.Aes.EncryptCbc(data, iv, PaddingMode.PKCS7);
            }
        }
    }

    public static class WinRTExtensions
    {
        public static ISymmetricKeyAlgorithmProvider OpenAlgorithm(this ISymmetricKeyAlgorithmProviderFactory factory, SymmetricAlgorithm algorithm)
        {
            if (factory == null)
                throw new ArgumentNullException(nameof(factory));
            return factory.OpenAlgorithm(algorithm);
        }
    }
}
