using System;
using System.Net.Security;
using PelvaLor.Bussiness;
using Xunit;

namespace PelvaLor.Tests
{
    public class PosBussinessTests
    {
        [Fact]
        public void GetTimeStamp_GivesUnixMillisecondsInUtc()
        {
            long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long stamp = long.Parse(PosBussiness.GetTimeStamp());
            long after = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            Assert.InRange(stamp, before, after);
        }

        [Fact]
        public void CheckValidationResult_AcceptsOnlyNoErrors()
        {
            Assert.True(PosBussiness.CheckValidationResult(null, null, null, SslPolicyErrors.None));
            Assert.False(PosBussiness.CheckValidationResult(null, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
            Assert.False(PosBussiness.CheckValidationResult(null, null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
        }
    }
}
