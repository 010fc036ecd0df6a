/*
 * Lays out an int and an ANSI BSTR string contiguously, without padding, for native marshaling.
 */
using System.Runtime.InteropServices;

namespace ConfigInfo
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Test
    {
        public int id;
        [MarshalAs(UnmanagedType.AnsiBStr)]
        public string text;
    }
}
