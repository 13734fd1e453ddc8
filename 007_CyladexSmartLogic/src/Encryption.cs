/*
 * Encrypts and decrypts byte data with AES-256 in CBC mode with PKCS7 padding, authenticated by
 * HMAC-SHA256. The output is Base64 of [payload][16-byte IV][ciphertext][32-byte tag]. The tag
 * covers everything before it. Decryption checks the tag before decrypting anything and returns
 * null on a short or altered message. The public wrappers always use the class's two 32-byte key
 * arrays and no payload.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Cyladex.SmartLogic
{
    class Encryption
    {
        // Preconfigured Encryption Parameters
        private static readonly RandomNumberGenerator Random = RandomNumberGenerator.Create();
        /// <summary>
        /// Both arrays are 32 bytes so they pass the KeyBitSize / 8 length checks. A message
        /// decrypts only with the same pair that encrypted it.
        /// </summary>
        private static readonly byte[] cryptKey = new byte[32];
        private static readonly byte[] authKey = new byte[32];
        /// <summary>
        /// 128 bits gives the 16-byte IV length that SimpleDecrypt uses to locate the IV.
        /// </summary>
        private static readonly int BlockBitSize = 128;
        private static readonly int KeyBitSize = 256;

        /// <summary>
        /// Enrcypts a message with the pre-configured algorithm and algorithm keys.
        /// </summary>
        /// <param name="secretMessage">The secret message.</param>
        /// <param name="cryptKey">The crypt key.</param>
        /// <param name="authKey">The auth key.</param>
        /// <param name="nonSecretPayload">The non secret payload.</param>
        /// <returns>
        /// Encrypted Message
        /// </returns>
        private static string SimpleEncrypt(MemoryStream secretMessage, byte[] cryptKey, byte[] authKey, byte[] nonSecretPayload = null)
        {
            // KeyBitSize / 8 is 32, so only 32-byte keys are accepted.
            if (cryptKey == null || cryptKey.Length != KeyBitSize / 8)
            {
                throw new ArgumentException(String.Format("Key needs to be {0} bit!", KeyBitSize), "cryptKey");
            }

            if (authKey == null || authKey.Length != KeyBitSize / 8)
            {
                throw new ArgumentException(String.Format("Key needs to be {0} bit!", KeyBitSize), "authKey");
            }

            // A null payload becomes an empty array, so writing it adds zero bytes.
            nonSecretPayload = nonSecretPayload ?? new byte[] { };

            // non-secret payload optional

            using (var aesAlg = new AesManaged
            {
                KeySize = KeyBitSize,
                BlockSize = BlockBitSize,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            })
            {

                //Use random IV
                aesAlg.GenerateIV();
                // GenerateIV gives a new IV on each call, and it is stored in the output so
                // decryption can recover it.
                var iv = aesAlg.IV;

                using (var encryptor = aesAlg.CreateEncryptor(cryptKey, iv))
                using (var cipherStream = new MemoryStream())
                {
                    // Disposing the CryptoStream at the end of this block writes the final padded
                    // block. cipherStream is read only afterwards. For example, 20 plaintext bytes
                    // become 32 ciphertext bytes.
                    using (var cryptoStream = new CryptoStream(cipherStream, encryptor, CryptoStreamMode.Write))
                    using (var binaryWriter = new BinaryWriter(cryptoStream))
                    {
                        //Encrypt Data
                        binaryWriter.Write(secretMessage.ToArray());
                    }

                    var cipherText = cipherStream.ToArray();

                    //Assemble encrypted message and add authentication
                    using (var hmac = new HMACSHA256(authKey))
                    using (var encryptedStream = new MemoryStream())
                    {
                        using (var binaryWriter = new BinaryWriter(encryptedStream))
                        {
                            //Prepend non-secret payload if any
                            binaryWriter.Write(nonSecretPayload);
                            //Prepend IV
                            binaryWriter.Write(iv);
                            //Write Ciphertext   
                            binaryWriter.Write(cipherText);
                            // Flush before hashing so encryptedStream holds the payload, IV and
                            // ciphertext. The tag written next is not part of its own hash.
                            binaryWriter.Flush();

                            //Authenticate all data
                            var tag = hmac.ComputeHash(encryptedStream.ToArray());

                            //Postpend tag
                            binaryWriter.Write(tag);
                        }

                        // For example, with no payload: 16 IV + 32 ciphertext + 32 tag = 80 bytes,
                        // which is 108 Base64 characters.
                        return Convert.ToBase64String(encryptedStream.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// nonSecretPayloadLength must equal the payload length used when encrypting, because it
        /// positions both the IV and the ciphertext.
        /// </summary>
        private static byte[] SimpleDecrypt(string encryptedMessage, byte[] cryptKey,
                       byte[] authKey,
                       int nonSecretPayloadLength = 0)
        {

            if (cryptKey == null || cryptKey.Length != KeyBitSize / 8)
            {
                throw new ArgumentException(String.Format("CryptKey needs to be {0} bit!", KeyBitSize), "cryptKey");
            }

            if (authKey == null || authKey.Length != KeyBitSize / 8)
            {
                throw new ArgumentException(String.Format("AuthKey needs to be {0} bit!", KeyBitSize), "authKey");
            }

            // Null or blank input is rejected. Text that is not valid Base64 throws
            // FormatException from Convert.
            if (string.IsNullOrWhiteSpace(encryptedMessage))
            {
                throw new ArgumentException("Encrypted Message Required!", "encryptedMessage");
            }

            var cipherText = Convert.FromBase64String(encryptedMessage);
            using (var hmac = new HMACSHA256(authKey))
            {
                // HashSize is 256 bits, so the tag is 32 bytes.
                var sentTag = new byte[hmac.HashSize / 8];
                var ivLength = (BlockBitSize / 8);

                // With no payload, anything under 32 + 16 = 48 bytes returns null instead of
                // throwing.
                if (cipherText.Length < sentTag.Length + nonSecretPayloadLength + ivLength)
                    return null;

                //Calculate Tag
                var calcTag = hmac.ComputeHash(cipherText, 0, cipherText.Length - sentTag.Length);

                //Grab Sent Tag
                Array.Copy(cipherText, cipherText.Length - sentTag.Length, sentTag, 0, sentTag.Length);

                //Compare Tag with constant time comparison
                var compare = true;

                //if message doesn't authenticate return null
                for (var i = 0; i < sentTag.Length; i++)
                {
                    // Every byte is compared with no early exit, so the time taken does not depend
                    // on where a mismatch occurs.
                    compare &= sentTag[i] == calcTag[i];
                }

                if (!compare)
                {
                    return null;
                }

                using (var aesAlg = new AesManaged
                {
                    KeySize = KeyBitSize,
                    BlockSize = BlockBitSize,
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7
                })
                {

                    //Grab IV from message
                    var iv = new byte[ivLength];
                    // The IV sits directly after the payload.
                    Array.Copy(cipherText, nonSecretPayloadLength, iv, 0, iv.Length);

                    // The ciphertext length is the total minus payload, IV and tag; for example,
                    // 80 bytes leave 80 - 16 - 32 = 32.
                    using (var decryptor = aesAlg.CreateDecryptor(cryptKey, iv))
                    using (var plainTextStream = new MemoryStream())
                    {
                        // Disposing this stream removes the PKCS7 padding. Bad padding throws
                        // CryptographicException at that point.
                        using (var decrypterStream = new CryptoStream(plainTextStream, decryptor, CryptoStreamMode.Write))
                        using (var binaryWriter = new BinaryWriter(decrypterStream))
                        {
                            //Decrypt Cipher Text from Message
                            binaryWriter.Write(
                              cipherText,
                              nonSecretPayloadLength + iv.Length,
                              cipherText.Length - nonSecretPayloadLength - iv.Length - sentTag.Length
                            );
                        }
                        //Return Plain Text
                        return plainTextStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// A payload length of 0 matches EncryptData, which writes no payload.
        /// </summary>
        public static byte[] DecryptData(string encrypted)
        {
            return SimpleDecrypt(encrypted, cryptKey, authKey);
        }

        /// <summary>
        /// Encrypts data with the preconfigured algoritm and crypt keys.
        /// </summary>
        /// <param name="ms">The plaintext to encripte</param>
        /// <returns>
        /// The cipher text
        /// </returns>
        internal static string EncryptData(MemoryStream ms)
        {
            // No payload is passed, so the output is IV, ciphertext and tag only.
            return SimpleEncrypt(ms, cryptKey, authKey);
        }
    }
}
