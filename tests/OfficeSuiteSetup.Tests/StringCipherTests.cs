/*
 * Checks that StringCipher gives the text back under the same passphrase, makes a different
 * ciphertext on each call, and does not give the text back under another passphrase.
 */
using System.Security.Cryptography;
using MiraLor.Utils;
using Xunit;

namespace OfficeSuiteSetup.Tests
{
    public class StringCipherTests
    {
        [Fact]
        public void DecryptGivesBackWhatEncryptMadeOnlyWithTheSamePassphrase()
        {
            var cipherText = StringCipher.Encrypt("sign-on token", "passphrase");

            Assert.Equal("sign-on token", StringCipher.Decrypt(cipherText, "passphrase"));
            // Encrypting the same text twice must give two different ciphertexts, so a repeated
            // ciphertext fails the test.
            Assert.NotEqual(cipherText, StringCipher.Encrypt("sign-on token", "passphrase"));
            string wrong;
            // A wrong passphrase may throw or return other text. The throw is turned into null, so
            // both outcomes pass.
            try
            {
                wrong = StringCipher.Decrypt(cipherText, "other passphrase");
            }
            catch (CryptographicException)
            {
                wrong = null;
            }

            Assert.NotEqual("sign-on token", wrong);
        }
    }
}
