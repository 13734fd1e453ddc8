using System;
using System.IO;
using System.Text;
using Cyladex.SmartLogic;
using Xunit;

namespace Tests.SmartLogic
{
    public class EncryptionTests
    {
        // Base64 of IV (16 bytes), AES-256-CBC ciphertext (16 here), HMAC-SHA256 tag (32).
        [Theory]
        [InlineData(0)]  // in the IV
        [InlineData(20)] // in the ciphertext
        [InlineData(63)] // in the tag
        public void AChangedByteMakesTheMessageUnreadable(int index)
        {
            byte[] plain = Encoding.UTF8.GetBytes("<CTC />");
            byte[] message = Convert.FromBase64String(Encryption.EncryptData(new MemoryStream(plain)));
            Assert.Equal(64, message.Length);
            Assert.Equal(plain, Encryption.DecryptData(Convert.ToBase64String(message)));

            message[index] ^= 1;
            Assert.Null(Encryption.DecryptData(Convert.ToBase64String(message)));
        }
    }
}
