/*
 * Unit tests for three static PosBussiness helpers that need no server: the timestamp string, the
 * certificate validation callback, and RSA encryption with a key read from a file.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography;
using System.Text;
using PelvaLor.Bussiness;
using Xunit;

namespace PelvaLor.Tests
{
    public class PosBussinessTests
    {
        [Fact]
        public void GetTimeStamp_GivesUnixMillisecondsInUtc()
        {
            // The stamp is bracketed by UTC readings taken just before and just after the call.
            long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long stamp = long.Parse(PosBussiness.GetTimeStamp());
            long after = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            // GetTimeStamp rounds to the nearest millisecond, so it may be one above after.
            Assert.InRange(stamp, before, after + 1);
        }

        [Fact]
        public void CheckValidationResult_AcceptsOnlyNoErrors()
        {
            // Sender, certificate and chain are null, because the test expects the result to
            // depend only on the SslPolicyErrors value.
            Assert.True(PosBussiness.CheckValidationResult(null, null, null, SslPolicyErrors.None));
            Assert.False(PosBussiness.CheckValidationResult(null, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
            Assert.False(PosBussiness.CheckValidationResult(null, null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
        }

        [Fact]
        public void RSAEncrypt_UsesModulusFromFile()
        {
            using (RSA rsa = RSA.Create(1024))
            {
                string modulus = Convert.ToBase64String(rsa.ExportParameters(false).Modulus);
                string path = Path.GetTempFileName();
                // "\\r\\n" is a literal four-character backslash sequence, not a line break. The
                // test therefore expects RSAEncrypt to remove that sequence before it decodes the
                // modulus.
                File.WriteAllText(path, modulus.Substring(0, 40) + "\\r\\n" + modulus.Substring(40));

                string cipher = PosBussiness.RSAEncrypt(path, "8800001");
                File.Delete(path);

                // Decrypting with the key's private half and PKCS#1 padding shows that the cipher
                // was made with the modulus in the file.
                byte[] plain = rsa.Decrypt(Convert.FromBase64String(cipher), RSAEncryptionPadding.Pkcs1);
                Assert.Equal("8800001", Encoding.UTF8.GetString(plain));
            }
        }
    }
}
