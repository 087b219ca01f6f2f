/*
 * Round-trip tests for the static DorvitecDecEncryption and for EncryptNew instances. They also
 * check that changing the shared key changes the output, and that different EncryptNew keys give
 * different text.
 */
using System.Security.Cryptography;
using Xunit;
namespace Dorvitec.Security.Tests
{
    /// <summary>
    /// DorvitecDecEncryption 的金鑰是靜態的: 呼叫它的測試都放在這一個類別, 才不會並行執行.
    /// </summary>
    public class EncryptionTests
    {
        /// <summary>
        /// Mixes ASCII and Chinese characters, so the round trips cover text that is not plain
        /// ASCII.
        /// </summary>
        private const string Text = "Hello, World! 你好世界";
        /// <summary>
        /// The test that changes the shared key sets it back to these arrays afterwards.
        /// </summary>
        private static readonly byte[] DefaultKey = { 1, 2, 3, 4, 5, 6, 7, 8 };
        private static readonly byte[] DefaultVI = { 8, 7, 6, 5, 4, 3, 2, 1 };

        [Fact]
        public void SharedKeyRoundTripsAndMatchesDesCbc()
        {
            Assert.Equal(Text, DorvitecDecEncryption.Decode(DorvitecDecEncryption.Encode(Text)));
            // Embedded NUL characters must survive the round trip, so Decode must not strip them.
            Assert.Equal("\0a\0", DorvitecDecEncryption.Decode(DorvitecDecEncryption.Encode("\0a\0")));
            // This fixed expected string pins the exact output for the current shared key, so any
            // change to that key or to the encoding steps fails here.
            Assert.Equal("CooM4tptnCw=", DorvitecDecEncryption.Encode("hi"));
        }

        [Fact]
        public void ChangedSharedKeyIsUsedByEncodeAndDecode()
        {
            string withDefaults = DorvitecDecEncryption.Encode(Text);
            try
            {
                // The instance is thrown away at once. The setters alone change the key used by
                // the static Encode and Decode, as the next two assertions show.
                new DorvitecDecEncryption { SetKEY = new byte[] { 9, 9, 9, 9, 9, 9, 9, 9 }, SetVI = new byte[] { 7, 7, 7, 7, 7, 7, 7, 7 } };
                string encoded = DorvitecDecEncryption.Encode(Text);
                Assert.NotEqual(withDefaults, encoded);
                Assert.Equal(Text, DorvitecDecEncryption.Decode(encoded));
            }
            finally
            {
                // Runs even if an assertion fails, so the changed key does not leak into later
                // tests in this class.
                new DorvitecDecEncryption { SetKEY = DefaultKey, SetVI = DefaultVI };
            }
        }

        [Fact]
        public void EncryptNewDefaultsRoundTripAndReadSharedOutput()
        {
            EncryptNew encrypt = new EncryptNew();
            Assert.Equal(Text, encrypt.Decode(encrypt.Encode(Text)));
            Assert.Equal("\0a\0", encrypt.Decode(encrypt.Encode("\0a\0")));
            // A default EncryptNew can read output from the shared static encoder.
            Assert.Equal(Text, encrypt.Decode(DorvitecDecEncryption.Encode(Text)));
        }

        [Fact]
        public void EncryptNewOwnKeysKeepTextApart()
        {
            EncryptNew first = new EncryptNew { SetKEY = new byte[] { 11, 12, 13, 14, 15, 16, 17, 18 }, SetVI = new byte[] { 21, 22, 23, 24, 25, 26, 27, 28 } };
            EncryptNew second = new EncryptNew { SetKEY = new byte[] { 31, 32, 33, 34, 35, 36, 37, 38 }, SetVI = new byte[] { 41, 42, 43, 44, 45, 46, 47, 48 } };
            string firstEncoded = first.Encode(Text);
            string secondEncoded = second.Encode(Text);
            Assert.NotEqual(firstEncoded, secondEncoded);
            Assert.Equal(Text, first.Decode(firstEncoded));
            Assert.Equal(Text, second.Decode(secondEncoded));
            string crossed;
            try
            {
                // Decoding with the wrong key may either throw or return other text. Both outcomes
                // count as failing to recover Text, since null never equals it.
                crossed = second.Decode(firstEncoded);
            }
            catch (CryptographicException)
            {
                crossed = null;
            }
            Assert.NotEqual(Text, crossed);
        }
    }
}
