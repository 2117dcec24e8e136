/*
 * Checks that SprUploadLicenseChecker treats three licence files the same, as no licence. One does
 * not exist, one has a first line that is not base64, and one was encrypted with a different key.
 * In every case the expiry is DateTime.MinValue and both school fields are null.
 */
using System;
using System.IO;
using Dorlania.CYTETEC.PrintCreator.SprUploader;
using Xunit;

namespace Cytetec.Tests.SprUploader
{
    public class SprUploadLicenseCheckerTests
    {
        [Fact]
        public void MissingOrUnreadableLicenceFile_IsNoLicence()
        {
            string root = TestFolder.Create();
            string garbage = Path.Combine(root, "garbage.snd");
            string otherKey = Path.Combine(root, "otherkey.snd");
            // Only the second line is a readable date. The first cannot be base64-decoded.
            File.WriteAllLines(garbage, new[] { "not base64 !", "2099/12/31" });
            // Both lines are valid ciphertext, but under a key the checker does not use, so
            // decryption yields nothing usable.
            File.WriteAllLines(otherKey, new[]
            {
                CryptoString.Crypt.Encrypt("学校", "another key"),
                CryptoString.Crypt.Encrypt("2099/12/31", "another key"),
            });

            foreach (string path in new[] { Path.Combine(root, "sprlicense.snd"), garbage, otherKey })
            {
                var checker = new SprUploadLicenseChecker(path);
                Assert.False(checker.IsLicenseValid);
                Assert.Equal(DateTime.MinValue, checker.ExpirationDate);
                Assert.Null(checker.SchoolName);
                Assert.Null(checker.SchoolNum);
            }
        }
    }
}
