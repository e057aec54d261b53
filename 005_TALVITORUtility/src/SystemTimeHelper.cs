/*
 * Sets the machine's local clock by copying each field of a DateTime into a struct shaped like the
 * Win32 SYSTEMTIME and passing it by reference to the kernel32 SetLocalTime call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TALVITOR.Utility
{
    /// <summary>
    /// 操作系统时间
    /// </summary>
    public class SystemTimeHelper
    {
        /// <summary>
        /// SetLastError lets a caller read Marshal.GetLastWin32Error after a failed call; a zero
        /// result means failure.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "SetLocalTime", SetLastError = true)]
        public static extern int SetLocalTime(ref SystemTime lpSystemTime);
        // 定义一个系统时间结构体
        public struct SystemTime
        {
            /// <summary>
            /// The field order and the 16-bit type must match SYSTEMTIME's layout for marshaling,
            /// so do not reorder or widen these eight fields.
            /// </summary>
            public short wYear;
            public short wMonth;
            public short wDayOfWeek;
            public short wDay;
            public short wHour;
            public short wMinute;
            public short wSecond;
            public short wMilliseconds;
        }
        /// <summary>
        /// 设置系统日期
        /// </summary>
        /// <param name="dt"></param>
        public static void SetSystemDate(DateTime dt)
        {
            SystemTime bb = new SystemTime();
            bb.wMilliseconds = Convert.ToInt16(dt.Millisecond);
            bb.wSecond = Convert.ToInt16(dt.Second);
            bb.wMinute = Convert.ToInt16(dt.Minute);
            bb.wHour = Convert.ToInt16(dt.Hour);
            // Int16 cannot overflow here because DateTime years stop at 9999.
            bb.wYear = Convert.ToInt16(dt.Year);
            bb.wMonth = Convert.ToInt16(dt.Month);
            bb.wDay = Convert.ToInt16(dt.Day);
            // DayOfWeek counts Sunday as 0, which is the same numbering SYSTEMTIME uses.
            bb.wDayOfWeek = Convert.ToInt16(dt.DayOfWeek);
            SetLocalTime(ref bb);
        }
    }
}
