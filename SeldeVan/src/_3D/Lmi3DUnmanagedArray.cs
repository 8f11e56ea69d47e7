/*
 * Float version of AllocateUnmanagedStructArray that fills its unmanaged block from a managed
 * float array using Marshal.Copy.
 */
using System.Runtime.InteropServices;
using SysaLix.EVSCore;

namespace SeldeVan._3D
{
    public class Lmi3DUnmanagedArray : AllocateUnmanagedStructArray<float>
    {
        public Lmi3DUnmanagedArray(int arraySize)
            : base(arraySize) {}


        protected override bool CopyArrayDataToPtr(float[] arrayData)
        {
            // Copies arrayData.Length floats starting at LargeMemoryPtr. The block must hold at
            // least that many elements.
            Marshal.Copy(arrayData, 0, LargeMemoryPtr, arrayData.Length);
            return true;
        }
    }
}
