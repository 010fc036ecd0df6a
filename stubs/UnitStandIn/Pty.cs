// A stand-in for the real unit: this file opens the pseudo-terminal on which the stand-in answers
// the unit's serial protocol. The program under test opens the slave side as its serial port; the
// stand-in (or a scripted test peer) reads requests from and writes replies to the master side.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace UnitStandIn
{
    /// <summary>
    /// A Linux pseudo-terminal opened through libc. The slave side is opened once here, set to raw
    /// mode and kept open (never read) so the master never sees EIO when the program closes its
    /// port, and the line stays raw between the program's opens. Requests are read from the master
    /// as lines ending in "\r" ("\n" bytes are dropped); replies are written as lines ending in "\n".
    /// </summary>
    public class Pty : IDisposable
    {
        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;
        private const int TCSANOW = 0;
        private const int EINTR = 4;
        private const int EAGAIN = 11;
        private const int EIO = 5;
        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int iFd;
            public short sEvents;
            public short sREvents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int iFlags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int iFd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int iFd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr ptsname(int iFd);
        [DllImport("libc", SetLastError = true)] private static extern int open(string strPath, int iFlags);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int iFd, byte[] abBuf, IntPtr iCount);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int iFd, byte[] abBuf, IntPtr iCount);
        [DllImport("libc", SetLastError = true)] private static extern int close(int iFd);
        [DllImport("libc", SetLastError = true)] private static extern int poll([In, Out] PollFd[] aFds, UIntPtr iCount, int iTimeoutMs);
        // The termios struct is passed as an opaque buffer larger than it, so no layout is needed.
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int iFd, byte[] abTermios);
        [DllImport("libc", SetLastError = true)] private static extern void cfmakeraw(byte[] abTermios);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int iFd, int iAction, byte[] abTermios);
        [DllImport("libc", SetLastError = true)] private static extern int symlink(string strTarget, string strLinkPath);
        [DllImport("libc", SetLastError = true)] private static extern int unlink(string strPath);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr readlink(string strPath, byte[] abBuf, IntPtr iSize);

        /// <summary>Bytes are passed through one to one (Latin-1), so nothing is lost either way.</summary>
        public static readonly Encoding Enc = Encoding.GetEncoding(28591);

        private int iMasterFd = -1;
        private int iSlaveFd = -1;
        private readonly List<byte> lbPending = new List<byte>();

        /// <summary>The slave's device name, e.g. "/dev/pts/3": the port the program should open.</summary>
        public string SlaveName { get; private set; }

        /// <summary>Opens a new pseudo-terminal, opens its slave side and sets it to raw mode.</summary>
        public static Pty Open()
        {
            Pty pty = new Pty();
            try
            {
                pty.iMasterFd = posix_openpt(O_RDWR | O_NOCTTY);
                Check(pty.iMasterFd, "posix_openpt");
                Check(grantpt(pty.iMasterFd), "grantpt");
                Check(unlockpt(pty.iMasterFd), "unlockpt");
                IntPtr pName = ptsname(pty.iMasterFd);
                if (pName == IntPtr.Zero)
                {
                    throw new InvalidOperationException("ptsname failed, errno " + Marshal.GetLastWin32Error());
                }
                pty.SlaveName = Marshal.PtrToStringAnsi(pName);
                pty.iSlaveFd = open(pty.SlaveName, O_RDWR | O_NOCTTY);
                Check(pty.iSlaveFd, "open " + pty.SlaveName);
                byte[] abTermios = new byte[256];
                Check(tcgetattr(pty.iSlaveFd, abTermios), "tcgetattr");
                cfmakeraw(abTermios);
                Check(tcsetattr(pty.iSlaveFd, TCSANOW, abTermios), "tcsetattr");
                return pty;
            }
            catch
            {
                pty.Dispose();
                throw;
            }
        }

        private static void Check(int iRet, string strWhat)
        {
            if (iRet < 0)
            {
                throw new InvalidOperationException(strWhat + " failed, errno " + Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Waits up to iTimeoutMs (-1: forever) until the master has bytes to read.
        /// </summary>
        public bool WaitReadable(int iTimeoutMs)
        {
            PollFd[] aFds = new PollFd[1];
            aFds[0].iFd = iMasterFd;
            aFds[0].sEvents = POLLIN;
            while (true)
            {
                aFds[0].sREvents = 0;
                int iRet = poll(aFds, (UIntPtr)1, iTimeoutMs);
                if (iRet > 0)
                {
                    return true;
                }
                if (iRet == 0)
                {
                    return false;
                }
                if (Marshal.GetLastWin32Error() != EINTR)
                {
                    throw new InvalidOperationException("poll failed, errno " + Marshal.GetLastWin32Error());
                }
            }
        }

        /// <summary>
        /// Reads what the master has (blocking until at least one byte). Returns the count read.
        /// </summary>
        public int Read(byte[] abBuf)
        {
            while (true)
            {
                long iRet = (long)read(iMasterFd, abBuf, (IntPtr)abBuf.Length);
                if (iRet >= 0)
                {
                    return (int)iRet;
                }
                int iErr = Marshal.GetLastWin32Error();
                if (iErr == EIO)
                {
                    // Only seen when no slave is open, which cannot happen while ours is; wait.
                    Thread.Sleep(50);
                }
                else if (iErr != EINTR && iErr != EAGAIN)
                {
                    throw new InvalidOperationException("read failed, errno " + iErr);
                }
            }
        }

        /// <summary>Writes all of abData to the master (the program reads it from the slave).</summary>
        public void Write(byte[] abData)
        {
            int iDone = 0;
            while (iDone < abData.Length)
            {
                byte[] abRest = abData;
                if (iDone > 0)
                {
                    abRest = new byte[abData.Length - iDone];
                    Array.Copy(abData, iDone, abRest, 0, abRest.Length);
                }
                long iRet = (long)write(iMasterFd, abRest, (IntPtr)abRest.Length);
                if (iRet >= 0)
                {
                    iDone += (int)iRet;
                    continue;
                }
                int iErr = Marshal.GetLastWin32Error();
                if (iErr == EAGAIN)
                {
                    Thread.Sleep(10);
                }
                else if (iErr != EINTR)
                {
                    throw new InvalidOperationException("write failed, errno " + iErr);
                }
            }
        }

        public void Write(string strData)
        {
            Write(Enc.GetBytes(strData));
        }

        /// <summary>Writes one reply line: strLine followed by "\n" (no "\r").</summary>
        public void WriteLine(string strLine)
        {
            Write(strLine + "\n");
        }

        /// <summary>
        /// Reads one request line: the bytes up to the next "\r", without it and without any "\n"
        /// bytes. Returns null if none is complete within iTimeoutMs (-1: wait forever); bytes of an
        /// incomplete line are kept for the next call.
        /// </summary>
        public string ReadRequest(int iTimeoutMs)
        {
            DateTime dtEnd = DateTime.UtcNow.AddMilliseconds(iTimeoutMs < 0 ? 0 : iTimeoutMs);
            byte[] abBuf = new byte[4096];
            while (true)
            {
                int iCr = lbPending.IndexOf(13);
                if (iCr >= 0)
                {
                    List<byte> lbLine = new List<byte>(iCr);
                    for (int i = 0; i < iCr; i++)
                    {
                        if (lbPending[i] != 10)
                        {
                            lbLine.Add(lbPending[i]);
                        }
                    }
                    lbPending.RemoveRange(0, iCr + 1);
                    return Enc.GetString(lbLine.ToArray());
                }
                int iWait = -1;
                if (iTimeoutMs >= 0)
                {
                    iWait = (int)Math.Max(0, (dtEnd - DateTime.UtcNow).TotalMilliseconds);
                }
                if (!WaitReadable(iWait))
                {
                    return null;
                }
                int iRead = Read(abBuf);
                for (int i = 0; i < iRead; i++)
                {
                    lbPending.Add(abBuf[i]);
                }
            }
        }

        /// <summary>
        /// Makes strLinkPath a symlink to strTarget, first removing an old symlink there. Anything
        /// else already at that path is left alone and reported as an error.
        /// </summary>
        public static void CreateLink(string strLinkPath, string strTarget)
        {
            if (ReadLink(strLinkPath) != null)
            {
                unlink(strLinkPath);
            }
            else if (System.IO.File.Exists(strLinkPath) || System.IO.Directory.Exists(strLinkPath))
            {
                throw new InvalidOperationException(strLinkPath + " exists and is not a symlink");
            }
            Check(symlink(strTarget, strLinkPath), "symlink " + strLinkPath);
        }

        /// <summary>Removes strLinkPath if it is a symlink to strTarget.</summary>
        public static void RemoveLink(string strLinkPath, string strTarget)
        {
            if (ReadLink(strLinkPath) == strTarget)
            {
                unlink(strLinkPath);
            }
        }

        /// <summary>The target of the symlink at strPath, or null if it is not a symlink.</summary>
        public static string ReadLink(string strPath)
        {
            byte[] abBuf = new byte[4096];
            long iLen = (long)readlink(strPath, abBuf, (IntPtr)abBuf.Length);
            if (iLen < 0)
            {
                return null;
            }
            return Encoding.UTF8.GetString(abBuf, 0, (int)iLen);
        }

        public void Dispose()
        {
            if (iSlaveFd >= 0)
            {
                close(iSlaveFd);
                iSlaveFd = -1;
            }
            if (iMasterFd >= 0)
            {
                close(iMasterFd);
                iMasterFd = -1;
            }
        }
    }
}
