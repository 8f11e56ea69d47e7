/*
 * Shared crypt constants: a key size of 24, and the UTF-16 byte order marks for little-endian and
 * big-endian text.
 */
using System;

namespace Keyboard.Core
{
    public class CryptConstants
    {
        public  struct Operation
        {
            public static readonly int KeySize = 24;
            public static readonly Byte[] UnicodeOrderPrefix = { 255, 254 };
            public static readonly Byte[] UnicodeReversePrefix = { 254, 255 };
        }
    }
}
