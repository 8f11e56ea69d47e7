/*
 * Win32 declarations used across the core, covering thread affinity and current processor, system
 * timer resolution, memory copy, fill and move, keeping the system and display awake, window
 * messages and mouse capture.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Keyboard.Core
{
    public static class NativeMethods
    {
        public const int WM_MOUSEWHEEL = 0x020A;

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentThread();

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [HostProtection(SecurityAction.LinkDemand, SelfAffectingThreading = true)]
        public static extern UIntPtr SetThreadAffinityMask(IntPtr handle, UIntPtr mask);

        [DllImport("ntdll.dll")]
        public static extern uint NtGetCurrentProcessorNumber();

        /// <summary>
        /// Each timeBeginPeriod call must be matched by a timeEndPeriod call with the same value.
        /// </summary>
        [DllImport("winmm", EntryPoint = "timeBeginPeriod")]
        public static extern void TimeBeginPeriod(int t);

        [DllImport("winmm", EntryPoint = "timeEndPeriod")]
        public static extern void TimeEndPeriod(int t);

        /// <summary>
        /// No kernel32 exports CopyMemory, so the copy is made here; regions passed here must not
        /// overlap, and MoveMemory is for overlapping ones.
        /// </summary>
        public static unsafe void CopyMemory(IntPtr dst, IntPtr src, int length) => Buffer.MemoryCopy((void*)src, (void*)dst, length, length);

        /// <summary>
        /// Fills count bytes at dest with the low byte of c, through the C runtime's memset.
        /// </summary>
        [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr MemSet(IntPtr dest, int c, int count);

        [DllImport("Kernel32", EntryPoint = "RtlMoveMemory")]
        public static extern void MoveMemory(IntPtr Destination, IntPtr Source, int Length);

        [DllImport("kernel32.dll")]
        public static extern uint SetThreadExecutionState(
            ExecutionState esFlags
        );

        /// <summary>
        /// 设置阻止系统进入睡眠的线程状态
        /// </summary>
        /// <returns></returns>
        public static uint SetThreadKeepAlive()
        {
            // With ES_CONTINUOUS the flags stay in force until the next ES_CONTINUOUS call.
            // Calling SetThreadExecutionState with ES_CONTINUOUS alone clears them. The return
            // value is the previous state, or 0 on failure.
            return SetThreadExecutionState(ExecutionState.ES_SYSTEM_REQUIRED | ExecutionState.ES_DISPLAY_REQUIRED | ExecutionState.ES_CONTINUOUS);
        }

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern Int32 RegisterWindowMessage(string message);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
    }
}
