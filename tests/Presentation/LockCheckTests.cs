using System;
using System.IO;
using Dorlania.CYTETEC.Presentation.Common.Check;
using Xunit;

namespace Cytetec.Tests.Presentation
{
    // LockCheck holds one lock for the process; the tests of this class run one after another.
    public class LockCheckTests
    {
        [Fact]
        public void LockFile_NamesThisMachineWhileHeldAndGoesOnClose()
        {
            string folder = TestFolder.Create();
            string lockFile = Path.Combine(folder, "lock.dat");

            Assert.True(LockCheck.CreateLockFile(folder));
            Assert.True(LockCheck.CheckLock());
            Assert.Equal(Environment.MachineName, File.ReadAllText(lockFile));
            Assert.Equal(Environment.MachineName, LockCheck.lockPCName);

            LockCheck.CloseLoackFile();
            Assert.False(LockCheck.CheckLock());
            Assert.False(File.Exists(lockFile));
        }

        [Fact]
        public void LockFile_MissingFolderAndLeftoverLocks()
        {
            string folder = Path.Combine(TestFolder.Create(), "data");
            Assert.False(LockCheck.CreateLockFile(folder));
            Assert.True(LockCheck.CreateLockFile(folder, true));
            LockCheck.CloseLoackFile();

            // a lock left by another machine, read-only: taken over, answered null
            string lockFile = Path.Combine(folder, "lock.dat");
            File.WriteAllText(lockFile, "OTHER-PC");
            File.SetAttributes(lockFile, FileAttributes.ReadOnly);
            Assert.Null(LockCheck.CreateLockFile(folder));
            Assert.Equal("OTHER-PC", LockCheck.lockPCName);
            Assert.True(LockCheck.CheckLock());
            LockCheck.CloseLoackFile();

            // one left by this machine (a run that ended without closing it)
            File.WriteAllText(lockFile, Environment.MachineName);
            Assert.True(LockCheck.CreateLockFile(folder));
            Assert.Equal(Environment.MachineName, File.ReadAllText(lockFile));
            LockCheck.CloseLoackFile();
        }
    }
}
