/*
 * Checks that StructToByteArray converts a struct holding a marshalled string so that its first
 * long field reads back intact, even when unmanaged memory was just used for other bytes.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Telsarel.Core.Shared;
using Xunit;

namespace Telsarel.Core.Tests
{
    public class ExtensionsTests
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Named
        {
            public long Id, Code, Flags;
            [MarshalAs(UnmanagedType.LPStr)] public string Name;
        }

        [Fact]
        public void AStructWithAStringIsCopiedIntoAReusedBuffer()
        {
            var size = Marshal.SizeOf(typeof(Named));
            for (var i = 0; i < 3; i++)
            {
                // A block of the struct's size is filled with 0x41 and freed before each
                // conversion.
                var used = Marshal.AllocHGlobal(size);
                Marshal.Copy(Enumerable.Repeat((byte)0x41, size).ToArray(), 0, used, size);
                Marshal.FreeHGlobal(used);
                Assert.Equal(7L, BitConverter.ToInt64(new Named { Id = 7, Name = "x" }.StructToByteArray(), 0));
            }
        }
    }
}
