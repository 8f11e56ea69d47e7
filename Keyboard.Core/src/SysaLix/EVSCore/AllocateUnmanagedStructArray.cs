/*
 * Owns one block of unmanaged heap memory sized for an array of T. It copies managed arrays into
 * the block, grows it when a larger array arrives, and frees it through Dispose or the finalizer.
 * Every byte allocated is reported to the GC as memory pressure and removed again on release, so
 * the reported total tracks MemorySize.
 */
using Keyboard.Core;
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace SysaLix.EVSCore
{
    /// <summary>
    /// 非托管结构数组分配
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AllocateUnmanagedStructArray<T> : IDisposable where T : unmanaged
    {

        public int ArraySize { get; protected set; }

        public int MemorySize { get; protected set; }

        protected IntPtr LargeMemoryPtr = IntPtr.Zero;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="arraySize">分配存储容量</param>
        public unsafe AllocateUnmanagedStructArray(int arraySize)
        {
            ArraySize = arraySize;
            // The byte size is element size times count; for example, 100 elements of a 4-byte int
            // give 400 bytes.
            MemorySize = sizeof(T) * arraySize;
            LargeMemoryPtr = Marshal.AllocHGlobal(MemorySize);
            GC.AddMemoryPressure(MemorySize);
        }

        ~AllocateUnmanagedStructArray()
        {
            ReleaseUnmanagedResources();
        }

        /// <summary>
        /// 清除申请的内存
        /// </summary>
        /// <param name="data"></param>
        protected unsafe void ClearMemory(T[] data)
        {
            // Pins the managed array passed in, not the unmanaged block, so its address stays
            // valid while it goes to MemSet with fill value 0.
            fixed (T* p = data)
            {
                // The third argument is a byte count: data.Length times sizeof(T).
                NativeMethods.MemSet(new IntPtr(p), 0, sizeof(T) * data.Length);
            }
        }
        /// <summary>
        /// Example: built for 10 ints (40 bytes), a 4-int array fits, so ArraySize becomes 4 and
        /// MemorySize stays 40. A 20-int array needs 80 bytes, so the block grows to 80. A null
        /// array returns false.
        /// </summary>
        public unsafe bool SetData(T[] arrayData)
        {
            if (arrayData == null)
                return false;

            try
            {
                var newCount = arrayData.Length;
                var dataSize = sizeof(T) * arrayData.Length;
                // The buffer only grows; ArraySize always follows the data set.
                ReAllocHGlobal(dataSize);
                ArraySize = newCount;
                return CopyArrayDataToPtr(arrayData);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                // The exception is rethrown with its original stack after it is written to the
                // console.
                throw;
            }
        }

        protected virtual unsafe bool CopyArrayDataToPtr(T[] arrayData)
        {
            // Treats the block as a T array and copies element by element. The method is virtual
            // so a subclass can copy another way.
            var p = (T*)((IntPtr)LargeMemoryPtr).ToPointer();
            for (int i = 0; i < arrayData.Length; i++)
            {
                p[i] = arrayData[i];
            }
            return true;
        }
        /// <summary>
        /// ReAllocHGlobal may move the block, so the pointer is reassigned. Pressure grows only by
        /// the added bytes, which keeps it equal to MemorySize for the single RemoveMemoryPressure
        /// call at release.
        /// </summary>
        protected bool ReAllocHGlobal(int dataSize)
        {
            if (dataSize <= MemorySize)
                return false;
            LargeMemoryPtr = Marshal.ReAllocHGlobal(LargeMemoryPtr, (IntPtr)dataSize);
            GC.AddMemoryPressure(dataSize - MemorySize);
            MemorySize = dataSize;
            return true;
        }

        /// <summary>
        /// 释放对应的资源
        /// </summary>
        private void ReleaseUnmanagedResources()
        {
            // The zero check means a second release does nothing, whether Dispose or the finalizer
            // came first.
            if (LargeMemoryPtr == IntPtr.Zero)
                return;
            Marshal.FreeHGlobal(LargeMemoryPtr);
            LargeMemoryPtr = IntPtr.Zero;
            GC.RemoveMemoryPressure(MemorySize);
        }

        /// <summary>
        /// 释放内存资源
        /// </summary>
        public void Dispose()
        {
            ReleaseUnmanagedResources();
            //通知 垃圾回收器资源已被释放，ps适用于可被释放的对象
            GC.SuppressFinalize(this);
        }
    }
}
